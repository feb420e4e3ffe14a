/*
 * Shows a yellow full-screen restart alert with a countdown, then asks the admin presenter to
 * reboot the device. The constructor sets the alert's look and text, starts a one-second timer and
 * fetches the presenter. Each timer tick lowers the countdown and repaints, and OnDrawAlert draws
 * the fixed message and the current count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CT7x.Shell.Controls;


using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public class RebootView : AlertViewBase, INonStackableView
    {
        private AdminPresenter Presenter;
        private System.ComponentModel.IContainer components;

        public RebootView()
            : base(AlertViewButtons.OK, ViewColoring.Yellow, null, null, null, null)
        {
            InitializeComponent();

            image.Image = GraphicsService.Images.Alerts.YellowExclamation;
            image.Visible = true;

            this.HeaderBlock.Visible = false;
            HeaderBlock.ShowBackButton = false;
            NotificationBar.Visible = false;

            this.button1.Text = "restart now";
            msg = "This device needs to restart\nAll your data is safe and secure";

            // The timer is enabled here, so the countdown starts when the view is built, not when
            // it is shown; the 1000 ms interval makes each tick one second.
            mRefreshTimer = new Timer();
            mRefreshTimer.Tick += new EventHandler(mRefreshTimer_Tick);
            mRefreshTimer.Interval = 1000;
            mRefreshTimer.Enabled = true;

            Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();
        }

        Timer mRefreshTimer;
        private string msg;
        protected override void OnDrawAlert(Graphics g)
        {
            using (SolidBrush sb = new SolidBrush(this.ForeColor))
            {
                string text = msg;

                SizeF sz = g.MeasureString(text, this.GraphicsService.Fonts.Normal22pt);

                // The message sits 15 pixels above the image and lines up with the button's left
                // edge, so it moves with those controls.
                int top = this.image.Top - 15;
                int left = this.button1.Left;

                g.DrawString(text, this.GraphicsService.Fonts.Normal22pt, sb,
                    left, top);

                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;


                // The countdown is centred in a fixed 800 by 190 band at the top, which matches
                // the 800-pixel width set in InitializeComponent.
                RectangleF r = new RectangleF(0, 15, 800, 190);

                g.DrawString("Restarting in " + countdown + " seconds.",
                    this.GraphicsService.Fonts.Normal35pt,
                    sb,
                    r, sf);

            }
        }

        /// <summary>
        /// The first paint shows 30, and each tick takes one off before repainting.
        /// </summary>
        private int countdown = 30;

        private void mRefreshTimer_Tick(object sender, System.EventArgs e)
        {
            countdown--;
            // The reboot fires on the tick after the screen shows 0, that is about 31 seconds
            // after start; the timer is stopped then, so Reboot is asked for once.
            if (countdown < 0)
            {
                mRefreshTimer.Enabled = false;
                Presenter.Reboot();
            }

            // The view is repainted on every tick so the new count is drawn.
            this.ResetBuffers();
            this.Refresh();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MessageConfirmAlertView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MessageConfirmAlertView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }
    }
}
