/*
 * Draws a tappable entry for a wireless network: a signal-strength icon, the network name, and a
 * status line under the name. BuildBuffers renders two full-size bitmaps, an up image on BackColor
 * and a down image on ActiveColor. OnPaint draws whichever one matches ButtonState, building them
 * first if they are missing. Changes to Connected, Signal, ActiveColor or Enabled, a resize, or
 * any call to Refresh discard both bitmaps through ResetBuffers, so the next paint rebuilds them.
 * Mouse down, mouse up and focus loss switch ButtonState and call Refresh, which forces that
 * rebuild. Fonts and colours come from the GraphicsService fetched from RootWorkItem in the
 * constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Net.NetworkInformation;
using OpenNETCF.IoC;
using CT7x.Shell.Properties;

namespace CT7x.Shell.Controls
{
	public class NetworkButton : AudibleClickControl
	{
        #region Private Properties
        
        /// <summary>
        /// Fetched once in the constructor, which reads its Fonts and Colors straight away.
        /// </summary>
        private GraphicsService GraphicsService { get; set; }

        /// <summary>
        /// Pre-rendered images for the pressed and released states; BuildBuffers creates both
        /// together, ResetBuffers disposes both together, and null means they must be rebuilt.
        /// </summary>
        private Bitmap m_downBuffer;
        private Bitmap m_upBuffer;
        private Color m_activeColor;
        private StrengthType m_signal;
        private bool m_connected;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Chooses which buffer OnPaint draws; it starts as Up, the enum default.
        /// </summary>
        public ButtonState ButtonState { get; private set; }
        #endregion

        #region Public Properties
        public Color ConnectedForeColor { get; set; }

        /// <summary>
        /// Plain auto-properties, so setting them neither invalidates the control nor drops the
        /// buffers; new colours appear at the next rebuild.
        /// </summary>
        public override Color ForeColor { get; set; }
        public override Color BackColor { get; set; }

        /// <summary>
        /// Width of the ForeColor frame drawn around both buffers; set to 2 in the constructor.
        /// </summary>
        public int BorderWidth { get; set; }

        public Font NetworkFont { get; set; }
        public Font ConnectedFont { get; set; }

        /// <summary>
        /// Source of the signal icon: the drawn icon follows AccessPoint.SignalStrength rather than
        /// the Signal property, and a null access point shows the zero-bar icon.
        /// </summary>
        public IAccessPoint AccessPoint { get; set; }

        #endregion

        #region Constructor
        public NetworkButton()
            : base()
        {
            InitializeComponent();

            GraphicsService = RootWorkItem.Services.Get<GraphicsService>();
            NetworkFont = GraphicsService.Fonts.Normal16pt;
            ConnectedFont = GraphicsService.Fonts.Normal12pt;

            this.ForeColor = GraphicsService.Colors.TextColor;
            this.BackColor = GraphicsService.Colors.ViewBack;

            ConnectedForeColor = GraphicsService.Colors.ThemeColor;

            this.BorderWidth = 2;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Both bitmaps are released whether or not disposing is true.
            ResetBuffers();
            base.Dispose(disposing);
        }


        #region Overrides

        protected override void OnResize(EventArgs e)
        {
            // if they change the size we need to repaint them
            ResetBuffers();
            base.OnResize(e);
        }

        /// <summary>
        /// Hides Control.Enabled so that changing it drops the buffers and repaints at once;
        /// BuildBuffers does not read Enabled, so colours stay the same, and callers holding a
        /// Control reference bypass this.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                ResetBuffers();
                this.Refresh();
            }
        }
        #endregion
        #region Accessors
        public string NetworkName { get; set; }
        public string ConnectedString { get; set; }
        public string SecurityString { get; set; }

        public Boolean Connected
        {
            get { return m_connected; }
            set
            {
                // A repeated value returns without discarding the buffers; a new one only marks
                // them stale and does not repaint.
                if (value == this.Connected)
                {
                    return;
                }
                m_connected = value;
                ResetBuffers();
            }
        }
        public StrengthType Signal
        {
            get { return m_signal; }
            set
            {
                if (value == this.Signal)
                {
                    return;
                }
                m_signal = value;
                ResetBuffers();
            }
        }

        public Color ActiveColor
        {
            get { return m_activeColor; }
            set
            {
                if (value == this.ActiveColor)
                {
                    return;
                }
                m_activeColor = value;
                ResetBuffers();
            }
        }
        #endregion
        /// <summary>
        /// Dropping the buffers before the base refresh means every Refresh, including those from
        /// the mouse and focus handlers, rebuilds both bitmaps on the next paint.
        /// </summary>
        public override void Refresh()
        {
            ResetBuffers();
            base.Refresh();
        }

        private void ResetBuffers()
        {
            // Locking on the instance stops two callers from disposing the same bitmap at the same
            // time.
            lock (this)
            {
                if (m_upBuffer != null)
                {
                    m_upBuffer.Dispose();
                    m_upBuffer = null;
                }
                if (m_downBuffer != null)
                {
                    m_downBuffer.Dispose();
                    m_downBuffer = null;
                }
            }
        }

        protected virtual void BuildBuffers()
        {
            Color foreColor = this.ForeColor;
            Color backColor = this.BackColor;
            Color activeColor = this.ActiveColor;

            using (SolidBrush textBrush = new SolidBrush(foreColor))
            using (SolidBrush backBrush = new SolidBrush(backColor))
            using (SolidBrush activeBrush = new SolidBrush(activeColor))
            {
                m_upBuffer = new Bitmap(this.Width, this.Height);
                m_downBuffer = new Bitmap(this.Width, this.Height);
                using (Graphics upGraphics = Graphics.FromImage(m_upBuffer))
                using (Graphics downGraphics = Graphics.FromImage(m_downBuffer))
                {
                    // Both images are cleared to ForeColor and then overpainted except for a
                    // BorderWidth margin, leaving a frame; at the default 167x61 size with
                    // BorderWidth 2 the inner fill is 163x57 at (2,2).
                    upGraphics.Clear(foreColor);
                    downGraphics.Clear(foreColor);

                    upGraphics.FillRectangle(backBrush,
                        this.BorderWidth, this.BorderWidth, this.Width - 2 * this.BorderWidth, this.Height - 2 * this.BorderWidth);
                    downGraphics.FillRectangle(activeBrush,
                        this.BorderWidth, this.BorderWidth, this.Width - 2 * this.BorderWidth, this.Height - 2 * this.BorderWidth);

                    using Image upImage = GetUpImage(), downImage = GetDownImage();
                    // Icon sits 14 px from the left, and the text column nameLeft is 61 px further
                    // right, at x = 75.
                    const int left = 14;
                    // Icon is centred vertically: a 40 px icon in the 61 px control gives top =
                    // 10.
                    int top = (Height - upImage.Height) / 2;

                    upGraphics.DrawImage(upImage, left, top);
                    downGraphics.DrawImage(downImage, left, top);

                    // In the up image a connected network's text is drawn in ConnectedForeColor;
                    // the down image always uses ForeColor on ActiveColor.
                    using (SolidBrush secureBrush = new SolidBrush(this.Connected ? ConnectedForeColor : foreColor))
                    using (SolidBrush normalBrush = new SolidBrush(foreColor))
                    {
                        // Network Name
                        const int nameLeft = left + 61;
                        // Name starts 9 px above the icon's top edge; the next step restores top
                        // to the icon top.
                        top -= 9;
                        var nameSize = upGraphics.MeasureString(NetworkName, NetworkFont);

                        upGraphics.DrawString(NetworkName, NetworkFont, secureBrush, nameLeft, top);
                        downGraphics.DrawString(NetworkName, NetworkFont, normalBrush, nameLeft, top);

                        // Secure String
                        top += 9;

                        string secureText = GetConnectedString();

                        nameSize = upGraphics.MeasureString(secureText, ConnectedFont);

                        // Status line is aligned to the icon's bottom edge and then lowered 3 px:
                        // top 10, a 40 px icon and 18 px text give 10 + 40 − 18 + 3 = 35.
                        top += upImage.Height - (int)(nameSize.Height);
                        top += 3;

                        upGraphics.DrawString(secureText, ConnectedFont, secureBrush, nameLeft, top);
                        downGraphics.DrawString(secureText, ConnectedFont, normalBrush, nameLeft, top);
                    }
                }
            }
        }

        private Image GetUpImage()
        {
            if (this.AccessPoint == null)
                return Resources.network_black_signal0;

            // OutOfRange and unknown values give zero bars, VeryLow to Excellent give one to four
            // bars, and Good and VeryGood share the three-bar icon.
            switch (AccessPoint.SignalStrength.Strength)
            {
                case StrengthType.OutOfRange: return Resources.network_black_signal0;
                case StrengthType.VeryLow: return Resources.network_black_signal1;
                case StrengthType.Low: return Resources.network_black_signal2;
                case StrengthType.Good: return Resources.network_black_signal3;
                case StrengthType.VeryGood: return Resources.network_black_signal3;
                case StrengthType.Excellent: return Resources.network_black_signal4;
                default: return Resources.network_black_signal0;
            }
        }
        private Image GetDownImage()
        {
            if (this.AccessPoint == null)
                return Resources.network_blue_signal0;

            // Same mapping as GetUpImage, using the blue variants for the pressed buffer.
            switch (AccessPoint.SignalStrength.Strength)
            {
                case StrengthType.OutOfRange: return Resources.network_blue_signal0;
                case StrengthType.VeryLow: return Resources.network_blue_signal1;
                case StrengthType.Low: return Resources.network_blue_signal2;
                case StrengthType.Good: return Resources.network_blue_signal3;
                case StrengthType.VeryGood: return Resources.network_blue_signal3;
                case StrengthType.Excellent: return Resources.network_blue_signal4;
                default: return Resources.network_blue_signal0;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Testing m_upBuffer alone is enough because BuildBuffers creates both bitmaps
            // together and ResetBuffers clears both.
            if (m_upBuffer == null)
            {
                this.BuildBuffers();
            }
            if (this.ButtonState == ButtonState.Up)
            {
                e.Graphics.DrawImage(m_upBuffer, 0, 0);
                return;
            }
            e.Graphics.DrawImage(m_downBuffer, 0, 0);
        }

        /// <summary>
        /// Left empty because the buffer drawn in OnPaint covers the whole client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Passes a double tap to OnClick so the second tap still counts as a click.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            // rock the click
            base.OnClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Down plus Refresh rebuilds the buffers and shows the ActiveColor image while the
            // control is pressed.
            this.ButtonState = ButtonState.Down;
            this.Refresh();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.ButtonState = ButtonState.Up;
            this.Refresh();
            base.OnMouseUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Returning to Up keeps a press that ends in focus loss rather than a mouse up from
            // leaving the pressed image on screen.
            this.ButtonState = ButtonState.Up;
            this.Refresh();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Status text under the name: ConnectedString while Connected, SecurityString otherwise.
        /// </summary>
        private string GetConnectedString()
        {
            return Connected ? ConnectedString : SecurityString;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "MetroButton";
            this.Size = new Size(167, 61);
            this.ResumeLayout(false);
        }
	}
}
