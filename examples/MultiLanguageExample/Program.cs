/*
 * A WinForms demo that builds one form from the multi-language controls and switches it between
 * English and Japanese. It loads resources from files, sets each control's ResKey and wires the
 * button and the language combo to one switch action. That action changes ResManager.LangId and
 * reloads the whole form. Command-line pairs can schedule a switch or a close, and every switch
 * prints the main texts to the console.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brasanor.Zalvinia.Forms.Component.Control;
using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.MultiLanguage.Component;

namespace MultiLanguageExample
{
    /// <summary>
    /// 多言語コントロールの例: 言語ボタン (または --switch-after-ms N) で英語と日本語を切り替える。
    /// --exit-after-ms N で N ミリ秒後に終了する (画面なしの実行用)。
    /// </summary>
    static class Program
    {
        /// <summary>
        /// STAThread is needed for the WinForms message loop and the controls' COM-based parts.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The resource manager is set up before any MLang control is created or reads a key.
            ResManager.InitManager(E_LanguageResource.E_Res_File);
            Application.EnableVisualStyles();

            var oForm = new MLangForm { ResKey = "Res_SystemTitle", ClientSize = new Size(420, 245) };
            var oTitle = new TitlePanel { Dock = DockStyle.Top, Height = 40, BackColor = Color.SteelBlue, ForeColor = Color.White };
            var oLabel = new MLangLabel { ResKey = "Res_MeasurementConditionChange", Location = new Point(12, 52), AutoSize = true };
            var oCombo = new MLangComboBox { Location = new Point(200, 48), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            var oGroup = new MLangGroupBox { ResKey = "Res_MeasurementResult", Location = new Point(12, 80), Size = new Size(180, 110) };
            string[] sRadioKeys = { "Res_MeasType_Profile", "Res_MeasType_Roughness", "Res_MeasType_Waviness" };
            for (int i = 0; i < sRadioKeys.Length; i++)
            {
                // Radio buttons sit at y = 22, 50 and 78, and only i == 1, the roughness button,
                // starts checked.
                oGroup.Controls.Add(new MLangRadioButton { ResKey = sRadioKeys[i], Location = new Point(10, 22 + i * 28), AutoSize = true, Checked = i == 1 });
            }
            var oTab = new MLangTabControl { Location = new Point(200, 80), Size = new Size(200, 110) };
            oTab.TabPages.Add(new MLangTabPage { ResKey = "Res_SheetName_Data" });
            oTab.TabPages.Add(new MLangTabPage { ResKey = "Res_SheetName_Result" });
            oTab.TabPages[0].Controls.Add(new MLangCheckBox { ResKey = "Res_CurveNameRoughness", Location = new Point(8, 10), AutoSize = true, Checked = true });
            var oLanguage = new MLangEnumComboBox { Location = new Point(12, 205), Width = 180 };
            var oButton = new MLangButton { ResKey = "Language", Location = new Point(200, 203), Size = new Size(120, 35) };
            oForm.Controls.AddRange(new Control[] { oLabel, oCombo, oGroup, oTab, oLanguage, oButton, oTitle });

            oCombo.ResKeyList(new ResKeyCollection { { "Res_SP_Parity_None", 0 }, { "Res_SP_Parity_Even", 2 }, { "Res_SP_Parity_Odd", 1 } });
            oLanguage.InitData(typeof(E_LanguageId));
            // The combo starts on the language that ResManager is already using.
            oLanguage.SelectedValue = ResManager.LangId;

            // 言語を変えてフォーム全体を読み直す
            Action<E_LanguageId> oSwitch = eLangId =>
            {
                // A language that is not in use, or is already current, returns at once, so the
                // form is not reloaded.
                if (!ResManager.IsUseLanguage(eLangId) || eLangId == ResManager.LangId) return;
                ResManager.LangId = eLangId;
                MultiLangTool.CallLoadResource(oForm);
                // The title is set through GetString, not a ResKey, so it must be read again after
                // each reload.
                oTitle.TitleText = ResManager.GetString("Res_Certificate_Infomation");
                // This keeps the combo in step when the switch came from the button.
                oLanguage.SelectedValue = eLangId;
                Console.WriteLine(ResManager.LangId + ": " + oForm.Text + " | " + oLabel.Text + " | " + oGroup.Text + " | " + oCombo.Text + " | " + oButton.Text);
            };
            oTitle.TitleText = ResManager.GetString("Res_Certificate_Infomation");
            // Japanese goes to English, and any other current language goes to Japanese.
            oButton.Click += (s, e) => oSwitch(ResManager.LangId == E_LanguageId.E_Lang_Japanese ? E_LanguageId.E_Lang_English : E_LanguageId.E_Lang_Japanese);
            oLanguage.SelectionChangeCommitted += (s, e) => oSwitch((E_LanguageId)oLanguage.SelectedValue);
            Console.WriteLine(ResManager.LangId + ": " + oForm.Text + " | " + oLabel.Text + " | " + oGroup.Text + " | " + oCombo.Text + " | " + oButton.Text);

            // The loop reads args as flag and value pairs. With "--switch-after-ms 500
            // --exit-after-ms 1500", i = 0 schedules the switch, i = 1 skips because
            // "--exit-after-ms" is not a number, and i = 2 schedules the exit.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                int iMs;
                if (!int.TryParse(args[i + 1], out iMs)) continue;
                // PerformClick goes through the same Click handler as a real press.
                if (args[i] == "--switch-after-ms") After(iMs, () => oButton.PerformClick());
                if (args[i] == "--exit-after-ms") After(iMs, oForm.Close);
            }
            // Timers started above only tick once this message loop runs.
            Application.Run(oForm);
        }

        /// <summary>指定ミリ秒後に UI スレッドで一度だけ実行する</summary>
        static void After(int iMs, Action oAction)
        {
            // Math.Max keeps the interval at least 1, because a WinForms Timer rejects an interval
            // of zero or below. An input of 0 runs after about 1 ms.
            var oTimer = new Timer { Interval = Math.Max(1, iMs) };
            // The timer stops before the action runs, so the action fires only once.
            oTimer.Tick += (s, e) => { oTimer.Stop(); oAction(); };
            oTimer.Start();
        }
    }
}
