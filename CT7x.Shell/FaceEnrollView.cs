/*
 * Runs the face enrollment screen. Activation subscribes to the face presenter's scan events,
 * starts enrollment and enables a 100 ms timer; each tick pulls a camera frame with an indicator
 * into the picture box. Frames come from a bitmap pool, so the CameraImage setter returns each
 * replaced frame to the pool. When a scan reports EnrollNextSufficient, the event handler only
 * sets a pending flag, and the next tick moves to the completion view and stops the timer.
 * Deactivation stops the timer, unsubscribes and releases the last frame, while a row of dots
 * under the image shows enrollment progress.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using OpenNETCF;
using OpenNETCF.IoC;


using PC600.Infrastructure;
using CT7x.Shell.Controls;

namespace CT7x.Shell
{
    public partial class FaceEnrollView : BaseView
    {
        #region Attributes

        private HomePresenter Presenter;
        private NotificationPresenter notifyPresenter;
        private FingerprintPresenter fingerPresenter;
        private SupervisorPresenter superPresenter;
        private FaceIdPresenter facePresenter;

        private System.Windows.Forms.Timer mImageRefreshTimer;
        private Bitmap _lastBitmap;

        private readonly Size FaceOffset = new Size(72, 26);

        /// <summary>
        /// Set when enrollment reaches EnrollNextSufficient; it blocks further scan handling and
        /// tells the next timer tick to go to the completion view.
        /// </summary>
        private bool mbSavePending; 

        #endregion

        public FaceEnrollView()
        {
            mbSavePending = false;

            Presenter = RootWorkItem.Services.GetOrAdd<HomePresenter>();
            notifyPresenter = RootWorkItem.Services.GetOrCreate<NotificationPresenter>();
            fingerPresenter = RootWorkItem.Services.GetOrAdd<FingerprintPresenter>();
            superPresenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();
            facePresenter = RootWorkItem.Services.GetOrAdd<FaceIdPresenter>();

            InitializeComponent();
            InitializeView();

            // Raises the priority of the constructing thread for the life of the view;
            // ReleaseResources sets it back to Normal.
            Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;

            // Created disabled; OnActivated starts it and OnDeactivated stops it, so frames are
            // polled only while the view is active.
            mImageRefreshTimer = new System.Windows.Forms.Timer();
            mImageRefreshTimer.Interval = 100;
            mImageRefreshTimer.Tick += new EventHandler(mImageRefreshTimer_Tick);
        }

        /// <summary>
        /// Null hands the held frame back to the pool and hides the image and status label. A
        /// non-null frame that differs from the one shown replaces it, frees the previous pooled
        /// bitmap and shows both controls. Passing the bitmap already shown does nothing, so a
        /// displayed frame is not freed.
        /// </summary>
        protected Bitmap CameraImage { set { if (value == null) {
                    if (_lastBitmap != null) {
                        pboxImage.Image = null;
                        Ralnenex.FaceReader.BitmapPool.Instance.Free(_lastBitmap);
                        _lastBitmap = null;
                        pboxImage.Visible = false;
                        lblFaceStatus.Visible = false;
                    }
                }
                else {
                    if (pboxImage != null && pboxImage.Image != value)
                    {
                        // The box switches to the new frame before the old one goes back to the
                        // pool, so it never shows a freed bitmap.
                        pboxImage.Image = value;
                        if (_lastBitmap != null) {
                            Ralnenex.FaceReader.BitmapPool.Instance.Free(_lastBitmap);
                        }
                        _lastBitmap = value;
                        pboxImage.Visible = true;
                        lblFaceStatus.Visible = true;
                    }
                }
            }
        } // Camera

        protected override void ReleaseResources()
        {
            // The timer is stopped and its handler removed before it is disposed, and only then
            // does the base class release its resources.
            mImageRefreshTimer.Enabled = false;
            mImageRefreshTimer.Tick -= new EventHandler(mImageRefreshTimer_Tick);
            mImageRefreshTimer.Dispose();

            base.ReleaseResources();

            Thread.CurrentThread.Priority = ThreadPriority.Normal;
        }

        void mImageRefreshTimer_Tick(object sender, EventArgs e)
        {
            // Navigation happens on the tick after the scan event set the flag. Both the flag and
            // the timer are cleared, so this runs once per enrollment.
            if (mbSavePending)
            {
                SaveFaceTemplate();

                mbSavePending = false;
                mImageRefreshTimer.Enabled = false;
                return;
            }

            try
            {
                // A null frame hides the box but keeps the held bitmap. Any exception here is
                // discarded, and the next tick 100 ms later tries again.
                Bitmap b = facePresenter.GetNaturalImageWithIndicator(GraphicsService.Colors.ThemeColor, FaceOffset);
                if (b != null)
                    CameraImage = b;
                else
                    pboxImage.Visible = false;
            }
            catch (Exception) { }
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            NavigationService.NavigateBack();
        }
        #region BaseView overrides

        public override void OnActivated()
        {
            SuspendLayout();

            // Cleared on every activation so a flag left over from an earlier enrollment cannot
            // end this one at once.
            mbSavePending = false;

            facePresenter.EventFaceScanTimeout += new EventHandler(facePresenter_EventFaceScanTimeout);
            facePresenter.EventFaceScanned += new EventHandler<GenericEventArgs<FaceID.FaceStatus>>(facePresenter_EventFaceScanned);

            NotificationBar.ResetBuffers();
            facePresenter.StartEnroll();
            mImageRefreshTimer.Enabled = true;

            ResumeLayout();
        }

        private void SaveFaceTemplate()
        {
            NavigationService.ShowFaceScanCompleteView();
        }

        void facePresenter_EventFaceScanned(object sender, GenericEventArgs<FaceID.FaceStatus> e)
        {
            // Once enrollment is complete, later scan events are ignored, so the status text stays
            // as it is and the pending save is not flagged again.
            if (mbSavePending)
            {
                return;
            }

            SuspendLayout();

            lblFaceStatus.Text = facePresenter.FaceIdentifyStatus;

            // Both enrollment states repaint only the strip from the bottom of the picture box to
            // the bottom of the view, where OnPaint draws the progress dots.
            switch (e.Value)
            {
                case FaceID.FaceStatus.EnrollNextSufficient:
                    NavigationService.DisableViewTimeout();
                    mbSavePending = true;

                    Invalidate(new Rectangle(0, pboxImage.Bottom, Width, Height - pboxImage.Bottom));
                    break;
                case FaceID.FaceStatus.EnrollStartSufficient:
                    Invalidate(new Rectangle(0, pboxImage.Bottom, Width, Height - pboxImage.Bottom));
                    break;
            }

            ResumeLayout();
        }

        void facePresenter_EventFaceScanTimeout(object sender, EventArgs e)
        {
            NavigationService.ShowHomeView();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();

            mImageRefreshTimer.Enabled = false;
            facePresenter.Disable();
            // A new delegate removes the earlier one because delegates compare equal by target and
            // method. Without this, each activation would add one more handler.
            facePresenter.EventFaceScanned -= new EventHandler<GenericEventArgs<FaceID.FaceStatus>>(facePresenter_EventFaceScanned);
            facePresenter.EventFaceScanTimeout -= new EventHandler(facePresenter_EventFaceScanTimeout);

            // Returns the last pooled frame and hides the image and status label.
            CameraImage = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            const int cnTabOffset = 3;
            const int cnDotDown = 5;
            const int cnDotInterval = 7;
            const int cnDotWidth = 8;

            base.OnPaint(e);

            using (SolidBrush unsetBrush = new SolidBrush(Color.FromArgb(91, 84, 74)))
            {
                using (SolidBrush setBrush = new SolidBrush(Color.FromArgb(0, 229, 253)))
                {

                    // Draws 18 dots, each 8 px square and 15 px apart (8 px wide plus a 7 px gap),
                    // 5 px below the picture box and 3 px in from its left edge. Dots whose index
                    // is below EnrollStep use the set color. For EnrollStep 4, dots 0 to 3 are
                    // set, and dot 17 spans Left+258 to Left+266, inside the 268 px image width.
                    for (int x = 0; x < 18; x++)
                    {
                        if (x < facePresenter.EnrollStep)
                            e.Graphics.FillRectangle(setBrush, pboxImage.Left + cnTabOffset + x * (cnDotInterval + cnDotWidth), pboxImage.Bottom + cnDotDown, cnDotWidth, cnDotWidth);
                        else
                            e.Graphics.FillRectangle(unsetBrush, pboxImage.Left + cnTabOffset + x * (cnDotInterval + cnDotWidth), pboxImage.Bottom + cnDotDown, cnDotWidth, cnDotWidth);
                    } // FOR
                }
            }
        }

        #endregion

        #region BaseShellView overrides

        protected override void InitializeControls()
        {
            SuspendLayout();

            #region Text Fields
            lblFaceStatus.Font = GraphicsService.Fonts.Normal24pt;
            lblFaceStatus.ForeColor = GraphicsService.Colors.TextColor;
            lblFaceStatus.TextAlign = ContentAlignment.TopCenter;
            // The label and image stay hidden until the first camera frame arrives through
            // CameraImage.
            lblFaceStatus.Visible = false;
            lblFaceStatus.Text = "";
            #endregion

            #region Menu Bar Configuration
            MenuBar.BackColor = GraphicsService.Colors.MenuBackColor;
            MenuBar.ForeColor = GraphicsService.Colors.TextColor;
            MenuBar.Logo = GraphicsService.Images.Menus.CompanyLogo;
            #endregion

            #region Image Configuration
            pboxImage.SizeMode = PictureBoxSizeMode.StretchImage;
            pboxImage.Visible = false;
            #endregion

            #region GUI Configuration
            // The back button is shown, and OnBackClick just navigates back; the menu bar stays
            // hidden on this screen.
            HeaderBlock.ShowBackButton = true;
            HeaderBlock.Visible = true;
            NotificationBar.Visible = true;
            MenuBar.Visible = false;
            #endregion

            ResumeLayout();
        }

        protected override void UpdateStrings() { }

        #endregion
    }
}
