/*
 * Paints a panel with a diagonal gradient from BackColor to white, a two-pixel frame and a title
 * string at a fixed offset. Setting TitleText repaints at once. Resizes are coalesced into a
 * single Invalidate on the next Application.Idle, with resizeEeventArgs acting only as a null or
 * non-null pending flag.
 */
namespace Brasanor.Zalvinia.Forms.Component.Control
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;

	/// <summary>
	/// パネルです。
	/// </summary>
    [System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.Panel))]
    public class TitlePanel : System.Windows.Forms.Panel
    {
        #region Member

        private string panelTitleText;

        private EventArgs resizeEeventArgs;

        private System.ComponentModel.Container components = null;

        #endregion // Member

        #region Constructor

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public TitlePanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #endregion  // Constructor

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion // コンポーネント デザイナで生成されたコード

        #region プロパティ

        /// <summary>
        /// プロパティです。
        /// </summary>
        [
        DefaultValue(""), 
        Category("表示"), 
        Description("パネル上に表示するテキストです。")
        ]
        public string TitleText
        {
            get
            {
                return this.panelTitleText;
            }

            set
            {
                this.panelTitleText = value;
                // Invalidate makes the new title appear at once.
                this.Invalidate();
            }
        }

        #endregion // プロパティ

        #region イベント処理

        /// <summary>
        /// Paintイベントです。
        /// </summary>
        /// <param name="e">イベント引数を表します。</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Panel drawing happens before base.OnPaint, so Paint event handlers draw over it.
            this.DrawPanel(e.Graphics);
            base.OnPaint(e);
        }

        /// <summary>
        /// 処理です。
        /// </summary>
        /// <param name="g">引数です。</param>
        private void DrawPanel(Graphics g)
        {
            Rectangle rectClient = this.ClientRectangle;
            
            // 枠 (上下左右 2 ピクセル) を除くと空になる大きさではグラデーションのブラシを作れない
            if ((rectClient.Width <= 4) || (rectClient.Height <= 4))
            {
                return;
            }

            // Example for a 200x100 client: the gradient covers (2,2,196,96), starting at
            // BackColor in the top-left and ending white in the bottom-right.
            rectClient.Inflate(-2, -2);

            var brushDraw = new LinearGradientBrush(rectClient,
                                                    this.BackColor, 
                                                    Color.White,
                                                    LinearGradientMode.ForwardDiagonal);
            g.FillRectangle(brushDraw, rectClient);
            brushDraw.Dispose();

            // DrawRectangle covers x through x+Width. Shrinking by one and then inflating gives
            // (1,1,197,97), a white line just outside the fill; the next Inflate gives
            // (0,0,199,99), a BackColor line at the client edge.
            rectClient.Width -= 1;
            rectClient.Height -= 1;
            rectClient.Inflate(1, 1);

            var penWhite = new Pen(Color.White, 1);
            g.DrawRectangle(penWhite, rectClient);
            penWhite.Dispose();

            rectClient.Inflate(1, 1);

            var penBack = new Pen(this.BackColor, 1);
            g.DrawRectangle(penBack, rectClient);
            penBack.Dispose();

            var brushText = new SolidBrush(this.ForeColor);

            // The title is drawn antialiased at a fixed (10,10) offset, whatever the alignment or
            // padding.
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.DrawString(this.TitleText,
                         this.Font,
                         brushText,
                         10f, 
                         10f);
            brushText.Dispose();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Only the first resize since the last idle subscribes, so a burst of resizes shares
            // one repaint.
            if (this.resizeEeventArgs == null)
            {
                this.resizeEeventArgs = e;
                Application.Idle += new EventHandler(this.OnIdleInvalidate);
            }
        }

        private void OnIdleInvalidate(object s, EventArgs e)
        {
            if (this.resizeEeventArgs != null)
            {
                this.Invalidate();
                this.resizeEeventArgs = null;
                Application.Idle -= new EventHandler(this.OnIdleInvalidate);
            }
        }

        #endregion // イベント処理
    }
}
