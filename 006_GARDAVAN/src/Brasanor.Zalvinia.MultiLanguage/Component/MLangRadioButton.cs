/*
 * A radio button whose Text is looked up in ResManager by its ResKey, both when the key is set at
 * run time and whenever MultiLangTool calls LoadResource; IsFontManagerChange controls the font
 * swap.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Brasanor.Zalvinia.MultiLanguage.Component;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    [ToolboxBitmap(typeof(MLangRadioButton), "icons.MLangRadioButton.bmp")]
    public class MLangRadioButton : RadioButton, IMLangComponent
    {
        public void LoadResource()
        {
            // Overwrites any text set in the designer or in code with the lookup result for the
            // current key.
            this.Text = ResManager.GetString(ResKey);
        }

        [Category("MultiLanguage")]
        [Description("Display String Key")]
        public string ResKey
        {
            get { return msResKey; }
            set
            {
                msResKey = value;
                // In the designer the lookup is skipped, so the key is only stored and the
                // designed Text stays in place.
                if (!DesignMode)
                {
                    LoadResource();
                }
            }
        }
        private string msResKey = "";

        [Description("Display Font Change")]
        [Category("MultiLanguage")]
        public bool IsFontManagerChange
        {
            get { return mtFontChange; }
            set
            {
                mtFontChange = value;
            }
        }
        private bool mtFontChange = true;
    }
}
