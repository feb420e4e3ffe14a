using CT7x.Shell.Controls;
using System;
using System.Windows.Forms;

namespace CT7x.Shell
{
    partial class NetworkAddressEntryView
    {
        public event EventHandler Cancelled;
        public event EventHandler Accepted;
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
            this.enteredText = new CT7x.Shell.Controls.MetroLabel();
            this.period = new CT7x.Shell.Controls.MetroPINButton();
            this.backspace = new CT7x.Shell.Controls.MetroPINButton();
            this.ok = new CT7x.Shell.Controls.MetroPINButton();
            this.numberKeypad = new CT7x.Shell.Controls.NumberKeypad();
            this.SuspendLayout();
            // 
            // enteredText
            // 
            this.enteredText.Location = new System.Drawing.Point(61, 73);
            this.enteredText.Name = "enteredText";
            this.enteredText.Size = new System.Drawing.Size(678, 73);
            this.enteredText.TabIndex = 16;
            // 
            // period
            // 
            this.period.Location = new System.Drawing.Point(593, 151);
            this.period.Name = "period";
            this.period.Size = new System.Drawing.Size(146, 70);
            this.period.TabIndex = 17;
            // 
            // backspace
            // 
            this.backspace.Location = new System.Drawing.Point(593, 227);
            this.backspace.Name = "backspace";
            this.backspace.Size = new System.Drawing.Size(146, 70);
            this.backspace.TabIndex = 21;
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(593, 303);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(146, 146);
            this.ok.TabIndex = 22;
            // 
            // numberKeypad
            // 
            this.numberKeypad.Location = new System.Drawing.Point(61, 151);
            this.numberKeypad.Name = "numberKeypad";
            this.numberKeypad.Size = new System.Drawing.Size(526, 298);
            this.numberKeypad.TabIndex = 24;
            // 
            // NetworkAddressEntryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.numberKeypad);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.backspace);
            this.Controls.Add(this.period);
            this.Controls.Add(this.enteredText);
            this.Name = "NetworkAddressEntryView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }
        #endregion

        public String Title
        {
            get
            {
                return HeaderBlock.Text;
            }

            set
            {
                HeaderBlock.Text = value;
            }
        }


        private MetroLabel enteredText;
        private MetroPINButton period;
        private MetroPINButton backspace;
        private MetroPINButton ok;
        private NumberKeypad numberKeypad;
    }
}
