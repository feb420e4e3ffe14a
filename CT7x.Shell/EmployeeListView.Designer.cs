namespace CT7x.Shell
{
    partial class EmployeeListView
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
            this.employee1 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee2 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee3 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee4 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee5 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee6 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee7 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee8 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee9 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee10 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee11 = new CT7x.Shell.Controls.EmployeeButton();
            this.employee12 = new CT7x.Shell.Controls.EmployeeButton();
            this.next = new CT7x.Shell.Controls.MetroTile();
            this.previous = new CT7x.Shell.Controls.MetroTile();
            this.SuspendLayout();
            // 
            // employee1
            // 
            this.employee1.Location = new System.Drawing.Point(78, 88);
            this.employee1.Name = "employee1";
            this.employee1.Size = new System.Drawing.Size(206, 64);
            this.employee1.TabIndex = 0;
            // 
            // employee2
            // 
            this.employee2.Location = new System.Drawing.Point(78, 164);
            this.employee2.Name = "employee2";
            this.employee2.Size = new System.Drawing.Size(206, 64);
            this.employee2.TabIndex = 1;
            // 
            // employee3
            // 
            this.employee3.Location = new System.Drawing.Point(78, 240);
            this.employee3.Name = "employee3";
            this.employee3.Size = new System.Drawing.Size(206, 64);
            this.employee3.TabIndex = 2;
            // 
            // employee4
            // 
            this.employee4.Location = new System.Drawing.Point(78, 316);
            this.employee4.Name = "employee4";
            this.employee4.Size = new System.Drawing.Size(206, 64);
            this.employee4.TabIndex = 3;
            // 
            // employee5
            // 
            this.employee5.Location = new System.Drawing.Point(298, 88);
            this.employee5.Name = "employee5";
            this.employee5.Size = new System.Drawing.Size(206, 64);
            this.employee5.TabIndex = 4;
            // 
            // employee6
            // 
            this.employee6.Location = new System.Drawing.Point(298, 164);
            this.employee6.Name = "employee6";
            this.employee6.Size = new System.Drawing.Size(206, 64);
            this.employee6.TabIndex = 5;
            // 
            // employee7
            // 
            this.employee7.Location = new System.Drawing.Point(298, 240);
            this.employee7.Name = "employee7";
            this.employee7.Size = new System.Drawing.Size(206, 64);
            this.employee7.TabIndex = 6;
            // 
            // employee8
            // 
            this.employee8.Location = new System.Drawing.Point(298, 316);
            this.employee8.Name = "employee8";
            this.employee8.Size = new System.Drawing.Size(206, 64);
            this.employee8.TabIndex = 7;
            // 
            // employee9
            // 
            this.employee9.Location = new System.Drawing.Point(516, 88);
            this.employee9.Name = "employee9";
            this.employee9.Size = new System.Drawing.Size(206, 64);
            this.employee9.TabIndex = 8;
            // 
            // employee10
            // 
            this.employee10.Location = new System.Drawing.Point(516, 164);
            this.employee10.Name = "employee10";
            this.employee10.Size = new System.Drawing.Size(206, 64);
            this.employee10.TabIndex = 9;
            // 
            // employee11
            // 
            this.employee11.Location = new System.Drawing.Point(516, 240);
            this.employee11.Name = "employee11";
            this.employee11.Size = new System.Drawing.Size(206, 64);
            this.employee11.TabIndex = 10;
            // 
            // employee12
            // 
            this.employee12.Location = new System.Drawing.Point(516, 316);
            this.employee12.Name = "employee12";
            this.employee12.Size = new System.Drawing.Size(206, 64);
            this.employee12.TabIndex = 11;
            // 
            // next
            // 
            this.next.Location = new System.Drawing.Point(729, 164);
            this.next.Name = "next";
            this.next.Size = new System.Drawing.Size(68, 140);
            this.next.TabIndex = 12;
            // 
            // previous
            // 
            this.previous.Location = new System.Drawing.Point(3, 164);
            this.previous.Name = "previous";
            this.previous.Size = new System.Drawing.Size(69, 140);
            this.previous.TabIndex = 13;
            // 
            // EmployeeListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.previous);
            this.Controls.Add(this.next);
            this.Controls.Add(this.employee12);
            this.Controls.Add(this.employee11);
            this.Controls.Add(this.employee10);
            this.Controls.Add(this.employee9);
            this.Controls.Add(this.employee8);
            this.Controls.Add(this.employee7);
            this.Controls.Add(this.employee6);
            this.Controls.Add(this.employee5);
            this.Controls.Add(this.employee4);
            this.Controls.Add(this.employee3);
            this.Controls.Add(this.employee2);
            this.Controls.Add(this.employee1);
            this.Name = "EmployeeListView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }

        private CT7x.Shell.Controls.EmployeeButton employee1;
        private CT7x.Shell.Controls.EmployeeButton employee2;
        private CT7x.Shell.Controls.EmployeeButton employee3;
        private CT7x.Shell.Controls.EmployeeButton employee4;
        private CT7x.Shell.Controls.EmployeeButton employee5;
        private CT7x.Shell.Controls.EmployeeButton employee6;
        private CT7x.Shell.Controls.EmployeeButton employee7;
        private CT7x.Shell.Controls.EmployeeButton employee8;
        private CT7x.Shell.Controls.EmployeeButton employee9;
        private CT7x.Shell.Controls.EmployeeButton employee10;
        private CT7x.Shell.Controls.EmployeeButton employee11;
        private CT7x.Shell.Controls.EmployeeButton employee12;
        private CT7x.Shell.Controls.MetroTile next;
        private CT7x.Shell.Controls.MetroTile previous;
    }
}
