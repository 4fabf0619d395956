/*
 * A caption that can be refreshed after a language change. LoadResource pulls its bound Text
 * again, and MultiLangTool reaches it through IMLangComponent. The class derives from TextBlock,
 * not Label, so Text rather than Content is the property it refreshes.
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
    public class MLangLabel : TextBlock , IMLangComponent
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

        public MLangLabel() : base() { }

        static MLangLabel()
        {
            // Uses MLangLabel as its own default style key, so styles keyed on this type apply
            // instead of those keyed on TextBlock.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MLangLabel), new FrameworkPropertyMetadata(typeof(MLangLabel)));
        }

        public void LoadResource()
        {
            // A Text with no binding is skipped, so fixed text is not touched.
            BindingExpression binding = this.GetBindingExpression(TextBlock.TextProperty);

            if (binding != null)
            {
                binding.UpdateTarget();
            }
        }
    }
}
