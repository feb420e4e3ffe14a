/*
 * Shows a yellow Yes/No alert with an exclamation icon that asks whether to change the server
 * connection type, drawn as two lines of 28pt text.
 */
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;
namespace CT7x.Shell
{
    public class ChangeConnectionModeConfirmAlertView : AlertViewBase
    {
        private System.ComponentModel.IContainer components;

        public ChangeConnectionModeConfirmAlertView() : base(AlertViewButtons.YesNo, ViewColoring.Yellow, null, null, null, null)
        {
            InitializeComponent();
            image.Image = this.GraphicsService.Images.Alerts.YellowExclamation;
            image.Visible = true;
        }

        /// <summary>
        /// Text starts at button1's left edge, 10 px above the icon top. The second line sits one
        /// measured line height minus 10 below the first, so the lines are tighter than the font's
        /// natural spacing.
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                string s = "Change the server";
                SizeF szf = g.MeasureString(s, GraphicsService.Fonts.Normal28pt);
                int y = image.Top - 10;
                int x = button1.Left;
                g.DrawString(s, GraphicsService.Fonts.Normal28pt, brForeColor, x, y);
                y += (int)szf.Height - 10;

                s = "type connection?";
                g.DrawString(s, GraphicsService.Fonts.Normal28pt, brForeColor, x, y);
            }
        }

        /// <summary>
        /// Fixes the view at 800x480 and scales it by DPI from a 96 DPI design.
        /// </summary>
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
