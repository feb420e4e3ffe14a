using System.Windows.Forms;
namespace CT7x.Shell
{
    partial class TimezoneSelectView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        CT7x.Shell.Controls.MetroButton message0;
        CT7x.Shell.Controls.MetroButton message1;
        CT7x.Shell.Controls.MetroButton message2;
        CT7x.Shell.Controls.MetroButton message3;
        CT7x.Shell.Controls.MetroButton message6;
        CT7x.Shell.Controls.MetroButton message9;
        CT7x.Shell.Controls.MetroButton message5;
        CT7x.Shell.Controls.MetroButton message4;
        CT7x.Shell.Controls.MetroButton message8;
        CT7x.Shell.Controls.MetroButton message7;
        CT7x.Shell.Controls.MetroButton message11;
        CT7x.Shell.Controls.MetroButton message10;
        CT7x.Shell.Controls.MetroTile next;
        CT7x.Shell.Controls.MetroTile previous;
        CT7x.Shell.Controls.MetroButton done;
        CT7x.Shell.Controls.MetroButton cancel;
        
        CT7x.Shell.Controls.MetroButton[] m_buttons = new CT7x.Shell.Controls.MetroButton[12];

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
            this.message0 = new CT7x.Shell.Controls.MetroButton();
            this.message1 = new CT7x.Shell.Controls.MetroButton();
            this.message2 = new CT7x.Shell.Controls.MetroButton();
            this.message3 = new CT7x.Shell.Controls.MetroButton();
            this.message6 = new CT7x.Shell.Controls.MetroButton();
            this.message9 = new CT7x.Shell.Controls.MetroButton();
            this.message5 = new CT7x.Shell.Controls.MetroButton();
            this.message4 = new CT7x.Shell.Controls.MetroButton();
            this.message8 = new CT7x.Shell.Controls.MetroButton();
            this.message7 = new CT7x.Shell.Controls.MetroButton();
            this.message11 = new CT7x.Shell.Controls.MetroButton();
            this.message10 = new CT7x.Shell.Controls.MetroButton();
            this.next = new CT7x.Shell.Controls.MetroTile();
            this.previous = new CT7x.Shell.Controls.MetroTile();
            this.done = new CT7x.Shell.Controls.MetroButton();
            this.cancel = new CT7x.Shell.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // message0
            // 
            this.message0.Location = new System.Drawing.Point(78, 88);
            this.message0.Name = "message0";
            this.message0.Size = new System.Drawing.Size(206, 64);
            this.message0.TabIndex = 5;
            // 
            // message1
            // 
            this.message1.Location = new System.Drawing.Point(296, 88);
            this.message1.Name = "message1";
            this.message1.Size = new System.Drawing.Size(206, 64);
            this.message1.TabIndex = 6;
            // 
            // message2
            // 
            this.message2.Location = new System.Drawing.Point(516, 88);
            this.message2.Name = "message2";
            this.message2.Size = new System.Drawing.Size(206, 64);
            this.message2.TabIndex = 7;
            // 
            // message3
            // 
            this.message3.Location = new System.Drawing.Point(78, 164);
            this.message3.Name = "message3";
            this.message3.Size = new System.Drawing.Size(206, 64);
            this.message3.TabIndex = 8;
            // 
            // message6
            // 
            this.message6.Location = new System.Drawing.Point(78, 240);
            this.message6.Name = "message6";
            this.message6.Size = new System.Drawing.Size(206, 64);
            this.message6.TabIndex = 9;
            // 
            // message9
            // 
            this.message9.Location = new System.Drawing.Point(78, 316);
            this.message9.Name = "message9";
            this.message9.Size = new System.Drawing.Size(206, 64);
            this.message9.TabIndex = 10;
            // 
            // message5
            // 
            this.message5.Location = new System.Drawing.Point(516, 164);
            this.message5.Name = "message5";
            this.message5.Size = new System.Drawing.Size(206, 64);
            this.message5.TabIndex = 12;
            // 
            // message4
            // 
            this.message4.Location = new System.Drawing.Point(296, 164);
            this.message4.Name = "message4";
            this.message4.Size = new System.Drawing.Size(206, 64);
            this.message4.TabIndex = 11;
            // 
            // message8
            // 
            this.message8.Location = new System.Drawing.Point(516, 240);
            this.message8.Name = "message8";
            this.message8.Size = new System.Drawing.Size(206, 64);
            this.message8.TabIndex = 14;
            // 
            // message7
            // 
            this.message7.Location = new System.Drawing.Point(296, 240);
            this.message7.Name = "message7";
            this.message7.Size = new System.Drawing.Size(206, 64);
            this.message7.TabIndex = 13;
            // 
            // message11
            // 
            this.message11.Location = new System.Drawing.Point(516, 316);
            this.message11.Name = "message11";
            this.message11.Size = new System.Drawing.Size(206, 64);
            this.message11.TabIndex = 16;
            // 
            // message10
            // 
            this.message10.Location = new System.Drawing.Point(296, 316);
            this.message10.Name = "message10";
            this.message10.Size = new System.Drawing.Size(206, 64);
            this.message10.TabIndex = 15;
            // 
            // next
            // 
            this.next.Location = new System.Drawing.Point(728, 164);
            this.next.Name = "next";
            this.next.Size = new System.Drawing.Size(68, 140);
            this.next.TabIndex = 17;
            // 
            // previous
            // 
            this.previous.Location = new System.Drawing.Point(3, 164);
            this.previous.Name = "previous";
            this.previous.Size = new System.Drawing.Size(69, 140);
            this.previous.TabIndex = 18;
            // 
            // done
            // 
            this.done.Location = new System.Drawing.Point(407, 394);
            this.done.Name = "done";
            this.done.Size = new System.Drawing.Size(206, 48);
            this.done.TabIndex = 20;
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(188, 394);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(206, 48);
            this.cancel.TabIndex = 19;
            // 
            // TimezoneSelectView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.done);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.previous);
            this.Controls.Add(this.next);
            this.Controls.Add(this.message11);
            this.Controls.Add(this.message10);
            this.Controls.Add(this.message8);
            this.Controls.Add(this.message7);
            this.Controls.Add(this.message5);
            this.Controls.Add(this.message4);
            this.Controls.Add(this.message9);
            this.Controls.Add(this.message6);
            this.Controls.Add(this.message3);
            this.Controls.Add(this.message2);
            this.Controls.Add(this.message1);
            this.Controls.Add(this.message0);
            this.Name = "TimezoneSelectView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
		}

		#endregion
	}
}
