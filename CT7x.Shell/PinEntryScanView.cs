/*
 * Runs a face-scan screen that shows a live camera preview next to the current time. OnActivated
 * subscribes to face presenter events, starts the scan and enables a 150 ms timer; each tick pulls
 * a frame with an indicator overlay into the picture box through CameraImage. Scan events update
 * the status text, a timeout navigates back, and identification stops the preview before handing
 * off to the presenter. The CameraImage setter owns the shown bitmap, passing the previous one to
 * BitmapPool.Instance.Free when it is replaced or cleared. OnDeactivated undoes the activation: it
 * stops the timer, disables the presenter, unsubscribes and clears the image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


using CT7x.FaceID;
using CT7x.Fingerprint;
using CT7x.Shell.Controls;
using CT7x.Shell.Properties;

using PC600.Infrastructure.Constants;

using Ralnenex.FaceReader;

using OpenNETCF;
using OpenNETCF.Windows.Forms;
using OpenNETCF.IoC;

using CT7x.Shell;
using CT7x.Shell.Services;

namespace CT7x.Shell
{
    public partial class PinEntryScanView : BaseView, INonStackableView
    {
        #region Members

        private HomePresenter Presenter;
        private NotificationPresenter notifyPresenter;
        private FingerprintPresenter fingerPresenter;
        private SupervisorPresenter superPresenter;
        private FaceIdPresenter facePresenter;

        MetroTile mTileEnrollMenu;
        MetroTile mPinEntryEnrollMenu;
        private System.Windows.Forms.Timer mImageRefreshTimer;

        /// <summary>
        /// Bitmap currently displayed, kept so it can be freed when replaced or cleared; null means
        /// nothing is held.
        /// </summary>
        private Bitmap _lastBitmap;
        protected Bitmap CameraImage 
        { 
            set
            {
                // Null clears the preview, but only when a bitmap is held, so repeated null sets
                // do nothing; it also hides the image and the status label.
                if (value == null)
                {
                    if (_lastBitmap != null)
                    {
                        pboxImage.Image = null;
                        BitmapPool.Instance.Free(_lastBitmap);
                        _lastBitmap = null;
                        this.pboxImage.Visible = false;
                        this.lblFaceStatus.Visible = false;
                    }
                }
                else if (pboxImage != null && pboxImage.Image != value)
                {
                    // The check above skips setting the bitmap already shown, so a frame is never
                    // freed while the picture box still displays it.
                    pboxImage.Image = value;


                    // The old frame is freed only after the picture box already points at the new
                    // one.
                    if (_lastBitmap != null)
                    {
                        BitmapPool.Instance.Free(_lastBitmap);
                    }

                    _lastBitmap = value;

                    this.pboxImage.Visible = true;
                    this.lblFaceStatus.Visible = true;
                }
            } 
        }

        /// <summary>
        /// Fixed 72 by 26 size passed with every frame request to GetNaturalImageWithIndicator.
        /// </summary>
        private readonly Size FaceOffset = new Size(72, 26);
        #endregion

        #region C'Tor
        /// <summary>
        /// Create the main View
        /// </summary>
        public PinEntryScanView()
        {
          
            Presenter = RootWorkItem.Services.GetOrAdd<HomePresenter>();
           
            notifyPresenter = RootWorkItem.Services.GetOrCreate<NotificationPresenter>();
            fingerPresenter = RootWorkItem.Services.GetOrAdd<FingerprintPresenter>();
            superPresenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
            facePresenter = RootWorkItem.Services.GetOrAdd<FaceIdPresenter>();
            
            InitializeComponent();
            InitializeView();
            // The timer is created disabled; OnActivated enables it and OnDeactivated and face
            // identification disable it. A 150 ms interval gives about six to seven frame requests
            // per second.
            mImageRefreshTimer = new System.Windows.Forms.Timer();
            mImageRefreshTimer.Interval = 150;
            mImageRefreshTimer.Tick += new System.EventHandler(mImageRefreshTimer_Tick);
        }
        #endregion

        #region Release Resources override

        /// <summary>
        /// Removes only the scan and timeout handlers; the identified handler is removed in
        /// OnDeactivated.
        /// </summary>
        protected override void ReleaseResources()
        {
            facePresenter.EventFaceScanned -= facePresenter_EventFaceScanned;
            facePresenter.EventFaceScanTimeout -= facePresenter_EventFaceScanTimeout;
            base.ReleaseResources();
        }

        #endregion

     
        #region Overriden Control Methods

        /// <summary>
        /// Timer tick handler that refreshes the camera preview
        /// </summary>
        void mImageRefreshTimer_Tick(object sender, EventArgs e)
        {
            // Any exception ends just this tick, and the next tick tries again.
            try
            {
                // Skips a tick already queued when the timer was disabled, for example right after
                // identification.
                if (!mImageRefreshTimer.Enabled)
                    return;
                Bitmap bmp = facePresenter.GetNaturalImageWithIndicator(this.GraphicsService.Colors.ThemeColor, FaceOffset);
                // With no frame, the picture box is hidden, but the held bitmap and the status
                // label are left as they are.
                if (bmp == null)
                {
                    pboxImage.Visible = false;
                    return;
                }
                this.CameraImage = bmp;
            }
            catch (Exception)
            {
            }
        }
       
        protected override void OnBackClick(object sender, System.EventArgs e)
        {
            this.NavigationService.NavigateBack();
        }

        /// <summary>
        /// Shows or hides the time panel and Stop Scan button together; the getter reports the time
        /// label's visibility.
        /// </summary>
        protected bool TimeWithImageVisible
        {
            get
            {
                return labelTimeWithImage.Visible;
            }
            set
            {
                btnStopScan.Visible = value;
                labelTimeWithImage.Visible = value;
                // The AM/PM label follows the value only on a 12-hour clock; with Use24HourClock
                // true, setting true still hides it.
                lblAMPM_withImage.Visible = Presenter.Use24HourClock ? false : value;
                if (!Presenter.Use24HourClock)
                {
                    // Refreshes the text directly, in addition to the data binding added in
                    // InitializeControls.
                    lblAMPM_withImage.Text = Presenter.AMPMString;
                }
            }
        }

        public override void OnActivated()
        {
            this.SuspendLayout();

            // Handlers are attached before StartScan so events raised as soon as scanning begins
            // are not missed.
            facePresenter.EventFaceScanTimeout += facePresenter_EventFaceScanTimeout;
            facePresenter.EventFaceScanned += facePresenter_EventFaceScanned;
            facePresenter.EventFaceIdentified += new EventHandler(facePresenter_EventFaceIdentified);
            NotificationBar.ResetBuffers();
            // Added on each activation and removed in OnDeactivated, so each active period has
            // exactly one Click subscription.
            this.btnStopScan.Click += OnBackClick;
            
          

            lblProcessing.Visible = false;
          
            TimeWithImageVisible = true;


            facePresenter.StartScan();
            // Enabled after StartScan so the first tick asks a running scan for a frame.
            mImageRefreshTimer.Enabled = true;
            this.ResumeLayout();
        }

        /// <summary>
        /// Stops the preview and frees the held frame, then Invoke runs HandleFaceIdentified on the
        /// thread that owns this control and waits until it returns.
        /// </summary>
        void facePresenter_EventFaceIdentified(object sender, EventArgs e)
        {
            lblProcessing.Visible = true;
            mImageRefreshTimer.Enabled = false;
            CameraImage = null;
            Invoke(new VoidDelegate(facePresenter.HandleFaceIdentified));
        }


        void facePresenter_EventFaceScanned(object sender, GenericEventArgs<FaceStatus> e)
        {
            // The text comes from the presenter's FaceIdentifyStatus, not from the event
            // arguments.
            this.lblFaceStatus.Text = facePresenter.FaceIdentifyStatus;
        }

        void facePresenter_EventFaceScanTimeout(object sender, EventArgs e)
        {

            // A timeout leaves the view the same way Stop Scan does.
            this.NavigationService.NavigateBack();
        }

        public override void OnDeactivated()
        {

            // The presenter is disabled before its handlers are removed.
            base.OnDeactivated();
            this.btnStopScan.Click -= OnBackClick;
            mImageRefreshTimer.Enabled = false;
            lblProcessing.Visible = false;
            facePresenter.Disable();
            // Removing a new delegate works because delegate equality compares target and method,
            // so it matches the one added in OnActivated.
            facePresenter.EventFaceIdentified -= new EventHandler(facePresenter_EventFaceIdentified);
            facePresenter.EventFaceScanned -= facePresenter_EventFaceScanned;
            facePresenter.EventFaceScanTimeout -= facePresenter_EventFaceScanTimeout;

            // Setting null frees the held bitmap and hides the preview.
            CameraImage = null;
        }

        protected override void InitializeControls()
        {
            this.SuspendLayout();


            lblFaceStatus.Font = this.GraphicsService.Fonts.Normal24pt;
            lblFaceStatus.ForeColor = this.GraphicsService.Colors.TextColor;
            lblFaceStatus.TextAlign = ContentAlignment.TopCenter;
            lblFaceStatus.Visible = false;
            lblFaceStatus.Text = "";

            lblProcessing.Font = this.GraphicsService.Fonts.Normal24pt;
            lblProcessing.ForeColor = this.GraphicsService.Colors.TextColor;
            lblProcessing.TextAlign = ContentAlignment.TopCenter;
            lblProcessing.Visible = false;

            lblAMPM_withImage.Font = this.GraphicsService.Fonts.PinEntryAMPMSmall;
            // Binds the label text to Presenter.AMPMString, keeping it in step with the presenter.
            lblAMPM_withImage.DataBindings.Add(new System.Windows.Forms.Binding("Text", Presenter, "AMPMString"));
            lblAMPM_withImage.BackColor = Color.Black;
            lblAMPM_withImage.ForeColor = GraphicsService.Colors.TextColor;

            labelTimeWithImage.Font = this.GraphicsService.Fonts.PinEntryTimeSmall;
            labelTimeWithImage.ForeColor = this.GraphicsService.Colors.TextColor;
            labelTimeWithImage.BackColor = Color.Black;
            labelTimeWithImage.TextOffset = new Point(0, 10);
            // Binds the time display to Presenter.TimeString.
            labelTimeWithImage.DataBindings.Add(new System.Windows.Forms.Binding("Text", Presenter, "TimeString"));

            this.btnStopScan.Text = "Stop Scan";
            this.btnStopScan.ForeColor = this.GraphicsService.Colors.TextColor;
            this.btnStopScan.BackColor = this.GraphicsService.Colors.ViewBack;
            this.btnStopScan.ActiveColor = this.GraphicsService.Colors.ThemeColor;
            this.btnStopScan.Font = this.GraphicsService.Fonts.Normal16pt;

            this.MenuBar.BackColor = this.GraphicsService.Colors.MenuBackColor;
            this.MenuBar.ForeColor = this.GraphicsService.Colors.TextColor;

            this.MenuBar.Logo = this.GraphicsService.Images.Menus.CompanyLogo;
            this.pboxImage.SizeMode = PictureBoxSizeMode.StretchImage;

            // Four tiles are added, each visible only when CurrentNavigationType matches it; for
            // Enroll, only the ENROLL tile shows.
            MetroTile supervTile = new MetroTile(GraphicsService.Images.FaceIds.Supervisor_On, StringService.GetString("Supervisor").ToUpper());
            this.MenuBar.Tiles.Add(supervTile);

            if (!(Presenter.CurrentNavigationType == NavigationType.Supervisor))
                supervTile.Visible = false;

            MetroTile enrollTile = new MetroTile(GraphicsService.Images.FaceIds.FaceScan_On, "ENROLL");
            this.MenuBar.Tiles.Add(enrollTile);
            this.mTileEnrollMenu = enrollTile;

            if (!(Presenter.CurrentNavigationType == NavigationType.Enroll))
                enrollTile.Visible = false;

            MetroTile pinEntryTile = new MetroTile(GraphicsService.Images.FaceIds.PinEntry_On, "PIN ENTRY");
            this.MenuBar.Tiles.Add(pinEntryTile);
            this.mPinEntryEnrollMenu = pinEntryTile;

            if (Presenter.CurrentNavigationType != NavigationType.PinEntryEnroll)
                pinEntryTile.Visible = false;


            MetroTile settingsTile = new MetroTile(GraphicsService.Images.FaceIds.Settings_On, StringService.GetString("Settings").ToUpper());
            this.MenuBar.Tiles.Add(settingsTile);

            if (Presenter.CurrentNavigationType != NavigationType.Settings)
                settingsTile.Visible = false;

            // Every tile is disabled, so none of them responds to clicks on this screen.
            settingsTile.Enabled = false;
            pinEntryTile.Enabled = false;
            supervTile.Enabled = false;
            enrollTile.Enabled = false;

            // The preview stays hidden until the CameraImage setter receives the first frame.
            this.pboxImage.Visible = false;

            this.HeaderBlock.ShowBackButton = true;
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = true;

            this.ResumeLayout();

        }
        #endregion

        #region String Updater

        #region UpdateStrings
        /// <summary>
        /// Update Language specific strings
        /// </summary>
        protected override void UpdateStrings()
        {


        }
        #endregion
        #endregion
    }
}
