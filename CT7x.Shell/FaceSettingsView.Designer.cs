using System.Windows.Forms;
using System.Drawing;


using CT7x.Shell.Controls;

namespace CT7x.Shell
{
    partial class FaceSettingsView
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
            this.btnFaceScan = new FingerprintButton();
            this.SuspendLayout();
            // 
            // btnFaceScan
            // 
            this.btnFaceScan.Location = new System.Drawing.Point(251, 116);
            this.btnFaceScan.Name = "btnFaceScan";
            this.btnFaceScan.Size = new System.Drawing.Size(297, 64);
            this.btnFaceScan.TabIndex = 1;
            // 
            // FaceSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.btnFaceScan);
            this.Name = "FaceSettingsView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }
        #endregion

        private FingerprintButton btnFaceScan;
    }
} 
