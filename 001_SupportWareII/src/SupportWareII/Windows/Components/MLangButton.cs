/*
 * A button whose caption can be refreshed in place after a language change. LoadResource re-reads
 * whatever binding feeds its Content, and MultiLangTool reaches it through IMLangComponent. ResKey
 * and IsFontManagerChange are plain properties that markup sets.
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
    public class MLangButton : Button, IMLangComponent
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

        public MLangButton() : base() { }
              
        static MLangButton()
        {
            // Gives the type its own default style key, so theme lookup searches for a style keyed
            // on MLangButton rather than on Button.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MLangButton), new FrameworkPropertyMetadata(typeof(MLangButton)));
        }

        public void LoadResource()
        {
            // Content set without a binding is left as written, and a bound Content is pulled
            // again from its source.
            BindingExpression binding = this.GetBindingExpression(ContentControl.ContentProperty);
            if (binding != null)
            {
                binding.UpdateTarget();
            }
        }

    }
}
