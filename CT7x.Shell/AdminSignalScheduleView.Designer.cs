namespace CT7x.Shell {
    partial class AdminSignalScheduleView {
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
            this.btnAddEvent = new CT7x.Shell.Controls.MetroButton();
            this.lblNoEvents = new System.Windows.Forms.Label();
            this.btnUp = new CT7x.Shell.Controls.MetroButton();
            this.btnDown = new CT7x.Shell.Controls.MetroButton();
            this.btnAddPlus = new CT7x.Shell.Controls.MetroButton();
            this.sched1 = new CT7x.Shell.Controls.RelayScheduleButton();
            this.sched2 = new CT7x.Shell.Controls.RelayScheduleButton();
            this.sched3 = new CT7x.Shell.Controls.RelayScheduleButton();
            this.sched4 = new CT7x.Shell.Controls.RelayScheduleButton();
            this.sched5 = new CT7x.Shell.Controls.RelayScheduleButton();
            this.sched6 = new CT7x.Shell.Controls.RelayScheduleButton();
            this.SuspendLayout();
            // 
            // btnAddEvent
            // 
            this.btnAddEvent.Location = new System.Drawing.Point(467, 354);
            this.btnAddEvent.Name = "btnAddEvent";
            this.btnAddEvent.Size = new System.Drawing.Size(198, 48);
            this.btnAddEvent.TabIndex = 33;
            // 
            // lblNoEvents
            // 
            this.lblNoEvents.ForeColor = System.Drawing.Color.White;
            this.lblNoEvents.Location = new System.Drawing.Point(205, 195);
            this.lblNoEvents.Name = "lblNoEvents";
            this.lblNoEvents.Size = new System.Drawing.Size(427, 45);
            this.lblNoEvents.Text = "label1";
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(627, 88);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(96, 96);
            this.btnUp.TabIndex = 35;
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(627, 339);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(96, 97);
            this.btnDown.TabIndex = 36;
            // 
            // btnAddPlus
            // 
            this.btnAddPlus.Location = new System.Drawing.Point(627, 197);
            this.btnAddPlus.Name = "btnAddPlus";
            this.btnAddPlus.Size = new System.Drawing.Size(96, 130);
            this.btnAddPlus.TabIndex = 37;
            // 
            // sched1
            // 
            this.sched1.Location = new System.Drawing.Point(76, 88);
            this.sched1.Name = "sched1";
            this.sched1.Size = new System.Drawing.Size(528, 48);
            this.sched1.TabIndex = 38;
            // 
            // sched2
            // 
            this.sched2.Location = new System.Drawing.Point(76, 148);
            this.sched2.Name = "sched2";
            this.sched2.Size = new System.Drawing.Size(528, 48);
            this.sched2.TabIndex = 39;
            // 
            // sched3
            // 
            this.sched3.Location = new System.Drawing.Point(76, 208);
            this.sched3.Name = "sched3";
            this.sched3.Size = new System.Drawing.Size(528, 48);
            this.sched3.TabIndex = 40;
            // 
            // sched4
            // 
            this.sched4.Location = new System.Drawing.Point(76, 268);
            this.sched4.Name = "sched4";
            this.sched4.Size = new System.Drawing.Size(528, 48);
            this.sched4.TabIndex = 41;
            // 
            // sched5
            // 
            this.sched5.Location = new System.Drawing.Point(76, 328);
            this.sched5.Name = "sched5";
            this.sched5.Size = new System.Drawing.Size(528, 48);
            this.sched5.TabIndex = 42;
            // 
            // sched6
            // 
            this.sched6.Location = new System.Drawing.Point(76, 388);
            this.sched6.Name = "sched6";
            this.sched6.Size = new System.Drawing.Size(528, 48);
            this.sched6.TabIndex = 43;
            // 
            // AdminSignalScheduleView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.sched6);
            this.Controls.Add(this.sched5);
            this.Controls.Add(this.sched4);
            this.Controls.Add(this.sched3);
            this.Controls.Add(this.sched2);
            this.Controls.Add(this.sched1);
            this.Controls.Add(this.btnAddPlus);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.lblNoEvents);
            this.Controls.Add(this.btnAddEvent);
            this.Name = "AdminSignalScheduleView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }

        #endregion

        private CT7x.Shell.Controls.MetroButton btnAddEvent;
        private System.Windows.Forms.Label lblNoEvents;
        private CT7x.Shell.Controls.MetroButton btnUp;
        private CT7x.Shell.Controls.MetroButton btnDown;
        private CT7x.Shell.Controls.MetroButton btnAddPlus;
        private CT7x.Shell.Controls.RelayScheduleButton sched1;
        private CT7x.Shell.Controls.RelayScheduleButton sched2;
        private CT7x.Shell.Controls.RelayScheduleButton sched3;
        private CT7x.Shell.Controls.RelayScheduleButton sched4;
        private CT7x.Shell.Controls.RelayScheduleButton sched5;
        private CT7x.Shell.Controls.RelayScheduleButton sched6;
    }
}
