using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using OpenNETCF.IoC;

namespace CT7x.Shell
{
    /// <summary>
    /// Full-screen idle view that draws the time, AM/PM and date itself in OnPaint rather than
    /// through child controls, so any tap on it lands on the view.
    /// </summary>
    public class ScreenSaverView : BaseView
    {
        // class to store asset items so that multiple controls can be used
        class LblAsset
        {
            public Point Location;
            public Font Font;
            public string Text;
        }

        /// <summary>
        /// Compared against Environment.TickCount milliseconds: 3 * 60000 = 180000 ms.
        /// </summary>
        const int TimeoutMemCheckWarning = 3; // minutes

        LblAsset[] labels = new LblAsset[3];
        HomePresenter Presenter;
        NotificationPresenter notifyPresenter;
        AdminPresenter adminPresenter;
        /// <summary>
        /// TickCount taken on each activation; the idle span for the memory check is measured from
        /// here.
        /// </summary>
        int entryTicks;

        public ScreenSaverView()
        {
            Presenter = RootWorkItem.Services.GetOrAdd<HomePresenter>();
            notifyPresenter = RootWorkItem.Services.GetOrCreate<NotificationPresenter>();
            adminPresenter = RootWorkItem.Services.GetOrCreate<AdminPresenter>();
            // Removed again in ReleaseResources; the two must stay paired.
            Presenter.PropertyChanged += new PropertyChangedEventHandler(Presenter_PropertyChanged);
            InitializeComponent();
            InitializeView();
        }

        protected override void ReleaseResources()
        {
            Presenter.PropertyChanged -= new PropertyChangedEventHandler(Presenter_PropertyChanged);
            this.MouseDown -= new MouseEventHandler(ScreenSaverView_Click);
            base.ReleaseResources();
        }

        protected override void InitializeControls()
        {
            Watermark = null;

            // set labels
            labels[0] = new LblAsset();
            // time label
            labels[0].Font = GraphicsService.Fonts.ScreenSaverTime;
            // Only the Y of each location is used; OnPaint computes X from the measured text
            // width.
            labels[0].Location = new Point(0, 131);
            // ampm label
            labels[1] = new LblAsset();
            labels[1].Font = GraphicsService.Fonts.ScreenSaverAMPM;
            labels[1].Location = new Point(0, 250);
            // date label
            labels[2] = new LblAsset();
            labels[2].Font = GraphicsService.Fonts.ScreenSaverDate;
            labels[2].Location = new Point(0, 305);

            // don't show any standard wrapper decorations
            HeaderBlock.Visible = false;
            NotificationBar.Visible = false;
            MenuBar.Visible = false;

            // any tap returns to the home view
            this.MouseDown += new MouseEventHandler(ScreenSaverView_Click);
        }

        public override void OnActivated()
        {
            // Reset before the first update so the three-minute count starts at this entry, not at
            // an earlier one.
            entryTicks = Environment.TickCount;
            UpdateCurrentValues();
            base.OnActivated();
        }

        void ScreenSaverView_Click(object sender, EventArgs e)
        {
            // return to the main screen
            NavigationService.ShowHomeView();
        }

        void UpdateCurrentValues()
        {
            labels[0].Text = Presenter.TimeString;
            labels[1].Text = Presenter.AMPMString;
            labels[2].Text = Presenter.DayOfWeekString + ", " + Presenter.DateString;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The paint surface belongs to the framework and is not disposed here.
            Graphics g = e.Graphics;
            {
                using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(0xd0, 0xd0, 0xd0))) // light gray
                {
                    SizeF timeText = g.MeasureString(labels[0].Text, labels[0].Font);
                    SizeF dateText = g.MeasureString(labels[2].Text, labels[2].Font);
                    SizeF meridianText = g.MeasureString(labels[1].Text, labels[1].Font);

                    // The time is centred alone and AM/PM goes 10 px to its right. With Width 800
                    // and a 400 px time, the time starts at x 200 and AM/PM at 610.
                    float x = (Width - timeText.Width) / 2f;

                    // Raised by a quarter of the text height; a 120 px line at Y 131 is drawn from
                    // 101.
                    g.DrawString(labels[0].Text, labels[0].Font, textBrush, x, labels[0].Location.Y - timeText.Height / 4);

                    x += timeText.Width + 10;

                    g.DrawString(labels[1].Text, labels[1].Font, textBrush, x, labels[1].Location.Y - meridianText.Height / 4);


                    x = (Width - dateText.Width) / 2f;

                    g.DrawString(labels[2].Text, labels[2].Font, textBrush, x, labels[2].Location.Y - dateText.Height / 4);
                }
            }
        }

        void Presenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two properties repaint. The memory check also runs only here, so a reboot
            // can happen only at one of these updates.
            if(e.PropertyName == "TimeString" || e.PropertyName == "DateString")
            {
                // only update the displayed data every minute to save processing power
                UpdateCurrentValues();
                this.Refresh();

                if (Environment.TickCount - entryTicks >= TimeoutMemCheckWarning * 60000 &&
                    adminPresenter.IsMemoryUsageInWarningMode)
                {
                    // forcibly restart due to inactivity
                    adminPresenter.RebootDueToMemoryUsage();
                }
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ScreenSaverView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = Color.Black;
            this.Name = "ScreenSaverView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
