/*
 * Shows a buttonless yellow alert that says a network connection is in progress and asks the user
 * to wait. The header is hidden, so only the icon and two drawn text lines appear.
 */
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;
namespace CT7x.Shell
{
    public class ConnectingAlertView : AlertViewBase, INonStackableView
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// With AlertViewButtons.None there is nothing to press, so this view has no dismiss path
        /// of its own.
        /// </summary>
        public ConnectingAlertView() : base(AlertViewButtons.None, ViewColoring.Yellow, null, null, null, null)
        {
            InitializeComponent();
            image.Image = this.GraphicsService.Images.Alerts.YellowExclamation;
            image.Visible = true;
            HeaderBlock.Visible = false;
        }

        /// <summary>
        /// Text is aligned to button1's left edge even with no buttons shown. The second line is
        /// offset by the measured height of the first minus 10 px.
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                string s = "Connecting to network";
                SizeF szf = g.MeasureString(s, GraphicsService.Fonts.Normal28pt);
                int y = image.Top - 10;
                int x = button1.Left;
                g.DrawString(s, GraphicsService.Fonts.Normal28pt, brForeColor, x, y);
                y += (int)szf.Height - 10;

                s = "Please wait";
                g.DrawString(s, GraphicsService.Fonts.Normal28pt, brForeColor, x, y);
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
