namespace CT7x.Shell
{
    partial class DateTimeView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.date = new CT7x.Shell.Controls.DualLineButton();
            this.time = new CT7x.Shell.Controls.DualLineButton();
            this.timezone = new CT7x.Shell.Controls.DualLineButton();
            this.dstOnOff = new System.Windows.Forms.Label();
            this.dst = new CT7x.Shell.Controls.MetroToggle();
            this.dstLabel = new System.Windows.Forms.Label();
            this.timeDisplayLabel = new System.Windows.Forms.Label();
            this.clock12 = new CT7x.Shell.Controls.MetroRadioButton();
            this.clock24 = new CT7x.Shell.Controls.MetroRadioButton();
            this.SuspendLayout();
            // 
            // date
            // 
            this.date.Location = new System.Drawing.Point(78, 88);
            this.date.Name = "date";
            this.date.Size = new System.Drawing.Size(206, 140);
            this.date.TabIndex = 6;
            // 
            // time
            // 
            this.time.Location = new System.Drawing.Point(297, 88);
            this.time.Name = "time";
            this.time.Size = new System.Drawing.Size(206, 140);
            this.time.TabIndex = 7;
            // 
            // timezone
            // 
            this.timezone.Location = new System.Drawing.Point(516, 88);
            this.timezone.Name = "timezone";
            this.timezone.Size = new System.Drawing.Size(206, 140);
            this.timezone.TabIndex = 8;
            // 
            // dstOnOff
            // 
            this.dstOnOff.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dstOnOff.Location = new System.Drawing.Point(78, 309);
            this.dstOnOff.Name = "dstOnOff";
            this.dstOnOff.Size = new System.Drawing.Size(89, 53);
            this.dstOnOff.Text = "label1";
            // 
            // dst
            // 
            this.dst.Location = new System.Drawing.Point(171, 322);
            this.dst.Name = "dst";
            this.dst.Size = new System.Drawing.Size(91, 40);
            this.dst.TabIndex = 15;
            // 
            // dstLabel
            // 
            this.dstLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dstLabel.Location = new System.Drawing.Point(78, 260);
            this.dstLabel.Name = "dstLabel";
            this.dstLabel.Size = new System.Drawing.Size(258, 34);
            this.dstLabel.Text = "label1";
            // 
            // timeDisplayLabel
            // 
            this.timeDisplayLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.timeDisplayLabel.Location = new System.Drawing.Point(413, 260);
            this.timeDisplayLabel.Name = "timeDisplayLabel";
            this.timeDisplayLabel.Size = new System.Drawing.Size(258, 34);
            this.timeDisplayLabel.Text = "label1";
            // 
            // clock12
            // 
            this.clock12.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clock12.Location = new System.Drawing.Point(413, 322);
            this.clock12.Name = "clock12";
            this.clock12.Size = new System.Drawing.Size(141, 40);
            this.clock12.TabIndex = 0;
            // 
            // clock24
            // 
            this.clock24.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clock24.Location = new System.Drawing.Point(581, 322);
            this.clock24.Name = "clock24";
            this.clock24.Size = new System.Drawing.Size(141, 40);
            this.clock24.TabIndex = 16;
            // 
            // DateTimeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.clock24);
            this.Controls.Add(this.clock12);
            this.Controls.Add(this.timeDisplayLabel);
            this.Controls.Add(this.dstLabel);
            this.Controls.Add(this.dstOnOff);
            this.Controls.Add(this.dst);
            this.Controls.Add(this.timezone);
            this.Controls.Add(this.time);
            this.Controls.Add(this.date);
            this.Name = "DateTimeView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }

        private CT7x.Shell.Controls.MetroRadioButton clock12;
        private CT7x.Shell.Controls.DualLineButton date;
        private CT7x.Shell.Controls.DualLineButton time;
        private CT7x.Shell.Controls.DualLineButton timezone;
        private System.Windows.Forms.Label dstOnOff;
        private CT7x.Shell.Controls.MetroToggle dst;
        private System.Windows.Forms.Label dstLabel;
        private System.Windows.Forms.Label timeDisplayLabel;
        private CT7x.Shell.Controls.MetroRadioButton clock24;
    }
}
