/*
 * Two-state toggle button that pre-renders its unchecked and checked looks into bitmaps and draws
 * one of them per paint according to Checked. BuildBuffers draws both looks on the first paint
 * after the cache is empty, and ResetBuffers empties the cache when the size, back color, text or
 * checked state changes, and on disposal. The unchecked look fills the inside with BackColor and
 * Image, the checked look with ActiveColor and CheckedImage, and both share the ForeColor frame
 * and the text. Nothing in this class sets Checked on click.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System;

namespace CT7x.Shell.Controls
{
    public class CheckedImageButton : AudibleClickControl
    {
        #region Privated Fields
        /// <summary>
        /// Cached looks; null means they must be rebuilt on the next paint.
        /// </summary>
        private Bitmap m_downBuffer = null;
        private Bitmap m_upBuffer = null;
        private Color m_backColor;
        private string m_text;
        private bool m_checked;
        #endregion


        #region Constructors / Destructors
        public CheckedImageButton()
        {
            InitializeComponent();

            this.ForeColor = Color.White;
            this.BackColor = Color.Black;
            this.BorderWidth = 2;
            this.Text = "CheckedImageButton";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            ResetBuffers();
            base.Dispose(disposing);
        }
        #endregion

        #region Properties
        /// <summary>
        /// ForeColor, ActiveColor, BorderWidth, Image and CheckedImage are plain auto-properties:
        /// they are only read when the bitmaps are next built.
        /// </summary>
        public Color ActiveColor { get; set; }
        public override Color ForeColor { get; set; }
        /// <summary>
        /// Kept in a field so that equal assignments are ignored and a real change drops the cached
        /// looks.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return m_backColor;
            }

            set
            {
                if (value == BackColor) return;
                m_backColor = value;
                ResetBuffers();
            }
        }

        public int BorderWidth { get; set; }
        /// <summary>
        /// Hides Control.Text, so code that holds the control as a Control reads and writes the
        /// base text, which this drawing ignores.
        /// </summary>
        public new string Text 
        {
            get
            {
                return m_text;
            }
            set
            {
                if (value == Text) return;
                m_text = value;
                ResetBuffers();
            }
        }

        public Image Image { get; set; }
        public Image CheckedImage { get; set; }
        public bool Checked
        {
            get
            {
                return m_checked;
            }
            set
            {
                if (value == Checked) return;
                m_checked = value;
                // Rebuilding is not strictly needed since both looks are cached, but it keeps one
                // path for changes; the control is then redrawn so the new state shows at once.
                ResetBuffers();
                Invalidate();
            }
        }

        #endregion

        #region Optimized Buffer Handling

        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
            base.OnResize(e);
        }

        /// <summary>
        /// Disposes and nulls both bitmaps under a lock on the control; nulling makes a second
        /// call, such as from Dispose after a resize, do nothing.
        /// </summary>
        private void ResetBuffers()
        {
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

        protected virtual void BuildBuffers(Graphics graphics)
        {
            int x;
            int y;

            using (SolidBrush textBrush = new SolidBrush(this.ForeColor))
            using (SolidBrush backColorBrush = new SolidBrush(this.BackColor))
            using (SolidBrush activeBrush = new SolidBrush(this.ActiveColor))
            {
                // Both bitmaps match the current client size, so each covers the whole control
                // when drawn at 0,0.
                m_upBuffer = new Bitmap(Width, Height);
                m_downBuffer = new Bitmap(Width, Height);

                using (Graphics upGraphics = Graphics.FromImage(m_upBuffer))
                using (Graphics downGraphics = Graphics.FromImage(m_downBuffer))
                {
                    // fill with fore color
                    upGraphics.Clear(this.ForeColor);
                    downGraphics.Clear(this.ForeColor);

                    // Insets the fill by BorderWidth on each side, leaving a ForeColor frame: at
                    // 167x61 with a width of 2, the fill is 163x57 at (2,2).
                    upGraphics.FillRectangle(backColorBrush, BorderWidth, BorderWidth,
                        Width - (2 * BorderWidth), Height - (2 * BorderWidth));

                    downGraphics.FillRectangle(activeBrush, BorderWidth, BorderWidth,
                        Width - (2 * BorderWidth), Height - (2 * BorderWidth));

                    if (Image != null)
                    {
                        // Centers with integer division, e.g. a 48-pixel image in a 167-wide
                        // control lands at x = 119 / 2 = 59.
                        y = (this.Height - Image.Height) / 2;
                        x = (this.Width - Image.Width) / 2;
                        upGraphics.DrawImage(Image, x, y);
                    }

                    if (CheckedImage != null)
                    {
                        y = (this.Height - CheckedImage.Height) / 2;
                        x = (this.Width - CheckedImage.Width) / 2;
                        downGraphics.DrawImage(CheckedImage, x, y);
                    }

                    // The cast applies to the difference before halving: text 70.4 pixels wide in
                    // 167 gives (int)96.6 = 96, so x = 48. The vertical position is a fixed 160
                    // pixels from the top, whatever the height.
                    SizeF size = upGraphics.MeasureString(this.Text, this.Font);
                    x = (int)(this.Width - size.Width) / 2;
                    y = 160;
                    upGraphics.DrawString(this.Text, this.Font, textBrush, x, y);
                    downGraphics.DrawString(this.Text, this.Font, textBrush, x, y);

                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the up buffer is tested, since BuildBuffers creates both together.
            if (m_upBuffer == null)
            {
                BuildBuffers(e.Graphics);
            }

            if (Checked)
            {
                e.Graphics.DrawImage(m_downBuffer, 0, 0);
            }
            else
            {
                e.Graphics.DrawImage(m_upBuffer, 0, 0);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // do nothing (eliminates flashing)
        }

        #endregion

        /// <summary>
        /// A quick second tap raises Click instead of DoubleClick, so fast repeated taps each
        /// count.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnClick(e);
        }

        #region Designer Code
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MetroButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MetroButton";
            this.Size = new System.Drawing.Size(167, 61);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
