/*
 * Shows a buttonless red sync alert while host data downloads, and shows live status text from
 * HostSyncService. Activation clears any old message and subscribes to SyncStatusChanged. Each
 * event stores the new text and repaints on the UI thread. Deactivation unsubscribes, so events
 * stop reaching a view that is no longer shown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;
using OpenNETCF;
using OpenNETCF.IoC;
using PC600.Services;

namespace CT7x.Shell
{
    public class DownloadHostDataAlertView : AlertViewBase, INonStackableView
    {
        private System.ComponentModel.IContainer components;

        public string NetworkName
        {
            get;
            set;
        }

        public string StatusMessage
        {
            get;
            set;
        }

        public DownloadHostDataAlertView() : base(AlertViewButtons.None, ViewColoring.Red, null, null)
        {
            InitializeComponent();
            Image = GraphicsService.Images.Alerts.SyncRed;

            HeaderBlock.Visible = false;
            HeaderBlock.Text = string.Empty;
        }

        /// <summary>
        /// Uses Invoke so the property update and repaint run on the control's own thread, whatever
        /// thread raises the event. ResetBuffers comes before Invalidate so the repaint shows the
        /// new text.
        /// </summary>
        protected void UpdateSyncMessage(object sender, GenericEventArgs<string> e)
        {
            base.Invoke(new Action(() =>
            {
                StatusMessage = e.Value;
                ResetBuffers();
                Invalidate();
            }));
        }

        /// <summary>
        /// StatusMessage is cleared before subscribing, so each activation starts with the default
        /// text until the first status event arrives.
        /// </summary>
        public override void OnActivated()
        {
            StatusMessage = null;
            RootWorkItem.Services.Get<HostSyncService>().SyncStatusChanged += UpdateSyncMessage;

            base.OnActivated();
        }

        /// <summary>
        /// Detaches the same handler that OnActivated attached. Without this, every later
        /// activation would add another subscription.
        /// </summary>
        public override void OnDeactivated()
        {
            RootWorkItem.Services.Get<HostSyncService>().SyncStatusChanged -= UpdateSyncMessage;
            base.OnDeactivated();
        }

        /// <summary>
        /// A null StatusMessage selects the built-in two-line text. The \r\n inside it makes
        /// DrawString break the line. Text starts 10 px below the image top.
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            string s = StatusMessage == null ?
                "Downloading latest data\r\nfrom host. Please wait." : StatusMessage;
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                SizeF szf = g.MeasureString(s, GraphicsService.Fonts.Bold28pt);
                int x = button1.Left;
                int y = image.Top + 10;
                g.DrawString(s, GraphicsService.Fonts.Bold28pt, brForeColor, x, y);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MessageConfirmAlertView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }
    }
}
