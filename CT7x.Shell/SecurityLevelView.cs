/*
 * Shows the managed employee's fingerprint security level as a column of radio buttons and writes
 * a new choice straight back. The constructor takes the shared FingerprintPresenter and builds the
 * buttons before the view is set up. On activation the presenter's stored level is read into
 * m_level and the matching button is checked. A click turns the button's position into a level and
 * saves it, and OnPaint draws that level's name beside the buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Fingerprint;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    /// <summary>
    /// Lets a supervisor choose how strictly the managed employee's fingerprints must match, from
    /// 1 (least strict) to 5 (most strict). A choice is saved at once through
    /// EmployeeFingerprintSecurityLevel.
    /// </summary>
    class SecurityLevelView : BaseView
    {
        private static readonly string[] LevelNames = { "1 - Lowest", "2 - Low", "3 - Normal", "4 - High", "5 - Highest" };

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Sized by the fingerprint service's level count and filled by InitializeComponent, which
        /// the constructor runs first so that InitializeControls finds no empty entries.
        /// </summary>
        private MetroRadioButton[] levelButtons = new MetroRadioButton[FingerprintService.FINGERPRINT_SECURITY_LEVELS];
        /// <summary>
        /// Stays 0 until OnActivated, and OnPaint draws no level text while it is 0.
        /// </summary>
        private int m_level;

        private FingerprintPresenter Presenter { get; set; }

        public SecurityLevelView()
        {
            Presenter = RootWorkItem.Services.GetOrAdd<FingerprintPresenter>();
            InitializeComponent();
            InitializeView();
        }

        protected override void InitializeControls()
        {
            this.SuspendLayout();

            this.Watermark = null;
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;

            foreach (var rb in levelButtons)
            {
                rb.Font = GraphicsService.Fonts.Normal20pt;
                rb.BackColor = GraphicsService.Colors.ViewBack;
                rb.ForeColor = GraphicsService.Colors.TextColor;
                rb.ThemeColor = GraphicsService.Colors.ThemeColor;
                rb.Click += new EventHandler(level_Click);
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Shows the level stored for the employee (3 when none is stored).
        /// </summary>
        public override void OnActivated()
        {
            ShowLevel(Presenter.EmployeeFingerprintSecurityLevel);
            base.OnActivated();
        }

        private void ShowLevel(int level)
        {
            m_level = level;
            // Repaints so that the "Current level" text follows the new value.
            Invalidate();
            for (int i = 0; i < levelButtons.Length; i++)
            {
                // Button i stands for level i + 1, so level 3 checks levelButtons[2]. A level
                // outside the button range leaves every button unchecked.
                levelButtons[i].Checked = (i + 1 == level);
            }
        }

        void level_Click(object sender, EventArgs e)
        {
            // Handlers are attached only to levelButtons, so the sender is always found; the third
            // button gives index 2 and level 3.
            int level = Array.IndexOf(levelButtons, sender) + 1;
            ShowLevel(level);
            // Saved on each click, with no confirm step.
            Presenter.EmployeeFingerprintSecurityLevel = level;
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        protected override void ReleaseResources()
        {
            foreach (var rb in levelButtons)
            {
                // A new delegate for the same method and target equals the one added, so this
                // removes that subscription.
                rb.Click -= new EventHandler(level_Click);
            }
            base.ReleaseResources();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (SolidBrush sb = new SolidBrush(GraphicsService.Colors.TextColor))
            {
                e.Graphics.DrawString("Fingerprint security level", GraphicsService.Fonts.Bold24pt, sb, 78, 72);
                e.Graphics.DrawString("A higher level needs a closer match when this employee scans a finger.",
                    GraphicsService.Fonts.Normal16pt, sb, new RectangleF(420, 140, 360, 100));
                // The level is known once the view is activated.
                if (m_level > 0)
                {
                    // The level is 1-based, so level 4 shows LevelNames[3], "4 - High".
                    e.Graphics.DrawString("Current level\r\n" + LevelNames[m_level - 1],
                        GraphicsService.Fonts.Bold24pt, sb, 420, 260);
                }
            }
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = Presenter.EmployeeBeingManaged.GetDisplayableName();
            HeaderBlock.SecondaryText = "Security";
            for (int i = 0; i < levelButtons.Length; i++)
            {
                levelButtons[i].Text = LevelNames[i];
            }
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
        /// Creates one button per level, stacked from y 130 in 56-pixel steps, so the fifth sits at
        /// y 354.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            for (int i = 0; i < levelButtons.Length; i++)
            {
                levelButtons[i] = new MetroRadioButton();
                levelButtons[i].Location = new Point(82, 130 + i * 56);
                levelButtons[i].Name = "level" + (i + 1);
                levelButtons[i].Size = new Size(300, 40);
                levelButtons[i].TabIndex = i;
                this.Controls.Add(levelButtons[i]);
            }
            // 
            // SecurityLevelView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Black;
            this.Name = "SecurityLevelView";
            this.Size = new Size(800, 480);
            this.ResumeLayout(false);
        }
    }
}
