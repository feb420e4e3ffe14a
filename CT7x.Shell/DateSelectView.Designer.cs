namespace CT7x.Shell
{
    partial class DateSelectView
    {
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.done = new CT7x.Shell.Controls.MetroButton();
            this.cancel = new CT7x.Shell.Controls.MetroButton();
            this.monthDown = new CT7x.Shell.Controls.MetroButton();
            this.monthUp = new CT7x.Shell.Controls.MetroButton();
            this.month = new CT7x.Shell.Controls.MetroNumberSelector();
            this.monthLabel = new System.Windows.Forms.Label();
            this.dayDown = new CT7x.Shell.Controls.MetroButton();
            this.dayUp = new CT7x.Shell.Controls.MetroButton();
            this.day = new CT7x.Shell.Controls.MetroNumberSelector();
            this.dayLabel = new System.Windows.Forms.Label();
            this.yearDown = new CT7x.Shell.Controls.MetroButton();
            this.yearUp = new CT7x.Shell.Controls.MetroButton();
            this.year = new CT7x.Shell.Controls.MetroNumberSelector();
            this.yearLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // done
            // 
            this.done.Location = new System.Drawing.Point(407, 384);
            this.done.Name = "done";
            this.done.Size = new System.Drawing.Size(206, 48);
            this.done.TabIndex = 18;
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(188, 384);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(206, 48);
            this.cancel.TabIndex = 17;
            // 
            // monthDown
            // 
            this.monthDown.Location = new System.Drawing.Point(77, 322);
            this.monthDown.Name = "monthDown";
            this.monthDown.Size = new System.Drawing.Size(206, 46);
            this.monthDown.TabIndex = 16;
            // 
            // monthUp
            // 
            this.monthUp.Location = new System.Drawing.Point(77, 102);
            this.monthUp.Name = "monthUp";
            this.monthUp.Size = new System.Drawing.Size(206, 46);
            this.monthUp.TabIndex = 15;
            // 
            // month
            // 
            this.month.Location = new System.Drawing.Point(77, 162);
            this.month.Name = "month";
            this.month.Size = new System.Drawing.Size(206, 146);
            this.month.TabIndex = 14;
            // 
            // monthLabel
            // 
            this.monthLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.monthLabel.Location = new System.Drawing.Point(77, 71);
            this.monthLabel.Name = "monthLabel";
            this.monthLabel.Size = new System.Drawing.Size(206, 28);
            this.monthLabel.Text = "month";
            this.monthLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dayDown
            // 
            this.dayDown.Location = new System.Drawing.Point(297, 322);
            this.dayDown.Name = "dayDown";
            this.dayDown.Size = new System.Drawing.Size(206, 46);
            this.dayDown.TabIndex = 23;
            // 
            // dayUp
            // 
            this.dayUp.Location = new System.Drawing.Point(297, 102);
            this.dayUp.Name = "dayUp";
            this.dayUp.Size = new System.Drawing.Size(206, 46);
            this.dayUp.TabIndex = 22;
            // 
            // day
            // 
            this.day.Location = new System.Drawing.Point(297, 162);
            this.day.Name = "day";
            this.day.Size = new System.Drawing.Size(206, 146);
            this.day.TabIndex = 21;
            // 
            // dayLabel
            // 
            this.dayLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.dayLabel.Location = new System.Drawing.Point(297, 71);
            this.dayLabel.Name = "dayLabel";
            this.dayLabel.Size = new System.Drawing.Size(206, 28);
            this.dayLabel.Text = "day";
            this.dayLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // yearDown
            // 
            this.yearDown.Location = new System.Drawing.Point(517, 322);
            this.yearDown.Name = "yearDown";
            this.yearDown.Size = new System.Drawing.Size(206, 46);
            this.yearDown.TabIndex = 28;
            // 
            // yearUp
            // 
            this.yearUp.Location = new System.Drawing.Point(517, 102);
            this.yearUp.Name = "yearUp";
            this.yearUp.Size = new System.Drawing.Size(206, 46);
            this.yearUp.TabIndex = 27;
            // 
            // year
            // 
            this.year.Location = new System.Drawing.Point(517, 162);
            this.year.Name = "year";
            this.year.Size = new System.Drawing.Size(206, 146);
            this.year.TabIndex = 26;
            // 
            // yearLabel
            // 
            this.yearLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.yearLabel.Location = new System.Drawing.Point(509, 71);
            this.yearLabel.Name = "yearLabel";
            this.yearLabel.Size = new System.Drawing.Size(206, 28);
            this.yearLabel.Text = "year";
            this.yearLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DateSelectView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.yearDown);
            this.Controls.Add(this.yearUp);
            this.Controls.Add(this.year);
            this.Controls.Add(this.yearLabel);
            this.Controls.Add(this.dayDown);
            this.Controls.Add(this.dayUp);
            this.Controls.Add(this.day);
            this.Controls.Add(this.dayLabel);
            this.Controls.Add(this.done);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.monthDown);
            this.Controls.Add(this.monthUp);
            this.Controls.Add(this.month);
            this.Controls.Add(this.monthLabel);
            this.Name = "DateSelectView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }

        #endregion

        private CT7x.Shell.Controls.MetroButton done;
        private CT7x.Shell.Controls.MetroButton cancel;
        private CT7x.Shell.Controls.MetroButton monthDown;
        private CT7x.Shell.Controls.MetroButton monthUp;
        private CT7x.Shell.Controls.MetroNumberSelector month;
        private System.Windows.Forms.Label monthLabel;
        private CT7x.Shell.Controls.MetroButton dayDown;
        private CT7x.Shell.Controls.MetroButton dayUp;
        private CT7x.Shell.Controls.MetroNumberSelector day;
        private System.Windows.Forms.Label dayLabel;
        private CT7x.Shell.Controls.MetroButton yearDown;
        private CT7x.Shell.Controls.MetroButton yearUp;
        private CT7x.Shell.Controls.MetroNumberSelector year;
        private System.Windows.Forms.Label yearLabel;
    }
}
