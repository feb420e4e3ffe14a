namespace CT7x.Shell
{
	partial class WiFiNetworkListView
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
			this.network0 = new CT7x.Shell.Controls.NetworkButton();
			this.network1 = new CT7x.Shell.Controls.NetworkButton();
			this.network3 = new CT7x.Shell.Controls.NetworkButton();
			this.network2 = new CT7x.Shell.Controls.NetworkButton();
			this.next = new CT7x.Shell.Controls.MetroButton();
			this.previous = new CT7x.Shell.Controls.MetroButton();
			this.power = new CT7x.Shell.Controls.MetroToggle();
			this.networkingLabel = new System.Windows.Forms.Label();
			this.powerLabel = new System.Windows.Forms.Label();
			this.advanced = new CT7x.Shell.Controls.MetroButton();
			this.batteryMessageLabel = new System.Windows.Forms.Label();
			this.adapterLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// network0
			// 
			this.network0.Location = new System.Drawing.Point(307, 107);
			this.network0.Name = "network0";
			this.network0.Size = new System.Drawing.Size(307, 64);
			this.network0.TabIndex = 0;
			// 
			// network1
			// 
			this.network1.Location = new System.Drawing.Point(307, 184);
			this.network1.Name = "network1";
			this.network1.Size = new System.Drawing.Size(307, 64);
			this.network1.TabIndex = 1;
			// 
			// network3
			// 
			this.network3.Location = new System.Drawing.Point(307, 336);
			this.network3.Name = "network3";
			this.network3.Size = new System.Drawing.Size(307, 64);
			this.network3.TabIndex = 3;
			// 
			// network2
			// 
			this.network2.Location = new System.Drawing.Point(307, 260);
			this.network2.Name = "network2";
			this.network2.Size = new System.Drawing.Size(307, 64);
			this.network2.TabIndex = 2;
			// 
			// next
			// 
			this.next.Location = new System.Drawing.Point(620, 303);
			this.next.Name = "next";
			this.next.Size = new System.Drawing.Size(97, 97);
			this.next.TabIndex = 12;
			// 
			// previous
			// 
			this.previous.Location = new System.Drawing.Point(620, 107);
			this.previous.Name = "previous";
			this.previous.Size = new System.Drawing.Size(97, 97);
			this.previous.TabIndex = 11;
			// 
			// power
			// 
			this.power.Location = new System.Drawing.Point(170, 152);
			this.power.Name = "power";
			this.power.Size = new System.Drawing.Size(91, 40);
			this.power.TabIndex = 13;
			// 
			// networkingLabel
			// 
			this.networkingLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.networkingLabel.Location = new System.Drawing.Point(58, 90);
			this.networkingLabel.Name = "networkingLabel";
			this.networkingLabel.Size = new System.Drawing.Size(219, 49);
			this.networkingLabel.Text = "label1";
			this.networkingLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// powerLabel
			// 
			this.powerLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.powerLabel.Location = new System.Drawing.Point(75, 139);
			this.powerLabel.Name = "powerLabel";
			this.powerLabel.Size = new System.Drawing.Size(89, 53);
			this.powerLabel.Text = "label1";
			// 
			// advanced
			// 
			this.advanced.Location = new System.Drawing.Point(92, 352);
			this.advanced.Name = "advanced";
			this.advanced.Size = new System.Drawing.Size(158, 48);
			this.advanced.TabIndex = 14;
			// 
			// batteryMessageLabel
			// 
			this.batteryMessageLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.batteryMessageLabel.Location = new System.Drawing.Point(3, 184);
			this.batteryMessageLabel.Name = "batteryMessageLabel";
			this.batteryMessageLabel.Size = new System.Drawing.Size(794, 53);
			this.batteryMessageLabel.Text = "batteryMessageLabel";
			this.batteryMessageLabel.Visible = false;
			// 
			// adapterLabel
			// 
			this.adapterLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.adapterLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.adapterLabel.Location = new System.Drawing.Point(31, 275);
			this.adapterLabel.Name = "adapterLabel";
			this.adapterLabel.Size = new System.Drawing.Size(219, 49);
			this.adapterLabel.Text = "label1";
			this.adapterLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WiFiNetworkListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.adapterLabel);
			this.Controls.Add(this.advanced);
			this.Controls.Add(this.powerLabel);
			this.Controls.Add(this.networkingLabel);
			this.Controls.Add(this.power);
			this.Controls.Add(this.next);
			this.Controls.Add(this.previous);
			this.Controls.Add(this.network3);
			this.Controls.Add(this.network2);
			this.Controls.Add(this.network1);
			this.Controls.Add(this.network0);
			this.Controls.Add(this.batteryMessageLabel);
			this.Name = "WiFiNetworkListView";
			this.Size = new System.Drawing.Size(800, 480);
			this.ResumeLayout(false);
		}

		private CT7x.Shell.Controls.NetworkButton network0;
		private CT7x.Shell.Controls.NetworkButton network1;
		private CT7x.Shell.Controls.NetworkButton network3;
		private CT7x.Shell.Controls.NetworkButton network2;
		private CT7x.Shell.Controls.MetroButton next;
		private CT7x.Shell.Controls.MetroButton previous;
		private CT7x.Shell.Controls.MetroToggle power;
		private System.Windows.Forms.Label networkingLabel;
		private System.Windows.Forms.Label powerLabel;
		private CT7x.Shell.Controls.MetroButton advanced;
		private System.Windows.Forms.Label batteryMessageLabel;
		private System.Windows.Forms.Label adapterLabel;
	}
}
