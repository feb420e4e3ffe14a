using System;
using System.Drawing;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Check box drawn as a square with a tick, followed by its text. A touch only raises Click;
    /// the owner toggles Checked, which redraws the box.
    /// </summary>
    public class LabelCheckBox : BufferedControl
    {
        private string m_text;
        private bool m_checked;

        public LabelCheckBox()
        {
            InitializeComponent();
            RepeatTapClicks = true;

            this.ForeColor = Color.White;
            this.BackColor = Color.Black;
        }

        public bool Checked
        {
            get { return m_checked; }
            set { SetVisual(ref m_checked, value); }
        }

        public override string Text
        {
            get { return m_text; }
            set { SetVisual(ref m_text, value); }
        }

        /// <summary>
        /// The box is a square of 60% of the height (at most 40 pixels) with a 2-pixel frame in
        /// ForeColor at the left; a checked box gets a tick inside. The text follows 12 pixels
        /// after the box, centred vertically.
        /// </summary>
        protected override void DrawContent(Graphics g)
        {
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
