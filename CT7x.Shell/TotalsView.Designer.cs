namespace CT7x.Shell
{
    partial class TotalsView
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
            this.employeePicture = new System.Windows.Forms.PictureBox();
            this.lastPunch = new System.Windows.Forms.Label();
            this.hoursTile = new CT7x.Shell.Controls.HoursTotalTile();
            this.benefitsBox = new CT7x.Shell.Controls.OtherTotalsBox();
            this.SuspendLayout();
            // 
            // employeePicture
            // 
            this.employeePicture.Location = new System.Drawing.Point(61, 73);
            this.employeePicture.Name = "employeePicture";
            this.employeePicture.Size = new System.Drawing.Size(134, 134);
            this.employeePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lastPunch
            // 
            this.lastPunch.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lastPunch.Location = new System.Drawing.Point(53, 252);
            this.lastPunch.Name = "lastPunch";
            this.lastPunch.Size = new System.Drawing.Size(150, 100);
            this.lastPunch.Text = "last clocked in\r\n10:08am\r\n12/27/14";
            this.lastPunch.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // hoursTile
            // 
            this.hoursTile.Location = new System.Drawing.Point(225, 73);
            this.hoursTile.Name = "hoursTile";
            this.hoursTile.Size = new System.Drawing.Size(241, 307);
            this.hoursTile.TabIndex = 2;
            // 
            // benefitsBox
            // 
            this.benefitsBox.Location = new System.Drawing.Point(482, 73);
            this.benefitsBox.Name = "benefitsBox";
            this.benefitsBox.Size = new System.Drawing.Size(241, 307);
            this.benefitsBox.TabIndex = 3;
            // 
            // TotalsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lastPunch);
            this.Controls.Add(this.employeePicture);
            this.Controls.Add(this.hoursTile);
            this.Controls.Add(this.benefitsBox);
            this.Name = "TotalsView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox employeePicture;
        private CT7x.Shell.Controls.HoursTotalTile hoursTile;
        private System.Windows.Forms.Label lastPunch;
        private Controls.OtherTotalsBox benefitsBox;
    }
}
