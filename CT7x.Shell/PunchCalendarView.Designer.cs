using System.ComponentModel;
using CT7x.Shell.Controls;
using System.Windows.Forms;
using System.Drawing;

namespace CT7x.Shell
{
    partial class PunchCalendarView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private MetroButton day0;
        private MetroButton day1;
        private MetroButton day2;
        private MetroButton day3;
        private MetroButton day4;
        private MetroButton day5;
        private MetroButton day6;
        private MetroButton day7;
        private MetroButton day8;
        private MetroButton day14;
        private MetroButton day21;
        private MetroButton day28;
        private MetroButton day9;
        private MetroButton day10;
        private MetroButton day11;
        private MetroButton day12;
        private MetroButton day13;
        private MetroButton day20;
        private MetroButton day19;
        private MetroButton day18;
        private MetroButton day17;
        private MetroButton day16;
        private MetroButton day15;
        private MetroButton day27;
        private MetroButton day26;
        private MetroButton day25;
        private MetroButton day24;
        private MetroButton day23;
        private MetroButton day22;
        private MetroButton day34;
        private MetroButton day33;
        private MetroButton day32;
        private MetroButton day31;
        private MetroButton day30;
        private MetroButton day29;
        private MetroButton[] m_buttons = new MetroButton[35];
        private MetroTile previous;
        private MetroTile next;
        private Label dow0;
        private Label dow1;
        private Label dow2;
        private Label dow3;
        private Label dow4;
        private Label dow5;
        private Label dow6;
        private Label month;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.day0 = new MetroButton();
            this.day1 = new MetroButton();
            this.day2 = new MetroButton();
            this.day3 = new MetroButton();
            this.day4 = new MetroButton();
            this.day5 = new MetroButton();
            this.day6 = new MetroButton();
            this.day7 = new MetroButton();
            this.day14 = new MetroButton();
            this.day21 = new MetroButton();
            this.day28 = new MetroButton();
            this.day8 = new MetroButton();
            this.day9 = new MetroButton();
            this.day10 = new MetroButton();
            this.day11 = new MetroButton();
            this.day12 = new MetroButton();
            this.day13 = new MetroButton();
            this.day20 = new MetroButton();
            this.day19 = new MetroButton();
            this.day18 = new MetroButton();
            this.day17 = new MetroButton();
            this.day16 = new MetroButton();
            this.day15 = new MetroButton();
            this.day27 = new MetroButton();
            this.day26 = new MetroButton();
            this.day25 = new MetroButton();
            this.day24 = new MetroButton();
            this.day23 = new MetroButton();
            this.day22 = new MetroButton();
            this.day34 = new MetroButton();
            this.day33 = new MetroButton();
            this.day32 = new MetroButton();
            this.day31 = new MetroButton();
            this.day30 = new MetroButton();
            this.day29 = new MetroButton();
            this.previous = new MetroTile();
            this.next = new MetroTile();
            this.dow0 = new Label();
            this.dow1 = new Label();
            this.dow2 = new Label();
            this.dow3 = new Label();
            this.dow4 = new Label();
            this.dow5 = new Label();
            this.dow6 = new Label();
            this.month = new Label();
            this.SuspendLayout();
            // 
            // day0
            // 
            this.day0.Location = new Point(78, 112);
            this.day0.Name = "day0";
            this.day0.Size = new Size(78, 48);
            this.day0.TabIndex = 0;
            // 
            // day1
            // 
            this.day1.Location = new Point(172, 112);
            this.day1.Name = "day1";
            this.day1.Size = new Size(78, 48);
            this.day1.TabIndex = 1;
            // 
            // day2
            // 
            this.day2.Location = new Point(267, 112);
            this.day2.Name = "day2";
            this.day2.Size = new Size(78, 48);
            this.day2.TabIndex = 2;
            // 
            // day3
            // 
            this.day3.Location = new Point(361, 112);
            this.day3.Name = "day3";
            this.day3.Size = new Size(78, 48);
            this.day3.TabIndex = 3;
            // 
            // day4
            // 
            this.day4.Location = new Point(455, 112);
            this.day4.Name = "day4";
            this.day4.Size = new Size(78, 48);
            this.day4.TabIndex = 4;
            // 
            // day5
            // 
            this.day5.Location = new Point(550, 112);
            this.day5.Name = "day5";
            this.day5.Size = new Size(78, 48);
            this.day5.TabIndex = 5;
            // 
            // day6
            // 
            this.day6.Location = new Point(644, 112);
            this.day6.Name = "day6";
            this.day6.Size = new Size(78, 48);
            this.day6.TabIndex = 6;
            // 
            // day7
            // 
            this.day7.Location = new Point(78, 177);
            this.day7.Name = "day7";
            this.day7.Size = new Size(78, 48);
            this.day7.TabIndex = 7;
            // 
            // day14
            // 
            this.day14.Location = new Point(78, 242);
            this.day14.Name = "day14";
            this.day14.Size = new Size(78, 48);
            this.day14.TabIndex = 8;
            // 
            // day21
            // 
            this.day21.Location = new Point(78, 307);
            this.day21.Name = "day21";
            this.day21.Size = new Size(78, 48);
            this.day21.TabIndex = 9;
            // 
            // day28
            // 
            this.day28.Location = new Point(78, 372);
            this.day28.Name = "day28";
            this.day28.Size = new Size(78, 48);
            this.day28.TabIndex = 10;
            // 
            // day8
            // 
            this.day8.Location = new Point(172, 177);
            this.day8.Name = "day8";
            this.day8.Size = new Size(78, 48);
            this.day8.TabIndex = 11;
            // 
            // day9
            // 
            this.day9.Location = new Point(267, 177);
            this.day9.Name = "day9";
            this.day9.Size = new Size(78, 48);
            this.day9.TabIndex = 12;
            this.day9.Tag = "d";
            // 
            // day10
            // 
            this.day10.Location = new Point(361, 177);
            this.day10.Name = "day10";
            this.day10.Size = new Size(78, 48);
            this.day10.TabIndex = 13;
            this.day10.Tag = "";
            // 
            // day11
            // 
            this.day11.Location = new Point(455, 177);
            this.day11.Name = "day11";
            this.day11.Size = new Size(78, 48);
            this.day11.TabIndex = 14;
            // 
            // day12
            // 
            this.day12.Location = new Point(550, 177);
            this.day12.Name = "day12";
            this.day12.Size = new Size(78, 48);
            this.day12.TabIndex = 15;
            // 
            // day13
            // 
            this.day13.Location = new Point(644, 177);
            this.day13.Name = "day13";
            this.day13.Size = new Size(78, 48);
            this.day13.TabIndex = 16;
            // 
            // day20
            // 
            this.day20.Location = new Point(644, 242);
            this.day20.Name = "day20";
            this.day20.Size = new Size(78, 48);
            this.day20.TabIndex = 22;
            // 
            // day19
            // 
            this.day19.Location = new Point(550, 242);
            this.day19.Name = "day19";
            this.day19.Size = new Size(78, 48);
            this.day19.TabIndex = 21;
            // 
            // day18
            // 
            this.day18.Location = new Point(455, 242);
            this.day18.Name = "day18";
            this.day18.Size = new Size(78, 48);
            this.day18.TabIndex = 20;
            // 
            // day17
            // 
            this.day17.Location = new Point(361, 242);
            this.day17.Name = "day17";
            this.day17.Size = new Size(78, 48);
            this.day17.TabIndex = 19;
            // 
            // day16
            // 
            this.day16.Location = new Point(267, 242);
            this.day16.Name = "day16";
            this.day16.Size = new Size(78, 48);
            this.day16.TabIndex = 18;
            // 
            // day15
            // 
            this.day15.Location = new Point(172, 242);
            this.day15.Name = "day15";
            this.day15.Size = new Size(78, 48);
            this.day15.TabIndex = 17;
            // 
            // day27
            // 
            this.day27.Location = new Point(644, 307);
            this.day27.Name = "day27";
            this.day27.Size = new Size(78, 48);
            this.day27.TabIndex = 28;
            // 
            // day26
            // 
            this.day26.Location = new Point(550, 307);
            this.day26.Name = "day26";
            this.day26.Size = new Size(78, 48);
            this.day26.TabIndex = 27;
            // 
            // day25
            // 
            this.day25.Location = new Point(455, 307);
            this.day25.Name = "day25";
            this.day25.Size = new Size(78, 48);
            this.day25.TabIndex = 26;
            // 
            // day24
            // 
            this.day24.Location = new Point(361, 307);
            this.day24.Name = "day24";
            this.day24.Size = new Size(78, 48);
            this.day24.TabIndex = 25;
            // 
            // day23
            // 
            this.day23.Location = new Point(267, 307);
            this.day23.Name = "day23";
            this.day23.Size = new Size(78, 48);
            this.day23.TabIndex = 24;
            // 
            // day22
            // 
            this.day22.Location = new Point(172, 307);
            this.day22.Name = "day22";
            this.day22.Size = new Size(78, 48);
            this.day22.TabIndex = 23;
            // 
            // day34
            // 
            this.day34.Location = new Point(644, 372);
            this.day34.Name = "day34";
            this.day34.Size = new Size(78, 48);
            this.day34.TabIndex = 34;
            // 
            // day33
            // 
            this.day33.Location = new Point(550, 372);
            this.day33.Name = "day33";
            this.day33.Size = new Size(78, 48);
            this.day33.TabIndex = 33;
            // 
            // day32
            // 
            this.day32.Location = new Point(455, 372);
            this.day32.Name = "day32";
            this.day32.Size = new Size(78, 48);
            this.day32.TabIndex = 32;
            // 
            // day31
            // 
            this.day31.Location = new Point(361, 372);
            this.day31.Name = "day31";
            this.day31.Size = new Size(78, 48);
            this.day31.TabIndex = 31;
            // 
            // day30
            // 
            this.day30.Location = new Point(267, 372);
            this.day30.Name = "day30";
            this.day30.Size = new Size(78, 48);
            this.day30.TabIndex = 30;
            // 
            // day29
            // 
            this.day29.Location = new Point(172, 372);
            this.day29.Name = "day29";
            this.day29.Size = new Size(78, 48);
            this.day29.TabIndex = 29;
            // 
            // previous
            // 
            this.previous.Location = new Point(3, 177);
            this.previous.Name = "previous";
            this.previous.Size = new Size(69, 113);
            this.previous.TabIndex = 35;
            // 
            // next
            // 
            this.next.Location = new Point(728, 177);
            this.next.Name = "next";
            this.next.Size = new Size(69, 113);
            this.next.TabIndex = 36;
            // 
            // dow0
            // 
            this.dow0.ForeColor = Color.White;
            this.dow0.Location = new Point(78, 86);
            this.dow0.Name = "dow0";
            this.dow0.Size = new Size(78, 23);
            this.dow0.Text = "SUN";
            this.dow0.TextAlign = ContentAlignment.TopCenter;
            // 
            // dow1
            // 
            this.dow1.ForeColor = Color.White;
            this.dow1.Location = new Point(172, 86);
            this.dow1.Name = "dow1";
            this.dow1.Size = new Size(78, 23);
            this.dow1.Text = "SUN";
            this.dow1.TextAlign = ContentAlignment.TopCenter;
            // 
            // dow2
            // 
            this.dow2.ForeColor = Color.White;
            this.dow2.Location = new Point(267, 86);
            this.dow2.Name = "dow2";
            this.dow2.Size = new Size(78, 23);
            this.dow2.Text = "SUN";
            this.dow2.TextAlign = ContentAlignment.TopCenter;
            // 
            // dow3
            // 
            this.dow3.ForeColor = Color.White;
            this.dow3.Location = new Point(361, 86);
            this.dow3.Name = "dow3";
            this.dow3.Size = new Size(78, 23);
            this.dow3.Text = "SUN";
            this.dow3.TextAlign = ContentAlignment.TopCenter;
            // 
            // dow4
            // 
            this.dow4.ForeColor = Color.White;
            this.dow4.Location = new Point(455, 86);
            this.dow4.Name = "dow4";
            this.dow4.Size = new Size(78, 23);
            this.dow4.Text = "SUN";
            this.dow4.TextAlign = ContentAlignment.TopCenter;
            // 
            // dow5
            // 
            this.dow5.ForeColor = Color.White;
            this.dow5.Location = new Point(550, 86);
            this.dow5.Name = "dow5";
            this.dow5.Size = new Size(78, 23);
            this.dow5.Text = "SUN";
            this.dow5.TextAlign = ContentAlignment.TopCenter;
            // 
            // dow6
            // 
            this.dow6.ForeColor = Color.White;
            this.dow6.Location = new Point(644, 86);
            this.dow6.Name = "dow6";
            this.dow6.Size = new Size(78, 23);
            this.dow6.Text = "SUN";
            this.dow6.TextAlign = ContentAlignment.TopCenter;
            // 
            // month
            // 
            this.month.ForeColor = Color.White;
            this.month.Location = new Point(78, 63);
            this.month.Name = "month";
            this.month.Size = new Size(644, 23);
            this.month.Text = "JANUEMBER";
            this.month.TextAlign = ContentAlignment.TopCenter;
            // 
            // PunchCalendarView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Black;
            this.Controls.Add(this.month);
            this.Controls.Add(this.dow6);
            this.Controls.Add(this.dow5);
            this.Controls.Add(this.dow4);
            this.Controls.Add(this.dow3);
            this.Controls.Add(this.dow2);
            this.Controls.Add(this.dow1);
            this.Controls.Add(this.dow0);
            this.Controls.Add(this.next);
            this.Controls.Add(this.previous);
            this.Controls.Add(this.day34);
            this.Controls.Add(this.day33);
            this.Controls.Add(this.day32);
            this.Controls.Add(this.day31);
            this.Controls.Add(this.day30);
            this.Controls.Add(this.day29);
            this.Controls.Add(this.day27);
            this.Controls.Add(this.day26);
            this.Controls.Add(this.day25);
            this.Controls.Add(this.day24);
            this.Controls.Add(this.day23);
            this.Controls.Add(this.day22);
            this.Controls.Add(this.day20);
            this.Controls.Add(this.day19);
            this.Controls.Add(this.day18);
            this.Controls.Add(this.day17);
            this.Controls.Add(this.day16);
            this.Controls.Add(this.day15);
            this.Controls.Add(this.day13);
            this.Controls.Add(this.day12);
            this.Controls.Add(this.day11);
            this.Controls.Add(this.day10);
            this.Controls.Add(this.day9);
            this.Controls.Add(this.day8);
            this.Controls.Add(this.day28);
            this.Controls.Add(this.day21);
            this.Controls.Add(this.day14);
            this.Controls.Add(this.day7);
            this.Controls.Add(this.day6);
            this.Controls.Add(this.day5);
            this.Controls.Add(this.day4);
            this.Controls.Add(this.day3);
            this.Controls.Add(this.day2);
            this.Controls.Add(this.day1);
            this.Controls.Add(this.day0);
            this.Name = "PunchCalendarView";
            this.Size = new Size(800, 480);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
