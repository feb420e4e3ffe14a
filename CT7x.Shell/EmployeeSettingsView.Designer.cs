namespace CT7x.Shell
{
    partial class EmployeeSettingsView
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
            this.pin = new Controls.MetroTile();
            this.badge = new Controls.MetroTile();
            this.fingerprint = new Controls.MetroTile();
            this.employeePicture = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pin
            // 
            this.pin.Location = new System.Drawing.Point(392, 70);
            this.pin.Name = "pin";
            this.pin.Size = new System.Drawing.Size(158, 158);
            this.pin.TabIndex = 0;
            // 
            // badge
            // 
            this.badge.Location = new System.Drawing.Point(564, 70);
            this.badge.Name = "badge";
            this.badge.Size = new System.Drawing.Size(158, 158);
            this.badge.TabIndex = 1;
            // 
            // fingerprint
            // 
            this.fingerprint.Location = new System.Drawing.Point(392, 244);
            this.fingerprint.Name = "fingerprint";
            this.fingerprint.Size = new System.Drawing.Size(330, 157);
            this.fingerprint.TabIndex = 2;
            // 
            // employeePicture
            // 
            this.employeePicture.Location = new System.Drawing.Point(76, 70);
            this.employeePicture.Name = "employeePicture";
            this.employeePicture.Size = new System.Drawing.Size(158, 158);
            this.employeePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // EmployeeSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.employeePicture);
            this.Controls.Add(this.fingerprint);
            this.Controls.Add(this.badge);
            this.Controls.Add(this.pin);
            this.Name = "EmployeeSettingsView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion

        private Controls.MetroTile pin;
        private Controls.MetroTile badge;
        private Controls.MetroTile fingerprint;
        private System.Windows.Forms.PictureBox employeePicture;
    }
}
