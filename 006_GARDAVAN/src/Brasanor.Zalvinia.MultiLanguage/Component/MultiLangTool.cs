/*
 * Walks a form's control tree and, for each control that implements IMLangComponent, calls
 * LoadResource and then, if the control allows it, rebuilds its font from FontManager.
 * CallLoadResource wraps the walk in SuspendLayout and ResumeLayout; CallLoadResourceControl does
 * the recursive work and can be called on any control.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Brasanor.Zalvinia.MultiLanguage.Component;



namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    //多言語ツール
    public static class MultiLangTool
    {
        /// <summary>
        /// フォーム呼び出し
        /// </summary>
        /// <param name="form">フォーム</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"), SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public static void CallLoadResource(Form form)
        {
            form.SuspendLayout();	//描画抑止
            CallLoadResourceControl(form);	//Controlを探って呼び出し
            form.ResumeLayout(false);		//暫定対応（フォームＳｈｏｗ時にフォームが大きくなる不具合対応）。
        }

        /// <summary>
        /// Control呼び出し
        /// </summary>
        /// <param name="component">多言語コンポーネント</param>
        public static void CallLoadResourceControl(Control component)
        {
            IMLangComponent ml = component as IMLangComponent;

            // Controls that are not IMLangComponent are left as they are, but their children are
            // still visited below.
            if (ml != null)
            {
                ml.LoadResource();

                if (ml.IsFontManagerChange)
                {
                    Font currentFont = component.Font;
                    string fontFamily = currentFont.FontFamily.Name;
                    float fontSize = currentFont.Size;
                    FontStyle fontStyle = currentFont.Style;

                    // Each part is swapped on its own. Example: a 9pt bold control with only
                    // IsChangeFontSize set and SystemFontSize 10 becomes 10pt bold in the same
                    // family.
                    if (FontManager.IsChangeFontFamily) fontFamily = FontManager.SystemFontFamily;
                    if (FontManager.IsChangeFontSize) fontSize = FontManager.SystemFontSize;
                    if (FontManager.IsChangeFontStyle) fontStyle = FontManager.SystemFontStyle;

                    component.Font = new Font(fontFamily, fontSize, fontStyle);
                }
            }

            foreach (Control childControl in component.Controls)
            {

                CallLoadResourceControl(childControl);

            }
        }
    }
}
