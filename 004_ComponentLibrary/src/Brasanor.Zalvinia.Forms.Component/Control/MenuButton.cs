/*
 * Draws a self-painted button clipped to a rounded rectangle, whose look depends on a hover/press
 * state and on Enabled and Focused. The mouse, click and enabled-change overrides set btnState and
 * call Invalidate. OnPaint then reads btnState in DrawButton, which picks a colour pair, fills the
 * control Region with a solid colour plus a fading vertical highlight, and draws the text on top.
 * GetButtonRegionPath builds the rounded outline both for the window Region (constructor and
 * OnResize) and, inset by one pixel, for the highlight. Resizes are coalesced into a single
 * repaint on the next Application.Idle, and a nested designer hides image and flat-style
 * properties from the property grid.
 */
namespace Brasanor.Zalvinia.Forms.Component.Control
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms.Design;

    /// <summary>
    /// メニューボタンです。
    /// </summary>
    [Designer(typeof(MenuButton.RoundCornerButtonDesigner))]
    [ToolboxBitmap(typeof(Button))]
    public class MenuButton : ButtonExZalvinia
    {
        /// <summary>
        /// Current visual state. It is set only by the event overrides below and read by DrawButton
        /// and DrawButtonText to pick colours and the text offset.
        /// </summary>
        private ButtonState btnState;

        #region Member

        /// <summary>
        /// Non-null while a repaint is queued for the next Application.Idle. Its value is only
        /// compared with null, so it acts as a pending flag that stops OnResize from subscribing
        /// twice.
        /// </summary>
        private EventArgs resizeEeventArgs;

        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose(true).
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Colour pair used in Normal state when the control is enabled and focused. In every pair,
        /// From is the solid fill and To is the colour of the top highlight (see DrawButton); both
        /// default to white here.
        /// </summary>
        private Color mcSelectedColorFrom = Color.White;
        private Color mcSelectedColorTo = Color.White;

        /// <summary>
        /// Pair used while btnState is Pressed: a black fill with a silver highlight by default.
        /// </summary>
        private Color mcClickColorFrom = Color.Black;
        private Color mcClickColorTo = Color.Silver;

        /// <summary>
        /// Pair used while btnState is Hover, whatever Enabled or Focused are.
        /// </summary>
        private Color mcMouseColorFrom = Color.White;
        private Color mcMouseColorTo = Color.White;

        #endregion // Member

        #region Constructor

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public MenuButton()
        {
            // このメソッド呼び出しはデザイナで必要です。
            InitializeComponent();

            // Starting in Normal means the first paint uses BackColor, or the disabled or focused
            // pair.
            btnState = ButtonState.Normal;

            // Clips the window to the rounded outline at the current client size. OnResize
            // rebuilds it on every size change, so this only covers the initial size.
            this.Region = new Region(this.GetButtonRegionPath(0, 0));
        }

        #endregion // Constructor

        /// <summary>
        /// 使用中のリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are disposed only when called with disposing true, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Property

        /// <summary>
        /// 選択時のバックカラーのグラデーション開始色
        /// </summary>
        [
        Category("カスタム背景色"),
        Description("選択時のバックカラーのグラデーション開始色")
        ]
        public Color SelectedBackColorFrom
        {
            get
            {
                return this.mcSelectedColorFrom;
            }

            set
            {
                // None of the colour setters call Invalidate, so a new colour shows only on the
                // next repaint caused elsewhere, such as a state change or a resize.
                this.mcSelectedColorFrom = value;
            }
        }

        /// <summary>
        /// 選択時のバックカラーのグラデーション終了色
        /// </summary>
        [
        Category("カスタム背景色"),
        Description("選択時のバックカラーのグラデーション終了色")
        ]
        public Color SelectedBackColorTo
        {
            get
            {
                return this.mcSelectedColorTo;
            }

            set
            {
                this.mcSelectedColorTo = value;
            }
        }

        /// <summary>
        /// クリック時の開始色
        /// </summary>
        [
        Category("カスタム背景色"),
        Description("クリック時の開始色")
        ]
        public Color ClickedBackColorFrom
        {
            get
            {
                return this.mcClickColorFrom;
            }

            set
            {
                this.mcClickColorFrom = value;
            }
        }

        /// <summary>
        /// クリック時の終了色
        /// </summary>
        [
        Category("カスタム背景色"),
        Description("クリック時の終了色")
        ]
        public Color ClickedBackColorTo
        {
            get
            {
                return this.mcClickColorTo;
            }

            set
            {
                this.mcClickColorTo = value;
            }
        }

        /// <summary>
        /// マウスポインタが上に来たときのバックカラーのグラデーション開始色
        /// </summary>
        [
        Category("カスタム背景色"),
        Description("マウスポインタが上に来たときのバックカラーのグラデーション開始色")
        ]
        public Color MouseBackColorFrom
        {
            get
            {
                return this.mcMouseColorFrom;
            }

            set
            {
                this.mcMouseColorFrom = value;
            }
        }

        /// <summary>
        /// マウスポインタが上に来たときのバックカラーのグラデーション終了色
        /// </summary>
        [
        Category("カスタム背景色"),
        Description("マウスポインタが上に来たときのバックカラーのグラデーション終了色")
        ]
        public Color MouseBackColorTo
        {
            get
            {
                return this.mcMouseColorTo;
            }

            set
            {
                this.mcMouseColorTo = value;
            }
        }

        #endregion // Property

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

#endregion

        #region Event

        /// <summary>
        /// コントロールからポインターが離れたときに発生するイベントです。
        /// </summary>
        /// <param name="e">イベント データと共に、コントロールから離れたカーソルを格納します。</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Leaving always returns to Normal, even from Pressed.
            btnState = ButtonState.Normal;
            this.Invalidate();
        }

        /// <summary>
        /// ポインターがコントロールの境界内に入ったときに発生するイベントです。
        /// </summary>
        /// <param name="e">イベント データと共に、コントロールに入ったカーソル格納します。</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // Hover is set without checking Enabled, and DrawButton paints Hover and Pressed
            // without checking it either.
            btnState = ButtonState.Hover;
            this.Invalidate();
        }

        /// <summary>
        /// ポインタが、フォーカスがある状態でコントロール上にあるとき、マウス ボタンを押したときに発生します。
        /// </summary>
        /// <param name="e">イベント データを格納します。</param>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only the left button gives the pressed look; right or middle presses keep the
            // current state.
            if (e.Button == MouseButtons.Left)
            {
                btnState = ButtonState.Pressed;
                this.Invalidate();
            }
        }

        /// <summary>
        /// ポインタが、フォーカスがある状態でコントロール上にあるとき、マウス ポインタを移動したときに発生します。
        /// </summary>
        /// <param name="e">イベント データを格納します。</param>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Rectangle rectClient = this.ClientRectangle;

            // e.X and e.Y are client coordinates, so this tests whether the pointer is still over
            // the control as it moves.
            if (rectClient.Contains(e.X, e.Y))
            {
                // Moving back inside while the mouse is captured, with the button still held after
                // dragging out, switches from Hover back to Pressed.
                if (this.Capture && (btnState == ButtonState.Hover))
                {
                    btnState = ButtonState.Pressed;
                    this.Invalidate();
                }
            }
            else
            {
                // Dragging out with the button held drops Pressed to Hover, so the control no
                // longer looks pushed while the pointer is outside.
                if (btnState == ButtonState.Pressed)
                {
                    btnState = ButtonState.Hover;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Clickイベントです。
        /// </summary>
        /// <param name="e">イベント引数を表します。</param>
        protected override void OnClick(EventArgs e)
        {
            // Click is where a Pressed state ends. MousePosition is in screen coordinates, and
            // PointToClient converts it, so the new state is Hover if the cursor is still over the
            // control and Normal otherwise.
            if (this.ClientRectangle.Contains(this.PointToClient(MousePosition)))
            {
                btnState = ButtonState.Hover;
            }            
            else
            {
                btnState = ButtonState.Normal;
            }

            this.Invalidate();
            
            base.OnClick(e);
        }

        /// <summary>
        /// EnabledProertyが変更されたときに送信されます。
        /// </summary>
        /// <param name="e">イベント引数を表します。</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // Any change of Enabled resets to Normal, the only state whose drawing checks Enabled
            // and Focused.
            btnState = ButtonState.Normal;
            this.Invalidate();
        }

        /// <summary>
        /// ＧｒａｐｈｉｃｓＰａｔｈを作る
        /// </summary>
        /// <param name="inflate"></param>
        /// <param name="lineWidth"></param>
        /// <returns></returns>
        private GraphicsPath GetButtonRegionPath(int inflate, int lineWidth)
        {
            // Builds a closed rounded rectangle from four straight edges and four quarter arcs of
            // a 10x10 ellipse (corner radius 5). A positive inflate grows every side and a
            // negative one shrinks it; lineWidth trims only the right and bottom edges. Example
            // with a 100x30 client and inflate -1: rect becomes (1,1,98,28), the top edge runs
            // from x 6 to 94 at y 1, and the top-right arc sits in the box (89,1,10,10).
            Rectangle rect = ClientRectangle;

            if (inflate != 0)
            {
                rect.Inflate(inflate, inflate);
            }

            if (lineWidth != 0)
            {
                rect.Width -= lineWidth;
                rect.Height -= lineWidth;
            }

            Size roundEdgeSize = new Size(10, 10);

            var path = new GraphicsPath();

            // Edges and arcs are added clockwise from the top edge, so each arc joins the end of
            // the previous line. GDI+ angles run clockwise from the positive x axis, so 270 is the
            // top of the ellipse.
            path.AddLine(rect.Left + roundEdgeSize.Width / 2, rect.Top, rect.Right - roundEdgeSize.Width / 2, rect.Top);
            path.AddArc(rect.Right - roundEdgeSize.Width, rect.Top, roundEdgeSize.Width, roundEdgeSize.Height, 270.0f, 90.0f);
            path.AddLine(rect.Right, rect.Top + roundEdgeSize.Height / 2, rect.Right, rect.Bottom - roundEdgeSize.Height / 2);
            path.AddArc(rect.Right - roundEdgeSize.Width, rect.Bottom - roundEdgeSize.Height, roundEdgeSize.Width, roundEdgeSize.Height, 0.0f, 90.0f);
            path.AddLine(rect.Right - roundEdgeSize.Width / 2, rect.Bottom, rect.Left + roundEdgeSize.Width / 2, rect.Bottom);
            path.AddArc(rect.Left, rect.Bottom - roundEdgeSize.Height, roundEdgeSize.Width, roundEdgeSize.Height, 90.0f, 90.0f);
            path.AddLine(rect.Left, rect.Bottom - roundEdgeSize.Height / 2, rect.Left, rect.Top + roundEdgeSize.Height / 2);
            path.AddArc(rect.Left, rect.Top, roundEdgeSize.Width, roundEdgeSize.Height, 180.0f, 90.0f);
            // CloseFigure joins the last arc back to the start of the top edge.
            path.CloseFigure();

            // The caller owns the returned path.
            return path;
        }

        /// <summary>
        /// セルフドローのボタンを描画します。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // All painting is done here. base.OnPaint is not called, so the base class drawing and
            // any Paint event handlers do not run.
            this.DrawButton(e.Graphics);
        }

        /// <summary>
        /// 処理です。
        /// </summary>
        /// <param name="g">引数です。</param>
        private void DrawButton(Graphics g)
        {
            // Only Normal is split further: disabled first, then focused, then plain. Hover and
            // Pressed ignore Enabled and Focused.
            switch (btnState)
            {
                case ButtonState.Normal:
                    if (!this.Enabled)
                    {
                        DrawDisabledButton(g);
                    }
                    else
                    {
                        if (this.Focused)
                        {
                            DrawFoucusedButton(g);
                        }
                        else
                        {
                            DrawNormalButton(g);
                        }
                    }
                    break;
                case ButtonState.Hover:
                    DrawHoverButton(g);
                    break;
                case ButtonState.Pressed:
                    DrawPressedButton(g);
                    break;
            }

            // Text is drawn after the background in every state so that it lies on top.
            DrawButtonText(g);
        }

        /// <summary>
        /// 処理です。
        /// </summary>
        /// <param name="g">引数です。</param>
        private void DrawNormalButton(Graphics g)
        {
            // The normal look is BackColor with a white highlight.
            this.DrawButton(g,
                            this.BackColor,
                            Color.White);
        }

        /// <summary>
        /// 処理です。
        /// </summary>
        /// <param name="g">引数です。</param>
        private void DrawDisabledButton(Graphics g)
        {
            // The disabled look uses the system dark control colour, whatever BackColor is.
            this.DrawButton(g,
                            SystemColors.ControlDark,
                            Color.White);
        }

        /// <summary>
        /// 処理です。
        /// </summary>
        /// <param name="g">引数です。</param>
        private void DrawFoucusedButton(Graphics g)
        {
            this.DrawButton(g,
                            this.SelectedBackColorFrom,
                            this.SelectedBackColorTo);
        }

        /// <summary>
        /// 処理です。
        /// </summary>
        /// <param name="g">引数です。</param>
        private void DrawHoverButton(Graphics g)
        {
            this.DrawButton(g,
                            this.MouseBackColorFrom,
                            this.MouseBackColorTo);
        }

        /// <summary>
        /// 処理です。
        /// </summary>
        /// <param name="g">引数です。</param>
        private void DrawPressedButton(Graphics g)
        {
            this.DrawButton(g,
                            this.ClickedBackColorFrom,
                            this.ClickedBackColorTo);
        }

        /// <summary>
        /// 処理です。
        /// </summary>
        /// <param name="g">引数です。</param>
        /// <param name="colorBack">引数です。</param>
        /// <param name="colorGradient">引数です。</param>
        private void DrawButton(Graphics g,
                                Color    colorBack,
                                Color    colorGradient)
        {
            // Paints in two layers. First the whole control Region is filled with colorBack. Then
            // a vertical gradient is drawn from colorGradient at half alpha (128) at the top to
            // fully transparent (0) at the bottom, clipped to the outline shrunk by one pixel.
            // Example: a white colorGradient over a blue colorBack gives a pale blue top that
            // fades to plain blue at the bottom.
            Rectangle rectClient = this.ClientRectangle;

            // An empty client rectangle would make the LinearGradientBrush constructor throw, so
            // nothing is drawn.
            if ((rectClient.Width <= 0) || (rectClient.Height <= 0))
            {
                return;
            }

            // The fill uses this.Region, which the constructor and OnResize set; with no Region,
            // nothing is painted.
            Region regionDraw = this.Region;
            if (regionDraw == null)
            {
                return;
            }

            var brushDraw = new SolidBrush(colorBack);
            g.FillRegion(brushDraw, regionDraw);
            brushDraw.Dispose();

            using (var brushGradient = new LinearGradientBrush(rectClient,
                                                               Color.FromArgb(128, colorGradient),
                                                               Color.FromArgb(0, colorGradient),
                                                               LinearGradientMode.Vertical))
            {
                // The one-pixel inset leaves a thin rim of colorBack at the rounded edge around
                // the highlight.
                var pathGradient = this.GetButtonRegionPath(-1, 0);
                var regionGradient = new Region(pathGradient);
                g.FillRegion(brushGradient, regionGradient);
                regionGradient.Dispose();
                pathGradient.Dispose();

                brushGradient.Dispose();
            }
        }

        /// <summary>
        /// 処理です。
        /// </summary>
        /// <param name="g">引数です。</param>
        private void DrawButtonText(Graphics g)
        {
            Rectangle rectClient = this.ClientRectangle;

            if ((rectClient.Width <= 0) || (rectClient.Height <= 0))
            {
                return;
            }

            // A new format is created on each call and disposed at the end.
            StringFormat formatDraw = this.GetButtonStringFormat();

            // Pressed text shifts one pixel right and down to look pushed in, whatever Enabled is.
            if (this.btnState == ButtonState.Pressed)
            {
                rectClient.X += 1;
                rectClient.Y += 1;
                var brushDraw = new SolidBrush(this.ForeColor);
                g.DrawString(this.Text,
                             this.Font,
                             brushDraw,
                             rectClient,
                             formatDraw);
                brushDraw.Dispose();
            }
            else
            {
                if (this.Enabled)
                {
                    var brushDraw = new SolidBrush(this.ForeColor);
                    g.DrawString(this.Text,
                                 this.Font,
                                 brushDraw,
                                 rectClient,
                                 formatDraw);
                    brushDraw.Dispose();
                }
                else
                {
                    #region Disabled

                    // Disabled text is drawn twice for an engraved look: a light copy at the
                    // normal position, then a dark copy one pixel up and to the left.
                    var brushDraw = new SolidBrush(SystemColors.ControlLightLight);
                    g.DrawString(this.Text,
                                 this.Font,
                                 brushDraw,
                                 rectClient,
                                 formatDraw);
                    brushDraw.Dispose();
                    rectClient.X -= 1;
                    rectClient.Y -= 1;
                    // Enabled is false in this branch, so the second pass always uses ControlDark.
                    var brush = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.ControlDark);
                    g.DrawString(this.Text,
                        this.Font,
                        brush,
                        rectClient,
                        formatDraw);
                    brush.Dispose();

                    #endregion
                }
            }

            formatDraw.Dispose();
        }

        private StringFormat GetButtonStringFormat()
        {
            var formatDraw = new StringFormat();

            // HotkeyPrefix.Show draws an ampersand as an underline under the next character
            // instead of printing it; for example, "&File" shows File with the F underlined.
            formatDraw.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

            // Maps TextAlign onto the two StringFormat axes. LineAlignment is vertical (Top,
            // Middle and Bottom map to Near, Center and Far), and Alignment is horizontal (Left,
            // Center and Right map to Near, Center and Far).
            switch (this.TextAlign)
            {
                case ContentAlignment.MiddleCenter:
                    {
                        formatDraw.LineAlignment = StringAlignment.Center;
                        formatDraw.Alignment = StringAlignment.Center;

                    }
                    break;
                case ContentAlignment.MiddleLeft:
                    {
                        formatDraw.LineAlignment = StringAlignment.Center;
                        formatDraw.Alignment = StringAlignment.Near;

                    }
                    break;
                case ContentAlignment.MiddleRight:
                    {
                        formatDraw.LineAlignment = StringAlignment.Center;
                        formatDraw.Alignment = StringAlignment.Far;

                    }
                    break;
                case ContentAlignment.TopCenter:
                    {
                        formatDraw.LineAlignment = StringAlignment.Near;
                        formatDraw.Alignment = StringAlignment.Center;

                    }
                    break;
                case ContentAlignment.TopLeft:
                    {
                        formatDraw.LineAlignment = StringAlignment.Near;
                        formatDraw.Alignment = StringAlignment.Near;

                    }
                    break;
                case ContentAlignment.TopRight:
                    {
                        formatDraw.LineAlignment = StringAlignment.Near;
                        formatDraw.Alignment = StringAlignment.Far;

                    }
                    break;
                case ContentAlignment.BottomCenter:
                    {
                        formatDraw.LineAlignment = StringAlignment.Far;
                        formatDraw.Alignment = StringAlignment.Center;

                    }
                    break;
                case ContentAlignment.BottomLeft:
                    {
                        formatDraw.LineAlignment = StringAlignment.Far;
                        formatDraw.Alignment = StringAlignment.Near;

                    }
                    break;
                case ContentAlignment.BottomRight:
                    {
                        formatDraw.LineAlignment = StringAlignment.Far;
                        formatDraw.Alignment = StringAlignment.Far;

                    }
                    break;
            }

            // The caller owns and disposes the returned format.
            return formatDraw;
        }

        protected override void OnResize(EventArgs e)
        {
            // The Region is rebuilt from the new size before base.OnResize raises Resize, so
            // handlers already see a clip that matches the size.
            var pathRegion = this.GetButtonRegionPath(0, 0);
            this.Region = new Region(pathRegion);
            pathRegion.Dispose();

	        base.OnResize(e);
   
	        // Only the first resize since the last idle subscribes to Application.Idle. Later
	        // resizes in the same burst add nothing, so they all share one Invalidate.
	        if (this.resizeEeventArgs == null)
	        {
		        this.resizeEeventArgs = e;
                Application.Idle += new EventHandler(this.OnIdleInvalidate);
	        }
        }

        private void OnIdleInvalidate(object s, EventArgs e)
        {
	        // Clearing the flag and unsubscribing makes this a one-shot handler; the next OnResize
	        // arms it again. Removing a new EventHandler instance works because delegates compare
	        // by target and method.
	        if (this.resizeEeventArgs != null)
	        {
		        this.Invalidate();
		        this.resizeEeventArgs = null;
		        Application.Idle -= new EventHandler(this.OnIdleInvalidate);
	        }
        }

        /// <summary>
        /// Designer attached through the class attribute. PostFilterProperties drops FlatStyle and
        /// the image properties from the designer's property list; none of them is read by the
        /// drawing code here.
        /// </summary>
        internal class RoundCornerButtonDesigner : ControlDesigner
        {
	        protected override void PostFilterProperties(IDictionary Properties)
	        {
		        Properties.Remove("FlatStyle");
		        Properties.Remove("BackgroundImage");
		        Properties.Remove("Image");
		        Properties.Remove("ImageAlign");
		        Properties.Remove("ImageIndex");
		        Properties.Remove("ImageList");
	        }

        }

        #endregion // Event
    }
}
