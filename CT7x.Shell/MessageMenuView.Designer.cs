namespace CT7x.Shell
{
	partial class MessageMenuView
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
			this.audioMessage = new CT7x.Shell.Controls.MetroTile();
			this.textMessage = new CT7x.Shell.Controls.MetroTile();
			this.employeePicture = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// audioMessage
			// 
			this.audioMessage.Location = new System.Drawing.Point(392, 68);
			this.audioMessage.Name = "audioMessage";
			this.audioMessage.Size = new System.Drawing.Size(330, 158);
			this.audioMessage.TabIndex = 1;
			// 
			// textMessage
			// 
			this.textMessage.Location = new System.Drawing.Point(392, 244);
			this.textMessage.Name = "textMessage";
			this.textMessage.Size = new System.Drawing.Size(330, 157);
			this.textMessage.TabIndex = 2;
			// 
			// employeePicture
			// 
			this.employeePicture.Location = new System.Drawing.Point(76, 69);
			this.employeePicture.Name = "employeePicture";
			this.employeePicture.Size = new System.Drawing.Size(158, 158);
			this.employeePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// MessageMenuView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.employeePicture);
			this.Controls.Add(this.textMessage);
			this.Controls.Add(this.audioMessage);
			this.Name = "MessageMenuView";
			this.Size = new System.Drawing.Size(800, 480);
			this.ResumeLayout(false);
		}

		private CT7x.Shell.Controls.MetroTile audioMessage;
		private CT7x.Shell.Controls.MetroTile textMessage;
		private System.Windows.Forms.PictureBox employeePicture;
	}
}
