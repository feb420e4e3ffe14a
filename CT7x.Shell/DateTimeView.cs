/*
 * Runs the date and time settings page against an AdminPresenter shared through the root services.
 * The three large buttons show the presenter's current date, time and time zone and open its
 * pickers. The DST toggle and the 12/24 hour radio buttons write straight to the presenter. The
 * button texts are rebuilt by UpdateCurrentValues on activation, when the presenter reports a new
 * TimeString or DateString, when it raises ClockTypeChanged, and after a DST change. Presenter
 * handlers are attached in the constructor and must be detached in ReleaseResources.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.IoC;
using System.Drawing;
using System.ComponentModel;
using PC600.Services;
using CT7x.Shell.Controls;

namespace CT7x.Shell
{
    public partial class DateTimeView : BaseView
    {
        /// <summary>
        /// Shared with any other view that gets AdminPresenter from RootWorkItem.Services, so
        /// settings changed elsewhere show up here.
        /// </summary>
        AdminPresenter Presenter;

        public DateTimeView()
            : base()
        {
            // GetOrAdd returns the registered AdminPresenter, or creates and registers one if none
            // exists yet.
            Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();
            Presenter.ClockTypeChanged += new EventHandler(Presenter_ClockTypeChanged);
            Presenter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Presenter_PropertyChanged);
            // Creates the child controls, so it must run before anything that styles or fills
            // date, time, timezone, dst or the clock radio buttons.
            InitializeComponent();
            InitializeView();
        }

        protected override void ReleaseResources()
        {
            // Removing a freshly built delegate works because delegate equality compares target
            // and method, not instance.
            Presenter.ClockTypeChanged -= new EventHandler(Presenter_ClockTypeChanged);
            Presenter.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Presenter_PropertyChanged);
            base.ReleaseResources();
        }

        /// <summary>
        /// Only time or date text changes trigger a refresh; any other property name is ignored.
        /// </summary>
        void Presenter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "TimeString":
                case "DateString":
                    UpdateCurrentValues();
                    break;
            }
        }

        void Presenter_ClockTypeChanged(object sender, EventArgs e)
        {
            UpdateCurrentValues();
        }

        /// <summary>
        /// Reassigning the property copies the presenter value into m_24hr, which starts false, and
        /// syncs the radio buttons before the time is formatted; it also writes the same value back
        /// to the presenter.
        /// </summary>
        public override void OnActivated()
        {
            Use24HourClock = Presenter.Use24HourClock;
            UpdateCurrentValues();
        }

        private void UpdateCurrentValues()
        {
            this.SuspendLayout();
            // Read once so the date and time texts come from the same instant.
            DateTime dtNow = Presenter.CurrentTime;
            date.Text = StringService.GetFormattedShortDate(dtNow);
            // The flag passed is true when the 12-hour clock is selected, since it is the negation
            // of Use24HourClock.
            time.Text = StringService.GetFormattedTime(dtNow, !Use24HourClock);
            timezone.Text = Presenter.GetTimeZoneDisplay();
            this.ResumeLayout();
        }

        protected override void InitializeControls()
        {
            // No watermark on this page. The buttons are used instead.
            Watermark = null;

            // Buttons ------------------------------------------- //
            date.Font = time.Font = timezone.Font = 
                this.GraphicsService.Fonts.Normal24pt;
            date.SecondaryFont = time.SecondaryFont = timezone.SecondaryFont = 
                this.GraphicsService.Fonts.Normal12pt;


            date.ForeColor = time.ForeColor = timezone.ForeColor =
                this.GraphicsService.Colors.TextColor;
            date.BackColor = time.BackColor = timezone.BackColor =
                this.GraphicsService.Colors.ViewBack;

            date.ActiveColor = time.ActiveColor = timezone.ActiveColor =
                this.GraphicsService.Colors.ThemeColor;

            // Each button opens its picker; the date and time pickers move the terminal clock.
            timezone.Click += new EventHandler(timezone_Click);
            date.Click += new EventHandler(date_Click);
            time.Click += new EventHandler(time_Click);

            // DST Auto ------------------------------------ //
            dstLabel.ForeColor = this.GraphicsService.Colors.TextColor;
            dstLabel.BackColor = this.GraphicsService.Colors.ViewBack;
            dstLabel.Font = this.GraphicsService.Fonts.Normal20pt;
            dstOnOff.ForeColor = this.GraphicsService.Colors.TextColor;
            dstOnOff.BackColor = this.GraphicsService.Colors.ViewBack;
            dstOnOff.Font = this.GraphicsService.Fonts.Normal28pt;
            // The toggle is set before its CheckedChanged handler is attached below, so this
            // initial state is not written back to AutoDST.
            if (Presenter.AutoDST)
            {
                dstOnOff.Text = "On";
                dst.Checked = true;
            }
            else
            {
                dstOnOff.Text = "Off";
                dst.Checked = false;
            }
            dst.ForeColor = this.GraphicsService.Colors.TextColor;
            dst.BackColor = this.GraphicsService.Colors.ViewBack;
            dst.ThemeColor = this.GraphicsService.Colors.ThemeColor;
            dst.CheckedChanged += new EventHandler(dst_CheckedChanged);

            // Time Display Format ------------------------- //
            timeDisplayLabel.ForeColor = this.GraphicsService.Colors.TextColor;
            timeDisplayLabel.BackColor = this.GraphicsService.Colors.ViewBack;
            timeDisplayLabel.Font = this.GraphicsService.Fonts.Normal20pt;
            // 12 / 24 hour
            if (Presenter.Use24HourClock)
            {
                clock12.Checked = false;
                clock24.Checked = true;
            }
            else
            {
                clock12.Checked = true;
                clock24.Checked = false;
            }
            clock24.ForeColor = clock12.ForeColor =
                this.GraphicsService.Colors.TextColor;
            clock24.BackColor = clock12.BackColor =
                this.GraphicsService.Colors.ViewBack;
            clock24.Font = clock12.Font = this.GraphicsService.Fonts.Normal20pt;
            // Click is used rather than CheckedChanged, so the programmatic Checked changes in the
            // Use24HourClock setter don't call back into it.
            clock12.Click += new EventHandler(clock12_Click);
            clock24.Click += new EventHandler(clock24_Click);

            // header ----------------------------------- //
            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            // Menu List -------------------------------- //
            MenuBar.Visible = false;
        }

        void timezone_Click(object sender, EventArgs e)
        {
            Presenter.ShowChangeTimezone();
        }

        void time_Click(object sender, EventArgs e)
        {
            Presenter.ShowChangeTime();
        }

        void date_Click(object sender, EventArgs e)
        {
            Presenter.ShowChangeDate();
        }

        /// <summary>
        /// Local copy of the clock format; stays false until OnActivated copies the presenter
        /// value.
        /// </summary>
        private bool m_24hr = false;
        private bool Use24HourClock
        {
            get
            {
                return m_24hr;
            }
            // Keeps three places in step: the field, the presenter setting and the two radio
            // buttons, which are set as exact opposites.
            set
            {
                m_24hr = value;
                Presenter.Use24HourClock = value;
                // Refresh radiobuttons
                clock12.Checked = !value;
                clock24.Checked = value;
            }
        }

        void clock24_Click(object sender, EventArgs e)
        {
            Use24HourClock = true;
        }

        void clock12_Click(object sender, EventArgs e)
        {
            Use24HourClock = false;
        }

        /// <summary>
        /// Saves the new AutoDST value, updates the On/Off caption, then rebuilds the button texts
        /// from the presenter.
        /// </summary>
        void dst_CheckedChanged(object sender, EventArgs e)
        {
            Presenter.AutoDST = dst.Checked;
            dstOnOff.Text = dst.Checked ? "On" : "Off";
            UpdateCurrentValues();
        }
        protected override void OnBackClick(object sender, EventArgs e)
        {
            // Goes back one step in the presenter's navigation.
            Presenter.NavigateBack(1);
        }

        protected override void UpdateStrings()
        {
            // The header and the 12/24 hour captions are fixed text; the other captions come from
            // StringService by key.
            HeaderBlock.Text = "DATE & TIME";
            // Status line Above Date & Time
            date.SecondaryText = StringService.GetString("Date");
            time.SecondaryText = StringService.GetString("Time");
            timezone.SecondaryText = StringService.GetString("TimeZone");
            dstLabel.Text = StringService.GetString("DaylightSavingTime");
            timeDisplayLabel.Text = StringService.GetString("TimeDisplayFormat");
            clock12.Text = "12 Hour";
            clock24.Text = "24 Hour";
        }

    }
}
