using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Keypad of 28 punctuation and symbol characters, laid out like LetterKeypad (seven 70x70
    /// keys per row, four rows). Each button's Tag holds the character it enters and its Text
    /// shows that same character.
    /// </summary>
    public class SymbolKeypad : KeypadBase
    {
        /// <summary>
        /// The keys in reading order; comma and period are left to the letter keypad.
        /// </summary>
        private const string Symbols = "!@#$%^&*()-_=+[]{};:'\"<>/?\\~";

        private System.ComponentModel.IContainer components = null;

        public SymbolKeypad()
        {
            // The array must exist before any KeypadBase property is set.
            m_buttons = new MetroPINButton[Symbols.Length];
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

        private void InitializeComponent()
        {
            this.SuspendLayout();

            for (int i = 0; i < Symbols.Length; i++)
            {
                var button = new CT7x.Shell.Controls.MetroPINButton();
                button.Location = new System.Drawing.Point((i % 7) * 76, (i / 7) * 76);
                button.Name = "button" + i;
                button.Size = new System.Drawing.Size(70, 70);
                button.TabIndex = i;
                button.Tag = Symbols[i];
                button.Text = Symbols[i].ToString();

                m_buttons[i] = button;
                this.Controls.Add(button);
            }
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
