namespace CT7x.Shell
{
    partial class EmployeeDetailsView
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
            this.punches = new CT7x.Shell.Controls.MetroTile();
            this.totals = new CT7x.Shell.Controls.MetroTile();
            this.lockout = new CT7x.Shell.Controls.MetroTile();
            this.messaging = new CT7x.Shell.Controls.MetroTile();
            this.settings = new CT7x.Shell.Controls.MetroButton();
            this.employeePicture = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // punches
            // 
            this.punches.Location = new System.Drawing.Point(392, 70);
            this.punches.Name = "punches";
            this.punches.Size = new System.Drawing.Size(158, 158);
            this.punches.TabIndex = 0;
            // 
            // totals
            // 
            this.totals.Location = new System.Drawing.Point(564, 70);
            this.totals.Name = "totals";
            this.totals.Size = new System.Drawing.Size(158, 158);
            this.totals.TabIndex = 1;
            // 
            // lockout
            // 
            this.lockout.Location = new System.Drawing.Point(564, 244);
            this.lockout.Name = "lockout";
            this.lockout.Size = new System.Drawing.Size(158, 157);
            this.lockout.TabIndex = 3;
            // 
            // messaging
            // 
            this.messaging.Location = new System.Drawing.Point(392, 244);
            this.messaging.Name = "messaging";
            this.messaging.Size = new System.Drawing.Size(158, 157);
            this.messaging.TabIndex = 2;
            // 
            // settings
            // 
            this.settings.Location = new System.Drawing.Point(76, 244);
            this.settings.Name = "settings";
            this.settings.Size = new System.Drawing.Size(158, 48);
            this.settings.TabIndex = 4;
            // 
            // employeePicture
            // 
            this.employeePicture.Location = new System.Drawing.Point(76, 69);
            this.employeePicture.Name = "employeePicture";
            this.employeePicture.Size = new System.Drawing.Size(158, 158);
            this.employeePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // EmployeeDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.employeePicture);
            this.Controls.Add(this.settings);
            this.Controls.Add(this.lockout);
            this.Controls.Add(this.messaging);
            this.Controls.Add(this.totals);
            this.Controls.Add(this.punches);
            this.Name = "SupervisorMenu";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }

        private CT7x.Shell.Controls.MetroTile punches;
        private CT7x.Shell.Controls.MetroTile totals;
        private CT7x.Shell.Controls.MetroTile lockout;
        private CT7x.Shell.Controls.MetroTile messaging;
        private CT7x.Shell.Controls.MetroButton settings;
        private System.Windows.Forms.PictureBox employeePicture;
    }
}
