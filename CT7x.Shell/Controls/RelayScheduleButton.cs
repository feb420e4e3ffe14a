using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using OpenNETCF.Schedule;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// One row of the signal schedule: the event's start time on the left and its days on the
    /// right, in the bordered MetroButton look (BackColor released, ActiveColor pressed).
    /// </summary>
    public class RelayScheduleButton : MetroButton
    {
        /// <summary>
        /// The schedule days in display order, Sunday first, with the weekday each one stands for.
        /// </summary>
        private static readonly ScheduleDay[] s_days = new ScheduleDay[]
        {
            ScheduleDay.Sunday, ScheduleDay.Monday, ScheduleDay.Tuesday, ScheduleDay.Wednesday,
            ScheduleDay.Thursday, ScheduleDay.Friday, ScheduleDay.Saturday
        };

        private static readonly DayOfWeek[] s_dayOfWeek = new DayOfWeek[]
        {
            DayOfWeek.Sunday, DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday,
            DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday
        };

        private RecurringEvent m_recurringEvent;

        public RecurringEvent RecurringEvent
        {
            get { return m_recurringEvent; }
            set
            {
                m_recurringEvent = value;
                ResetBuffers();
                Refresh();
            }
        }

        /// <summary>
        /// The start time in the program's English form, e.g. "2:05 PM".
        /// </summary>
        private string TimeText
        {
            get
            {
                if (m_recurringEvent == null) return string.Empty;
                return m_recurringEvent.Start.ToString("h:mm tt", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The selected days as abbreviated names, e.g. "Mon Wed Fri".
        /// </summary>
        private string DaysText
        {
            get
            {
                if (m_recurringEvent == null) return string.Empty;

                var names = CultureInfo.InvariantCulture.DateTimeFormat;
                var sb = new StringBuilder();
                for (int i = 0; i < s_days.Length; i++)
                {
                    if ((m_recurringEvent.Days & s_days[i]) == s_days[i])
                    {
                        if (sb.Length > 0) sb.Append(' ');
                        sb.Append(names.GetAbbreviatedDayName(s_dayOfWeek[i]));
                    }
                }
                return sb.ToString();
            }
        }

        protected override void BuildBuffers()
        {
            if (IsDisposed) return;

            m_upBuffer = new Bitmap(Width, Height);
            using (var g = Graphics.FromImage(m_upBuffer))
            {
                DrawFace(g, BackColor);
            }

            m_downBuffer = new Bitmap(Width, Height);
            using (var g = Graphics.FromImage(m_downBuffer))
            {
                DrawFace(g, ActiveColor);
            }
        }

        /// <summary>
        /// Clears to the text colour and fills the inside, leaving a BorderWidth frame as
        /// MetroButton does; the time starts 22 pixels in and the days end 22 pixels before the
        /// right edge.
        /// </summary>
        private void DrawFace(Graphics g, Color fill)
        {
            using (var fillBrush = new SolidBrush(fill))
            using (var textBrush = new SolidBrush(ForeColor))
            {
                g.Clear(ForeColor);
                g.FillRectangle(fillBrush, BorderWidth, BorderWidth, Width - (2 * BorderWidth), Height - (2 * BorderWidth));

                var time = TimeText;
                var days = DaysText;
                var timeSize = g.MeasureString(time, Font);
                var daysSize = g.MeasureString(days, Font);

                g.DrawString(time, Font, textBrush, 22, (Height - timeSize.Height) / 2);
                g.DrawString(days, Font, textBrush, Width - 22 - daysSize.Width, (Height - daysSize.Height) / 2);
            }
        }
    }
}
