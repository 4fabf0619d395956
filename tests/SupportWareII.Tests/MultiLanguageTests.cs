/*
 * Tests the multi-language resources and the WinForms controls built on them. ResManagerTests.Init
 * initializes ResManager from language files or a SQLite database under a chosen UI culture; the
 * other tests and CoreFolder call it to get a known starting language. The control tests build
 * real forms, switch ResManager.LangId, and check that captions, list items, menus, enum lists,
 * message box titles and the progress dialog pick up the new language text. ResManager is static,
 * so each test calls Init first instead of relying on the language another test left behind.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.MultiLanguage.Component;
using Brasanor.Zalvinia.MultiLanguage.Component.EnumTool;
using Brasanor.Zalvinia.MultiLanguage.Component.Menu;
using Brasanor.Zalvinia.MultiLanguage.Component.ProgressDialog;
using Xunit;

namespace SupportWareII.Tests
{
    public class ResManagerTests
    {
        /// <summary>UI カルチャを変えて言語リソースを初期化する (スタブの WMI は UI カルチャから OS 言語を返す)</summary>
        internal static void Init(E_LanguageResource eResource, string sCulture = "en-US")
        {
            // The UI culture is swapped only for the InitManager call and restored in finally, so
            // later code on this thread keeps its culture.
            var oCulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(sCulture);
            try { ResManager.InitManager(eResource); }
            finally { Thread.CurrentThread.CurrentUICulture = oCulture; }
        }

        [Fact]
        public void LanguageFilesGiveMessagesErrorsAndEncodings()
        {
            Init(E_LanguageResource.E_Res_File);
            // With en-US the initial language is English, and the available list puts Japanese
            // before English.
            Assert.Equal(E_LanguageId.E_Lang_English, ResManager.LangId);
            Assert.Equal(new[] { E_LanguageId.E_Lang_Japanese, E_LanguageId.E_Lang_English }, ResManager.AvailableIDList.ToArray());
            Assert.Equal("Output complete", ResManager.GetString("Res_Title_Outputcomplete"));
            Assert.Equal("The serial port cannot be opened.", ResManager.GetErrString("E10033"));
            Assert.Equal("German", ResManager.Enum2String(E_LanguageId.E_Lang_German));
            Assert.Equal(1252, ResManager.GetEncoding.CodePage);
            // Setting LangId reloads the messages and also changes GetEncoding, from code page
            // 1252 to a Japanese encoding.
            ResManager.LangId = E_LanguageId.E_Lang_Japanese;
            Assert.Equal("出力完了", ResManager.GetString("Res_Title_Outputcomplete"));
            Assert.Equal("ドイツ語", ResManager.Enum2String(E_LanguageId.E_Lang_German));
            Assert.Equal("ｱ", ResManager.GetEncoding.GetString(new byte[] { 0xB1 }));
            Assert.True(ResManager.IsUseLanguage(E_LanguageId.E_Lang_Japanese));
            Assert.False(ResManager.IsUseLanguage(E_LanguageId.E_Lang_German));
            // 無いキー、種類違いのキー
            Assert.Null(ResManager.GetString("No_Such_Key"));
            // Messages and errors are separate tables, so an error id is not found through
            // GetString.
            Assert.Null(ResManager.GetString("E10033"));
        }

        [Fact]
        public void MissingLanguageFileGivesInitMarks()
        {
            // de-DE selects German, which has no language file. Lookups then return the key
            // wrapped in the "**[E_Init]...**" marker instead of throwing.
            Init(E_LanguageResource.E_Res_File, "de-DE");
            Assert.Equal(E_LanguageId.E_Lang_German, ResManager.LangId);
            Assert.Equal("**[E_Init]Res_English**", ResManager.GetString("Res_English"));
            ResManager.LangId = E_LanguageId.E_Lang_English;
            Assert.Equal("English", ResManager.GetString("Res_English"));
            // Switching to a language without a file throws, and afterwards lookups return the
            // E_Init marker again instead of English text.
            Assert.Throws<FileNotFoundException>(() => ResManager.LangId = E_LanguageId.E_Lang_French);
            Assert.Equal("**[E_Init]Res_English**", ResManager.GetErrString("Res_English"));
        }

        [Fact]
        public void SqliteDatabaseGivesMessagesByLanguage()
        {
            // The database sits in a Lang folder beside the resource library's assembly.
            string sPath = Path.Combine(Path.GetDirectoryName(typeof(ResManager).Assembly.Location), "Lang", "Language.sqlite");
            try
            {
                // No database exists yet, so the list is empty and lookups return an E_DBError
                // marker that keeps the key as given, quote included.
                Init(E_LanguageResource.E_Res_SQLITE);
                Assert.Empty(ResManager.AvailableIDList);
                Assert.Equal("**[E_DBError]Key'1**", ResManager.GetString("Key'1"));
                // Pooled connections may keep the file open, so the pools are cleared before
                // deleting and again in finally.
                SQLiteConnection.ClearAllPools();
                File.Delete(sPath);
                using (var oConnection = new SQLiteConnection("Data Source=" + sPath))
                {
                    oConnection.Open();
                    var oCommand = oConnection.CreateCommand();
                    // In SQL the doubled quote stores the key Key'1. LangId 1 rows are the English
                    // text and LangId 0 the Japanese, as the later lookups show.
                    oCommand.CommandText = "CREATE TABLE ResTable(LangId INTEGER, MessageType TEXT, ResKey TEXT, Message TEXT);"
                        + "INSERT INTO ResTable VALUES (1, 'Message', 'Key''1', 'Hello'), (1, 'Error', 'Key''1', 'Failed'), (0, 'Message', 'Key''1', 'こんにちは');";
                    oCommand.ExecuteNonQuery();
                }
                // 初期化のときに開けなかった DB も、開けるようになれば言語が使える
                Assert.True(ResManager.IsUseLanguage(E_LanguageId.E_Lang_English));
                // Reinitializing loads the now-present database, so both languages become
                // available.
                Init(E_LanguageResource.E_Res_SQLITE);
                Assert.Equal(new[] { E_LanguageId.E_Lang_Japanese, E_LanguageId.E_Lang_English }, ResManager.AvailableIDList.ToArray());
                Assert.Equal("Hello", ResManager.GetString("Key'1"));
                Assert.Equal("Failed", ResManager.GetErrString("Key'1"));
                // Keys match exactly, so "Key" does not find "Key'1".
                Assert.Null(ResManager.GetString("Key"));
                ResManager.LangId = E_LanguageId.E_Lang_Japanese;
                Assert.Equal("こんにちは", ResManager.GetString("Key'1"));
                Assert.False(ResManager.IsUseLanguage(E_LanguageId.E_Lang_German));
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                // Deleting the file leaves the next run without a database, which the first
                // assertions expect.
                File.Delete(sPath);
            }
        }
    }

    public class MultiLanguageControlTests
    {
        /// <summary>
        /// DisplayValue reads the resource on each access, so the tree shows the current language's
        /// text for Key.
        /// </summary>
        class LangNode : TreeNode, IMLangTreeViewNode
        {
            public string Key;
            public string DisplayValue { get { return ResManager.GetString(Key); } }
        }

        class LangMenuItem : MenuItemBase
        {
            /// <summary>
            /// The parameterless constructor gives a menu item with no resource key, whose Text
            /// must survive relabeling.
            /// </summary>
            public LangMenuItem() { }
            public LangMenuItem(string sResKey, string sHotKey, string sTooltipReskey) : base(sResKey, sHotKey, sTooltipReskey, "") { }
            public override void ExecuteCommand(object sender) { }
        }

        /// <summary>
        /// The numeric values 300 and 9600 are what EnumInfoNumeric shows before the resource text.
        /// </summary>
        enum Rate { R300 = 300, R9600 = 9600 }

        /// <summary>
        /// Builds a form with one of each multi-language control, nesting a radio button in a group
        /// box and a page in a tab control. It then switches to Japanese and checks that one
        /// CallLoadResource relabels them all while keeping selections.
        /// </summary>
        [Fact]
        public void FormControlsRelabelWhenTheLanguageChanges()
        {
            ResManagerTests.Init(E_LanguageResource.E_Res_File);
            using (var oForm = new MLangForm { ResKey = "Res_MeasurementResult" })
            {
                var oButton = new MLangButton { ResKey = "Res_Title_Outputcomplete" };
                var oLabel = new MLangLabel { ResKey = "Res_SheetName_Data", Top = 30 };
                var oCheck = new MLangCheckBox { ResKey = "Res_SP_Parity_Odd", Top = 60 };
                var oRadio = new MLangRadioButton { ResKey = "Res_SP_Parity_Even", Top = 20 };
                var oGroup = new MLangGroupBox { ResKey = "Res_MeasurementConditionChange", Top = 90 };
                oGroup.Controls.Add(oRadio);
                var oPage = new MLangTabPage { ResKey = "Res_SheetName_Result" };
                var oTab = new MLangTabControl { Left = 200 };
                oTab.TabPages.Add(oPage);
                var oCombo = new MLangComboBox { Top = 200, DropDownStyle = ComboBoxStyle.DropDownList };
                var oList = new MLangListBox { Top = 230 };
                var oEnumCombo = new MLangEnumComboBox { Top = 320 };
                var oTree = new MLangTreeView { Left = 200, Top = 200 };
                oTree.Nodes.Add(new LangNode { Key = "Res_CurveNameRoughness" });
                var oCheckedList = new MLangCheckedListBox { Left = 400 };
                var oMenu = new MenuStrip();
                oMenu.Items.Add(new LangMenuItem("Language", "L", "Res_SystemTitle"));
                // キーの無いメニュー、データソースでなく項目を直に入れたリストもある
                oMenu.Items.Add(new LangMenuItem { Text = "Plain" });
                var oPlainCombo = new MLangComboBox { Top = 260 };
                oPlainCombo.Items.Add("A");
                var oPlainList = new MLangListBox { Top = 290 };
                oPlainList.Items.Add("B");
                oForm.Controls.AddRange(new Control[] { oButton, oLabel, oCheck, oGroup, oTab, oCombo, oList, oEnumCombo, oTree, oCheckedList, oMenu, oPlainCombo, oPlainList });
                // Each resource key is paired with the value that SelectedValue uses, so selecting
                // 1 shows the "Odd" text.
                oCombo.ResKeyList(new ResKeyCollection { { "Res_SP_Parity_None", 0 }, { "Res_SP_Parity_Odd", 1 } });
                oList.ResKeyList(new ResKeyCollection { { "Res_SheetName_Data", 0 } });
                oEnumCombo.InitData(typeof(E_LanguageId));
                // The checked list keys items by the id 7, not by position, for both adding and
                // checking.
                oCheckedList.ItemAdd(7, "Res_English");
                oCheckedList.SetItemCheckedId(7, true);
                // The form is shown before selection, so the combo boxes have handles and
                // SelectedValue takes effect.
                oForm.Show();
                oCombo.SelectedValue = 1;
                oEnumCombo.SelectedValue = E_LanguageId.E_Lang_German;
                MenuTool.SetMenuResString(oMenu);
                Assert.Equal("Measurement result", oForm.Text);
                Assert.Equal("Output complete", oButton.Text);
                Assert.Equal("Odd", oCombo.Text);
                Assert.Equal("German", oEnumCombo.Text);
                // The resource key "Language" with hot key "L" gives text followed by "(&L)".
                Assert.Equal("Language(&L)", oMenu.Items[0].Text);
                Assert.True(oCheckedList.GetItemCheckedId(7));
                Assert.Equal("English", oCheckedList.Items[0]);

                // Font changing is on only during the reload, so the 11-point size reaches the
                // controls and the flag is cleared in finally.
                FontManager.IsChangeFontSize = true;
                FontManager.SystemFontSize = 11f;
                try
                {
                    ResManager.LangId = E_LanguageId.E_Lang_Japanese;
                    MultiLangTool.CallLoadResource(oForm);
                    MenuTool.SetMenuResString(oMenu);
                }
                finally
                {
                    FontManager.IsChangeFontSize = false;
                }
                // Pending window messages are processed so the relabeled text is in place before
                // the assertions.
                Application.DoEvents();
                Assert.Equal("測定結果", oForm.Text);
                Assert.Equal("出力完了", oButton.Text);
                Assert.Equal("データ", oLabel.Text);
                Assert.Equal("奇数", oCheck.Text);
                Assert.Equal("測定条件", oGroup.Text);
                Assert.Equal("偶数", oRadio.Text);
                Assert.Equal("結果", oPage.Text);
                Assert.Equal("奇数", oCombo.Text);
                Assert.Equal("データ", oList.GetItemText(oList.Items[0]));
                Assert.Equal("ドイツ語", oEnumCombo.Text);
                // Relabeling rebuilds the text only, and the selected enum value stays German.
                Assert.Equal(E_LanguageId.E_Lang_German, oEnumCombo.SelectedValue);
                Assert.Equal("粗さ曲線", oTree.Nodes[0].Text);
                Assert.Equal("言語(&L)", oMenu.Items[0].Text);
                Assert.Equal("Plain", oMenu.Items[1].Text);
                Assert.Equal("A", oPlainCombo.Items[0]);
                Assert.Equal("SupportWare II", oMenu.Items[0].ToolTipText);
                Assert.Equal(11f, oButton.Font.Size);
            }
        }

        [Fact]
        public void EnumInfoListsFollowTheLanguage()
        {
            ResManagerTests.Init(E_LanguageResource.E_Res_File);
            // Index 1 of the E_LanguageId list is English. Design holds the fixed design-time text
            // and DisplayWord the current language's text.
            var oInfo = EnumInfo.GetList(typeof(E_LanguageId))[1];
            Assert.Equal(new object[] { E_LanguageId.E_Lang_English, "英語", "Res_English", "English" }, new[] { oInfo.Value, oInfo.Design, oInfo.ResKey, oInfo.DisplayWord });
            var oRates = EnumInfoNumeric.GetList(typeof(Rate), "Res_SP_DataFormat_Text");
            ResManager.LangId = E_LanguageId.E_Lang_Japanese;
            Assert.Equal("英語", oInfo.DisplayWord);
            // The numeric list joins each value with the resource text, so 9600 and the Japanese
            // "テキスト" give "9600テキスト".
            Assert.Equal("9600テキスト", oRates[1].DisplayWord);
            // A non-enum type or a null type is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => EnumInfo.GetList(typeof(string)));
            Assert.Throws<ArgumentException>(() => EnumInfoNumeric.GetList(null, ""));
        }

        [Fact]
        public void MessageBoxTakesItsTitleFromTheResources()
        {
            ResManagerTests.Init(E_LanguageResource.E_Res_File);
            string sTitle = null;
            // A WinForms timer ticks on the UI thread, and the modal message box's own message
            // loop keeps it running while ShowYesNoDialog blocks.
            using (var oTimer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // 表示されたメッセージボックスを見つけて「はい」で閉じる
                oTimer.Tick += (s, e) =>
                {
                    // The only modal form open at that point is the message box, so its Text is
                    // the title being checked.
                    var oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (oBox != null)
                    {
                        sTitle = oBox.Text;
                        oBox.DialogResult = DialogResult.Yes;
                    }
                };
                oTimer.Start();
                // Closing with Yes makes ShowYesNoDialog return true. The title comes from the
                // first resource key.
                Assert.True(MLangMessageBox.ShowYesNoDialog("Res_Title_Outputcomplete", "J00001", "extra"));
            }
            Assert.Equal("Output complete", sTitle);
        }

        [Fact]
        public void ProgressDialogShowsCancelsAndCloses()
        {
            ResManagerTests.Init(E_LanguageResource.E_Res_File);
            // The three keys set the dialog title, the message and the cancel confirmation.
            // Disposing the manager at the end of the using closes any dialog left open.
            using (var oManager = new ProgressDialogManager(null, "Res_SystemTitle", "Res_Communicating", "Res_Confirm_Cancel"))
            {
                int iCanceled = 0;
                oManager.ProgressCancel += (s, e) => iCanceled++;
                oManager.Start();
                // 表示される前に設定した値と形も、表示されたダイアログに出る
                oManager.Value = 30;
                oManager.ProgressStyle = ProgressBarStyle.Continuous;
                FrmProgressDialog oDialog = null;
                // The dialog appears asynchronously, so the test polls the open forms every 100 ms
                // for up to 100 tries (about 10 seconds).
                for (int i = 0; i < 100 && oDialog == null; i++)
                {
                    Thread.Sleep(100);
                    oDialog = Application.OpenForms.OfType<FrmProgressDialog>().FirstOrDefault(f => f.Visible);
                }
                Assert.NotNull(oDialog);
                var oBar = oDialog.Controls.OfType<ProgressBar>().Single();
                Assert.Equal(new object[] { 30, ProgressBarStyle.Continuous }, new object[] { oBar.Value, oBar.Style });
                oManager.ProgressStyle = ProgressBarStyle.Marquee;
                // Once the dialog is visible, later changes to the style and value reach its
                // progress bar.
                Assert.Equal(ProgressBarStyle.Marquee, oBar.Style);
                oManager.Value = 40;
                Assert.Equal("SupportWare II", oDialog.Text);
                Assert.Contains(oDialog.Controls.Cast<Control>(), c => c.Text == "Communicating with the machine...");
                Assert.Equal(40, oDialog.Controls.OfType<ProgressBar>().Single().Value);
                // 表示されたダイアログのキャンセルで ProgressCancel が一度だけ起きる
                oDialog.Invoke(new MethodInvoker(() => oDialog.Controls.OfType<Button>().Single().PerformClick()));
                Assert.Equal(1, iCanceled);
                oManager.Stop();
                // After Stop the dialog is either disposed or hidden.
                Assert.True(oDialog.IsDisposed || !oDialog.Visible);
            }
        }
    }
}
