using System.Drawing;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Hour selector. CurrentValue stays in 24-hour form (0..23, rolling over); with UseAMPM the
    /// box shows the 12-hour number with AMString or PMString under it in AMPMFont, otherwise the
    /// two-digit 24-hour number.
    /// </summary>
    public class MetroHourSelector : MetroNumberSelector
    {
        private bool m_useAMPM;
        private Font m_ampmFont;
        private string m_amString;
        private string m_pmString;

        public MetroHourSelector()
        {
            MinValue = 0;
            MaxValue = 23;
            AllowRollover = true;

            m_amString = "AM";
            m_pmString = "PM";
        }

        public bool UseAMPM
        {
            get { return m_useAMPM; }
            set { SetVisual(ref m_useAMPM, value); }
        }

        public Font AMPMFont
        {
            get { return m_ampmFont; }
            set
            {
                m_ampmFont = value;
                ResetBuffers();
            }
        }

        public string AMString
        {
            get { return m_amString; }
            set
            {
                m_amString = value;
                ResetBuffers();
            }
        }

        public string PMString
        {
            get { return m_pmString; }
            set
            {
                m_pmString = value;
                ResetBuffers();
            }
        }

        /// <summary>
        /// 0 shows as 12 AM, 12 as 12 PM and 13 as 1 PM in 12-hour form.
        /// </summary>
        protected override string GetDisplayText()
        {
            if (!UseAMPM)
            {
                return CurrentValue.ToString("00");
            }

            int hour = CurrentValue % 12;
            return ((hour == 0) ? 12 : hour).ToString();
        }

        /// <summary>
        /// In 12-hour form the number is centred above the AM/PM line, which sits at the bottom of
        /// the box.
        /// </summary>
        protected override void DrawFace(Graphics g, Brush textBrush)
        {
            if (!UseAMPM)
            {
                base.DrawFace(g, textBrush);
                return;
            }

            var ampm = (CurrentValue < 12) ? AMString : PMString;
            var font = AMPMFont ?? Font;
            var size = g.MeasureString(ampm, font);
            float top = Height - BorderWidth - size.Height - 6;

            DrawValue(g, textBrush, (int)top);
            g.DrawString(ampm, font, textBrush, (Width - size.Width) / 2, top);
        }
    }
}
