using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;

using OpenNETCF.IoC;
using OpenNETCF.Windows.Forms;
using CT7x.Shell;
using CT7x.Shell.Controls;

namespace CT7x.Shell
{
    /// <summary>
    /// INonStackableView marks a screen that appears after face recognition and defaults to
    /// clock-in after a short countdown.
    /// </summary>
    public class SelectTransactionView : BaseView, INonStackableView
    {
        private HomePresenter Presenter;
        private NotificationPresenter notifyPresenter;
        private SupervisorPresenter superPresenter;
        private FaceIdPresenter facePresenter;

        /// <summary>
        /// e is the recognised employee. authType and validationTime describe that recognition and
        /// go unchanged to every screen this view opens.
        /// </summary>
        public SelectTransactionView(IEmployee e, UserValidationTypes authType, DateTime validationTime)
        {
            mEmployee = e;
            mAuthType = authType;
            mValidationTime = validationTime;

            Presenter = RootWorkItem.Services.GetOrAdd<HomePresenter>();
            notifyPresenter = RootWorkItem.Services.GetOrCreate<NotificationPresenter>();
            superPresenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
            facePresenter = RootWorkItem.Services.GetOrAdd<FaceIdPresenter>();

            // Set before InitializeView, because UpdateStrings reads this value for the header
            // name and OnActivated reads it for the supervisor check.
            facePresenter.LastEmployeeFaceScan = e;

            mCountdownTimer = new Timer();
            mCountdownTimer.Interval = 1000;
            mCountdownTimer.Tick += new EventHandler(mCountdownTimer_Tick);

            InitializeComponent();
            InitializeView();
        }

        /// <summary>
        /// The Tick handler is detached and the timer released with the view.
        /// </summary>
        protected override void ReleaseResources()
        {
            mCountdownTimer.Tick -= new EventHandler(mCountdownTimer_Tick);
            mCountdownTimer.Dispose();

            base.ReleaseResources();
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            this.NavigationService.NavigateBack();
        }

        public override void OnActivated()
        {
            this.SuspendLayout();
            
            NotificationBar.ResetBuffers();
            // Each activation gets a full countdown again. Without this reset, coming back to the
            // view would leave secsTimer at 0, and the first tick would take it to -1, which never
            // matches the == 0 check, so no default would run.
            this.secsTimer = 3;
            pboxTimer.Image = GraphicsService.Images.FaceIds.SelectTrans_2Sec;
            
            mCountdownTimer.Enabled = true;

            // Supervisor Options
            mSupervisorMenu.Visible = facePresenter.LastEmployeeFaceScanIsSupervisor;
            // Both supervisor tiles follow the face scan on each activation, so a non-supervisor
            // never keeps tiles shown for an earlier supervisor.
            mTileEnrollMenu.Visible = facePresenter.LastEmployeeFaceScanIsSupervisor;

            // Feature Options
            btnAmounts.Visible = Presenter.TipsEnabled;
            // Feature tiles are checked on each activation so configuration changes apply without
            // rebuilding the view.
            btnTransfer.Visible = Presenter.TransfersEnabled;
            
            this.ResumeLayout();
         }

        protected void button_Click(object sender, EventArgs e)
        {
            // Stopped first so the countdown cannot also clock in while the chosen navigation is
            // under way.
            mCountdownTimer.Enabled = false;
            if (sender == this.btnClockIn)
            {
                // Every path adds SkipWelcomeScreen to the original auth type and passes on the
                // original validation time. The next screen keeps the face-scan result and
                // timestamp instead of using the moment of the tap.
                facePresenter.Navigation_Enter(NavigationType.ClockInOut, (mAuthType | UserValidationTypes.SkipWelcomeScreen), mValidationTime);
            }
            else if (sender == this.btnTotals)
            {
                facePresenter.Navigation_Enter(NavigationType.VTotal, (mAuthType | UserValidationTypes.SkipWelcomeScreen), mValidationTime);
            }
            else if (sender == this.btnTransfer)
            {
                facePresenter.Navigation_Enter(NavigationType.TransferJob, (mAuthType | UserValidationTypes.SkipWelcomeScreen), mValidationTime);
            }
            else if (sender == this.btnAmounts)
            {
                facePresenter.Navigation_Enter(NavigationType.Amounts, (mAuthType | UserValidationTypes.SkipWelcomeScreen), mValidationTime);
            }
            else if (sender == this.mTileEnrollMenu)
            {
                // The employee filter is cleared before entering supervisor screens, so they do
                // not open with a filter left over from an earlier session.
                superPresenter.ClearEmployeeFilter();
                facePresenter.Navigation_Enter(NavigationType.FaceEnrollment, (mAuthType | UserValidationTypes.SkipWelcomeScreen), mValidationTime);
            }
            else if (sender == this.mSupervisorMenu)
            {
                superPresenter.ClearEmployeeFilter();
                facePresenter.Navigation_Enter(NavigationType.SupervisorTransactions, (mAuthType | UserValidationTypes.SkipWelcomeScreen), mValidationTime);
            }
        }

