namespace CT7x.Shell {
    partial class PresentBadgeView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label badgeLabel;
        private System.Windows.Forms.PictureBox badgePicture;
        private Controls.MetroLabel pinDisplay;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.badgeLabel = new System.Windows.Forms.Label();
            this.badgePicture = new System.Windows.Forms.PictureBox();
            this.pinDisplay = new CT7x.Shell.Controls.MetroLabel();
            this.SuspendLayout();
            // 
            // badgeLabel
            // 
            this.badgeLabel.ForeColor = System.Drawing.Color.White;
            this.badgeLabel.Location = new System.Drawing.Point(56, 195);
            this.badgeLabel.Name = "badgeLabel";
            this.badgeLabel.Size = new System.Drawing.Size(344, 64);
            this.badgeLabel.Text = "Present Badge";
            this.badgeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // badgePicture
            // 
            this.badgePicture.Location = new System.Drawing.Point(133, 272);
            this.badgePicture.Name = "badgePicture";
            this.badgePicture.Size = new System.Drawing.Size(190, 95);
            // 
            // pinDisplay
            // 
            this.pinDisplay.Location = new System.Drawing.Point(56, 88);
            this.pinDisplay.Name = "pinDisplay";
            this.pinDisplay.Size = new System.Drawing.Size(344, 98);
            this.pinDisplay.TabIndex = 16;
            // 
            // PresentBadgeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pinDisplay);
            this.Controls.Add(this.badgePicture);
            this.Controls.Add(this.badgeLabel);
            this.Name = "PresentBadgeView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
