/*
 * A checked list box whose items are added by resource key together with a caller-chosen id, so
 * callers set and read check states by id instead of by row. ItemAdd records each entry with its
 * position in a private list and adds the looked-up text to Items. SetItemCheckedId and
 * GetItemCheckedId scan that list for the id and act on the recorded row. LoadResource is empty,
 * so item texts stay as they were when added.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using ExZalvinia = Brasanor.Zalvinia.Forms.Component.Control;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したチェックリストボックスです。
    /// </summary>
    [ToolboxBitmap(typeof(MLangCheckedListBox), @"icons.MLangCheckedListBox.bmp")]
    public class MLangCheckedListBox : ExZalvinia.CheckedListBoxExZalvinia, IMLangComponent
    {
        /// <summary>プロパティIsFontManagerChangeのメンバー</summary>
        private bool mtFontChange = true;

        /// <summary>
        /// Matches Items only while rows are added through ItemAdd. Rows added to or removed from
        /// Items directly leave the stored positions pointing at other rows.
        /// </summary>
        private List<CheckValueList> oCheckValueList = new List<CheckValueList>();

        #region IMLangComponent メンバー

        /// <summary>
        /// リソースをロードします。
        /// </summary>
        public void LoadResource()
        {
        }

        /// <summary>
        /// フォントの変更を行うかどうかを設定、または取得します。
        /// </summary>
        /// <value>
        /// フォント設定 (既定 : <c>true</c>)<para />
        /// 既定値は<b>true</b>です。
        /// </value>
        [Category("MultiLanguage")]
        [Description("Display Font Change")]
        public bool IsFontManagerChange
        {
            get
            {
                return mtFontChange;
            }

            set
            {
                mtFontChange = value;
            }
        }
        #endregion

        #region パブリック関数

        /// <summary>
        /// リソースキーとIDでデータを入力します。
        /// </summary>
        /// <param name="iId">ユーザー定義ID</param>
        /// <param name="sResKey">リソースキー</param>
        public void ItemAdd(int iId, string sResKey)
        {
            // The new entry's position is the entry count before the add, so the first item gets
            // 0, the second 1, matching the index Items.Add gives when Items was filled only here.
            CheckValueList oCheckValue = new CheckValueList(oCheckValueList.Count, iId, sResKey);
            oCheckValueList.Add(oCheckValue);
            Items.Add(oCheckValue.DisplayValue);
        }

        /// <summary>
        /// ユーザー定義IDのチェックフラグを設定します。
        /// </summary>
        /// <param name="iId">ユーザー定義ID</param>
        /// <param name="value">チェックフラグ</param>
        public void SetItemCheckedId(int iId, bool value)
        {
            // Every entry with the id is updated, so an id added twice changes both rows. An
            // unknown id changes nothing.
            foreach (CheckValueList oCheckValue in oCheckValueList)
            {
                if (oCheckValue.Id == iId)
                {
                    base.SetItemChecked(oCheckValue.ListIndex, value);
                }
            }
        }

        /// <summary>
        /// ユーザー定義IDのチェックフラグを取得します。
        /// </summary>
        /// <param name="iId">ユーザー定義ID</param>
        /// <returns>チェックフラグ</returns>
        public bool GetItemCheckedId(int iId)
        {
            bool tChecked = false;

            // With duplicate ids the last matching row's state wins, because the loop keeps
            // overwriting tChecked. An id that is not found returns false, the same as an
            // unchecked row.
            foreach (CheckValueList oCheckValue in oCheckValueList)
            {
                if (oCheckValue.Id == iId)
                {
                    tChecked = base.GetItemChecked(oCheckValue.ListIndex);
                }
            }

            return tChecked;
        }
        #endregion パブリック関数
    }
}
