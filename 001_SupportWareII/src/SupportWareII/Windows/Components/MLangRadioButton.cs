/*
 * A radio button whose caption can be refreshed after a language change. LoadResource re-reads the
 * binding on Content, and MultiLangTool reaches the control through IMLangComponent. ResKey and
 * IsFontManagerChange are simple stored properties that markup assigns.
 */
using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.MultiLanguage.Component;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.ComponentModel;

namespace SupportWareII.Windows.Components
{
    public class MLangRadioButton : RadioButton, IMLangComponent
    {
        [Description("Display String Key")]
        [Category("MultiLanguage")]
        public string ResKey { get; set; }

        [Description("Display Font Change")]
        [Category("MultiLanguage")]
        public bool IsFontManagerChange
        {
            get { return mtFontChange; }
            set { mtFontChange = value; }
        }
        private bool mtFontChange = true;

        public MLangRadioButton() : base() { }
        

        static MLangRadioButton()
        {
            // Overrides the default style key with this type, so a theme style keyed on
            // MLangRadioButton is looked up instead of the RadioButton style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MLangRadioButton), new FrameworkPropertyMetadata(typeof(MLangRadioButton)));
        }

        public void LoadResource()
        {
            // A Content with no binding is left unchanged.
            BindingExpression binding = this.GetBindingExpression(ContentControl.ContentProperty);
            if (binding != null)
            {
                binding.UpdateTarget();
            }
        }

    }
}
