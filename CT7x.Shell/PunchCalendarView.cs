/*
 * Shows a calendar of day buttons for the supervised employee's punches and passes a clicked date
 * to the presenter. The 35 designer buttons are gathered into m_buttons in day-number order.
 * DrawButtonGrid lays the selected month across them, Sunday first, and stores each day number in
 * the button's Tag. The previous and next tiles step SelectedMonth, whose setter wraps across
 * years and redraws the grid, and then the month label is refreshed separately. The selected month
 * and year are kept in m_month and m_year, and the year getter falls back to the presenter's
 * clock.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public partial class PunchCalendarView : BaseView
    {
        /// <summary>
        /// Holds 1 to 12 once InitializeControls has run, and 0 before that.
        /// </summary>
        private int m_month;
        /// <summary>
        /// A value below 2010, including the initial 0, counts as unset and is replaced by the
        /// SelectedYear getter.
        /// </summary>
        private int m_year;

        private SupervisorPresenter Presenter { get; set; }
        private DayOfWeek SelectedDay { get; set; }
        
        public PunchCalendarView()
        {
            Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();

            InitializeComponent();

            // Each index equals the number in the button's name, which is 7 × row + column in the
            // designer layout; for example, day8 is at row 1, column 1. DrawButtonGrid depends on
            // this order.
            m_buttons[0] = day0;
            m_buttons[1] = day1;
            m_buttons[2] = day2;
            m_buttons[3] = day3;
            m_buttons[4] = day4;
            m_buttons[5] = day5;
            m_buttons[6] = day6;
            m_buttons[7] = day7;
            m_buttons[8] = day8;
            m_buttons[9] = day9;
            m_buttons[10] = day10;
            m_buttons[11] = day11;
            m_buttons[12] = day12;
            m_buttons[13] = day13;
            m_buttons[14] = day14;
            m_buttons[15] = day15;
            m_buttons[16] = day16;
            m_buttons[17] = day17;
            m_buttons[18] = day18;
            m_buttons[19] = day19;
            m_buttons[20] = day20;
            m_buttons[21] = day21;
            m_buttons[22] = day22;
            m_buttons[23] = day23;
            m_buttons[24] = day24;
            m_buttons[25] = day25;
            m_buttons[26] = day26;
            m_buttons[27] = day27;
            m_buttons[28] = day28;
            m_buttons[29] = day29;
            m_buttons[30] = day30;
            m_buttons[31] = day31;
            m_buttons[32] = day32;
            m_buttons[33] = day33;
            m_buttons[34] = day34;

            InitializeView();
        }

        private int SelectedYear
        {
            get
            {
                // Fills an unset year from the presenter's clock, or uses 2014 if that clock reads
                // earlier than 2010.
                if (m_year < 2010)
                {
                    var now = Presenter.CurrentTime;

                    if (now.Year < 2010)
                    {
                        m_year = 2014;
                    }
                    else
                    {
                        m_year = now.Year;
                    }
                }

                return m_year;
            }
            set
            {
                // Years below 2010 are ignored, so SelectedYear-- from 2010 leaves it at 2010.
                if (value < 2010)
                {
                    return;
                }

                m_year = value;
            }
        }

        private int SelectedMonth
        {
            get
            {
                return m_month;
            }
            set
            {
                // An unchanged value returns without redrawing, so InitializeControls calls
                // DrawButtonGrid itself.
                if (value == SelectedMonth)
                {
                    return;
                }

                // Wraps by exactly one step: 0 becomes December of the previous year and 13
                // becomes January of the next, which is all that previous_Click and next_Click can
                // produce.
                if (value < 1)
                {
                    m_month = 12;
                    SelectedYear--;
                }
                else if (value > 12)
                {
                    m_month = 1;
                    SelectedYear++;
                }
                else
                {
                    m_month = value;
                }

                // Only the buttons are redrawn here; callers refresh the month label through
                // UpdateMonthName.
                DrawButtonGrid();
            }
        }

        private void UpdateMonthName()
        {
            month.Text = string.Format("{0} {1}", StringService.GetMonthName(SelectedMonth).ToUpper(), SelectedYear);
        }

        protected override void InitializeControls()
        {
            var now = Presenter.CurrentTime;
            SelectedDay = now.DayOfWeek;
            // The month is set before the year, and this setter already draws the grid. The draw
            // reads SelectedYear, which fills itself from the clock while m_year is still 0.
            SelectedMonth = now.Month;
            SelectedYear = now.Year;

            foreach (var button in m_buttons)
            {
                button.Font = GraphicsService.Fonts.CalendarDate;
                button.BackColor = Color.Black;
                button.ForeColor = Color.White;
                button.BorderWidth = 2;
                button.ActiveColor = GraphicsService.Colors.ThemeColor;

                button.Click += dayButton_Click;
            }

            dow0.Font = GraphicsService.Fonts.CalendarDOW;
            dow1.Font = GraphicsService.Fonts.CalendarDOW;
            dow2.Font = GraphicsService.Fonts.CalendarDOW;
            dow3.Font = GraphicsService.Fonts.CalendarDOW;
            dow4.Font = GraphicsService.Fonts.CalendarDOW;
            dow5.Font = GraphicsService.Fonts.CalendarDOW;
            dow6.Font = GraphicsService.Fonts.CalendarDOW;
            month.Font = GraphicsService.Fonts.CalendarMonth;

            previous.BackColor = Color.Black;
            previous.BorderColor = Color.Black;
            previous.Image = GraphicsService.Images.General.PreviousOnBlack;
            previous.Click += previous_Click;

            next.BackColor = Color.Black;
            next.BorderColor = Color.Black;
            next.Image = GraphicsService.Images.General.NextOnBlack;
            next.Click += next_Click;

            // The loop above reset every button's ForeColor to white, so this redraw restores
            // today's theme colour. It also covers the case where the month setter returned early
            // without drawing.
            DrawButtonGrid();

            Watermark = null;
            HeaderBlock.Visible = true;
            HeaderBlock.SendToBack();
            NotificationBar.Visible = true;
            MenuBar.Visible = false;
        }

        private void DrawButtonGrid()
        {
            SuspendLayout();

            var now = Presenter.CurrentTime;

            try
            {
                // Casting DayOfWeek gives 0 for Sunday through 6 for Saturday. That is the number
                // of empty leading cells, which matches the Sunday-first labels.
                var firstDayOfMonth = (int)GetFirstDayOfMonth(SelectedMonth, SelectedYear);
                var daysInMonth = GetDaysInMonth(SelectedMonth, SelectedYear);

                var currentDay = 1;
                var isCurrentMonth = (now.Month == SelectedMonth) && (now.Year == SelectedYear);

                // Runs at least 35 times so every cell is either filled or hidden. For example,
                // February 2015 starts on Sunday with 28 days, so cells 28 to 34 are hidden.
                for (int i = 0; i < Math.Max(m_buttons.Length, firstDayOfMonth + daysInMonth); i++)
                {
                    // A 35-cell grid (5 rows of 7) holds five weeks: when the first day falls late
                    // in the week, the days past cell 34 take the empty cells of the first row,
                    // e.g. a 31-day month starting on Saturday (offset 6) shows days 30 and 31 in
                    // cells 0 and 1.
                    int cell = i % m_buttons.Length;
                    // Cells before the first day and after the last day are hidden rather than
                    // left blank.
                    if ((i < firstDayOfMonth) || (currentDay > daysInMonth))
                    {
                        m_buttons[cell].Visible = false;
                    }
                    else
                    {
                        m_buttons[cell].Visible = true;
                        m_buttons[cell].Text = currentDay.ToString();
                        // Stores the day as an int, which dayButton_Click casts back to build the
                        // date.
                        m_buttons[cell].Tag = currentDay;

                        // The highlight applies only when the shown month and year are the
                        // clock's. Otherwise the colour is reset to white, because the same
                        // buttons are reused for every month.
                        if (isCurrentMonth && (currentDay == now.Day))
                        {
                            m_buttons[cell].ForeColor = GraphicsService.Colors.ThemeColor;
                        }
                        else
                        {
                            m_buttons[cell].ForeColor = Color.White;
                        }

                        currentDay++;
                    }
                }
            }
            finally
            {
                // Resuming in finally keeps layout resumed even if a date calculation throws.
                ResumeLayout();
            }
        }
        
        private void dayButton_Click(object sender, EventArgs e)
        {
            var day = (int)((MetroButton)sender).Tag;
            // Only visible buttons receive clicks, and their Tag was written for the current
            // SelectedMonth and SelectedYear, so the day exists in this month.
            var date = new DateTime(SelectedYear, SelectedMonth, day);

            Presenter.ShowPunchesForDay(date);            
        }
        
        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = "Punches".ToUpper();
            HeaderBlock.SecondaryText = Presenter.SupervisedEmployee.GetDisplayableName();

            // The Sunday-first order matches the offset from GetFirstDayOfMonth, so each label
            // sits over its column.
            dow0.Text = StringService.GetAbbreviatedDayOfWeekString(DayOfWeek.Sunday);
            dow1.Text = StringService.GetAbbreviatedDayOfWeekString(DayOfWeek.Monday);
            dow2.Text = StringService.GetAbbreviatedDayOfWeekString(DayOfWeek.Tuesday);
            dow3.Text = StringService.GetAbbreviatedDayOfWeekString(DayOfWeek.Wednesday);
            dow4.Text = StringService.GetAbbreviatedDayOfWeekString(DayOfWeek.Thursday);
            dow5.Text = StringService.GetAbbreviatedDayOfWeekString(DayOfWeek.Friday);
            dow6.Text = StringService.GetAbbreviatedDayOfWeekString(DayOfWeek.Saturday);

            UpdateMonthName();
        }
        
        private void previous_Click(object sender, EventArgs e)
        {
            // Going back from 1 wraps to December of the previous year in the setter. The label is
            // updated here because the setter does not touch it.
            SelectedMonth--;
            UpdateMonthName();
        }

        private void next_Click(object sender, EventArgs e)
        {
            SelectedMonth++;
            UpdateMonthName();
        }

        private DayOfWeek GetFirstDayOfMonth(int month, int year)
        {
            var start = new DateTime(year, month, 1);

            return start.DayOfWeek;
        }

        private int GetDaysInMonth(int month, int year)
        {
            return DateTime.DaysInMonth(year, month);
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on the managed path, while base disposal runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion
    }
}
