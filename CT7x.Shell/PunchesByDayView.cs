/*
 * Shows a supervisor the punch times recorded for one supervised employee on a selected day, with
 * buttons to change the day, scroll the list, add a punch and delete a punch by touching it. The
 * date lives on a shared SupervisorPresenter. The day buttons change PunchFilterDate, and the view
 * hears that back through PropertyChanged, moves the date tile and starts a reload. Each reload
 * clears the list, queues a thread-pool job that reads the presenter's punches, and fills the list
 * on the UI thread unless a later reload has started meanwhile. A touched row is matched back to
 * its punch by timestamp and handed to the presenter for delete confirmation.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using OpenNETCF.Windows.Forms;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
    public class PunchesByDayView : BaseView
    {
        #region Fields
        /// <summary>
        /// Presenter resolved in the constructor, and the source of the filter date, the punches
        /// and the connection state.
        /// </summary>
        private SupervisorPresenter Presenter;
        #endregion

        #region Properties
        /// <summary>
        /// Punches behind the rows now in punchList.Dates, replaced in the same step as Dates.
        /// </summary>
        IPunch[] m_punches;
        #endregion

        #region ctor
        public PunchesByDayView()
        {
            // GetOrAdd returns the presenter already registered in the root services, or creates
            // and registers one, so state such as the filter date lives outside this view and
            // outlasts it. The subscription made here is removed in Dispose.
            Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
            Presenter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Presenter_PropertyChanged);
            
            InitializeComponent();
            InitializeView();
        }
        #endregion

        void Presenter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The presenter outlives the view, so a change can arrive after disposal. The
            // IsDisposed check and the ObjectDisposedException catch both drop such late calls.
            if (IsDisposed) return;
            try
            {
                switch (e.PropertyName)
                {
                    case "PunchFilterDate":
                        // Only a real date change reloads. m_currentFilterDate starts at
                        // DateTime.MinValue, so the first change seen always reloads, and a repeat
                        // notification with the same date is ignored.
                        if (m_currentFilterDate != Presenter.PunchFilterDate)
                        {
                            dateTile.DisplayDate = Presenter.PunchFilterDate;
                            m_currentFilterDate = Presenter.PunchFilterDate;
                            BeginUpdatePunchList();
                        }
                        break;
                }
            }
            catch (ObjectDisposedException) { }
        }

        #region IView

        /// <summary>
        /// Date of the last reload started by Presenter_PropertyChanged; OnActivated neither reads
        /// nor sets it.
        /// </summary>
        DateTime m_currentFilterDate;
        /// <summary>
        /// Activation reloads without comparing against m_currentFilterDate, so every showing of
        /// the view rereads the punches and refreshes the connection-dependent instructions and Add
        /// button.
        /// </summary>
        public override void OnActivated()
        {
            SuspendLayout();

            dateTile.DisplayDate = Presenter.PunchFilterDate;

            BeginUpdatePunchList();
            UpdateInstructions();


            ResumeLayout();
        }

        /// <summary>
        /// Counts the reloads started; only the latest one fills the list.
        /// </summary>
        int m_reloads;

        /// <summary>
        /// Clearing Dates first empties the list at once, so the previous day's times stay hidden
        /// during the load. The reload number is copied into a local, so the worker compares its
        /// own number rather than whatever the counter holds later.
        /// </summary>
        void BeginUpdatePunchList()
        {
            punchList.Dates = null;
            int reload = ++m_reloads;
            System.Threading.ThreadPool.QueueUserWorkItem(d => UpdatePunchList(reload));
        }

        /// <summary>
        /// Runs on a thread-pool thread. Layout is suspended in the first UI-thread block and
        /// resumed in the second, so the list and the scroll buttons change in one layout pass.
        /// </summary>
        void UpdatePunchList(int reload)
        {
            this.InvokeIfRequired(t =>
            {
                SuspendLayout();
                // Evaluated on every reload, so the Add button follows the current connection
                // state.
                add.Enabled = Presenter.IsLiveAndConnected;
            });

            // Read between the two UI-thread blocks, on the worker thread.
            var punches = Presenter.TodaysPunchesForSupervisedEmployee;

            // The Select is deferred and only runs at ToArray inside the UI-thread block below. A
            // punch is flagged as a transfer when its transaction type is Transfer or it carries a
            // department with an ID above zero.
            var dates = punches.Select(p => new DateInfo()
            {
                Date = p.RecordedOn,
                IsTransfer = (p.TransactionType != null && p.TransactionType.TransactionTypeID == TransactionType.Transfer) || (p.Department != null && p.Department.DepartmentID > 0)
            });

            this.InvokeIfRequired(t =>
            {
                // A reload overtaken by a later one (the day changed meanwhile) leaves the list to it.
                if (reload == m_reloads)
                {
                    // m_punches and Dates are set together, so an index into Dates in
                    // punchList_Click points at a punch from the same load.
                    m_punches = punches;
                    punchList.Dates = dates.ToArray();
                }

                // Runs for superseded reloads too, so the buttons reflect whatever the list holds
                // when this pass ends.
                UpdateScrollButtons();

                ResumeLayout();
            });
        }

        void UpdateScrollButtons()
        {
            scrollUp.Enabled = punchList.CanScrollUp;
            scrollDown.Enabled = punchList.CanScrollDown;
        }

        /// <summary>
        /// Themes each control from GraphicsService and wires its click handler. The date tile is
        /// disabled so it only displays the date, and the menu bar is hidden while the header and
        /// notification bar show.
        /// </summary>
        protected override void InitializeControls()
        {
            SuspendLayout();

            Watermark = null;

            dateTile.DayFont = this.GraphicsService.Fonts.DayTileDay;
            dateTile.DateFont = this.GraphicsService.Fonts.DayTileDate;
            dateTile.BorderColor = Color.Black;
            dateTile.BackColor = this.GraphicsService.Colors.ThemeColor;
            dateTile.ForeColor = this.GraphicsService.Colors.TextColor;
            dateTile.Enabled = false;

            punchList.Font = this.GraphicsService.Fonts.PunchTimeList;
            punchList.BorderColor = this.GraphicsService.Colors.TextColor;
            punchList.SelectedColor = this.GraphicsService.Colors.ThemeColor;
            punchList.BackColor = Color.Black;
            punchList.ForeColor = this.GraphicsService.Colors.TextColor;
            punchList.Click += new EventHandler(punchList_Click);

            previousDay.BackColor = Color.Black;
            previousDay.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            previousDay.ForeColor = this.GraphicsService.Colors.TextColor;
            previousDay.UpImage = this.GraphicsService.Images.General.PreviousOnBlack;
            previousDay.DownImage = this.GraphicsService.Images.General.PreviousOnTheme;
            previousDay.Click += new EventHandler(previousDay_Click);

            nextDay.ForeColor = this.GraphicsService.Colors.TextColor;
            nextDay.BackColor = Color.Black;
            nextDay.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            nextDay.UpImage = this.GraphicsService.Images.General.NextOnBlack;
            nextDay.DownImage = this.GraphicsService.Images.General.NextOnTheme;
            nextDay.Click += new EventHandler(nextDay_Click);

            scrollUp.ForeColor = this.GraphicsService.Colors.TextColor;
            scrollUp.BackColor = Color.Black;
            scrollUp.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            scrollUp.DisabledForeColor = this.GraphicsService.Colors.Disabled;
            scrollUp.UpImage = this.GraphicsService.Images.General.UpOnBlack;
            scrollUp.DownImage = this.GraphicsService.Images.General.UpOnTheme;
            scrollUp.DisabledImage = this.GraphicsService.Images.General.UpGreyOnBlack;
            scrollUp.Click += new EventHandler(scrollUp_Click);

            scrollDown.ForeColor = this.GraphicsService.Colors.TextColor;
            scrollDown.BackColor = Color.Black;
            scrollDown.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            scrollDown.DisabledForeColor = this.GraphicsService.Colors.Disabled;
            scrollDown.UpImage = this.GraphicsService.Images.General.DownOnBlack;
            scrollDown.DownImage = this.GraphicsService.Images.General.DownOnTheme;
            scrollDown.DisabledImage = this.GraphicsService.Images.General.DownGreyOnBlack;
            scrollDown.Click +=new EventHandler(scrollDown_Click);

            add.BackColor = Color.Black;
            add.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            add.ForeColor = this.GraphicsService.Colors.TextColor;
            add.DisabledForeColor = this.GraphicsService.Colors.Disabled;
            add.DisabledImage = this.GraphicsService.Images.General.AddGreyOnBlack;
            add.UpImage = this.GraphicsService.Images.General.AddOnBlack;
            add.DownImage = this.GraphicsService.Images.General.AddOnTheme;
            add.Click += new EventHandler(add_Click);

            instructions.Font = this.GraphicsService.Fonts.PageInstructions;
            instructions.ForeColor = this.GraphicsService.Colors.TextColor;

            dateLabel.Font = this.GraphicsService.Fonts.PunchListHeaders;
            dateLabel.ForeColor = this.GraphicsService.Colors.ThemeColor;

            punchesLabel.Font = this.GraphicsService.Fonts.PunchListHeaders;
            punchesLabel.ForeColor = this.GraphicsService.Colors.ThemeColor;

            HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            MenuBar.Visible = false;

            ResumeLayout();
        }

        void add_Click(object sender, System.EventArgs e)
        {
            Presenter.ShowAddPunch();
        }

        void punchList_Click(object sender, System.EventArgs e)
        {
            // SelectedIndex counts from the first visible row, so adding TopIndex gives the
            // position in Dates. For example, with TopIndex 3 and the second visible row touched
            // (SelectedIndex 1), index is 4.
            var index = punchList.TopIndex + punchList.SelectedIndex;
            // With an empty Dates array, Length - 1 is -1, so every non-negative index returns
            // here.
            if (index > punchList.Dates.Length - 1)
            {
                return;
            }

            // A negative sum returns without any action.
            if (index < 0)
            {
                return;
            }

            // Rows are matched to punches by exact RecordedOn. If two punches share a timestamp,
            // the first one in m_punches is offered for deletion.
            var punch = m_punches.FirstOrDefault(p => p.RecordedOn == punchList.Dates[index].Date);
            if (punch == null)
            {
                return;
            }

            Presenter.ConfirmDeletePunch(punch);
        }

        protected override void OnBackClick(object sender, System.EventArgs e)
        {
            Presenter.NavigateBack();
        }

        void scrollDown_Click(object sender, System.EventArgs e)
        {
            punchList.ScrollDown();
            UpdateScrollButtons();
        }

        void scrollUp_Click(object sender, System.EventArgs e)
        {
            punchList.ScrollUp();
            UpdateScrollButtons();
        }

        void nextDay_Click(object sender, System.EventArgs e)
        {
            // Only the presenter's date changes here; the tile and list follow through
            // Presenter_PropertyChanged. For example, stepping forward from the 9th sets the 10th,
            // which differs from m_currentFilterDate and so triggers a reload.
            Presenter.PunchFilterDate = Presenter.PunchFilterDate.AddDays(1);
        }

        void previousDay_Click(object sender, System.EventArgs e)
        {
            Presenter.PunchFilterDate = Presenter.PunchFilterDate.AddDays(-1);
        }

        void UpdateInstructions()
        {
            // When offline, the text reports a view-only state, in line with the Add button that
            // UpdatePunchList disables.
            if (Presenter.IsLiveAndConnected)
            {
                instructions.Text = "Touch punch time to delete.";
            }
            else
            {
                instructions.Text = StringService.GetString("OfflineViewOnly");
            }
        }

        protected override void UpdateStrings()
        {
            // The header shows the supervised employee's name in upper case. Some texts below come
            // from StringService, and the others are fixed English strings.
            HeaderBlock.Text = Presenter.SupervisedEmployee.GetDisplayableName().ToUpper();
            HeaderBlock.SecondaryText = "Punches";
            UpdateInstructions();

            add.Text = "ADD";
            dateLabel.Text = StringService.GetString("Date").ToUpper();
            punchesLabel.Text = "PUNCHES";
        }
        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A new delegate for the same instance and method compares equal to the one added in
            // the constructor, so this removes it. The shared presenter then stops calling into,
            // and holding a reference to, the disposed view.
            Presenter.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Presenter_PropertyChanged);
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTile = new CT7x.Shell.Controls.MetroDateTile();
            this.punchList = new CT7x.Shell.Controls.MetroDateList();
            this.instructions = new System.Windows.Forms.Label();
            this.add = new CT7x.Shell.Controls.MetroButton();
            this.previousDay = new CT7x.Shell.Controls.MetroButton();
            this.nextDay = new CT7x.Shell.Controls.MetroButton();
            this.scrollUp = new CT7x.Shell.Controls.MetroButton();
            this.scrollDown = new CT7x.Shell.Controls.MetroButton();
            this.punchesLabel = new System.Windows.Forms.Label();
            this.dateLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dateTile
            // 
            this.dateTile.Location = new System.Drawing.Point(77, 162);
            this.dateTile.Name = "dateTile";
            this.dateTile.Size = new System.Drawing.Size(206, 97);
            this.dateTile.TabIndex = 4;
            // 
            // punchList
            // 
            this.punchList.Location = new System.Drawing.Point(296, 162);
            this.punchList.Name = "punchList";
            this.punchList.Size = new System.Drawing.Size(206, 206);
            this.punchList.TabIndex = 5;
            // 
            // instructions
            // 
            this.instructions.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.instructions.Location = new System.Drawing.Point(77, 74);
            this.instructions.Name = "instructions";
            this.instructions.Size = new System.Drawing.Size(647, 39);
            this.instructions.Text = "[instructions]";
            // 
            // add
            // 
            this.add.Location = new System.Drawing.Point(626, 162);
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size(97, 206);
            this.add.TabIndex = 6;
            // 
            // previousDay
            // 
            this.previousDay.Location = new System.Drawing.Point(77, 271);
            this.previousDay.Name = "previousDay";
            this.previousDay.Size = new System.Drawing.Size(97, 97);
            this.previousDay.TabIndex = 7;
            // 
            // nextDay
            // 
            this.nextDay.Location = new System.Drawing.Point(186, 271);
            this.nextDay.Name = "nextDay";
            this.nextDay.Size = new System.Drawing.Size(97, 97);
            this.nextDay.TabIndex = 9;
            // 
            // scrollUp
            // 
            this.scrollUp.Location = new System.Drawing.Point(516, 162);
            this.scrollUp.Name = "scrollUp";
            this.scrollUp.Size = new System.Drawing.Size(97, 97);
            this.scrollUp.TabIndex = 10;
            // 
            // scrollDown
            // 
            this.scrollDown.Location = new System.Drawing.Point(516, 271);
            this.scrollDown.Name = "scrollDown";
            this.scrollDown.Size = new System.Drawing.Size(97, 97);
            this.scrollDown.TabIndex = 11;
            // 
            // punchesLabel
            // 
            this.punchesLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.punchesLabel.Location = new System.Drawing.Point(296, 122);
            this.punchesLabel.Name = "punchesLabel";
            this.punchesLabel.Size = new System.Drawing.Size(206, 28);
            this.punchesLabel.Text = "punches";
            this.punchesLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateLabel
            // 
            this.dateLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.dateLabel.Location = new System.Drawing.Point(77, 122);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(206, 28);
            this.dateLabel.Text = "date";
            this.dateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PunchesByDayView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.punchesLabel);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.scrollDown);
            this.Controls.Add(this.scrollUp);
            this.Controls.Add(this.nextDay);
            this.Controls.Add(this.previousDay);
            this.Controls.Add(this.add);
            this.Controls.Add(this.instructions);
            this.Controls.Add(this.punchList);
            this.Controls.Add(this.dateTile);
            this.Name = "PunchesByDayView";
            this.Size = new System.Drawing.Size(800, 480);

        }

        #endregion

        /// <summary>
        /// Controls created by InitializeComponent and themed in InitializeControls.
        /// </summary>
        private CT7x.Shell.Controls.MetroDateTile dateTile;
        private CT7x.Shell.Controls.MetroDateList punchList;
        private System.Windows.Forms.Label instructions;
        private CT7x.Shell.Controls.MetroButton add;
        private CT7x.Shell.Controls.MetroButton previousDay;
        private CT7x.Shell.Controls.MetroButton nextDay;
        private CT7x.Shell.Controls.MetroButton scrollUp;
        private CT7x.Shell.Controls.MetroButton scrollDown;
        private System.Windows.Forms.Label punchesLabel;
        private System.Windows.Forms.Label dateLabel;
    }
}
