using System.Windows.Forms;

namespace CT7x.Shell
{
    partial class TipEntryView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label pinLabel;
        private CT7x.Shell.Controls.MetroLabel pinDisplay;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pinLabel = new System.Windows.Forms.Label();
            this.pinDisplay = new CT7x.Shell.Controls.MetroLabel();
            this.SuspendLayout();
            // 
            // pinLabel
            // 
            this.pinLabel.ForeColor = System.Drawing.Color.White;
            this.pinLabel.Location = new System.Drawing.Point(56, 306);
            this.pinLabel.Name = "pinLabel";
            this.pinLabel.Size = new System.Drawing.Size(344, 64);
            this.pinLabel.Text = "enter pin";
            this.pinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pinDisplay
            // 
            this.pinDisplay.Location = new System.Drawing.Point(56, 192);
            this.pinDisplay.Name = "pinDisplay";
            this.pinDisplay.Size = new System.Drawing.Size(344, 98);
            this.pinDisplay.TabIndex = 16;
            // 
            // ChangePINView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pinDisplay);
            this.Controls.Add(this.pinLabel);
            this.Name = "ChangePINView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
		}

		#endregion
	}
}
