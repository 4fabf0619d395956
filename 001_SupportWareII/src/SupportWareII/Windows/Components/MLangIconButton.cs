/*
 * A button that pairs a multi-language caption with one icon from a fixed set. After
 * initialization it replaces its DataContext with an IconButtonSetting built from ResKey and Icon,
 * so its template can bind to the key and to a System.Drawing Bitmap. LoadResource re-reads the
 * Content binding so the caption follows a language change.
 */
using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.MultiLanguage.Component;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.ComponentModel;
using System.Drawing;
using SupportWareII.Common.Manager;

namespace SupportWareII.Windows.Components
{
    public class MLangIconButton:Button, IMLangComponent
    {
        [Description("Display String Key")]
        [Category("MultiLanguage")]
        public string ResKey { get; set; }

        public eButtonIcon Icon { get; set; }

        [Description("Display Font Change")]
        [Category("MultiLanguage")]
        public bool IsFontManagerChange
        {
            get { return mtFontChange; }
            set { mtFontChange = value; }
        }
        private bool mtFontChange = true;

        public MLangIconButton() : base() { }


        static MLangIconButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MLangIconButton), new FrameworkPropertyMetadata(typeof(MLangIconButton)));
        }

        public void LoadResource()
        {
            BindingExpression binding = this.GetBindingExpression(ContentControl.ContentProperty);
            if (binding != null)
            {
                binding.UpdateTarget();
            }
        }

        /// <summary>
        /// Runs after markup has assigned ResKey and Icon, so the setting captures their values.
        /// Changing either one later does not rebuild the setting. Any DataContext inherited from a
        /// parent or set earlier is replaced by the local value set here.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

            IconButtonSetting setting = new IconButtonSetting(ResKey, Icon);

            this.DataContext = setting;
        }
    }

    /// <summary>
    /// The object the icon button binds to. ResKey stays writable, while the bitmap is fixed when
    /// the object is constructed.
    /// </summary>
    public class IconButtonSetting
    {
        public string ResKey { get; set; }
        public Bitmap IconImageSource { get; private set; }

        public IconButtonSetting(string sResKey, eButtonIcon eIcon)
        {
            this.ResKey = sResKey;
            this.IconImageSource = GetIconImageSource(eIcon);
        }

        /// <summary>
        /// Maps each listed icon value to an embedded resource bitmap. A value without a case, such
        /// as an integer cast to eButtonIcon that has no member, throws ArgumentException. The
        /// exception surfaces during the button's initialization.
        /// </summary>
        private Bitmap GetIconImageSource(eButtonIcon eIcon)
        {
            switch (eIcon)
            {
                case eButtonIcon.OK: return Properties.Resources.OK;
                case eButtonIcon.Cancel: return Properties.Resources.Cancel;
                case eButtonIcon.Add: return Properties.Resources.Add;
                case eButtonIcon.Delete: return Properties.Resources.Delete;
                case eButtonIcon.Setting: return Properties.Resources.Setting;
                case eButtonIcon.Update: return Properties.Resources.Update;
                case eButtonIcon.Document: return Properties.Resources.Document;
                case eButtonIcon.Power: return Properties.Resources.Power;
                case eButtonIcon.Import: return Properties.Resources.Import;
                case eButtonIcon.Export: return Properties.Resources.Export;
                case eButtonIcon.Folder: return Properties.Resources.Folder;
                default: throw new ArgumentException();
            }
        }
    }
}
