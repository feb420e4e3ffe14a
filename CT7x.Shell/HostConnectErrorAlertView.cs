/*
 * Shows a red OK alert saying the host could not be reached. Both the OK button and the back
 * action return through the shared SupervisorPresenter. The header text is emptied, and custom
 * band geometry fits a bold title above a two-line hint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;
using OpenNETCF.IoC;
namespace CT7x.Shell
{
    public class HostConnectErrorAlertView : AlertViewBase, INonStackableView
    {
        /// <summary>
        /// Taken from the root service container with GetOrAdd, so an existing SupervisorPresenter
        /// is reused or a new one is created and registered.
        /// </summary>
        SupervisorPresenter Presenter;
        private System.ComponentModel.IContainer components;

        public HostConnectErrorAlertView() : base(AlertViewButtons.OK, ViewColoring.Red, null, null)
        {
            InitializeComponent();
            Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();

            Image = GraphicsService.Images.Alerts.RedError;
            
            // Explicit handler because the base class is given only an OK button and no action for
            // it.
            button1.Click += new EventHandler(button1_Click);

            HeaderBlock.Text = string.Empty;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }
        /// <summary>
        /// Back does the same thing as OK, so the user leaves this alert the same way either way.
        /// </summary>
        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        /// <summary>
        /// A 240 px band ending at y 372 (264 + 108).
        /// </summary>
        protected override int BandHeight
        {
            get
            {
                return 240;
            }
        }
        protected override int BandBottom
        {
            get
            {
                return 264 + 108;
            }
        }
        /// <summary>
        /// The title goes 70 px above the image top. The 24pt hint starts exactly one measured
        /// title height below it, with no tightening. Its embedded \r\n splits it over two lines.
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                string s = "Unable to connect to host";
                SizeF szf = g.MeasureString(s, GraphicsService.Fonts.Bold28pt);
                int x = button1.Left;
                int y = image.Top - 70;
                g.DrawString(s, GraphicsService.Fonts.Bold28pt, brForeColor, x, y);

                s = "Please check your network/\r\nwireless settings and try again";
                SizeF szf2 = g.MeasureString(s, GraphicsService.Fonts.Normal24pt);
                float y2 = y + szf.Height;
                int x2 = button1.Left;
                g.DrawString(s, GraphicsService.Fonts.Normal24pt, brForeColor, x2 , y2);
            }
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
