/*
 * A check box whose caption can be refreshed after a language change. LoadResource re-reads the
 * binding behind Content, and MultiLangTool finds the control through IMLangComponent. ResKey and
 * IsFontManagerChange are only stored here, for markup to set.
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
    public class MLangCheckBox : CheckBox, IMLangComponent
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

        public MLangCheckBox() : base() { } 


        static MLangCheckBox()
        {
            // Registers MLangCheckBox as its own default style key, so theme lookup searches for a
            // style keyed on this type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MLangCheckBox), new FrameworkPropertyMetadata(typeof(MLangCheckBox)));
        }

        public void LoadResource()
        {
            // If no binding is present, nothing happens, so literal captions are kept.
            BindingExpression binding = this.GetBindingExpression(ContentControl.ContentProperty);
            if (binding != null)
            {
                binding.UpdateTarget();
            }
        }

    }
}
