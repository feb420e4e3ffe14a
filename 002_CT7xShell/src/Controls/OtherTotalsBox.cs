using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Box listing the employee's other totals (benefits): each one's name, with its hours under
    /// it on the right, inside a 2-pixel frame in ForeColor. Entries that do not fit are cut off
    /// at the bottom. Drawn once into a bitmap and rebuilt after any change.
    /// </summary>
    public class OtherTotalsBox : UserControl
    {
        const int TextMargin = 10;
        const int BorderWidth = 2;

        private Bitmap m_buffer;
        private IEmployeeBenefit[] m_benefits = new IEmployeeBenefit[0];

        public OtherTotalsBox()
        {
            InitializeComponent();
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
        /// Hours are shown with two decimals, e.g. "40.00"; with no benefits the box shows the
        /// "NotFound" string.
        /// </summary>
        private void BuildBuffers()
        {
            m_buffer = new Bitmap(Width, Height);

            using (var g = Graphics.FromImage(m_buffer))
            using (var backBrush = new SolidBrush(BackColor))
            using (var textBrush = new SolidBrush(ForeColor))
            {
                g.Clear(ForeColor);
                g.FillRectangle(backBrush, BorderWidth, BorderWidth, Width - (2 * BorderWidth), Height - (2 * BorderWidth));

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
