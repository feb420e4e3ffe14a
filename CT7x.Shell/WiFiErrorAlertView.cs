/*
 * Shows a red OK alert with the Wi-Fi error image saying the device could not connect to the named
 * network, drawn as a bold line and a smaller line with the name.
 */
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;


namespace CT7x.Shell
{
    public class WiFiErrorAlertView : AlertViewBase
    {
        private System.ComponentModel.IContainer components;

        public string NetworkName { get; set; }
        /// <summary>
        /// Only builds components; NetworkName stays null and no image is set.
        /// </summary>
        public WiFiErrorAlertView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The header text is cleared so only the drawn lines carry the message.
        /// </summary>
        public WiFiErrorAlertView(string networkName) : base(AlertViewButtons.OK, ViewColoring.Red, null, null, null, null)
        {
            InitializeComponent();
            NetworkName = networkName;
            Image = GraphicsService.Images.Alerts.WiFiError;

            HeaderBlock.Text = string.Empty;
        }
        /// <summary>
        /// The second line is one bold-line height minus 10 px below the first. A null NetworkName
        /// concatenates as empty, leaving just "to ".
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                string s = "Unable to connect";
                SizeF szf = g.MeasureString(s, GraphicsService.Fonts.Bold28pt);
                int x = button1.Left;
                int y = image.Top - 10;
                g.DrawString(s, GraphicsService.Fonts.Bold28pt, brForeColor, x, y);

                s = "to " + NetworkName;
                SizeF szf2 = g.MeasureString(s, GraphicsService.Fonts.Normal24pt);
                float y2 = y + szf.Height - 10;
                int x2 = button1.Left;
                g.DrawString(s, GraphicsService.Fonts.Normal24pt, brForeColor, x2, y2);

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
