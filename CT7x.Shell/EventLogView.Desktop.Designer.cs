namespace CT7x.Shell
{
    partial class EventLogView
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
            this.item0 = new CT7x.Shell.Controls.LogItem();
            this.item1 = new CT7x.Shell.Controls.LogItem();
            this.item2 = new CT7x.Shell.Controls.LogItem();
            this.next = new CT7x.Shell.Controls.MetroButton();
            this.previous = new CT7x.Shell.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // item0
            // 
            this.item0.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.item0.Location = new System.Drawing.Point(78, 89);
            this.item0.Name = "item0";
            this.item0.Size = new System.Drawing.Size(533, 96);
            this.item0.TabIndex = 0;
            // 
            // item1
            // 
            this.item1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.item1.Location = new System.Drawing.Point(78, 198);
            this.item1.Name = "item1";
            this.item1.Size = new System.Drawing.Size(533, 96);
            this.item1.TabIndex = 1;
            // 
            // item2
            // 
            this.item2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.item2.Location = new System.Drawing.Point(78, 307);
            this.item2.Name = "item2";
            this.item2.Size = new System.Drawing.Size(533, 96);
            this.item2.TabIndex = 2;
            // 
            // next
            // 
            this.next.Location = new System.Drawing.Point(626, 307);
            this.next.Name = "next";
            this.next.Size = new System.Drawing.Size(97, 96);
            this.next.TabIndex = 12;
            // 
            // previous
            // 
            this.previous.Location = new System.Drawing.Point(626, 89);
            this.previous.Name = "previous";
            this.previous.Size = new System.Drawing.Size(97, 96);
            this.previous.TabIndex = 11;
            // 
            // EventLogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.next);
            this.Controls.Add(this.previous);
            this.Controls.Add(this.item2);
            this.Controls.Add(this.item1);
            this.Controls.Add(this.item0);
            this.Name = "EventLogView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }

        private CT7x.Shell.Controls.LogItem item0;
        private CT7x.Shell.Controls.LogItem item1;
        private CT7x.Shell.Controls.LogItem item2;
        private CT7x.Shell.Controls.MetroButton next;
        private CT7x.Shell.Controls.MetroButton previous;
    }
}
