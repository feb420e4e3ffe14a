using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Box listing the employee's other totals (benefits): each one's name, with its hours under
    /// it on the right, inside a 2-pixel frame in ForeColor. Entries that do not fit are cut off
    /// at the bottom. A touch makes no click sound.
    /// </summary>
    public class OtherTotalsBox : BufferedControl
    {
        const int TextMargin = 10;
        const int BorderWidth = 2;

        private IEmployeeBenefit[] m_benefits = new IEmployeeBenefit[0];

        public OtherTotalsBox()
        {
            InitializeComponent();
            AudibleClickEnabled = false;
        }

        /// <summary>
        /// Gives the text shown when there are no benefits.
        /// </summary>
        public StringService StringService { get; set; }

        /// <summary>
        /// The benefits to list; null lists none.
        /// </summary>
        public IEnumerable<IEmployeeBenefit> Benefits
        {
            get { return m_benefits; }
            set
            {
                m_benefits = (value == null) ? new IEmployeeBenefit[0] : value.ToArray();
                ResetBuffers();
            }
        }

        /// <summary>
        /// Hours are shown with two decimals, e.g. "40.00"; with no benefits the box shows the
        /// "NotFound" string.
        /// </summary>
        protected override void DrawContent(Graphics g)
        {
            using (var textBrush = new SolidBrush(ForeColor))
            {
                DrawFrame(g, ForeColor, BorderWidth);

                float y = TextMargin;

                if (m_benefits.Length == 0)
                {
                    if (StringService != null)
                    {
                        g.DrawString(StringService.GetString("NotFound"), Font, textBrush, TextMargin, y);
                    }
                    return;
                }

                foreach (var benefit in m_benefits)
                {
                    var name = string.Format("{0}", benefit.BenefitName);
                    var hours = string.Format("{0:0.00}", benefit.Hours);

                    var nameSize = g.MeasureString(name, Font);
                    g.DrawString(name, Font, textBrush, new RectangleF(TextMargin, y, Width - (2 * TextMargin), nameSize.Height));
                    y += nameSize.Height;

                    var hoursSize = g.MeasureString(hours, Font);
                    g.DrawString(hours, Font, textBrush, Width - TextMargin - hoursSize.Width, y);
                    y += hoursSize.Height + 4;
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OtherTotalsBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "OtherTotalsBox";
            this.Size = new System.Drawing.Size(241, 307);
            this.ResumeLayout(false);
        }
    }
}
