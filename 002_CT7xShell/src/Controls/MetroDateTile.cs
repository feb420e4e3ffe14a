using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Tile showing one day: the weekday name at the top in DayFont and the date at the bottom in
    /// DateFont, inside a 2-pixel BorderColor frame. Drawn once into a bitmap and rebuilt after
    /// any change.
    /// </summary>
    public class MetroDateTile : UserControl
    {
        const int TextMargin = 10;
        const int BorderWidth = 2;

        private Bitmap m_buffer;
        private DateTime m_displayDate;
        private Font m_dayFont;
        private Font m_dateFont;
        private Color m_borderColor;

        public MetroDateTile()
        {
            InitializeComponent();
            m_displayDate = DateTime.Today;
        }

        public DateTime DisplayDate
        {
            get { return m_displayDate; }
            set
            {
                if (value == m_displayDate) return;
                m_displayDate = value;
                ResetBuffers();
            }
        }

        public Font DayFont
        {
            get { return m_dayFont; }
            set
            {
                m_dayFont = value;
                ResetBuffers();
            }
        }

        public Font DateFont
        {
            get { return m_dateFont; }
            set
            {
                m_dateFont = value;
                ResetBuffers();
            }
        }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set
            {
                if (value == m_borderColor) return;
                m_borderColor = value;
                ResetBuffers();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            ResetBuffers();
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
        /// The weekday is the full English name ("Monday") and the date is MM/dd/yyyy
        /// ("03/14/2016").
        /// </summary>
        private void BuildBuffers()
        {
            m_buffer = new Bitmap(Width, Height);

            using (var g = Graphics.FromImage(m_buffer))
            using (var backBrush = new SolidBrush(BackColor))
            using (var textBrush = new SolidBrush(ForeColor))
            {
                g.Clear(BorderColor);
                g.FillRectangle(backBrush, BorderWidth, BorderWidth, Width - (2 * BorderWidth), Height - (2 * BorderWidth));

                var dayFont = DayFont ?? Font;
                var dateFont = DateFont ?? Font;
                var date = DisplayDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                var dateSize = g.MeasureString(date, dateFont);

                g.DrawString(DisplayDate.ToString("dddd", CultureInfo.InvariantCulture), dayFont, textBrush, TextMargin, BorderWidth);
                g.DrawString(date, dateFont, textBrush, TextMargin, Height - BorderWidth - dateSize.Height);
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
            // MetroDateTile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MetroDateTile";
            this.Size = new System.Drawing.Size(206, 97);
            this.ResumeLayout(false);
        }
    }
}
