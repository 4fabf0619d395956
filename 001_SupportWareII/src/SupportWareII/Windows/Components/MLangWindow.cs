/*
 * A window whose Title and FontFamily can be refreshed after a language change. LoadResource
 * re-reads each of these bindings that exists. FontFamilyString supplies the font name for the
 * current language from the application settings, so a FontFamily bound to it picks up the new
 * language's font on that refresh.
 */
using System;
using System.Windows;
using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.MultiLanguage.Component;
using System.Windows.Controls;
using System.ComponentModel;
using SupportWareII.Common.Manager;
using System.Linq.Expressions;

namespace SupportWareII.Windows.Components
{
    public class MLangWindow : Window, IMLangComponent
    {
        [Description("Display String Key")]
        [Category("MultiLanguage")]
        public string ResKey { get; set; }

        public string FontFamilyString
        {
            // Looks up LanguageFont by the current ResManager.LangId on every read. The value is
            // neither stored nor announced through a change notification, so a bound target
            // updates only when LoadResource forces it.
            get { return SettingManager.GetInstance().AppSettingData.LanguageFont[ResManager.LangId]; }
        }

        [Description("Display Font Change")]
        [Category("MultiLanguage")]
        public bool IsFontManagerChange
        {
            get { return mtFontChange; }
            set { mtFontChange = value; }
        }        
        private bool mtFontChange = true;

        public MLangWindow() : base() { }        

        static MLangWindow()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MLangWindow), new FrameworkPropertyMetadata(typeof(MLangWindow)));
        }

        public void LoadResource()
        {
            var binding = this.GetBindingExpression(Window.TitleProperty);
            if (binding != null)
            {
                binding.UpdateTarget();
            }
            // Checked separately from the title, so a window may bind either property, both or
            // neither.
            binding = this.GetBindingExpression(Control.FontFamilyProperty);
            if (binding != null)
            {
                binding.UpdateTarget();
            }
        }
    }
}
