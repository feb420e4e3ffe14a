namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Keypad of the ten digits in a phone layout (1 2 3 / 4 5 6 / 7 8 9 / 0). Each button's Tag
    /// holds the digit it enters and its Text shows that same digit.
    /// </summary>
    public class NumberKeypad : CharacterKeypad
    {
        public NumberKeypad()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary>
        /// Three columns of 170x70 keys, 178 pixels apart, in four rows 76 pixels apart; the 0
        /// key sits in the middle of the bottom row. Slot i holds the key for digit i.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            AddKeys("0123456789", new System.Drawing.Size(170, 70), digit => (digit == 0)
                ? new System.Drawing.Point(178, 3 * 76)
                : new System.Drawing.Point(((digit - 1) % 3) * 178, ((digit - 1) / 3) * 76));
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
