namespace Brasanor.Zalvinia.Forms.Component.Control
{
    using System.Windows.Forms;

    // Zalvinia 共通の基底コントロール群です。
    // MLang* コントロールと MenuButton がこれらを継承します。

    /// <summary>ボタンの基底コントロールです。</summary>
    public class ButtonExZalvinia : Button { }

    /// <summary>チェックボックスの基底コントロールです。</summary>
    public class CheckBoxExZalvinia : CheckBox { }

    /// <summary>チェックリストボックスの基底コントロールです。</summary>
    public class CheckedListBoxExZalvinia : CheckedListBox { }

    /// <summary>コンボボックスの基底コントロールです。</summary>
    public class ComboBoxExZalvinia : ComboBox { }

    /// <summary>グループボックスの基底コントロールです。</summary>
    public class GroupBoxExZalvinia : GroupBox { }

    /// <summary>ラベルの基底コントロールです。</summary>
    public class LabelExZalvinia : Label { }

    /// <summary>リストボックスの基底コントロールです。</summary>
    public class ListBoxExZalvinia : ListBox { }

    /// <summary>データグリッドビューの基底コントロールです。</summary>
    public class DataGridViewExZalvinia : DataGridView { }

    /// <summary>ツリービューの基底コントロールです。</summary>
    public class TreeViewExZalvinia : TreeView { }
}
