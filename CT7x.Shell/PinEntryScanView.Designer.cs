namespace CT7x.Shell
{
    partial class PinEntryScanView
    {

        private System.Windows.Forms.PictureBox pboxImage;
        private System.Windows.Forms.Label lblFaceStatus;
        private System.Windows.Forms.Label lblAMPM_withImage;
        private CT7x.Shell.Controls.MetroButton btnStopScan;
        private CT7x.Shell.Controls.MetroLabel labelTimeWithImage;
        private System.Windows.Forms.Label lblProcessing;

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
            this.pboxImage = new System.Windows.Forms.PictureBox();
            this.lblFaceStatus = new System.Windows.Forms.Label();
            this.lblAMPM_withImage = new System.Windows.Forms.Label();
            this.btnStopScan = new CT7x.Shell.Controls.MetroButton();
            this.labelTimeWithImage = new CT7x.Shell.Controls.MetroLabel();
            this.lblProcessing = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pboxImage
            // 
            this.pboxImage.BackColor = System.Drawing.Color.White;
            this.pboxImage.Location = new System.Drawing.Point(282, 21);
            this.pboxImage.Name = "pboxImage";
            this.pboxImage.Size = new System.Drawing.Size(236, 317);
            // 
            // lblFaceStatus
            // 
            this.lblFaceStatus.Font = new System.Drawing.Font("Segoe WP Light", 45F, System.Drawing.FontStyle.Regular);
            this.lblFaceStatus.ForeColor = System.Drawing.Color.White;
            this.lblFaceStatus.Location = new System.Drawing.Point(282, 331);
            this.lblFaceStatus.Name = "lblFaceStatus";
            this.lblFaceStatus.Size = new System.Drawing.Size(236, 82);
            this.lblFaceStatus.Text = "Face Status";
            // 
            // lblAMPM_withImage
            // 
            this.lblAMPM_withImage.BackColor = System.Drawing.Color.DarkRed;
            this.lblAMPM_withImage.Font = new System.Drawing.Font("Segoe WP", 16F, System.Drawing.FontStyle.Regular);
            this.lblAMPM_withImage.ForeColor = System.Drawing.Color.White;
            this.lblAMPM_withImage.Location = new System.Drawing.Point(22, 196);
            this.lblAMPM_withImage.Name = "lblAMPM_withImage";
            this.lblAMPM_withImage.Size = new System.Drawing.Size(38, 32);
            this.lblAMPM_withImage.Text = "AM";
            // 
            // btnStopScan
            // 
            this.btnStopScan.Location = new System.Drawing.Point(30, 284);
            this.btnStopScan.Name = "btnStopScan";
            this.btnStopScan.Size = new System.Drawing.Size(228, 54);
            this.btnStopScan.TabIndex = 18;
            // 
            // labelTimeWithImage
            // 
            this.labelTimeWithImage.Location = new System.Drawing.Point(58, 75);
            this.labelTimeWithImage.Name = "labelTimeWithImage";
            this.labelTimeWithImage.Size = new System.Drawing.Size(200, 180);
            this.labelTimeWithImage.TabIndex = 17;
            this.labelTimeWithImage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblProcessing
            // 
            this.lblProcessing.Font = new System.Drawing.Font("Segoe WP Light", 45F, System.Drawing.FontStyle.Regular);
            this.lblProcessing.ForeColor = System.Drawing.Color.White;
            this.lblProcessing.Location = new System.Drawing.Point(282, 150);
            this.lblProcessing.Name = "lblProcessing";
            this.lblProcessing.Size = new System.Drawing.Size(347, 82);
            this.lblProcessing.Text = "Processing...";
            // 
            // PinEntryScanView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lblProcessing);
            this.Controls.Add(this.lblAMPM_withImage);
            this.Controls.Add(this.btnStopScan);
            this.Controls.Add(this.labelTimeWithImage);
            this.Controls.Add(this.pboxImage);
            this.Controls.Add(this.lblFaceStatus);
            this.Name = "PinEntryScanView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion

        private delegate void VoidDelegate();


    }
}
