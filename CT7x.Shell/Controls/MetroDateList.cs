using System;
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
    public class MetroDateList : BufferedControl
    {
        const int VisibleRows = 4;
        const int BorderWidth = 2;
        const int TextMargin = 12;

        private DateInfo[] m_dates = new DateInfo[0];
        private Color m_borderColor;
        private Color m_selectedColor;

        public MetroDateList()
        {
            InitializeComponent();
            ShowsPress = true;
            RepeatTapClicks = true;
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
            set { SetVisual(ref m_borderColor, value); }
        }

        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set { SetVisual(ref m_selectedColor, value); }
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

        /// <summary>
        /// Each row shows the time in the program's English form ("2:05 PM"); a transfer
        /// gets a small arrow at the right end. The pressed row is filled with SelectedColor.
        /// </summary>
        protected override void DrawContent(Graphics g)
        {
            using (var selectedBrush = new SolidBrush(SelectedColor))
            using (var textBrush = new SolidBrush(ForeColor))
            {
                DrawFrame(g, BorderColor, BorderWidth);

                int rowHeight = RowHeight;
                for (int row = 0; row < VisibleRows && TopIndex + row < m_dates.Length; row++)
                {
                    var entry = m_dates[TopIndex + row];
                    int top = BorderWidth + (row * rowHeight);

                    if (Pressed && row == SelectedIndex)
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

        /// <summary>
        /// The touched row is recorded before the click, so Click handlers can read SelectedIndex.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int rowHeight = RowHeight;
            SelectedIndex = (rowHeight > 0) ? Math.Min(VisibleRows - 1, Math.Max(0, (e.Y - BorderWidth) / rowHeight)) : 0;
            base.OnMouseDown(e);
        }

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
