using CT7x.Shell.Controls;
using System.Windows.Forms;

namespace CT7x.Shell
{
    partial class AdminTestConnectionView
    {
        private System.ComponentModel.IContainer components = null;
        private MetroButton retryButton;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label internetCheckLabel;
        private Label portCheckLabel;
        private Label serviceCheckLabel;
        private TestMetroButton internetCheckButton;
        private TestMetroButton portCheckButton;
        private TestMetroButton serviceCheckButton;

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
            this.retryButton = new CT7x.Shell.Controls.MetroButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.internetCheckLabel = new System.Windows.Forms.Label();
            this.portCheckLabel = new System.Windows.Forms.Label();
            this.serviceCheckLabel = new System.Windows.Forms.Label();
            this.internetCheckButton = new CT7x.Shell.Controls.TestMetroButton();
            this.portCheckButton = new CT7x.Shell.Controls.TestMetroButton();
            this.serviceCheckButton = new CT7x.Shell.Controls.TestMetroButton();
            this.SuspendLayout();
            // 
            // retryButton
            // 
            this.retryButton.ForeColor = System.Drawing.Color.Black;
            this.retryButton.Location = new System.Drawing.Point(297, 372);
            this.retryButton.Name = "retryButton";
            this.retryButton.Size = new System.Drawing.Size(206, 64);
            this.retryButton.TabIndex = 5;
            this.retryButton.Visible = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(170, 125);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 36);
            this.label1.Text = "Internet:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(170, 187);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 36);
            this.label2.Text = "Ports:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(170, 248);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 36);
            this.label3.Text = "Service:";
            // 
            // internetCheckLabel
            // 
            this.internetCheckLabel.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.internetCheckLabel.ForeColor = System.Drawing.Color.White;
            this.internetCheckLabel.Location = new System.Drawing.Point(288, 125);
            this.internetCheckLabel.Name = "internetCheckLabel";
            this.internetCheckLabel.Size = new System.Drawing.Size(439, 36);
            this.internetCheckLabel.Text = "Internet:";
            // 
            // portCheckLabel
            // 
            this.portCheckLabel.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.portCheckLabel.ForeColor = System.Drawing.Color.White;
            this.portCheckLabel.Location = new System.Drawing.Point(288, 187);
            this.portCheckLabel.Name = "portCheckLabel";
            this.portCheckLabel.Size = new System.Drawing.Size(439, 36);
            this.portCheckLabel.Text = "Internet:";
            // 
            // serviceCheckLabel
            // 
            this.serviceCheckLabel.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.serviceCheckLabel.ForeColor = System.Drawing.Color.White;
            this.serviceCheckLabel.Location = new System.Drawing.Point(288, 248);
            this.serviceCheckLabel.Name = "serviceCheckLabel";
            this.serviceCheckLabel.Size = new System.Drawing.Size(439, 36);
            this.serviceCheckLabel.Text = "Internet:";
            // 
            // internetCheckButton
            // 
            this.internetCheckButton.ActiveColor = System.Drawing.Color.Black;
            this.internetCheckButton.Enabled = false;
            this.internetCheckButton.Location = new System.Drawing.Point(105, 126);
            this.internetCheckButton.Name = "internetCheckButton";
            this.internetCheckButton.Size = new System.Drawing.Size(34, 26);
            this.internetCheckButton.TabIndex = 11;
            // 
            // portCheckButton
            // 
            this.portCheckButton.ActiveColor = System.Drawing.Color.Black;
            this.portCheckButton.Enabled = false;
            this.portCheckButton.Location = new System.Drawing.Point(106, 188);
            this.portCheckButton.Name = "portCheckButton";
            this.portCheckButton.Size = new System.Drawing.Size(34, 26);
            this.portCheckButton.TabIndex = 12;
            // 
            // serviceCheckButton
            // 
            this.serviceCheckButton.ActiveColor = System.Drawing.Color.Black;
            this.serviceCheckButton.Enabled = false;
            this.serviceCheckButton.Location = new System.Drawing.Point(105, 249);
            this.serviceCheckButton.Name = "serviceCheckButton";
            this.serviceCheckButton.Size = new System.Drawing.Size(34, 26);
            this.serviceCheckButton.TabIndex = 13;
            // 
            // AdminTestConnectionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.serviceCheckButton);
            this.Controls.Add(this.portCheckButton);
            this.Controls.Add(this.internetCheckButton);
            this.Controls.Add(this.serviceCheckLabel);
            this.Controls.Add(this.portCheckLabel);
            this.Controls.Add(this.internetCheckLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.retryButton);
            this.Name = "AdminTestConnectionView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }
    }
}
