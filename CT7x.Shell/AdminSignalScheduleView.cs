using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using OpenNETCF.Schedule;

namespace CT7x.Shell {
    /// <summary>
    /// AdminSignalScheduleView
    ///     Displays the current on-board schedule items.
    ///     Allows inspection/modification of each item, along with
    ///     the ability to add a new event.
    ///     
    ///     Bound to Admin/ModN/Signal Schedule items.
    ///     
    ///     Uses a paging approach with up/down buttons to show the events.
    /// </summary>
    public partial class AdminSignalScheduleView : BaseView {
        private AdminPresenter Presenter;
        #region Local Members and Declarations
        /// <summary>
        /// Holds the start index into the allevents array, defaults to the start (0).  We use this to determine which
        /// subset of events we display and index into allEvents.
        /// </summary>
        private int startIndex = 0;
        /// <summary>
        /// Holds a list of all recurringevents for this type.  Used to index into the display list.
        /// </summary>
        private RecurringEvent[] allEvents;

        /// <summary>
        /// Contains a set of displayvalues from the allevents array.  Used to display and update 
        /// manipulate the schedule items
        /// </summary>
        RelayScheduleButton[] scheds;
        #endregion

        #region Constructor
        public AdminSignalScheduleView() {
            Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();
            InitializeComponent();
            InitializeView();
        }
        #endregion

        protected override void ReleaseResources() {
            btnAddEvent.Click -= new System.EventHandler(btnAddEvent_Click);
            btnAddPlus.Click -= new System.EventHandler(btnAddEvent_Click);
            btnDown.Click -= new System.EventHandler(Scroll_Click);
            btnUp.Click -= new System.EventHandler(Scroll_Click);
            // These handlers are the ones added in InitializeControls, including the per-button
            // event_Click.
            foreach(RelayScheduleButton s in scheds )
                s.Click -= new System.EventHandler(event_Click);
            base.ReleaseResources();
        }

        #region Update
        /// <summary>
        /// Fills the visible schedule buttons to match the current list of events
        /// </summary>
        protected void FillSchedule() {
            // What's our paging window?
            bool canScrollUp = (startIndex != 0);
            // Down paging is allowed only while events remain past the current window. With 6
            // buttons and 13 events, windows start at 0, 6 and 12, and the last window shows one
            // event.
            bool canScrollDown = (startIndex + scheds.Length) < allEvents.Length;

            // Update the visible items.
            for (int i = 0; i < scheds.Length; i++) {
                // Buttons past the end of allEvents are hidden and their Tag cleared. event_Click
                // reads the Tag, so a hidden button never carries a stale event from an earlier
                // page.
                if (startIndex + i < allEvents.Length) {
                    RecurringEvent re = allEvents[startIndex + i];
                    scheds[i].Visible = true;
                    scheds[i].Tag = re;
                    // Tag holds the same event as RecurringEvent, because event_Click gets the
                    // selection back through Tag and not through the typed property.
                    scheds[i].RecurringEvent = re;
                } else {
                    scheds[i].Visible = false;
                    scheds[i].Tag = null;
                }
            }
            btnUp.Enabled = canScrollUp;
            btnDown.Enabled = canScrollDown;
        }
        #endregion

        public override void OnActivated() {
            // The event list is fetched again on every activation, so events added or edited on
            // the screens this view opens show up on return. Paging restarts at the first window.
            allEvents = Presenter.GetRelayEvents();
            startIndex = 0;
            // This must run before FillSchedule. It makes all six buttons visible when there are
            // events, and FillSchedule then hides the unused ones. In the other order, every
            // button would show on a partial page.
            updateViewPerEventCount(allEvents.Length);
            FillSchedule();
            base.OnActivated();
        }

        #region Private Initialization code
        /// <summary>
        /// Sets base visible state of the controls based on the schedule count.
        /// 
        /// Note:  Must be called before the schedule is filled, as FillSchedule hides unused items.
        /// </summary>
        /// <param name="count"></param>
        private void updateViewPerEventCount(int count) {
            // These controls show only when there are no events, and the controls in the next
            // array show only when there is at least one. The two sets swap visibility.
            Control[] CountSensitive = new Control[] { lblNoEvents, btnAddEvent };
            Control[] CountInSensitive = new Control[] { btnAddPlus, btnDown, btnUp,
                sched1, sched2, sched3, sched4, sched5, sched6};
            foreach (Control c in CountSensitive) {
                c.Visible = count == 0;
            }
            foreach (Control c in CountInSensitive) {
                c.Visible = count == 0 ? false : true;
            }
        }