        /// <summary>
        /// Stops the countdown whenever another view takes over, so no clock-in fires from a view
        /// that is not showing.
        /// </summary>
        public override void OnDeactivated()
        {
            mCountdownTimer.Enabled = false;
            base.OnDeactivated();
        }

        protected override void InitializeControls()
        {
            this.SuspendLayout();
            
            // Generic items
            this.MenuBar.BackColor =  GraphicsService.Colors.MenuBackColor;
            this.MenuBar.ForeColor = GraphicsService.Colors.TextColor;
            this.MenuBar.Logo = GraphicsService.Images.Menus.CompanyLogo;

            this.lblPrompt.Font = GraphicsService.Fonts.Normal24pt;
            this.lblPrompt.TextAlign = ContentAlignment.MiddleCenter;

            // Action Buttons
            btnClockIn.Image = GraphicsService.Images.FaceIds.SelectTrans_ClockIn;
            btnClockIn.BackColor = Color.FromArgb(52, 130, 208);
            btnClockIn.ForeColor = Color.White;
            btnClockIn.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
            btnClockIn.Click += new EventHandler(this.button_Click);

            btnTotals.Image = GraphicsService.Images.FaceIds.SelectTrans_VTotals;
            btnTotals.BackColor = Color.FromArgb(207, 139, 56);
            btnTotals.ForeColor = Color.White;
            btnTotals.Font = GraphicsService.Fonts.EmployeeDetailsTiles;
            btnTotals.Click += new EventHandler(this.button_Click);

            btnTransfer.Image = GraphicsService.Images.FaceIds.SelectTrans_Transfer;
            btnTransfer.BackColor = Color.FromArgb(100, 191, 70);
            btnTransfer.ForeColor = Color.White;
            btnTransfer.Click += new EventHandler(this.button_Click);
            btnTransfer.Font = GraphicsService.Fonts.EmployeeDetailsTiles;

            btnAmounts.Image = GraphicsService.Images.FaceIds.SelectTrans_Amount;
            btnAmounts.BackColor = Color.FromArgb(131, 111, 100);
            btnAmounts.ForeColor = Color.White;
            btnAmounts.Click += new EventHandler(this.button_Click);
            btnAmounts.Font = GraphicsService.Fonts.EmployeeDetailsTiles;

            // Counter timer.
            this.pboxTimer.Image = GraphicsService.Images.FaceIds.SelectTrans_2Sec;

            // Supervisor Protected Area
            mSupervisorMenu = new MetroTile(GraphicsService.Images.Menus.Supervisor, "Supervisor".GetString().ToUpper());
            MenuBar.Tiles.Add(mSupervisorMenu);
            mSupervisorMenu.Click += new EventHandler(button_Click);

            mTileEnrollMenu = new MetroTile(GraphicsService.Images.Menus.FaceEnrollOff, "ENROLL");
            MenuBar.Tiles.Add(mTileEnrollMenu);
            mTileEnrollMenu.Click += new EventHandler(button_Click);

            // Added hidden, together with the settings tile below. Neither has a Click handler in
            // this view.
            mPinEntryEnrollMenu = new MetroTile(GraphicsService.Images.Menus.PinEntryOff, "PIN ENTRY");
            MenuBar.Tiles.Add(mPinEntryEnrollMenu);
            mPinEntryEnrollMenu.Visible = false;
            
            MetroTile settingsMenu = new MetroTile(GraphicsService.Images.Menus.Settings, "Settings".GetString().ToUpper());
            MenuBar.Tiles.Add(settingsMenu);
            settingsMenu.Visible = false;


            // Get Rid of unneeded labels
            this.HeaderBlock.ShowBackButton = true;
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = false;
            this.MenuBar.Visible = true;

            this.ResumeLayout();
        }

