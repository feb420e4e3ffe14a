namespace CT7x.Shell
{
    partial class DeviceInfoView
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
            this.companyLabel = new System.Windows.Forms.Label();
            this.company = new System.Windows.Forms.Label();
            this.serial = new System.Windows.Forms.Label();
            this.serialLabel = new System.Windows.Forms.Label();
            this.memLoad = new System.Windows.Forms.Label();
            this.memLoadLabel = new System.Windows.Forms.Label();
            this.usedMem = new System.Windows.Forms.Label();
            this.usedMemLabel = new System.Windows.Forms.Label();
            this.version = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // companyLabel
            // 
            this.companyLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.companyLabel.Location = new System.Drawing.Point(79, 102);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(297, 43);
            this.companyLabel.Text = "label1";
            // 
            // company
            // 
            this.company.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.company.Location = new System.Drawing.Point(382, 102);
            this.company.Name = "company";
            this.company.Size = new System.Drawing.Size(253, 43);
            this.company.Text = "label2";
            this.company.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // serial
            // 
            this.serial.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.serial.Location = new System.Drawing.Point(382, 147);
            this.serial.Name = "serial";
            this.serial.Size = new System.Drawing.Size(253, 43);
            this.serial.Text = "label3";
            this.serial.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // serialLabel
            // 
            this.serialLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.serialLabel.Location = new System.Drawing.Point(79, 147);
            this.serialLabel.Name = "serialLabel";
            this.serialLabel.Size = new System.Drawing.Size(297, 43);
            this.serialLabel.Text = "label4";
            // 
            // memLoad
            // 
            this.memLoad.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.memLoad.Location = new System.Drawing.Point(382, 187);
            this.memLoad.Name = "memLoad";
            this.memLoad.Size = new System.Drawing.Size(253, 43);
            this.memLoad.Text = "label5";
            this.memLoad.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // memLoadLabel
            // 
            this.memLoadLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.memLoadLabel.Location = new System.Drawing.Point(79, 187);
            this.memLoadLabel.Name = "memLoadLabel";
            this.memLoadLabel.Size = new System.Drawing.Size(297, 43);
            this.memLoadLabel.Text = "label6";
            // 
            // usedMem
            // 
            this.usedMem.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.usedMem.Location = new System.Drawing.Point(382, 227);
            this.usedMem.Name = "usedMem";
            this.usedMem.Size = new System.Drawing.Size(253, 43);
            this.usedMem.Text = "label7";
            this.usedMem.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // usedMemLabel
            // 
            this.usedMemLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.usedMemLabel.Location = new System.Drawing.Point(79, 227);
            this.usedMemLabel.Name = "usedMemLabel";
            this.usedMemLabel.Size = new System.Drawing.Size(297, 43);
            this.usedMemLabel.Text = "label8";
            // 
            // version
            // 
            this.version.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.version.Location = new System.Drawing.Point(382, 267);
            this.version.Name = "version";
            this.version.Size = new System.Drawing.Size(253, 43);
            this.version.Text = "label9";
            this.version.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // versionLabel
            // 
            this.versionLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.versionLabel.Location = new System.Drawing.Point(79, 267);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(297, 43);
            this.versionLabel.Text = "label10";
            // 
            // DeviceInfoView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.version);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.usedMem);
            this.Controls.Add(this.usedMemLabel);
            this.Controls.Add(this.memLoad);
            this.Controls.Add(this.memLoadLabel);
            this.Controls.Add(this.serial);
            this.Controls.Add(this.serialLabel);
            this.Controls.Add(this.company);
            this.Controls.Add(this.companyLabel);
            this.Name = "DeviceInfoView";
            this.Size = new System.Drawing.Size(800, 493);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label companyLabel;
        private System.Windows.Forms.Label company;
        private System.Windows.Forms.Label serial;
        private System.Windows.Forms.Label serialLabel;
        private System.Windows.Forms.Label memLoad;
        private System.Windows.Forms.Label memLoadLabel;
        private System.Windows.Forms.Label usedMem;
        private System.Windows.Forms.Label usedMemLabel;
        private System.Windows.Forms.Label version;
        private System.Windows.Forms.Label versionLabel;
    }
}
