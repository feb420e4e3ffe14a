namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Keypad of 28 punctuation and symbol characters, laid out like LetterKeypad (seven 70x70
    /// keys per row, four rows). Each button's Tag holds the character it enters and its Text
    /// shows that same character.
    /// </summary>
    public class SymbolKeypad : CharacterKeypad
    {
        /// <summary>
        /// The keys in reading order; comma and period are left to the letter keypad.
        /// </summary>
        private const string Symbols = "!@#$%^&*()-_=+[]{};:'\"<>/?\\~";

        public SymbolKeypad()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();

            AddKeys(Symbols, new System.Drawing.Size(70, 70), i => new System.Drawing.Point((i % 7) * 76, (i / 7) * 76));
            // 
            // SymbolKeypad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "SymbolKeypad";
            this.Size = new System.Drawing.Size(526, 298);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
