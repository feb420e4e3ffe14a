/*
 * Edits one weekly recurring relay event, or adds a new one. It shows hour and minute selectors
 * stepped by up and down buttons, seven day check buttons, and cancel, delete and OK. mEvent is
 * set once in the constructor and fixes the mode for the view's life. It decides the header text,
 * whether Delete is shown, whether OnActivated loads values and whether OK removes the old event
 * first. All saving and navigation goes through the shared AdminPresenter. Every handler hooked in
 * InitializeControls is unhooked again in ReleaseResources.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using OpenNETCF.IoC;
using OpenNETCF.Schedule;

using CT7x.Shell.Controls;
using CT7x.Shell.Properties;

namespace CT7x.Shell
{
    public class AdminSignalEditView : BaseView
    {
        /// <summary>
        /// Shared AdminPresenter, taken from the root services with GetOrAdd. It supplies the clock
        /// format and the relay duration, and it carries out the delete, the add and the back
        /// navigation.
        /// </summary>
        AdminPresenter Presenter;
        /// <summary>
        /// Null in add mode, otherwise the event being edited. It is assigned only in the
        /// constructor, so the mode never changes after construction.
        /// </summary>
        RecurringEvent mEvent;
        /// <summary>
        /// The seven day buttons in Sun-first order. InitializeControls builds this array, and
        /// ReleaseResources walks it again to unhook the MouseDown handlers.
        /// </summary>
        CheckedImageButton[] cibs;
        /// <summary>
        /// The labels under the day buttons, in the same Sun-first order. UpdateStrings fills them
        /// by position.
        /// </summary>
        Label[] daysWeek;

        #region Constructor
        /// <summary>
        /// Parameterless form opens the editor in add mode.
        /// </summary>
        public AdminSignalEditView() : this(null) { }

        /// <summary>
        /// A null event means add; otherwise the view edits, and may delete, that event.
        /// </summary>
        public AdminSignalEditView(RecurringEvent rEvent)
        {
            // mEvent and Presenter are both assigned before InitializeComponent and
            // InitializeView. Any override those calls reach therefore already sees the mode and
            // the presenter.
            mEvent = rEvent;
            Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();
            InitializeComponent();
            InitializeView();
        }
        #endregion

        #region InitializeControls
        /// <summary>
        /// Styles every control and wires the handlers. It also moves the buttons for add mode.
        /// Each handler added here has a matching removal in ReleaseResources.
        /// </summary>
        protected override void InitializeControls()
        {
            Watermark = null;
            if (mEvent == null)
            {
                // Add mode has nothing to delete, so Delete is hidden. btnDelete_Click also checks
                // mEvent on its own.
                btnDelete.Visible = false;
                // With Delete hidden, the two 206 px buttons span 188 to 613, centred on the 800
                // px view.
                btnCancel.Location = new Point(188, 394);
                btnOK.Location = new Point(407, 394);
            }

            // metro hour selector 
            // up images
            minuteUp.UpImage = hourUp.UpImage = GraphicsService.Images.General.UpOnBlack;
            minuteUp.DownImage = hourUp.DownImage = GraphicsService.Images.General.UpOnTheme;
            // ReleaseResources removes these with newly built delegates of the same method.
            // Delegate equality compares target and method, so those removals match these
            // additions.
            minuteUp.Click += new EventHandler(minuteUp_Click);
            hourUp.Click += new EventHandler(hourUp_Click);

            // down images
            minuteDown.UpImage = hourDown.UpImage = GraphicsService.Images.General.DownOnBlack;
            minuteDown.DownImage = hourDown.DownImage = GraphicsService.Images.General.DownOnTheme;
            minuteDown.Click += new EventHandler(minuteDown_Click);
            hourDown.Click += new EventHandler(hourDown_Click);

            // button appearance
            minuteDown.ActiveColor = minuteUp.ActiveColor = hourUp.ActiveColor = hourDown.ActiveColor =
                GraphicsService.Colors.ThemeColor;

            // enable high speed auto-scrolling
            minuteUp.EnablePressAndHold = minuteDown.EnablePressAndHold = hourUp.EnablePressAndHold = hourDown.EnablePressAndHold = true;
            
            minuteUp.BackColor = minuteDown.BackColor = hourUp.BackColor = hourDown.BackColor =
                GraphicsService.Colors.ViewBack;

            // hour
            // font
            hour.Font = GraphicsService.Fonts.NumericSelectorPrimary;
            hour.AMPMFont = GraphicsService.Fonts.NumericSelectorSecondary;
            hour.BorderColor = GraphicsService.Colors.TextColor;
            hour.BackColor = Color.Black;
            hour.ForeColor = GraphicsService.Colors.TextColor;
            // The hour selector shows AM/PM only when the device is not set to a 24-hour clock.
            hour.UseAMPM = !Presenter.Use24HourClock;

            // minute
            // font
            minute.Font = GraphicsService.Fonts.NumericSelectorPrimary;
            minute.BorderColor = GraphicsService.Colors.TextColor;
            minute.BackColor = Color.Black;
            minute.ForeColor = GraphicsService.Colors.TextColor;
            // Minutes are limited to 0 to 59 and shown with two digits, so 5 reads "05".
            minute.FormatString = "00";
            // Only the minute selector gets an explicit range here. The hour selector's range and
            // its 12/24-hour display are left to MetroHourSelector.
            minute.MinValue = 0;
            minute.MaxValue = 59;
            minute.AudibleClickEnabled = false;

            // A local array used only for styling. btnDelete is styled even when add mode has
            // hidden it.
            MetroButton[] mbs = new MetroButton[] { btnCancel, btnDelete, btnOK };
            foreach (MetroButton mb in mbs)
            {
                mb.ActiveColor = GraphicsService.Colors.ThemeColor;
                mb.BackColor = GraphicsService.Colors.ViewBack;
                mb.ForeColor = GraphicsService.Colors.TextColor;
                mb.Font = GraphicsService.Fonts.Normal16pt;
            }

            // checked image buttons
            cibs = new CheckedImageButton[] { cbxSun, cbxMon, cbxTue, cbxWed, cbxThu, cbxFri, cbxSat };
            foreach (CheckedImageButton cib in cibs)
            {
                cib.BackColor = GraphicsService.Colors.ViewBack;
                cib.ForeColor = GraphicsService.Colors.TextColor;
                cib.ActiveColor = GraphicsService.Colors.ThemeColor;

                // check_unchecked is drawn while the button is clear and check_checked while it is
                // set, so the image reflects the Checked value that dayWeek_Click flips.
                cib.Image = Resources.check_unchecked;
                cib.CheckedImage = Resources.check_checked;

                // Toggling is done by hand in dayWeek_Click on mouse down, not on release.
                cib.MouseDown += new MouseEventHandler(dayWeek_Click);
            }

            // label under checked image buttons
            daysWeek = new Label[] { label1, label2, label3, label4, label5, label6, label7 };
            foreach (Label l in daysWeek)
            {
                l.Font = GraphicsService.Fonts.PunchListHeaders;
                l.TextAlign = ContentAlignment.TopCenter;
                l.ForeColor = GraphicsService.Colors.ThemeColor;
            }

            // click events
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // Cancel, OK and Delete each end by navigating back, except a declined delete, which
            // leaves the view open.
            btnOK.Click += new EventHandler(btnOK_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);

            // show header and notification bar, hide the menu bar
            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            // The menu bar is hidden, so the only ways to leave are the three buttons or the back
            // path through OnBackClick.
            MenuBar.Visible = false;
        }
        #endregion

        #region OnActivation
        public override void OnActivated()
        {
            // Nothing is loaded in add mode. In edit mode only the start hour, the minute and the
            // day flags are read back; a box is only ever set, never cleared.
            if (mEvent != null)
            {
                // Start.Hour is on the 0 to 23 scale, the same scale btnOK_Click reads back. For
                // example, an event starting at 18:30 sets hour to 18 and minute to 30.
                hour.CurrentValue = mEvent.Start.Hour;
                minute.CurrentValue = mEvent.Start.Minute;
                // Each flag is tested on its own. If Days holds Monday and Friday, only cbxMon and
                // cbxFri get checked.
                if ((mEvent.Days & ScheduleDay.Monday) == ScheduleDay.Monday)
                {
                    cbxMon.Checked = true;
                }
                if ((mEvent.Days & ScheduleDay.Tuesday) == ScheduleDay.Tuesday)
                {
                    cbxTue.Checked = true;
                }
                if ((mEvent.Days & ScheduleDay.Wednesday) == ScheduleDay.Wednesday)
                {
                    cbxWed.Checked = true;
                }
                if ((mEvent.Days & ScheduleDay.Thursday) == ScheduleDay.Thursday)
                {
                    cbxThu.Checked = true;
                }
                if ((mEvent.Days & ScheduleDay.Friday) == ScheduleDay.Friday)
                {
                    cbxFri.Checked = true;
                }
                if ((mEvent.Days & ScheduleDay.Saturday) == ScheduleDay.Saturday)
                {
                    cbxSat.Checked = true;
                }
                if ((mEvent.Days & ScheduleDay.Sunday) == ScheduleDay.Sunday)
                {
                    cbxSun.Checked = true;
                }
            }
            // The base activation runs only after the selectors and boxes hold the event's values.
            base.OnActivated();
        }
        #endregion

        #region Click Events
        void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel goes through the same OnBackClick override, so it leaves without saving
            // anything.
            OnBackClick(sender, e);
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // OK always builds a new event. An edit is the old event deleted and this one added,
            // so the new one takes the current relay duration setting, not the old event's.
            RecurringEvent nRelay = new RecurringEvent();
            // Each checked box ORs in one flag. With Sun and Wed checked, Days becomes Sunday |
            // Wednesday. If no box is checked, Days keeps whatever value the RecurringEvent
            // constructor gave it, and nothing here stops that event from being saved.
            if (cbxSun.Checked) { nRelay.Days |= ScheduleDay.Sunday; }
            if (cbxMon.Checked) { nRelay.Days |= ScheduleDay.Monday; }
            if (cbxTue.Checked) { nRelay.Days |= ScheduleDay.Tuesday; }
            if (cbxWed.Checked) { nRelay.Days |= ScheduleDay.Wednesday; }
            if (cbxThu.Checked) { nRelay.Days |= ScheduleDay.Thursday; }
            if (cbxFri.Checked) { nRelay.Days |= ScheduleDay.Friday; }
            if (cbxSat.Checked) { nRelay.Days |= ScheduleDay.Saturday; }

            // The date part is fixed and only hour and minute come from the selectors. The
            // DateTime constructor throws if the hour is outside 0 to 23.
            DateTime start = new DateTime(2016, 1, 1, hour.CurrentValue, minute.CurrentValue, 0);

            // With hour 7 and minute 5, the start is 07:05:00 on the fixed date, with seconds
            // always 0.
            nRelay.Start = start;
            // The duration is read from the presenter at save time, so a change to that setting
            // applies to every event saved afterwards.
            nRelay.Duration = Presenter.RelayDurationSeconds;

            // delete event if we are editing
            if (mEvent != null)
            {
                // The delete must run before the add so that an edit leaves one event, not two.
                Presenter.DeleteRelayEvent(mEvent);
            }

            // add event
            Presenter.AddRelayEvent(nRelay);

            // return
            Presenter.NavigateBack();
        }

        /// <summary>
        /// Asks for confirmation through VerifyRelayEventDelete. If the user declines, nothing is
        /// deleted and the view stays open.
        /// </summary>
        void btnDelete_Click(object sender, EventArgs e)
        {
            // delete event if we are editing
            if (mEvent != null && NavigationService.VerifyRelayEventDelete())
            {
                // The event is deleted and the view closes. Unlike OK, nothing is added in its
                // place.
                Presenter.DeleteRelayEvent(mEvent);
                Presenter.NavigateBack();
            }
        }
        #endregion

        protected override void ReleaseResources()
        {
            btnCancel.Click -= new EventHandler(btnCancel_Click);
            btnOK.Click -= new EventHandler(btnOK_Click);
            btnDelete.Click -= new EventHandler(btnDelete_Click);

            // Relies on cibs having been filled by InitializeControls before this runs.
            foreach (CheckedImageButton cib in cibs)
            {
                cib.MouseDown -= new MouseEventHandler(dayWeek_Click);
            }

            // hour
            hourUp.Click -= new EventHandler(hourUp_Click);
            hourDown.Click -= new EventHandler(hourDown_Click);
            // minute
            minuteUp.Click -= new EventHandler(minuteUp_Click);
            minuteDown.Click -= new EventHandler(minuteDown_Click);
            
            // The base release runs last, after every handler this view added has been removed.
            base.ReleaseResources();
        }

        #region Control Wrapper Events
        /// <summary>
        /// Back discards any changes and returns through the presenter rather than the base
        /// behaviour.
        /// </summary>
        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        // scroll hour num down
        void hourDown_Click(object sender, EventArgs e)
        {
            hour.ScrollDown();
            // Any touch on a selector button disables the view timeout.
            this.NavigationService.DisableViewTimeout();
        }

        // scroll hour num up
        void hourUp_Click(object sender, EventArgs e)
        {
            hour.ScrollUp();
            this.NavigationService.DisableViewTimeout();
        }

        // scroll minute num down
        void minuteDown_Click(object sender, EventArgs e)
        {
            minute.ScrollDown();
            this.NavigationService.DisableViewTimeout();
        }

        // scroll minute num up
        void minuteUp_Click(object sender, EventArgs e)
        {
            minute.ScrollUp();
            this.NavigationService.DisableViewTimeout();
        }

        /// <summary>
        /// Hooked as a MouseEventHandler. Delegate parameter variance lets this EventArgs parameter
        /// accept MouseEventArgs, so a press with any mouse button toggles the box.
        /// </summary>
        void dayWeek_Click(object sender, EventArgs e)
        {
            NavigationService.DisableViewTimeout();

            // Only CheckedImageButtons are wired to this handler, so the cast yields a button.
            CheckedImageButton cib = sender as CheckedImageButton;
            // Each press flips the state once, so a second tap on the same day undoes the first.
            cib.Checked = !cib.Checked;
            // Repaints at once so the new check state shows while the finger is still down.
            cib.Refresh();
        }
        #endregion

        /// <summary>
        /// The strings are fixed English text; nothing here looks them up by language.
        /// </summary>
        protected override void UpdateStrings()
        {
            // The header follows the mode chosen at construction: edit when an event was given,
            // add when it was null.
            if (mEvent != null)
            {
                HeaderBlock.Text = "EDIT EVENT";
            }
            else
            {
                HeaderBlock.Text = "ADD EVENT";
            }
            btnCancel.Text = "cancel";
            btnDelete.Text = "delete";
            btnOK.Text = "OK";

            // days of week labels
            int i = 0;
            // Index i walks daysWeek in step with this array, so both must keep Sun-first order.
            string[] daysWeekStrs = new string[] { "SUN", "MON", "TUE", "WED", "THU", "FRI", "SAT" };
            foreach (Label l in daysWeek)
            {
                // i starts at 0, so label1 gets "SUN" and label7 gets "SAT". Seven labels match
                // seven strings, so the index never runs past the array.
                l.Text = daysWeekStrs[i++];
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private MetroButton hourUp;
        private MetroButton hourDown;
        private MetroButton minuteUp;
        private MetroButton minuteDown;
        private MetroHourSelector hour;
        private MetroNumberSelector minute;
        private CheckedImageButton cbxSun;
        private CheckedImageButton cbxMon;
        private MetroButton btnCancel;
        private MetroButton btnDelete;
        private MetroButton btnOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private CheckedImageButton cbxTue;
        private CheckedImageButton cbxWed;
        private CheckedImageButton cbxThu;
        private CheckedImageButton cbxFri;
        private CheckedImageButton cbxSat;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null and only
            // base.Dispose does any work here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.hourUp = new MetroButton();
            this.hourDown = new MetroButton();
            this.minuteUp = new MetroButton();
            this.minuteDown = new MetroButton();
            this.hour = new MetroHourSelector();
            this.minute = new MetroNumberSelector();
            this.cbxSun = new CheckedImageButton();
            this.cbxMon = new CheckedImageButton();
            this.btnCancel = new MetroButton();
            this.btnDelete = new MetroButton();
            this.btnOK = new MetroButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxTue = new CheckedImageButton();
            this.cbxWed = new CheckedImageButton();
            this.cbxThu = new CheckedImageButton();
            this.cbxFri = new CheckedImageButton();
            this.cbxSat = new CheckedImageButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // hourUp
            // 
            this.hourUp.Location = new System.Drawing.Point(77, 88);
            this.hourUp.Name = "hourUp";
            this.hourUp.Size = new System.Drawing.Size(98, 98);
            this.hourUp.TabIndex = 36;
            // 
            // hourDown
            // 
            this.hourDown.Location = new System.Drawing.Point(77, 198);
            this.hourDown.Name = "hourDown";
            this.hourDown.Size = new System.Drawing.Size(98, 98);
            this.hourDown.TabIndex = 37;
            // 
            // minuteUp
            // 
            this.minuteUp.Location = new System.Drawing.Point(626, 89);
            this.minuteUp.Name = "minuteUp";
            this.minuteUp.Size = new System.Drawing.Size(98, 98);
            this.minuteUp.TabIndex = 38;
            // 
            // minuteDown
            // 
            this.minuteDown.Location = new System.Drawing.Point(626, 198);
            this.minuteDown.Name = "minuteDown";
            this.minuteDown.Size = new System.Drawing.Size(98, 98);
            this.minuteDown.TabIndex = 39;
            // 
            // hour
            // 
            this.hour.Location = new System.Drawing.Point(188, 89);
            this.hour.Name = "hour";
            this.hour.Size = new System.Drawing.Size(206, 206);
            this.hour.TabIndex = 40;
            // 
            // minute
            // 
            this.minute.Location = new System.Drawing.Point(407, 89);
            this.minute.Name = "minute";
            this.minute.Size = new System.Drawing.Size(206, 206);
            this.minute.TabIndex = 41;
            // 
            // cbxSun
            // 
            this.cbxSun.Location = new System.Drawing.Point(139, 312);
            this.cbxSun.Name = "cbxSun";
            this.cbxSun.Size = new System.Drawing.Size(32, 32);
            this.cbxSun.TabIndex = 42;
            // 
            // cbxMon
            // 
            this.cbxMon.Location = new System.Drawing.Point(221, 312);
            this.cbxMon.Name = "cbxMon";
            this.cbxMon.Size = new System.Drawing.Size(32, 32);
            this.cbxMon.TabIndex = 43;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(78, 394);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(206, 48);
            this.btnCancel.TabIndex = 44;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(297, 394);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(206, 48);
            this.btnDelete.TabIndex = 45;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(516, 394);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(206, 48);
            this.btnOK.TabIndex = 46;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(113, 352);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 24);
            this.label1.Text = "label1";
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(195, 352);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 24);
            this.label2.Text = "label2";
            // 
            // cbxTue
            // 
            this.cbxTue.Location = new System.Drawing.Point(303, 312);
            this.cbxTue.Name = "cbxTue";
            this.cbxTue.Size = new System.Drawing.Size(32, 32);
            this.cbxTue.TabIndex = 47;
            // 
            // cbxWed
            // 
            this.cbxWed.Location = new System.Drawing.Point(385, 312);
            this.cbxWed.Name = "cbxWed";
            this.cbxWed.Size = new System.Drawing.Size(32, 32);
            this.cbxWed.TabIndex = 48;
            // 
            // cbxThu
            // 
            this.cbxThu.Location = new System.Drawing.Point(467, 312);
            this.cbxThu.Name = "cbxThu";
            this.cbxThu.Size = new System.Drawing.Size(32, 32);
            this.cbxThu.TabIndex = 49;
            // 
            // cbxFri
            // 
            this.cbxFri.Location = new System.Drawing.Point(550, 312);
            this.cbxFri.Name = "cbxFri";
            this.cbxFri.Size = new System.Drawing.Size(32, 32);
            this.cbxFri.TabIndex = 50;
            // 
            // cbxSat
            // 
            this.cbxSat.Location = new System.Drawing.Point(632, 312);
            this.cbxSat.Name = "cbxSat";
            this.cbxSat.Size = new System.Drawing.Size(32, 32);
            this.cbxSat.TabIndex = 51;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(278, 352);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 24);
            this.label3.Text = "label3";
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(359, 352);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 24);
            this.label4.Text = "label4";
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(441, 352);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 24);
            this.label5.Text = "label5";
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(524, 352);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(82, 24);
            this.label6.Text = "label6";
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(608, 352);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(82, 24);
            this.label7.Text = "label7";
            // 
            // AdminSignalEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = Color.Black;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbxSat);
            this.Controls.Add(this.cbxFri);
            this.Controls.Add(this.cbxThu);
            this.Controls.Add(this.cbxWed);
            this.Controls.Add(this.cbxTue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cbxMon);
            this.Controls.Add(this.cbxSun);
            this.Controls.Add(this.minute);
            this.Controls.Add(this.hour);
            this.Controls.Add(this.minuteDown);
            this.Controls.Add(this.minuteUp);
            this.Controls.Add(this.hourDown);
            this.Controls.Add(this.hourUp);
            this.Name = "AdminSignalEditView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
