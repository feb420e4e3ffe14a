using System.Windows.Forms;
using System.Drawing;

using CT7x.Shell.Controls;

namespace CT7x.Shell
{
    partial class FaceEnrollView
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
            this.pboxImage = new System.Windows.Forms.PictureBox();
            this.lblFaceStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pboxImage
            // 
            this.pboxImage.BackColor = Color.White;
            this.pboxImage.Location = new System.Drawing.Point(266, 18);
            this.pboxImage.Name = "pboxImage";
            this.pboxImage.Size = new System.Drawing.Size(268, 360);
            // 
            // lblFaceStatus
            // 
            this.lblFaceStatus.Font = new System.Drawing.Font("Segoe WP Light", 45F, System.Drawing.FontStyle.Regular);
            this.lblFaceStatus.ForeColor = System.Drawing.Color.White;
            this.lblFaceStatus.Location = new System.Drawing.Point(125, 400);
            this.lblFaceStatus.Name = "lblFaceStatus";
            this.lblFaceStatus.Size = new System.Drawing.Size(550, 65);
            this.lblFaceStatus.Text = "Face Status";
            // 
            // FaceEnrollView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pboxImage);
            this.Controls.Add(this.lblFaceStatus);
            this.Name = "FaceEnrollView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.PictureBox pboxImage;
        private System.Windows.Forms.Label lblFaceStatus;
    }
} 
