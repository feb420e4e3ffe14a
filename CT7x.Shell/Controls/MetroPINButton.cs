/*
 * A PIN-pad button that pre-renders two bitmaps, one for the released look and one for the pressed
 * look, and on each paint copies whichever matches ButtonState. Both bitmaps draw a ForeColor
 * frame BorderWidth pixels thick around a filled interior: BackColor when up, ActiveColor when
 * down. Inside the frame they draw either a centred image, with magenta treated as transparent, or
 * the caption with an optional second line. Mouse down, mouse up and loss of focus switch
 * ButtonState and force an immediate repaint, and a double-click is turned into an ordinary click.
 * Only Text, BackColor and resizing discard the bitmaps; other properties are picked up at the
 * next rebuild.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Class for a fork of the MetroButton class with specific behaviors
    /// needed for the PIN PAD. 
    /// </summary>
    public class MetroPINButton : AudibleClickControl
    {
        private Bitmap m_downBuffer;
        private Bitmap m_upBuffer;

        /// <summary>
        /// Decides which bitmap OnPaint copies; only the mouse and focus handlers change it.
        /// </summary>
        public ButtonState ButtonState { get; private set; }

        /// <summary>
        /// These are plain auto-properties. Changing a colour, BorderWidth, a margin, the secondary
        /// text or an image does not discard the bitmaps, so the change shows only after Text,
        /// BackColor or the size next changes.
        /// </summary>
        public Color ActiveColor { get; set; }
        public override Color ForeColor { get; set; }
        public int BorderWidth { get; set; }
        public int TopMargin { get; set; }
        public int BottomMargin { get; set; }
        public string SecondaryText { get; set; }
        public Font SecondaryFont { get; set; }

        public Image Image { get; set; }
        public Image DownImage { get; set; }

        /// <summary>
        /// Colour-key attributes used when drawing images: pixels that are exactly magenta are
        /// skipped, letting the interior colour show through.
        /// </summary>
        private ImageAttributes m_transparent;

        private Color m_backColor;
        public override Color BackColor
        {
            get => m_backColor;
            set
            {
                if (value == BackColor) return;
                m_backColor = value;
                ResetBuffers();
                Invalidate();
            }
        }

        private string m_text;
        public string Text
        {
            get => m_text;
            set
            {
                if (value == Text) return;
                m_text = value;
                ResetBuffers();
                Invalidate();
            }
        }


        public MetroPINButton()
        {
            m_transparent = new ImageAttributes();
            m_transparent.SetColorKey(Color.Magenta, Color.Magenta);

            this.InitializeComponent();

            this.ForeColor = Color.White;
            // The field starts as an empty colour, so this assignment passes the setter's equality
            // check and runs normally.
            this.BackColor = Color.Black;
            this.BorderWidth = 2;
            this.TopMargin = 3;
            this.BottomMargin = 3;
            this.Text = "Button";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                m_transparent.Dispose();
            }

            // Bitmaps are released whether or not managed disposal was requested.
            ResetBuffers();
            base.Dispose(disposing);
        }

        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
            base.OnResize(e);
        }


        private void ResetBuffers()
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

        /// <summary>
        /// Both bitmaps are built in the same call, so OnPaint only needs to test m_upBuffer to
        /// know that m_downBuffer also exists.
        /// </summary>
        protected virtual void BuildBuffers(Graphics graphics)
        {
            var measure = SizeF.Empty;

            using (var foreColor = new SolidBrush(ForeColor))
            using (var backColor = new SolidBrush(BackColor))
            using (var downColor = new SolidBrush(ActiveColor))
            {
                m_upBuffer = new Bitmap(Width, Height);

                using (var gfx = System.Drawing.Graphics.FromImage(m_upBuffer))
                {
                    // Clearing to ForeColor and then filling the inset interior leaves a ForeColor
                    // frame exactly BorderWidth wide. At the default 167 x 61 size with
                    // BorderWidth 2, the interior is 163 x 57 at (2, 2).
                    gfx.Clear(ForeColor);

                    gfx.FillRectangle(backColor, BorderWidth, BorderWidth, Width - (2 * BorderWidth), Height - (2 * BorderWidth));

                    if (Image != null)
                    {
                        // The image is centred at its natural size and is not scaled to the
                        // button.
                        var imageRectangle = new Rectangle((Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
                        gfx.DrawImage(Image, imageRectangle, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, m_transparent);
                    }
                    else
                    {
                        measure = gfx.MeasureString(Text, Font);
                        
                        // If IsNullOrEmpty holds for SecondaryText, the caption is centred both
                        // ways. Otherwise Text sits near the top and SecondaryText near the
                        // bottom, each centred horizontally.
                        if (SecondaryText.IsNullOrEmpty())
                        {
                            // Example: a caption 47 pixels wide on a 167-pixel button starts at x
                            // = 60.
                            gfx.DrawString(Text, Font, foreColor, (Width - measure.Width) / 2.0f, (Height - measure.Height) / 2.0f);
                        }
                        else
                        {
                            var sMeasure = gfx.MeasureString(SecondaryText, SecondaryFont ?? Font);

                            gfx.DrawString(Text, Font, foreColor, (Width - measure.Width) / 2.0f, TopMargin + BorderWidth);
                            gfx.DrawString(SecondaryText, SecondaryFont ?? Font, foreColor, (Width - sMeasure.Width) / 2.0f, Height - (sMeasure.Height + BottomMargin + BorderWidth));
                        }
                    }
                }

                m_downBuffer = new Bitmap(Width, Height);

                using (var gfx = System.Drawing.Graphics.FromImage(m_downBuffer))
                {
                    gfx.Clear(ForeColor);

                    // Only the interior changes colour when pressed; the frame stays ForeColor.
                    gfx.FillRectangle(downColor, BorderWidth, BorderWidth, Width - (2 * BorderWidth), Height - (2 * BorderWidth));

                    Image downImage;
                    // DownImage falls back to Image. If both are null, the pressed look repeats
                    // the text layout of the released look over ActiveColor.
                    if (DownImage != null)
                    {
                        downImage = DownImage;
                    }
                    else
                    {
                        downImage = Image;
                    }

                    if (downImage != null)
                    {
                        var imageRectangle = new Rectangle((Width - downImage.Width) / 2, (Height - downImage.Height) / 2, downImage.Width, downImage.Height);
                        gfx.DrawImage(downImage, imageRectangle, 0, 0, downImage.Width, downImage.Height, GraphicsUnit.Pixel, m_transparent);
                    }
                    else
                    {
                        measure = gfx.MeasureString(Text, Font);

                        if (SecondaryText.IsNullOrEmpty())
                        {
                            gfx.DrawString(Text, Font, foreColor, (Width - measure.Width) / 2.0f, (Height - measure.Height) / 2.0f);
                        }
                        else
                        {
                            var sMeasure = gfx.MeasureString(SecondaryText, SecondaryFont ?? Font);

                            gfx.DrawString(Text, Font, foreColor, (Width - measure.Width) / 2.0f, TopMargin + BorderWidth);
                            gfx.DrawString(SecondaryText, SecondaryFont ?? Font, foreColor, (Width - sMeasure.Width) / 2.0f, Height - (sMeasure.Height + BottomMargin + BorderWidth));
                        }
                    }
                }
            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_upBuffer == null)
            {
                // Builds both bitmaps on the first paint after they were discarded.
                BuildBuffers(e.Graphics);
            }

            if (ButtonState == ButtonState.Up)
            {
                e.Graphics.DrawImage(m_upBuffer, 0, 0);
            }
            else
            {
                e.Graphics.DrawImage(m_downBuffer, 0, 0);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // we don't paint the background, we paint OnPaint instead
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ButtonState = ButtonState.Down;
            // Refresh repaints synchronously, so the pressed look is on screen before MouseDown
            // handlers run.
            Refresh();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ButtonState = ButtonState.Up;
            Refresh();
            base.OnMouseUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Releasing the button on focus loss keeps it from staying drawn as pressed once focus
            // has moved away.
            ButtonState = ButtonState.Up;
            Refresh();
            base.OnLostFocus(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // Calling OnClick instead of the base handler makes a quick second tap count as
            // another key press; no DoubleClick event is raised.
            this.OnClick(e);
        }

        #region Designer Generated Code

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
