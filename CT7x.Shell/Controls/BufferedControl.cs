using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Base of the controls whose face is drawn once into a bitmap and copied on every paint.
    /// Any visual change calls ResetBuffers, which frees the bitmap; the next paint has
    /// DrawContent draw it again.
    /// </summary>
    public abstract class BufferedControl : AudibleClickControl
    {
        private Bitmap m_buffer;

        /// <summary>
        /// Set by controls with a pressed look: a press, its release and a loss of focus redraw
        /// the control at once, and Pressed tells DrawContent which look to draw.
        /// </summary>
        protected bool ShowsPress { get; set; }

        /// <summary>
        /// True from a press until its release or a loss of focus; only tracked with ShowsPress.
        /// </summary>
        protected bool Pressed { get; private set; }

        /// <summary>
        /// Set by touch controls: a quick second tap is another click, not a double click.
        /// </summary>
        protected bool RepeatTapClicks { get; set; }

        /// <summary>
        /// Draws the whole face into the buffer, which is the size of the control.
        /// </summary>
        protected abstract void DrawContent(Graphics g);

        /// <summary>
        /// Clears to frameColor and fills the inside with BackColor, leaving a frameWidth frame.
        /// </summary>
        protected void DrawFrame(Graphics g, Color frameColor, int frameWidth)
        {
            using (var backBrush = new SolidBrush(BackColor))
            {
                g.Clear(frameColor);
                g.FillRectangle(backBrush, frameWidth, frameWidth, Width - (2 * frameWidth), Height - (2 * frameWidth));
            }
        }

        /// <summary>
        /// Stores a new value of a setting the face shows and drops the buffer; setting the value
        /// the field already holds changes nothing.
        /// </summary>
        protected void SetVisual<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            ResetBuffers();
        }

        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
            base.OnResize(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            ResetBuffers();
            base.OnFontChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            ResetBuffers();
            base.OnForeColorChanged(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            ResetBuffers();
            base.OnBackColorChanged(e);
        }

        protected void ResetBuffers()
        {
            ResetBuffers(true);
        }

        /// <summary>
        /// Frees the bitmap; the next paint rebuilds it. Invalidate runs only on the UI thread.
        /// </summary>
        protected void ResetBuffers(bool invalidate)
        {
            lock (this)
            {
                if (m_buffer != null)
                {
                    m_buffer.Dispose();
                    m_buffer = null;
                }
            }

            if (invalidate && !InvokeRequired)
            {
                Invalidate();
            }
        }

        private void BuildBuffers()
        {
            m_buffer = new Bitmap(Width, Height);

            using (var g = Graphics.FromImage(m_buffer))
            {
                DrawContent(g);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_buffer == null)
            {
                // A paint can arrive while the control is being disposed; that frame is skipped.
                try
                {
                    BuildBuffers();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            }

            e.Graphics.DrawImage(m_buffer, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // the buffer covers the whole control
        }

        private void SetPressed(bool pressed)
        {
            Pressed = pressed;
            ResetBuffers(false);
            Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (ShowsPress) SetPressed(true);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (ShowsPress) SetPressed(false);
            base.OnMouseUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (ShowsPress) SetPressed(false);
            base.OnLostFocus(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (RepeatTapClicks)
            {
                base.OnClick(e);
            }
            else
            {
                base.OnDoubleClick(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            ResetBuffers(false);
            base.Dispose(disposing);
        }
    }
}
