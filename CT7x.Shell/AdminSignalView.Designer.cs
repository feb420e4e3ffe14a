namespace CT7x.Shell {
    partial class AdminSignalView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.rbtnOff = new CT7x.Shell.Controls.MetroRadioButton();
            this.rbtnDoorAccess = new CT7x.Shell.Controls.MetroRadioButton();
            this.rbtnSignal = new CT7x.Shell.Controls.MetroRadioButton();
            this.lblRelayMode = new System.Windows.Forms.Label();
            this.btnSchedule = new CT7x.Shell.Controls.MetroButton();
            this.btnTest = new CT7x.Shell.Controls.MetroButton();
            this.secs = new CT7x.Shell.Controls.MetroNumberSelector();
            this.secsUp = new CT7x.Shell.Controls.MetroButton();
            this.secsDown = new CT7x.Shell.Controls.MetroButton();
            this.lblDurationSecs = new System.Windows.Forms.Label();
            this.lblSignalEvents = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbtnOff
            // 
            this.rbtnOff.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.rbtnOff.Location = new System.Drawing.Point(82, 147);
            this.rbtnOff.Name = "rbtnOff";
            this.rbtnOff.Size = new System.Drawing.Size(190, 40);
            this.rbtnOff.TabIndex = 18;
            // 
            // rbtnDoorAccess
            // 
            this.rbtnDoorAccess.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.rbtnDoorAccess.Location = new System.Drawing.Point(82, 203);
            this.rbtnDoorAccess.Name = "rbtnDoorAccess";
            this.rbtnDoorAccess.Size = new System.Drawing.Size(190, 40);
            this.rbtnDoorAccess.TabIndex = 19;
            // 
            // rbtnSignal
            // 
            this.rbtnSignal.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.rbtnSignal.Location = new System.Drawing.Point(82, 259);
            this.rbtnSignal.Name = "rbtnSignal";
            this.rbtnSignal.Size = new System.Drawing.Size(190, 40);
            this.rbtnSignal.TabIndex = 20;
            // 
            // lblRelayMode
            // 
            this.lblRelayMode.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblRelayMode.Location = new System.Drawing.Point(82, 91);
            this.lblRelayMode.Name = "lblRelayMode";
            this.lblRelayMode.Size = new System.Drawing.Size(190, 33);
            this.lblRelayMode.Text = "label1";
            // 
            // btnSchedule
            // 
            this.btnSchedule.Location = new System.Drawing.Point(129, 356);
            this.btnSchedule.Name = "btnSchedule";
            this.btnSchedule.Size = new System.Drawing.Size(198, 48);
            this.btnSchedule.TabIndex = 31;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(467, 356);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(198, 48);
            this.btnTest.TabIndex = 32;
            // 
            // secs
            // 
            this.secs.Location = new System.Drawing.Point(407, 132);
            this.secs.Name = "secs";
            this.secs.Size = new System.Drawing.Size(206, 205);
            this.secs.TabIndex = 33;
            // 
            // secsUp
            // 
            this.secsUp.Location = new System.Drawing.Point(627, 132);
            this.secsUp.Name = "secsUp";
            this.secsUp.Size = new System.Drawing.Size(100, 96);
            this.secsUp.TabIndex = 34;
            // 
            // secsDown
            // 
            this.secsDown.Location = new System.Drawing.Point(627, 241);
            this.secsDown.Name = "secsDown";
            this.secsDown.Size = new System.Drawing.Size(100, 96);
            this.secsDown.TabIndex = 35;
            // 
            // lblDurationSecs
            // 
            this.lblDurationSecs.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblDurationSecs.Location = new System.Drawing.Point(407, 91);
            this.lblDurationSecs.Name = "lblDurationSecs";
            this.lblDurationSecs.Size = new System.Drawing.Size(320, 33);
            this.lblDurationSecs.Text = "label1";
            // 
            // lblSignalEvents
            // 
            this.lblSignalEvents.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblSignalEvents.Location = new System.Drawing.Point(129, 320);
            this.lblSignalEvents.Name = "lblSignalEvents";
            this.lblSignalEvents.Size = new System.Drawing.Size(198, 33);
            this.lblSignalEvents.Text = "label1";
            // 
            // AdminSignalView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lblSignalEvents);
            this.Controls.Add(this.lblDurationSecs);
            this.Controls.Add(this.secsDown);
            this.Controls.Add(this.secsUp);
            this.Controls.Add(this.secs);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnSchedule);
            this.Controls.Add(this.lblRelayMode);
            this.Controls.Add(this.rbtnSignal);
            this.Controls.Add(this.rbtnDoorAccess);
            this.Controls.Add(this.rbtnOff);
            this.Name = "AdminSignalView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }

        #endregion

        private CT7x.Shell.Controls.MetroRadioButton rbtnOff;
        private CT7x.Shell.Controls.MetroRadioButton rbtnDoorAccess;
        private CT7x.Shell.Controls.MetroRadioButton rbtnSignal;
        private System.Windows.Forms.Label lblRelayMode;
        private CT7x.Shell.Controls.MetroButton btnSchedule;
        private CT7x.Shell.Controls.MetroButton btnTest;
        private CT7x.Shell.Controls.MetroNumberSelector secs;
        private CT7x.Shell.Controls.MetroButton secsUp;
        private CT7x.Shell.Controls.MetroButton secsDown;
        private System.Windows.Forms.Label lblDurationSecs;
        private System.Windows.Forms.Label lblSignalEvents;


    }
}