        /// <summary>
        /// Boot strap the initial state of the UI
        /// </summary>
        protected override void InitializeControls() {
            Watermark = null;
            // The order of this array sets the display order. Entry i shows allEvents[startIndex +
            // i], so sched1 is the top row.
            scheds = new RelayScheduleButton[] {sched1, sched2, sched3, 
                                                            sched4, sched5, sched6};

            // Primary String
            lblNoEvents.Font = GraphicsService.Fonts.Normal28pt;
            lblNoEvents.BackColor = GraphicsService.Colors.ViewBack;
            lblNoEvents.ForeColor = GraphicsService.Colors.TextColor;
            // Add Event Button
            btnAddEvent.BackColor = GraphicsService.Colors.ViewBack;
            btnAddEvent.ForeColor = GraphicsService.Colors.TextColor;
            btnAddEvent.ActiveColor = GraphicsService.Colors.ThemeColor;
            btnAddEvent.Font = GraphicsService.Fonts.Normal16pt;

            // Up/Down buttons
            btnUp.UpImage = GraphicsService.Images.General.UpOnBlack;
            btnUp.DownImage = GraphicsService.Images.General.UpOnTheme;
            btnDown.UpImage = GraphicsService.Images.General.DownOnBlack;
            btnDown.DownImage = GraphicsService.Images.General.DownOnTheme;
            btnAddPlus.UpImage = GraphicsService.Images.General.AddOnBlack;
            btnAddPlus.DownImage = GraphicsService.Images.General.AddOnTheme;
            btnAddPlus.ActiveColor = btnDown.ActiveColor = btnUp.ActiveColor =
                GraphicsService.Colors.ThemeColor;

            foreach (RelayScheduleButton s in scheds) {
                s.BackColor = GraphicsService.Colors.ViewBack;
                s.ForeColor = GraphicsService.Colors.TextColor;
                s.ActiveColor = GraphicsService.Colors.ThemeColor;
                s.Font = GraphicsService.Fonts.Normal18pt;
                s.Click += new EventHandler(event_Click);
            }

            // This view uses the header block
            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            // Also hide the menu bar, since we now have our own back button
            MenuBar.Visible = false;

            // This starts in the empty-list state until OnActivated loads the real events.
            updateViewPerEventCount(0);
            // Register button handlers
            btnAddEvent.Click += new EventHandler(btnAddEvent_Click);
            btnAddPlus.Click += new EventHandler(btnAddEvent_Click);
            btnDown.Click += new EventHandler(Scroll_Click);
            btnUp.Click += new EventHandler(Scroll_Click);
        }
        #endregion

        #region button handlers
        /// <summary>
        /// Paging buttons event handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Scroll_Click(object sender, EventArgs e) {
            if (sender == btnDown) {
                // Paging down past the last event wraps back to the first window. For example,
                // with 6 buttons and 8 events, startIndex goes 0, 6, then back to 0. Since
                // FillSchedule disables btnDown on the last page, the wrap only matters if a click
                // still arrives there.
                startIndex += scheds.Length;
                if (startIndex >= allEvents.Length) startIndex = 0;
                FillSchedule();
            } else if (sender == btnUp) {
                startIndex -= scheds.Length;
                // Paging up clamps at 0, so a click on the first page just redraws it.
                if (startIndex < 0) startIndex = 0;
                FillSchedule();
            }
            // Any paging interaction keeps the view from timing out while the admin browses.
            NavigationService.DisableViewTimeout();
        }
        /// <summary>
        /// Event clicks, edit a recurring event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void event_Click(object sender, EventArgs e) {
            // Only the schedule buttons are wired to this handler, and FillSchedule gives each
            // visible one a RecurringEvent Tag.
            MetroButton b = sender as MetroButton;
            RecurringEvent reSelected = b.Tag as RecurringEvent;
            NavigationService.DisableViewTimeout();
            Presenter.ShowRelayEdit(reSelected);
        }
        private void btnAddEvent_Click(object sender, EventArgs e) {
            NavigationService.DisableViewTimeout();
            Presenter.ShowRelayAdd();
        }

        protected override void OnBackClick(object sender, EventArgs e) {
            Presenter.NavigateBack();
        }

        #region Localize
        /// <summary>
        /// Tweaks the strings for this view
        /// </summary>
        protected override void UpdateStrings() {
            HeaderBlock.Text = "SIGNAL EVENT SCHEDULE";
            lblNoEvents.Text = "No events scheduled";
            btnAddEvent.Text = "add event";
        }
        #endregion
        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The designer container is disposed first, then the base view.
            base.Dispose(disposing);
        }
        #endregion
    }
}
