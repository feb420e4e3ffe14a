using System.Windows.Forms;

namespace CT7x.Shell
{
    partial class AddPunchView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CT7x.Shell.Controls.MetroNumberSelector minute;
        private CT7x.Shell.Controls.MetroHourSelector hour;
        private CT7x.Shell.Controls.MetroButton hourUp;
        private CT7x.Shell.Controls.MetroButton hourDown;
        private CT7x.Shell.Controls.MetroButton minuteUp;
        private CT7x.Shell.Controls.MetroButton minuteDown;
        private CT7x.Shell.Controls.MetroButton cancel;
        private CT7x.Shell.Controls.MetroButton done;
        private System.Windows.Forms.Label minuteLabel;
        private System.Windows.Forms.Label hourLabel;
        private Label instructions;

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
            this.minute = new CT7x.Shell.Controls.MetroNumberSelector();
            this.instructions = new System.Windows.Forms.Label();
            this.hour = new CT7x.Shell.Controls.MetroHourSelector();
            this.hourUp = new CT7x.Shell.Controls.MetroButton();
            this.hourDown = new CT7x.Shell.Controls.MetroButton();
            this.minuteUp = new CT7x.Shell.Controls.MetroButton();
            this.minuteDown = new CT7x.Shell.Controls.MetroButton();
            this.cancel = new CT7x.Shell.Controls.MetroButton();
            this.done = new CT7x.Shell.Controls.MetroButton();
            this.minuteLabel = new System.Windows.Forms.Label();
            this.hourLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // minute
            // 
            this.minute.Location = new System.Drawing.Point(407, 162);
            this.minute.Name = "minute";
            this.minute.Size = new System.Drawing.Size(206, 206);
            this.minute.TabIndex = 4;
            // 
            // instructions
            // 
            this.instructions.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.instructions.Location = new System.Drawing.Point(77, 74);
            this.instructions.Name = "instructions";
            this.instructions.Size = new System.Drawing.Size(647, 39);
            this.instructions.Text = "[instructions]";
            // 
            // hour
            // 
            this.hour.Location = new System.Drawing.Point(188, 162);
            this.hour.Name = "hour";
            this.hour.Size = new System.Drawing.Size(206, 206);
            this.hour.TabIndex = 5;
            // 
            // minuteLabel
            // 
            this.minuteLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.minuteLabel.Location = new System.Drawing.Point(407, 122);
            this.minuteLabel.Name = "minuteLabel";
            this.minuteLabel.Size = new System.Drawing.Size(206, 28);
            this.minuteLabel.Text = "minute";
            this.minuteLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // hourLabel
            // 
            this.hourLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.hourLabel.Location = new System.Drawing.Point(188, 122);
            this.hourLabel.Name = "hourLabel";
            this.hourLabel.Size = new System.Drawing.Size(206, 28);
            this.hourLabel.Text = "hour";
            this.hourLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // hourUp
            // 
            this.hourUp.Location = new System.Drawing.Point(77, 162);
            this.hourUp.Name = "hourUp";
            this.hourUp.Size = new System.Drawing.Size(97, 97);
            this.hourUp.TabIndex = 7;
            // 
            // hourDown
            // 
            this.hourDown.Location = new System.Drawing.Point(77, 271);
            this.hourDown.Name = "hourDown";
            this.hourDown.Size = new System.Drawing.Size(97, 97);
            this.hourDown.TabIndex = 8;
            // 
            // minuteUp
            // 
            this.minuteUp.Location = new System.Drawing.Point(627, 162);
            this.minuteUp.Name = "minuteUp";
            this.minuteUp.Size = new System.Drawing.Size(97, 97);
            this.minuteUp.TabIndex = 9;
            // 
            // minuteDown
            // 
            this.minuteDown.Location = new System.Drawing.Point(627, 271);
            this.minuteDown.Name = "minuteDown";
            this.minuteDown.Size = new System.Drawing.Size(97, 97);
            this.minuteDown.TabIndex = 10;
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(188, 384);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(206, 47);
            this.cancel.TabIndex = 11;
            // 
            // done
            // 
            this.done.Location = new System.Drawing.Point(407, 384);
            this.done.Name = "done";
            this.done.Size = new System.Drawing.Size(206, 47);
            this.done.TabIndex = 12;
            // 
            // AddPunchView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.done);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.minuteDown);
            this.Controls.Add(this.minuteUp);
            this.Controls.Add(this.hourDown);
            this.Controls.Add(this.hourUp);
            this.Controls.Add(this.hour);
            this.Controls.Add(this.instructions);
            this.Controls.Add(this.minute);
            this.Controls.Add(this.minuteLabel);
            this.Controls.Add(this.hourLabel);
            this.Name = "AddPunchView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
