/*
 * Extension methods that add or mark DataGridView columns with a header-text resource key, stored
 * in each column's Tag. They only store the key; HeaderText is left as given, and any earlier Tag
 * value is overwritten.
 */
using System.Windows.Forms;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応をするDataGridViewの拡張メソッドを作成します。
    /// </summary>
    public static class MLangDataGridViewColumnExtension
    {
        /// <summary>
        /// リソースキーを定義してマルチランゲージ対応した列を追加します。
        /// </summary>
        /// <param name="oCollection">追加を行う対象</param>
        /// <param name="columnName">ユーザーが指定で使用する列名の指定</param>
        /// <param name="DesignHeaderText">プログラムまたはDesignerで決められる値</param>
        /// <param name="sResKeyHeaderText">表示文字列リソースのキー</param>
        /// <returns>列コレクションのインデックス</returns>
        public static int Add(this DataGridViewColumnCollection oCollection, string columnName, string DesignHeaderText, string sResKeyHeaderText)
        {
            // Add returns the new column's index, which is used at once to reach that column and
            // store the key in its Tag. Example: adding to a grid with two columns returns 2, and
            // column 2 gets the key.
            int iIndex = oCollection.Add(columnName, DesignHeaderText);
            oCollection[iIndex].Tag = sResKeyHeaderText;
            return iIndex;
        }

        /// <summary>
        /// リソースキーを定義してマルチランゲージ対応した列を追加します。
        /// </summary>
        /// <param name="oCollection">追加を行う対象</param>
        /// <param name="DataGridViewColumn">追加を行う列</param>
        /// <param name="sResKeyHeaderText">表示文字列リソースのキー</param>
        /// <returns>列コレクションのインデックス</returns>
        public static int Add(this DataGridViewColumnCollection oCollection, DataGridViewColumn DataGridViewColumn, string sResKeyHeaderText)
        {
            // The index returned is that of the column passed in, which then holds the key in its
            // Tag.
            int iIndex = oCollection.Add(DataGridViewColumn);
            oCollection[iIndex].Tag = sResKeyHeaderText;
            return iIndex;
        }

        /// <summary>
        /// リソースキーを定義して列のマルチランゲージの設定を行います。
        /// </summary>
        /// <param name="oCollumn">マルチランゲージの設定を行う対象の列</param>
        /// <param name="sResKeyHeaderText">表示文字列リソースのキー</param>
        public static void ResKey(this DataGridViewColumn oCollumn, string sResKeyHeaderText)
        {
            // Works on columns already in a grid as well as new ones, and replaces whatever the
            // Tag held.
            oCollumn.Tag = sResKeyHeaderText;
        }
    }
}
