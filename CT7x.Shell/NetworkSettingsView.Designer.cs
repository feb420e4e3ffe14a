namespace CT7x.Shell
{
    partial class NetworkSettingsView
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
            this.dhcpLabel = new System.Windows.Forms.Label();
            this.dhcpOnOff = new System.Windows.Forms.Label();
            this.dhcp = new CT7x.Shell.Controls.MetroToggle();
            this.address = new CT7x.Shell.Controls.MetroButton();
            this.subnet = new CT7x.Shell.Controls.MetroButton();
            this.gateway = new CT7x.Shell.Controls.MetroButton();
            this.addressLabel = new System.Windows.Forms.Label();
            this.subnetLabel = new System.Windows.Forms.Label();
            this.gatewayLabel = new System.Windows.Forms.Label();
            this.batteryMessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dhcpLabel
            // 
            this.dhcpLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dhcpLabel.Location = new System.Drawing.Point(77, 92);
            this.dhcpLabel.Name = "dhcpLabel";
            this.dhcpLabel.Size = new System.Drawing.Size(213, 34);
            this.dhcpLabel.Text = "label1";
            // 
            // dhcpOnOff
            // 
            this.dhcpOnOff.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dhcpOnOff.Location = new System.Drawing.Point(77, 141);
            this.dhcpOnOff.Name = "dhcpOnOff";
            this.dhcpOnOff.Size = new System.Drawing.Size(89, 53);
            this.dhcpOnOff.Text = "label1";
            // 
            // dhcp
            // 
            this.dhcp.Location = new System.Drawing.Point(170, 154);
            this.dhcp.Name = "dhcp";
            this.dhcp.Size = new System.Drawing.Size(91, 40);
            this.dhcp.TabIndex = 18;
            // 
            // address
            // 
            this.address.Location = new System.Drawing.Point(307, 147);
            this.address.Name = "address";
            this.address.Size = new System.Drawing.Size(416, 48);
            this.address.TabIndex = 19;
            // 
            // subnet
            // 
            this.subnet.Location = new System.Drawing.Point(307, 247);
            this.subnet.Name = "subnet";
            this.subnet.Size = new System.Drawing.Size(416, 48);
            this.subnet.TabIndex = 20;
            // 
            // gateway
            // 
            this.gateway.Location = new System.Drawing.Point(307, 347);
            this.gateway.Name = "gateway";
            this.gateway.Size = new System.Drawing.Size(416, 48);
            this.gateway.TabIndex = 21;
            // 
            // addressLabel
            // 
            this.addressLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.addressLabel.Location = new System.Drawing.Point(307, 111);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new System.Drawing.Size(416, 33);
            this.addressLabel.Text = "label1";
            // 
            // subnetLabel
            // 
            this.subnetLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.subnetLabel.Location = new System.Drawing.Point(307, 211);
            this.subnetLabel.Name = "subnetLabel";
            this.subnetLabel.Size = new System.Drawing.Size(416, 33);
            this.subnetLabel.Text = "label2";
            // 
            // gatewayLabel
            // 
            this.gatewayLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gatewayLabel.Location = new System.Drawing.Point(307, 311);
            this.gatewayLabel.Name = "gatewayLabel";
            this.gatewayLabel.Size = new System.Drawing.Size(416, 33);
            this.gatewayLabel.Text = "label3";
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
            // NetworkSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.gatewayLabel);
            this.Controls.Add(this.subnetLabel);
            this.Controls.Add(this.addressLabel);
            this.Controls.Add(this.gateway);
            this.Controls.Add(this.subnet);
            this.Controls.Add(this.address);
            this.Controls.Add(this.dhcpLabel);
            this.Controls.Add(this.dhcpOnOff);
            this.Controls.Add(this.dhcp);
            this.Controls.Add(this.batteryMessageLabel);
            this.Name = "NetworkSettingsView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label dhcpLabel;
        private System.Windows.Forms.Label dhcpOnOff;
        private CT7x.Shell.Controls.MetroToggle dhcp;
        private CT7x.Shell.Controls.MetroButton address;
        private CT7x.Shell.Controls.MetroButton subnet;
        private CT7x.Shell.Controls.MetroButton gateway;
        private System.Windows.Forms.Label addressLabel;
        private System.Windows.Forms.Label subnetLabel;
        private System.Windows.Forms.Label gatewayLabel;
        private System.Windows.Forms.Label batteryMessageLabel;
    }
}
