/*
 * Code-behind for the settings control that picks a result folder and a numbered file name. The
 * Browse button opens a folder picker seeded with the current path and writes the choice back into
 * the bound source. A text box wired to TextBox_LostFocus loses its file-name-invalid characters
 * when focus leaves it. The number box keeps only ASCII digits as the user types.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using Brasanor.Zalvinia.Log;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// 結果の保存フォルダ (連番ファイル名) の設定
    /// </summary>
    public partial class ctlCommon_SavingFolderWithNumbering : AbsEditControl
    {
        /// <summary>
        /// It is applied to one character at a time, so it accepts exactly the ASCII digits 0
        /// through 9.
        /// </summary>
        Regex re = new Regex("[0-9]");
        /// <summary>
        /// These extra characters are removed after the system's invalid file-name set. They
        /// include both the straight and the curly double quote.
        /// </summary>
        char[] cInvalidChars = new char[] { '<', '>', '[', ']', '?', ':', '|', '”', '"' };
        
        public ctlCommon_SavingFolderWithNumbering()
        {
            InitializeComponent();
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.SelectedPath = txtFolderPath.Text;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtFolderPath.Text = dlg.SelectedPath;
                    // Pushes the chosen path to the source at once, since TextBox bindings by
                    // default wait for focus loss. The null check covers a box that has no
                    // binding.
                    txtFolderPath.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                }
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var txt = (TextBox)sender;

            // Removes every occurrence of each invalid character in turn; for example, "a:b?c"
            // becomes "abc".
            txt.Text = Path.GetInvalidFileNameChars().Select(o => o.ToString()).Aggregate(txt.Text, (prev, curr) => prev.Replace(curr, string.Empty));
            txt.Text = cInvalidChars.Select(o => o.ToString()).Aggregate(txt.Text, (prev, curr) => prev.Replace(curr, string.Empty));
        }

        private void txtNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (TextBox)sender;
            // 取り除いた文字の分だけカーソルを戻し、入力位置を保つ
            int iLength = txt.Text.Length;
            int iCaretIndex = txt.CaretIndex;
            txt.Text = txt.Text.Select(o => o.ToString()).Aggregate(string.Empty, (prev, curr) =>
              {
                  if (re.IsMatch(curr))
                      prev += curr;
                  return prev;
              });
            // Example: with "12a3" and the caret at 3 just after the typed "a", one character is
            // removed, so the caret moves to 3 - 1 = 2, still after "12".
            txt.CaretIndex = Math.Max(0, iCaretIndex - (iLength - txt.Text.Length));
        }
    }
}
