/*
 * Draws a framed one-day tile in a buffered control. Each property setter either passes the new
 * value to SetVisual or stores it and calls ResetBuffers, so a change is drawn on the next paint.
 * DrawContent then lays the weekday and date out inside the frame, using the measured text height
 * to place the date line.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Tile showing one day: the weekday name at the top in DayFont and the date at the bottom in
    /// DateFont, inside a 2-pixel BorderColor frame. A touch makes no click sound.
    /// </summary>
    public class MetroDateTile : BufferedControl
    {
        const int TextMargin = 10;
        const int BorderWidth = 2;

        private DateTime m_displayDate;
        private Font m_dayFont;
        private Font m_dateFont;
        private Color m_borderColor;

        public MetroDateTile()
        {
            InitializeComponent();
            AudibleClickEnabled = false;
            // Starts on the current day at midnight, so a tile that is never given a date still
            // shows today.
            m_displayDate = DateTime.Today;
        }

        public DateTime DisplayDate
        {
            get { return m_displayDate; }
            set { SetVisual(ref m_displayDate, value); }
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
            set { SetVisual(ref m_borderColor, value); }
        }

        /// <summary>
        /// The weekday is the full English name ("Monday") and the date is MM/dd/yyyy
        /// ("03/14/2016").
        /// </summary>
        protected override void DrawContent(Graphics g)
        {
            using (var textBrush = new SolidBrush(ForeColor))
            {
                DrawFrame(g, BorderColor, BorderWidth);

                // A null DayFont or DateFont falls back to the control's own Font.
                var dayFont = DayFont ?? Font;
                var dateFont = DateFont ?? Font;
                var date = DisplayDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                // The measured height puts the date's bottom edge on the inside of the frame: on
                // the 97-pixel default tile, a date 20 pixels high starts at 97 - 2 - 20 = 75.
                var dateSize = g.MeasureString(date, dateFont);

                g.DrawString(DisplayDate.ToString("dddd", CultureInfo.InvariantCulture), dayFont, textBrush, TextMargin, BorderWidth);
                g.DrawString(date, dateFont, textBrush, TextMargin, Height - BorderWidth - dateSize.Height);
            }
        }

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
