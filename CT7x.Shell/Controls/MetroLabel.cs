/*
 * Draws one line of text, with an optional rectangular border, into a cached bitmap that OnPaint
 * copies to the screen in a single DrawImage call. Every appearance setter and OnResize throw that
 * bitmap away. OnPaint then rebuilds it lazily, so several properties can change in a row and only
 * one rebuild happens, at the next paint. TextFormatter is a separate helper that shortens strings
 * for display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    public static class TextFormatter
    {
        /// <summary>
        /// Cuts the text to its first maxChars characters and appends "...", so the result can be
        /// up to three characters longer than maxChars. Example: "Hello world" with maxChars 5
        /// gives "Hello...", while "Hi" is returned unchanged.
        /// </summary>
        public static string FormatTextOut(string textValue, int maxChars)
        {
            if (textValue.Length <= maxChars) return textValue;
            return (textValue.Substring(0, maxChars) + "...");
        }
    }



    public class MetroLabel : UserControl
    {
        private string m_text;
        private Point m_offset;

        /// <summary>
        /// The cached rendering of the whole control; null means it must be rebuilt before it can
        /// be drawn.
        /// </summary>
        Bitmap m_upBuffer;

        public MetroLabel()
        {
            this.InitializeComponent();
            this.TextOffset = Point.Empty;
        }

        public string Text
        {
            get => m_text;
            set
            {
                // Skipping equal values avoids a needless rebuild and synchronous repaint.
                if (value == Text) return;
                m_text = value;
                ResetBuffers();
                Refresh();
            }
        }

        public Point TextOffset
        {
            get => m_offset;
            // Unlike the other setters, this one does not compare values, so assigning the same
            // offset still rebuilds and repaints.
            set
            {
                m_offset = value;
                ResetBuffers();
                Refresh();
            }
        }

        public HorizontalAlignment TextAlign
        {
            get => m_textAlign;
            set
            {
                // Only Center changes placement in BuildBuffers; Left and Right both draw at
                // TextOffset from the top-left corner.
                if (value == TextAlign) return;
                m_textAlign = value;
                ResetBuffers();
                Refresh();
            }
        }

        Color m_borderColor;
        public Color BorderColor
        {
            get => m_borderColor;
            set
            {
                if (value == BorderColor) return;
                m_borderColor = value;
                ResetBuffers();
                Refresh();
            }
        }

        int m_borderWidth;
        public int BorderWidth
        {
            get => m_borderWidth;
            set
            {
                if (value == BorderWidth) return;
                m_borderWidth = value;
                ResetBuffers();
                Refresh();
            }
        }

        private System.ComponentModel.IContainer components = null;
        HorizontalAlignment m_textAlign;


        protected override void OnResize(EventArgs e)
        {
            // A new size needs a bitmap with matching dimensions, and the next paint builds it.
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
        }

        protected virtual void BuildBuffers()
        {
            using (var foreColor = new SolidBrush(ForeColor))
            using (var backColor = new SolidBrush(BackColor))
            using (var borderPen = new Pen(BorderColor, BorderWidth))
            {
                // The bitmap is sized to the control at build time, which is why a resize must
                // discard it.
                m_upBuffer = new Bitmap(Width, Height);

                using (var gfx = System.Drawing.Graphics.FromImage(m_upBuffer))
                {
                    gfx.Clear(BackColor);

                    if (this.BorderWidth > 0)
                    {
                        // Starting at half the pen width keeps the stroke, which is centred on the
                        // outline, inside the bitmap. With BorderWidth 4 on a 100 x 40 label the
                        // rectangle is at (2, 2) and sized 94 x 34.
                        gfx.DrawRectangle(borderPen, BorderWidth / 2, BorderWidth / 2, (int)(this.Width - (this.BorderWidth * 1.5)), (int)(this.Height - (this.BorderWidth * 1.5)));

                    }

                    var measure = gfx.MeasureString(Text, Font);

                    float x, y;

                    switch (TextAlign)
                    {
                        case HorizontalAlignment.Center:
                            // Centres the measured text and then shifts it by TextOffset. A
                            // 40-pixel-wide string in a 100-pixel label starts at x = 30 +
                            // TextOffset.X.
                            x = ((Width - measure.Width) / 2) + TextOffset.X;
                            y = ((Height - measure.Height) / 2) + TextOffset.Y;
                            break;
                        default:
                            x = TextOffset.X;
                            y = TextOffset.Y;
                            break;
                    }

                    gfx.DrawString(Text, Font, foreColor, x, y);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Lazy rebuild after any setter or resize has cleared the cache.
            if (m_upBuffer == null)
            {
                BuildBuffers();
            }

            e.Graphics.DrawImage(m_upBuffer, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // we don't paint the background, we paint OnPaint instead
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Releases the cached bitmap along with the designer container.
                ResetBuffers();
            }

            base.Dispose(disposing);
        }


        #region Designer Generated Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        #endregion

    }
}
