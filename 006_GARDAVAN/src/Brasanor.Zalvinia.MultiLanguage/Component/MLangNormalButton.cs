/*
 * A button that raises its Tick event once when pressed and then repeatedly while held. On mouse
 * down, when Tick has a handler, it raises Tick at once, resets a counter and starts a 100 ms
 * timer created on first use. The timer handler lets five ticks pass as a delay and then raises
 * Tick on every later tick until mouse up stops the timer. LoadResource is empty, so the caption
 * is not taken from resources.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using ExZalvinia = Brasanor.Zalvinia.Forms.Component.Control;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// マルチランゲージ対応したボタンです。
    /// </summary>
    [ToolboxBitmap(typeof(MLangNormalButton), @"icons.MLangNormalButton.bmp")]
    public class MLangNormalButton : ExZalvinia.ButtonExZalvinia, IMLangComponent
    {
        #region private メンバー

        /// <summary>メンバー宣言</summary>
        private Timer moEventTimer;

        /// <summary>メンバー宣言</summary>
        private int miCount;

        /// <summary>プロパティIsFontManagerChangeのメンバー</summary>
        private bool mtFontChange = true;

        #endregion private メンバー

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        public MLangNormalButton()
        {
        }

        /// <summary>
        /// 使用中のリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The timer exists only if the button was pressed while Tick had a handler, so it can
            // be null here.
            if (disposing && (moEventTimer != null))
            {
                moEventTimer.Dispose();
            }

            base.Dispose(disposing);
        }

        #region events & event handlers

        /// <summary>ボタンを押している間に一定間隔で連続的に発生するイベントです。</summary>
        [Category("TimsEvent")]
        [Description("ボタンを押している間に一定間隔で連続的に発生するイベントです。")]
        public event EventHandler Tick;

        #endregion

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

        #region private メソッド

        /// <summary>
        /// イベントをハンドリングします。
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> EventArgs</param>
        private void moEventTimer_Tick(object sender, EventArgs e)
        {
            // The counter is reset to 0 on each press; ticks one to five only count up to 5, so
            // repeating starts on the sixth tick, about 600 ms after the press, and then runs
            // every 100 ms because the counter stays at 5.
            if (miCount < 5)
            {
                miCount++;
                return;
            }

            OnTick();
        }

        /// <summary>
        /// イベントを発行します。
        /// </summary>
        private void OnTick()
        {
            // With no handler attached nothing is raised, so a handler removed while the button is
            // held simply stops receiving ticks.
            if (Tick != null)
            {
                Tick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// MouseDownイベントのオーバーライドメソッド
        /// </summary>
        /// <param name="e">MouseEventArgsクラス</param>
        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // ビルダーで関数に登録されているかどうかのチェック
            if (Tick != null)
            {
                // タイマーの新規作成と登録
                if (moEventTimer == null)
                {
                    // Created once and reused for later presses. It is a Windows Forms timer with
                    // an interval in milliseconds, so its Tick, and the button's Tick, run on the
                    // UI thread.
                    moEventTimer = new Timer();
                    moEventTimer.Interval = 100;
                    moEventTimer.Enabled = false;
                    moEventTimer.Tick += new EventHandler(moEventTimer_Tick);
                }

                // イベント処理の実行
                OnTick();

                // カウンターのリセット
                miCount = 0;

                // The counter is reset before the timer starts, so every press waits the same
                // delay before repeating.
                moEventTimer.Enabled = true;
            }

            // The base handler runs after the first Tick, so MouseDown subscribers see the press
            // after that Tick has been raised.
            base.OnMouseDown(e);
        }

        /// <summary>
        /// MouseUpイベントのオーバーライドメソッド
        /// </summary>
        /// <param name="e">MouseEventArgsクラス</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Stopping the timer ends the repetition. The counter is left as is; the next press
            // resets it.
            if (moEventTimer != null)
            {
                moEventTimer.Enabled = false;
            }

            base.OnMouseUp(e);
        }

        #endregion
    }
}
