/*
 * Base screen for fingerprint enrollment and verification. It shows one picture box whose image
 * follows DisplayState. The constructor gets the shared FingerprintPresenter from the root
 * services, builds the picture box, then calls InitializeView. The Back button hands navigation to
 * the presenter. DisplayState can be set from any thread: the new value is stored at once and the
 * image change is queued to the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

using OpenNETCF.IoC;

namespace CT7x.Shell
{
    internal class FingerprintBaseView : BaseView
    {
        /// <summary>
        /// Enroll0..Enroll4 show enrollment progress images, and the Verify values show a large
        /// fingerprint in a result colour. None, or any unlisted value, clears the image.
        /// </summary>
        public enum FingerprintDisplayState
        {
            None,
            Enroll0,
            Enroll1,
            Enroll2,
            Enroll3,
            Enroll4,
            VerifyGreen,
            VerifyYellow,
            VerifyRed
        }

        /// <summary>
        /// Starts at None to match the empty picture box, so setting None first does nothing.
        /// </summary>
        private FingerprintDisplayState m_state = FingerprintDisplayState.None;
        private System.ComponentModel.IContainer components;
        private PictureBox fpPicture;

        /// <summary>
        /// GetOrAdd returns the registered presenter, or creates and registers one if there is
        /// none, so all views that resolve it this way share one instance.
        /// </summary>
        protected FingerprintPresenter Presenter { get; private set; }

        public FingerprintBaseView()
        {
            // The presenter is resolved before InitializeComponent and InitializeView, so it is
            // already set when the overrides called during setup run.
            Presenter = RootWorkItem.Services.GetOrAdd<FingerprintPresenter>();
            InitializeComponent();

            // Runs after InitializeComponent, so fpPicture already exists by the time view setup
            // runs.
            InitializeView();
        }

        protected override void InitializeControls()
        {
            #region View.Stylize
            this.Watermark = null;
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
            #endregion
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        public FingerprintDisplayState DisplayState
        {
            get { return m_state; }
            set
            {
                // Compares with m_state, so setting the state it already holds queues no UI work.
                if (value == DisplayState) return;

                // m_state is assigned before the update is marshalled, so a later set is compared
                // with the last requested value even while earlier updates are still queued.
                // Setters may be called from non-UI threads, such as reader callbacks.
                m_state = value;
                // The lambda switches on the captured value, not on m_state, so each queued update
                // shows the state requested by its own set.
                this.BeginInvokeIfRequired(t =>
                {
                    switch (value)
                    {
                        case FingerprintBaseView.FingerprintDisplayState.Enroll0:
                            fpPicture.Image = this.GraphicsService.Images.Fingerprints.Enroll0;
                            break;
                        case FingerprintBaseView.FingerprintDisplayState.Enroll1:
                            fpPicture.Image = this.GraphicsService.Images.Fingerprints.Enroll1;
                            break;
                        case FingerprintBaseView.FingerprintDisplayState.Enroll2:
                            fpPicture.Image = this.GraphicsService.Images.Fingerprints.Enroll2;
                            break;
                        case FingerprintBaseView.FingerprintDisplayState.Enroll3:
                            fpPicture.Image = this.GraphicsService.Images.Fingerprints.Enroll3;
                            break;
                        case FingerprintBaseView.FingerprintDisplayState.Enroll4:
                            fpPicture.Image = this.GraphicsService.Images.Fingerprints.Enroll4;
                            break;
                        case FingerprintBaseView.FingerprintDisplayState.VerifyGreen:
                            fpPicture.Image = this.GraphicsService.Images.Fingerprints.LargeGreen;
                            break;
                        case FingerprintBaseView.FingerprintDisplayState.VerifyYellow:
                            fpPicture.Image = this.GraphicsService.Images.Fingerprints.LargeYellow;
                            break;
                        case FingerprintBaseView.FingerprintDisplayState.VerifyRed:
                            fpPicture.Image = this.GraphicsService.Images.Fingerprints.LargeRed;
                            break;
                        // None, and any value not listed above, leaves the picture box empty.
                        default:
                            fpPicture.Image = null;
                            break;
                    }
                });
            }
        }

        protected override void UpdateStrings()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The picture box is 215×298 at (82,95) on an 800×480 view. With DPI auto-scaling at a 96
        /// DPI base, these sizes scale on screens with other densities.
        /// </summary>
        private void InitializeComponent()
        {
            this.fpPicture = new PictureBox();
            this.SuspendLayout();
            // 
            // fpPicture
            // 
            this.fpPicture.BackColor = Color.DimGray;
            this.fpPicture.Location = new Point(82, 95);
            this.fpPicture.Name = "fpPicture";
            this.fpPicture.Size = new Size(215, 298);
            // 
            // FingerprintBaseView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Black;
            this.Controls.Add(this.fpPicture);
            this.Name = "FingerprintBaseView";
            this.Size = new Size(800, 480);
            this.ResumeLayout(false);
        }
    }
}
