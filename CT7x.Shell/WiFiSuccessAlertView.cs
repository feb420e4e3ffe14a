/*
 * Shows a buttonless green confirmation after joining a Wi-Fi network. It draws a bundled check
 * bitmap centred near the top and a centred "<name> Connected!" line below it, inside a custom
 * band.
 */
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;


namespace CT7x.Shell
{
    public class WiFiSuccessAlertView : AlertViewBase
    {
        private System.ComponentModel.IContainer components;

        private string NetworkName { get; set; }
        /// <summary>
        /// Only builds components; NetworkName stays null, so the text drawn would read "
        /// Connected!".
        /// </summary>
        public WiFiSuccessAlertView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A 105 px band ending at y 398 (290 + 108), the same geometry as the transfer success
        /// alert.
        /// </summary>
        protected override int BandBottom
        {
            get
            {
                return 290 + 108;
            }
        }

        protected override int BandHeight
        {
            get
            {
                return 105;
            }
        }

        public WiFiSuccessAlertView(string networkName) : base(AlertViewButtons.None, ViewColoring.Green, null, null)
        {
            InitializeComponent();
            NetworkName = networkName;
            HeaderBlock.Text = string.Empty;
        }
        /// <summary>
        /// The bitmap is declared with a using declaration, so it is disposed when the brush block
        /// ends, after both draws. Both items are centred horizontally as (Width - item width) / 2,
        /// the image at y 120 and the text at y 310.
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                #region Draw Green Check
                using Bitmap img = global::CT7x.Shell.Properties.Resources.wifi_green;
                int x = (Width - img.Width) / 2;
                int y = 120;
                g.DrawImage(img, x, y);
                #endregion
                #region Draw Network Name
                string s = NetworkName + " Connected!";
                Font fnt = GraphicsService.Fonts.Normal36pt;
                SizeF sz = g.MeasureString(s, fnt);
                x = (int)((Width - sz.Width) / 2);
                y = 310;
                g.DrawString(s, fnt, brForeColor, x, y);
                #endregion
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
