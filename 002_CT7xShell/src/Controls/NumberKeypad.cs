using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Keypad of the ten digits in a phone layout (1 2 3 / 4 5 6 / 7 8 9 / 0). Each button's Tag
    /// holds the digit it enters and its Text shows that same digit.
    /// </summary>
    public class NumberKeypad : KeypadBase
    {
        private System.ComponentModel.IContainer components = null;

        public NumberKeypad()
        {
            // The array must exist before any KeypadBase property is set. Slot i holds the key
            // for digit i.
            m_buttons = new MetroPINButton[10];
            InitializeComponent();

            foreach (MetroPINButton button in m_buttons)
            {
                button.Click += ButtonClickHandler;
            }
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Three columns of 170x70 keys, 178 pixels apart, in four rows 76 pixels apart; the 0
        /// key sits in the middle of the bottom row.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            for (int digit = 0; digit < 10; digit++)
            {
                int column = (digit == 0) ? 1 : (digit - 1) % 3;
                int row = (digit == 0) ? 3 : (digit - 1) / 3;

                var button = new CT7x.Shell.Controls.MetroPINButton();
                button.Location = new System.Drawing.Point(column * 178, row * 76);
                button.Name = "button" + digit;
                button.Size = new System.Drawing.Size(170, 70);
                button.TabIndex = digit;
                button.Tag = (char)('0' + digit);
                button.Text = button.Tag.ToString();

                m_buttons[digit] = button;
                this.Controls.Add(button);
            }
            // 
            // NumberKeypad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "NumberKeypad";
            this.Size = new System.Drawing.Size(526, 298);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
