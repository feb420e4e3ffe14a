using CT7x.Shell.Controls;
using System.Windows.Forms;

namespace CT7x.Shell
{
    partial class TimeSelectView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MetroHourSelector hour;
        private MetroButton hourUp;
        private MetroButton hourDown;
        private MetroButton minuteUp;
        private MetroButton minuteDown;
        private MetroNumberSelector minute;
        private MetroButton cancel;
        private MetroButton done;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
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
            this.minute = new CT7x.Shell.Controls.MetroNumberSelector();
            this.hour = new CT7x.Shell.Controls.MetroHourSelector();
            this.hourUp = new CT7x.Shell.Controls.MetroButton();
            this.hourDown = new CT7x.Shell.Controls.MetroButton();
            this.minuteUp = new CT7x.Shell.Controls.MetroButton();
            this.minuteDown = new CT7x.Shell.Controls.MetroButton();
            this.cancel = new CT7x.Shell.Controls.MetroButton();
            this.done = new CT7x.Shell.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // minute
            // 
            this.minute.Location = new System.Drawing.Point(407, 132);
            this.minute.Name = "minute";
            this.minute.Size = new System.Drawing.Size(206, 206);
            this.minute.TabIndex = 4;
            // 
            // hour
            // 
            this.hour.Location = new System.Drawing.Point(188, 132);
            this.hour.Name = "hour";
            this.hour.Size = new System.Drawing.Size(206, 206);
            this.hour.TabIndex = 5;
            // 
            // hourUp
            // 
            this.hourUp.Location = new System.Drawing.Point(77, 132);
            this.hourUp.Name = "hourUp";
            this.hourUp.Size = new System.Drawing.Size(97, 97);
            this.hourUp.TabIndex = 7;
            // 
            // hourDown
            // 
            this.hourDown.Location = new System.Drawing.Point(77, 241);
            this.hourDown.Name = "hourDown";
            this.hourDown.Size = new System.Drawing.Size(97, 97);
            this.hourDown.TabIndex = 8;
            // 
            // minuteUp
            // 
            this.minuteUp.Location = new System.Drawing.Point(627, 132);
            this.minuteUp.Name = "minuteUp";
            this.minuteUp.Size = new System.Drawing.Size(97, 97);
            this.minuteUp.TabIndex = 9;
            // 
            // minuteDown
            // 
            this.minuteDown.Location = new System.Drawing.Point(627, 241);
            this.minuteDown.Name = "minuteDown";
            this.minuteDown.Size = new System.Drawing.Size(97, 97);
            this.minuteDown.TabIndex = 10;
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(188, 355);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(206, 47);
            this.cancel.TabIndex = 11;
            // 
            // done
            // 
            this.done.Location = new System.Drawing.Point(407, 355);
            this.done.Name = "done";
            this.done.Size = new System.Drawing.Size(206, 47);
            this.done.TabIndex = 12;
            // 
            // TimeSelectView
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
            this.Controls.Add(this.minute);
            this.Name = "TimeSelectView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
