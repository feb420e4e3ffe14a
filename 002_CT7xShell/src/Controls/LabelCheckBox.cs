using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Check box drawn as a square with a tick, followed by its text. A touch only raises Click;
    /// the owner toggles Checked, which redraws the box.
    /// </summary>
    public class LabelCheckBox : AudibleClickControl
    {
        private Bitmap m_buffer;
        private string m_text;
        private bool m_checked;

        public LabelCheckBox()
        {
            InitializeComponent();

            this.ForeColor = Color.White;
            this.BackColor = Color.Black;
        }

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                if (value == m_checked) return;
                m_checked = value;
                ResetBuffers();
            }
        }

        public override string Text
        {
            get { return m_text; }
            set
            {
                if (value == m_text) return;
                m_text = value;
                ResetBuffers();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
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

        private void ResetBuffers()
        {
            ResetBuffers(true);
        }

        private void ResetBuffers(bool invalidate)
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

        /// <summary>
        /// The box is a square of 60% of the height (at most 40 pixels) with a 2-pixel frame in
        /// ForeColor at the left; a checked box gets a tick inside. The text follows 12 pixels
        /// after the box, centred vertically.
        /// </summary>
        private void BuildBuffers()
        {
            m_buffer = new Bitmap(Width, Height);

            using (var g = Graphics.FromImage(m_buffer))
            using (var textBrush = new SolidBrush(ForeColor))
            using (var pen = new Pen(ForeColor, 2))
            {
                g.Clear(BackColor);

                int box = Math.Min(40, Height * 6 / 10);
                int top = (Height - box) / 2;
                g.DrawRectangle(pen, 2, top, box, box);

                if (Checked)
                {
                    using (var tick = new Pen(ForeColor, 4))
                    {
                        g.DrawLines(tick, new Point[]
                        {
                            new Point(2 + box / 5, top + box / 2),
                            new Point(2 + box * 2 / 5, top + box * 3 / 4),
                            new Point(2 + box * 4 / 5, top + box / 4)
                        });
                    }
                }

                if (!string.IsNullOrEmpty(Text))
                {
                    var size = g.MeasureString(Text, Font);
                    g.DrawString(Text, Font, textBrush, box + 14, (Height - size.Height) / 2);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_buffer == null)
            {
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

        /// <summary>
        /// A quick second tap is another click, not a double click.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            ResetBuffers(false);
            base.Dispose(disposing);
        }

        private IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LabelCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "LabelCheckBox";
            this.Size = new System.Drawing.Size(315, 68);
            this.ResumeLayout(false);
        }
    }
}
