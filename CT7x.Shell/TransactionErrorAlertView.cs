/*
 * Shows a red OK alert that a transaction for the given time already exists, with a countdown that
 * closes it on its own. A one-second WinForms timer lowers the remaining seconds and repaints. It
 * dismisses when the count reaches zero or after six ticks, whichever comes first. OK, back and
 * the timer all go through Dismiss, which stops the timer and navigates back via the shared
 * HomePresenter.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.BusinessEntities;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public class TransactionErrorAlertView : AlertViewBase, INonStackableView
    {
        HomePresenter Presenter;

        IEmployee Employee { get; set; }
        string CurrentTimeString { get; set; }
        TimeSpan TimeDelta { get; set; }

        System.Windows.Forms.Timer m_countdownTimer;
        private int m_secondsLeft;
        private int m_timeoutCount;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates no timer, so only the three-argument constructor supports the countdown.
        /// </summary>
        public TransactionErrorAlertView()
        {
            Presenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<HomePresenter>();
            InitializeComponent();
        }

        public TransactionErrorAlertView(IEmployee employee, string currentTimeString, TimeSpan timeDelta) : base(AlertViewButtons.OK, ViewColoring.Red, null, null)
        {
            Presenter = OpenNETCF.IoC.RootWorkItem.Services.GetOrAdd<HomePresenter>();
            InitializeComponent();
            // Added to the components container so it is disposed with the other designer
            // components.
            m_countdownTimer = new System.Windows.Forms.Timer();
            m_countdownTimer.Interval = 1000; // second
            this.components = new System.ComponentModel.Container();
            this.components.Add(m_countdownTimer);
            m_countdownTimer.Tick += new EventHandler(m_countdownTimer_Tick);
            Employee = employee;
            TimeDelta = timeDelta;
            // Uses the seconds component of timeDelta (0–59), not its total, so the countdown
            // starts between 1 and 60. For example, a delta of 1 min 45 s gives 60 - 45 = 15.
            m_secondsLeft = 60 - TimeDelta.Seconds;
            // Caps the alert at six ticks no matter how many seconds remain.
            m_timeoutCount = 6;
            CurrentTimeString = currentTimeString;

            Image = GraphicsService.Images.Alerts.RedError;
            HeaderBlock.Text = string.Empty;
            button1.Click += new EventHandler(button1_Click);
            m_countdownTimer.Enabled = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
        /// <summary>
        /// Stops and disposes the timer and detaches the OK handler before the base deactivation
        /// runs.
        /// </summary>
        public override void OnDeactivated()
        {
            m_countdownTimer.Enabled = false;
            m_countdownTimer.Dispose();
            button1.Click -= new EventHandler(button1_Click);
            base.OnDeactivated();
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            Dismiss();
        }
        /// <summary>
        /// Disables the timer before navigating, so no further tick can call NavigateBack a second
        /// time.
        /// </summary>
        private void Dismiss()
        {
            m_countdownTimer.Enabled = false;
            Presenter.NavigateBack();
        }
        /// <summary>
        /// The counter is decremented on every tick because it is the left operand. Example with 15
        /// seconds left: ticks 1–5 show 14 down to 10, and tick 6 brings the counter to 0 and
        /// dismisses. With 3 left, tick 3 computes 0 seconds and dismisses first. The stored value
        /// changes only when the alert stays open.
        /// </summary>
        private void m_countdownTimer_Tick(object sender, EventArgs e)
        {
            int secondsLeft = m_secondsLeft - 1;
            if ((m_timeoutCount -= 1) <= 0 || secondsLeft <= 0)
            {
                Dismiss();
                return;
            }
            m_secondsLeft = secondsLeft;
            // ResetBuffers comes before Refresh, so the repaint shows the new seconds value right
            // away.
            ResetBuffers();
            this.Refresh();
        }

        /// <summary>
        /// A 286 px band ending at y 372.
        /// </summary>
        protected override int BandHeight
        {
            get
            {
                return 171 + 115;
            }
        }

        protected override int BandBottom
        {
            get
            {
                return 372;
            }
        }

        /// <summary>
        /// The three rows use fixed offsets from y 88: +29 and +82 for the two 36pt lines, and +152
        /// for the 24pt countdown.
        /// </summary>
        protected override void OnDrawAlert(System.Drawing.Graphics g)
        {
            using (SolidBrush brForeColor = new SolidBrush(ForeColor))
            {
                string s = string.Format("Transaction for {0}", 
                    CurrentTimeString);
                Font fnt = this.GraphicsService.Fonts.Bold36pt;
                SizeF szf = g.MeasureString(s, fnt);
                int x = button1.Left;
                int y = 88 + 29;
                g.DrawString(s, fnt, brForeColor, x, y);

                // line 2
                s = "already exists";
                fnt = this.GraphicsService.Fonts.Bold36pt;
                x = button1.Left;
                y = 88 + 82;
                g.DrawString(s, fnt, brForeColor, x, y);

                //  one more line
                s = string.Format("try again in {0} seconds",m_secondsLeft);
                fnt = GraphicsService.Fonts.Normal24pt;
                szf = g.MeasureString(s, fnt);
                x = button1.Left;
                y = 88 + 152;
                g.DrawString(s, fnt, brForeColor, x, y);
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
