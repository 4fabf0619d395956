/*
 * Applies resource text to a menu or tool strip by walking its items and, recursively, their
 * drop-down items. Only items that implement IMenu are handled; an item that does not is skipped
 * together with everything under it. For each handled item, SetCommandResString builds the caption
 * from the resource key plus an optional hot key and sets the tooltip from its own key.
 */
using System.Windows.Forms;

namespace Brasanor.Zalvinia.MultiLanguage.Component.Menu
{
    /// <summary>
    /// MenuStripを多言語対応するクラスです。
    /// </summary>
    public static class MenuTool
    {
        /// <summary>
        /// リソースデータからメニューのテキストを取得して表示します。
        /// </summary>
        /// <param name="oMenuStrip">MenuStrip、または、ContexMenuStripのクラス</param>
        public static void SetMenuResString(ToolStrip oMenuStrip)
        {
            foreach (ToolStripItem oMenuItem in oMenuStrip.Items)
            {
                IMenu oMenu = oMenuItem as IMenu;

                // A separator or plain item that is not IMenu is skipped, and its drop-down
                // children are not visited either.
                if (oMenu != null)
                {
                    // メニューのテキストを設定します。
                    SetCommandResString(oMenu);

                    // 下位メニューのテキストを合わせます。
                    SetMenuItemResString(oMenuItem);
                }
            }
        }

        /// <summary>
        /// MenuItemの下位メニューの子子のテキストを合わせます。
        /// </summary>
        /// <param name="oMenuItem">メニューアイテム</param>
        public static void SetMenuItemResString(ToolStripItem oMenuItem)
        {
            ToolStripDropDownItem oDropDownItem = oMenuItem as ToolStripDropDownItem;

            // Only drop-down items have children, so for a plain button or other non-drop-down
            // item the recursion stops here.
            if (oDropDownItem != null)
            {
                foreach (ToolStripItem oDropDownMenuItem in oDropDownItem.DropDownItems)
                {
                    IMenu oMenu = oDropDownMenuItem as IMenu;

                    if (oMenu != null)
                    {
                        // メニューのテキストを設定します。
                        SetCommandResString(oMenu);

                        // 下位メニューのテキストを合わせます。
                        SetMenuItemResString(oDropDownMenuItem);
                    }
                }
            }
        }

        /// <summary>
        /// メニューのテキストを設定します。
        /// </summary>
        /// <param name="oMenu">設定を行うメニュー</param>
        public static void SetCommandResString(IMenu oMenu)
        {
            string sWord = string.Empty;

            // テキストの設定
            if (!string.IsNullOrEmpty(oMenu.ResKey))
            {
                // With an empty resource key the caption starts empty and can still get a hot key
                // below.
                sWord = ResManager.GetString(oMenu.ResKey);
            }

            // ホットキーのテキストを付ける
            if (!string.IsNullOrEmpty(oMenu.HotKey))
            {
                // Example: key text File with hot key F gives File(&F), where & marks F as the
                // keyboard accelerator. With no resource key the caption is just (&F).
                sWord = sWord + "(&" + oMenu.HotKey + ")";
            }

            // When both keys are empty the existing Text is kept instead of being blanked.
            if (sWord.Length > 0)
            {
                oMenu.SetText(sWord);
            }

            // Tooltipのテキストの設定
            if (!string.IsNullOrEmpty(oMenu.TooltipReskey))
            {
                // An empty tooltip key leaves the current tooltip untouched.
                oMenu.SetTooltipText(ResManager.GetString(oMenu.TooltipReskey));
            }
        }
    }
}
