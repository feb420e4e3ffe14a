/*
 * Draws a totals tile through BufferedControl: each setter stores its value and resets the
 * buffers, so the next paint runs DrawContent again. DrawContent clears to BackColor, puts the
 * label in the top third, centres the hours and anchors AsOfText to the bottom margin. Any font
 * left null falls back to the control's Font.
 */
using System;
using System.Drawing;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Totals tile: HoursLabel at the top, TotalHours in large digits in the middle and, once AsOf
    /// is set, "as of" with its time and date at the bottom. A touch makes no click sound.
    /// </summary>
    public class HoursTotalTile : BufferedControl
    {
        const int TextMargin = 10;

        private string m_hoursLabel;
        private double m_totalHours;
        private DateTime m_asOf = DateTime.MinValue;
        private bool m_useAMPM;
        private Font m_hoursFont;
        private Font m_hoursLabelFont;
        private Font m_asOfFont;

        public HoursTotalTile()
        {
            InitializeComponent();
            AudibleClickEnabled = false;
        }

        /// <summary>
        /// Formats the AsOf time.
        /// </summary>
        public StringService StringService { get; set; }

        public string HoursLabel
        {
            get { return m_hoursLabel; }
            set { SetVisual(ref m_hoursLabel, value); }
        }

        /// <summary>
        /// Shown with two decimals, e.g. 37.5 as "37.50".
        /// </summary>
        public double TotalHours
        {
            get { return m_totalHours; }
            set
            {
                m_totalHours = value;
                ResetBuffers();
            }
        }

        /// <summary>
        /// Local time the hours were counted at; DateTime.MinValue (the default) shows no "as of"
        /// line.
        /// </summary>
        public DateTime AsOf
        {
            get { return m_asOf; }
            set
            {
                m_asOf = value;
                ResetBuffers();
            }
        }

        public bool UseAMPM
        {
            get { return m_useAMPM; }
            set
            {
                m_useAMPM = value;
                ResetBuffers();
            }
        }

        public Font HoursFont
        {
            get { return m_hoursFont; }
            set
            {
                m_hoursFont = value;
                ResetBuffers();
            }
        }

        public Font HoursLabelFont
        {
            get { return m_hoursLabelFont; }
            set
            {
                m_hoursLabelFont = value;
                ResetBuffers();
            }
        }

        public Font AsOfFont
        {
            get { return m_asOfFont; }
            set
            {
                m_asOfFont = value;
                ResetBuffers();
            }
        }

        /// <summary>
        /// The time follows UseAMPM through StringService.GetFormattedTime, e.g. "as of 2:05pm"
        /// with "03/14/2016" on the next line.
        /// </summary>
        private string AsOfText
        {
            get
            {
                if (AsOf == DateTime.MinValue) return null;

                // Without a StringService the time uses a fixed pattern. For example, 14:05
                // becomes "14:05", or "2:05" followed by the culture's designator when UseAMPM is
                // set.
                var time = (StringService != null) ? StringService.GetFormattedTime(AsOf, UseAMPM) : AsOf.ToString(UseAMPM ? "h:mmtt" : "HH:mm");
                // The embedded line break makes this a two-line block, and the MeasureString call
                // in DrawContent returns the height of both lines.
                return string.Format("as of {0}\r\n{1:MM/dd/yyyy}", time, AsOf);
            }
        }

        protected override void DrawContent(Graphics g)
        {
            using (var textBrush = new SolidBrush(ForeColor))
            {
                g.Clear(BackColor);

                var labelFont = HoursLabelFont ?? Font;
                var hoursFont = HoursFont ?? Font;
                var asOfFont = AsOfFont ?? Font;
                // Takes TextMargin off both sides, so the label box stays clear of the right edge.
                // With the default width of 241 this leaves 221.
                float width = Width - (2 * TextMargin);

                if (!string.IsNullOrEmpty(HoursLabel))
                {
                    // The label is laid out in a rectangle a third of the tile high (102 pixels at
                    // the default 307). Long labels wrap inside it instead of running across the
                    // tile.
                    g.DrawString(HoursLabel, labelFont, textBrush, new RectangleF(TextMargin, TextMargin, width, Height / 3));
                }

                // Always two decimals: 8 shows as "8.00" and 37.456 as "37.46".
                var hours = TotalHours.ToString("0.00");
                var hoursSize = g.MeasureString(hours, hoursFont);
                // The hours are centred on the whole tile, not on the space left between the label
                // and the as-of lines.
                g.DrawString(hours, hoursFont, textBrush, (Width - hoursSize.Width) / 2, (Height - hoursSize.Height) / 2);

                var asOf = AsOfText;
                if (asOf != null)
                {
                    var asOfSize = g.MeasureString(asOf, asOfFont);
                    // The bottom of the block sits TextMargin above the tile's bottom edge. For
                    // example, with a height of 307 and a block measuring 40, the text starts at y
                    // = 307 - 10 - 40 = 257.
                    g.DrawString(asOf, asOfFont, textBrush, TextMargin, Height - TextMargin - asOfSize.Height);
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HoursTotalTile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "HoursTotalTile";
            this.Size = new System.Drawing.Size(241, 307);
            this.ResumeLayout(false);
        }
    }
}
