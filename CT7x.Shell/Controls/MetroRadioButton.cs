/*
 * Draws a radio button in two layers: a cached bitmap holding the background and caption, painted
 * in OnPaintBackground, and a state glyph from the application resources painted on top of it in
 * OnPaint. Text changes and resizes discard the cached bitmap, while Checked and pressed-state
 * changes only repaint the glyph layer. A mouse press sets a pressed state, and a mouse release or
 * loss of focus clears it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CT7x.Shell.Properties;

namespace CT7x.Shell.Controls
{
    public class MetroRadioButton : AudibleClickControl
    {
        public event EventHandler CheckedChanged;

        public Color ThemeColor { get; set; }

        public MetroRadioButton()
        {
            this.ForeColor = Color.White;
            this.BackColor = Color.Black;
            this.ThemeColor = Color.Blue;

            InitializeComponent();
        }

        private Image m_background = null;
        private bool m_checked = false;
        /// <summary>
        /// Stays Down only between a mouse press and the following release or loss of focus.
        /// </summary>
        private ButtonState m_state = ButtonState.Up;
        private string m_text = null;

        public string Text
        {
            get
            {
                return m_text;
            }
            set
            {
                if(value == Text) return;

                m_text = value;
                ResetBuffer();
                this.Refresh();
            }
        }

        public bool Checked
        {
            get
            {
                return m_checked;
            }
            set
            {
                if(value == Checked) return;

                m_checked = value;

                // Repaints before raising CheckedChanged, so handlers run after the glyph already
                // shows the new state; the caption buffer is kept, since only the glyph depends on
                // Checked.
                this.Refresh();

                CheckedChanged.Fire(this, EventArgs.Empty);
            }
        }
        protected override void OnResize(EventArgs e)
        {
            ResetBuffer();
            base.OnResize(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Rebuilt lazily after a Text change or a resize has nulled it.
            if(m_background == null)
            {
                DrawBuffer();
            }

            e.Graphics.DrawImage(m_background, 0, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image image;

            // While the mouse is down, the pressed glyph is shown instead of the checked or
            // unchecked one.
            if(m_state == ButtonState.Down)
            {
                image = Resources.radio_down;
            }
            else
            {
                if(Checked)
                {
                    image = Resources.radio_selected;
                }
                else
                {
                    image = Resources.radio_unselected;
                }
            }

            int x = 1;
            // Centers the glyph vertically; with a height of 40 and a 30-pixel image, y = 5.
            int y = (this.Height - image.Height) / 2;

            e.Graphics.DrawImage(image, x, y);
            // The image is fetched from Resources again on every paint and disposed once it has
            // been drawn.
            image.Dispose();
        }

        void ResetBuffer()
        {
            if(m_background != null)
            {
                m_background.Dispose();
                m_background = null;
            }
        }

        void DrawBuffer()
        {
            // The caption starts at xOffset + 1 + 12 = 45 pixels, to the right of the glyph drawn
            // at x = 1.
            var xOffset = 32;

            // An existing bitmap is reused; only ResetBuffer forces a new one at the current size.
            if(m_background == null)
            {
                m_background = new Bitmap(this.Width, this.Height);
            }

            // A disabled control draws its caption in dark gray, using the Enabled value at the
            // moment the buffer is built.
            using(var g = Graphics.FromImage(m_background))
            using(var foreBrush = new SolidBrush(this.Enabled ? this.ForeColor : Color.DarkGray))
            using(var backBrush = new SolidBrush(this.BackColor))
            using(var ringPen = new Pen(this.ForeColor, 2))
            {
                g.Clear(this.BackColor);
                if(!string.IsNullOrEmpty(this.Text))
                {
                    var textSize = g.MeasureString(this.Text, this.Font);
                    var x = xOffset + 1 + 12;
                    // Centers the caption vertically; a 16-pixel-high string in a 40-pixel control
                    // starts at y = 12.
                    var y = (int)((this.Height - textSize.Height) / 2);
                    g.DrawString(this.Text, this.Font, foreBrush, x, y);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A disabled control ignores presses entirely, and the base class's handler is not
            // called either.
            if(!this.Enabled) return;

            m_state = ButtonState.Down;
            this.Refresh();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if(!this.Enabled) return;

            m_state = ButtonState.Up;
            this.Refresh();
            base.OnMouseUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Clears a press that never received its mouse-up, so the pressed glyph does not stay
            // shown.
            m_state = ButtonState.Up;
            this.Refresh();
            base.OnLostFocus(e);
        }

        #region Component Designer generated code

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Frees the cached caption bitmap only on an explicit dispose.
                ResetBuffer();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        #endregion
    }
}