        /// <summary>
        /// Fires once a second while the view is active. secsTimer starts at 3 on each activation,
        /// so the icon shows "2 sec" after the first tick (3→2) and "1 sec" after the second (2→1),
        /// and the third tick (1→0) clocks in. About three seconds pass from activation to the
        /// default action.
        /// </summary>
        void mCountdownTimer_Tick(object sender, EventArgs e)
        {
            // A tick can still arrive after a button press or deactivation has disabled the timer.
            // Without this check a late tick could start a second navigation on top of the one the
            // user chose.
            if (!this.mCountdownTimer.Enabled)
            {
                return;
            }
            this.secsTimer--;
            if (secsTimer > 1)
            {
                pboxTimer.Image = GraphicsService.Images.FaceIds.SelectTrans_2Sec;
            }
            else
            {
                pboxTimer.Image = GraphicsService.Images.FaceIds.SelectTrans_1Sec;
            }

            // Equality rather than <= works because the timer is disabled in the same step.
            // secsTimer is only lowered again after OnActivated resets it to 3.
            if (secsTimer == 0)
            {
                // The timer is stopped before navigating, so the default clock-in can start only
                // once per activation.
                mCountdownTimer.Enabled = false;
                // Do default option
                // Into Clock-In transaction.
                facePresenter.Navigation_Enter(NavigationType.ClockInOut, (mAuthType | UserValidationTypes.SkipWelcomeScreen), mValidationTime);
            }
        }

        protected override void UpdateStrings()
        {
            this.lblPrompt.Text = "Select transaction...";
            btnClockIn.Text = "Clock In/Out";
            btnTotals.Text = "View Totals";
            btnTransfer.Text = "Transfer";
            btnAmounts.Text = "Amounts";

            IEmployee e = facePresenter.LastEmployeeFaceScan;
            // Uses the employee held by the face presenter, set in the constructor, rather than
            // mEmployee.
            this.HeaderBlock.Text = e.GetDisplayableName();
        }

        private Timer mCountdownTimer;
        private int secsTimer = 3;

        private UserValidationTypes mAuthType;
        private DateTime mValidationTime;
        private IEmployee mEmployee;

        #region Designer
        private IContainer components;
        private CT7x.Shell.Controls.MetroTile btnClockIn;
        private CT7x.Shell.Controls.MetroTile btnTotals;
        private CT7x.Shell.Controls.MetroTile btnTransfer;
        private CT7x.Shell.Controls.MetroTile btnAmounts;

        private PictureBox pboxTimer;
        private System.Windows.Forms.Label lblPrompt;
        private CT7x.Shell.Controls.MetroTile mTileEnrollMenu;
        private CT7x.Shell.Controls.MetroTile mPinEntryEnrollMenu;
        private CT7x.Shell.Controls.MetroTile mSupervisorMenu;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        private void InitializeComponent()
        {
            this.btnClockIn = new CT7x.Shell.Controls.MetroTile();
            this.btnTotals = new CT7x.Shell.Controls.MetroTile();
            this.btnTransfer = new CT7x.Shell.Controls.MetroTile();
            this.btnAmounts = new CT7x.Shell.Controls.MetroTile();
            this.pboxTimer = new System.Windows.Forms.PictureBox();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClockIn
            // 
            this.btnClockIn.Location = new System.Drawing.Point(52, 139);
            this.btnClockIn.Name = "btnClockIn";
            this.btnClockIn.Size = new System.Drawing.Size(163, 163);
            this.btnClockIn.TabIndex = 1;
            // 
            // btnTotals
            // 
            this.btnTotals.Location = new System.Drawing.Point(230, 139);
            this.btnTotals.Name = "btnTotals";
            this.btnTotals.Size = new System.Drawing.Size(163, 163);
            this.btnTotals.TabIndex = 2;
            // 
            // btnTransfer
            // 
            this.btnTransfer.Location = new System.Drawing.Point(408, 139);
            this.btnTransfer.Name = "btnTransfer";
            this.btnTransfer.Size = new System.Drawing.Size(163, 163);
            this.btnTransfer.TabIndex = 3;
            // 
            // btnAmounts
            // 
            this.btnAmounts.Location = new System.Drawing.Point(586, 139);
            this.btnAmounts.Name = "btnAmounts";
            this.btnAmounts.Size = new System.Drawing.Size(163, 163);
            this.btnAmounts.TabIndex = 4;
            // 
            // pboxTimer
            // 
            this.pboxTimer.Location = new System.Drawing.Point(688, 26);
            this.pboxTimer.Name = "pboxTimer";
            this.pboxTimer.Size = new System.Drawing.Size(62, 62);
            // 
            // lblPrompt
            // 
            this.lblPrompt.Font = new System.Drawing.Font("Tahoma", 33F, System.Drawing.FontStyle.Regular);
            this.lblPrompt.ForeColor = System.Drawing.Color.White;
            this.lblPrompt.Location = new System.Drawing.Point(200, 68);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(400, 68);
            this.lblPrompt.Text = "Select transaction...";
            // 
            // SelectTransactionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.pboxTimer);
            this.Controls.Add(this.btnAmounts);
            this.Controls.Add(this.btnTransfer);
            this.Controls.Add(this.btnTotals);
            this.Controls.Add(this.btnClockIn);
            this.Name = "SelectTransactionView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
