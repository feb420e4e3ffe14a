using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// One entry of a MetroDateList: a point in time, and whether it was a transfer.
    /// </summary>
    public class DateInfo
    {
        public DateTime Date { get; set; }
        public bool IsTransfer { get; set; }
    }

    /// <summary>
    /// Bordered list of times, four rows at a time. ScrollUp and ScrollDown move the window one
    /// row; a touched row becomes SelectedIndex (relative to TopIndex) and is drawn in
    /// SelectedColor while pressed, then Click is raised.
    /// </summary>
    public class MetroDateList : AudibleClickControl
    {
        const int VisibleRows = 4;
        const int BorderWidth = 2;
        const int TextMargin = 12;

        private Bitmap m_buffer;
        private DateInfo[] m_dates = new DateInfo[0];
        private Color m_borderColor;
        private Color m_selectedColor;
        private bool m_pressed;

        public MetroDateList()
        {
            InitializeComponent();
            SelectedIndex = -1;
        }

        /// <summary>
        /// Setting the list (null means empty) returns to the top and clears the selection.
        /// </summary>
        public DateInfo[] Dates
        {
            get { return m_dates; }
            set
            {
                m_dates = value ?? new DateInfo[0];
                TopIndex = 0;
                SelectedIndex = -1;
                ResetBuffers();
            }
        }

        /// <summary>
        /// Index in Dates of the first row shown.
        /// </summary>
        public int TopIndex { get; private set; }

        /// <summary>
        /// Row last touched, counted from the top row shown (0..3), or -1 before any touch.
        /// </summary>
        public int SelectedIndex { get; private set; }

        public bool CanScrollUp
        {
            get { return TopIndex > 0; }
        }

        public bool CanScrollDown
        {
            get { return TopIndex + VisibleRows < m_dates.Length; }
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

        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set
            {
                if (value == m_selectedColor) return;
                m_selectedColor = value;
                ResetBuffers();
            }
        }

        public void ScrollUp()
        {
            if (!CanScrollUp) return;
            TopIndex--;
            ResetBuffers();
        }

        public void ScrollDown()
        {
            if (!CanScrollDown) return;
            TopIndex++;
            ResetBuffers();
        }

        private int RowHeight
        {
            get { return (Height - (2 * BorderWidth)) / VisibleRows; }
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
        /// Each row shows the time in the program's English form ("2:05 PM"); a transfer
        /// gets a small arrow at the right end. The pressed row is filled with SelectedColor.
        /// </summary>
        private void BuildBuffers()
        {
            m_buffer = new Bitmap(Width, Height);

            using (var g = Graphics.FromImage(m_buffer))
            using (var backBrush = new SolidBrush(BackColor))
            using (var selectedBrush = new SolidBrush(SelectedColor))
            using (var textBrush = new SolidBrush(ForeColor))
            {
                g.Clear(BorderColor);
                g.FillRectangle(backBrush, BorderWidth, BorderWidth, Width - (2 * BorderWidth), Height - (2 * BorderWidth));

                int rowHeight = RowHeight;
                for (int row = 0; row < VisibleRows && TopIndex + row < m_dates.Length; row++)
                {
                    var entry = m_dates[TopIndex + row];
                    int top = BorderWidth + (row * rowHeight);

                    if (m_pressed && row == SelectedIndex)
                    {
                        g.FillRectangle(selectedBrush, BorderWidth, top, Width - (2 * BorderWidth), rowHeight);
                    }

                    var text = entry.Date.ToString("h:mm tt", CultureInfo.InvariantCulture);
                    var size = g.MeasureString(text, Font);
                    g.DrawString(text, Font, textBrush, TextMargin, top + (rowHeight - size.Height) / 2);

                    if (entry.IsTransfer)
                    {
                        int middle = top + (rowHeight / 2);
                        int right = Width - BorderWidth - TextMargin;
                        g.FillPolygon(textBrush, new Point[]
                        {
                            new Point(right - 12, middle - 8),
                            new Point(right, middle),
                            new Point(right - 12, middle + 8)
                        });
                    }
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
        /// The touched row is recorded before the click, so Click handlers can read SelectedIndex.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int rowHeight = RowHeight;
            SelectedIndex = (rowHeight > 0) ? Math.Min(VisibleRows - 1, Math.Max(0, (e.Y - BorderWidth) / rowHeight)) : 0;
            m_pressed = true;
            ResetBuffers(false);
            Refresh();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_pressed = false;
            ResetBuffers(false);
            Refresh();
            base.OnMouseUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            m_pressed = false;
            ResetBuffers();
            base.OnLostFocus(e);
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
            // MetroDateList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MetroDateList";
            this.Size = new System.Drawing.Size(206, 206);
            this.ResumeLayout(false);
        }
    }
}
