/*
 * Provides an on-screen text entry view: a label showing the entered text, three keypads stacked
 * in the same place (letters, numbers, symbols), four mode buttons, a backspace button and an OK
 * button. Every keypad key press appends its character to Text, and Text is stored only in the
 * enteredText label. Setting EntryType removes the highlight from the old mode button, highlights
 * the new one and brings the matching keypad to the front. Tapping OK raises Accepted and the back
 * action raises Cancelled, so a subscriber reads Text when either event fires. InitializeControls
 * uses the child controls that InitializeComponent creates, so it must not run before
 * InitializeComponent.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Shell.Controls;
using OpenNETCF;

namespace CT7x.Shell
{
    public class TextEntryView : BaseView
    {
        /// <summary>
        /// Grey background for a mode button that is not selected; the EntryType setter puts this
        /// colour back on the previously selected button.
        /// </summary>
        private Color m_entryTypeBackColor = Color.FromArgb(70, 70, 70);

        #region Designer Code
            private System.ComponentModel.IContainer components = null;
            /// <summary>
            /// Holds the only copy of the entered string; the Text property reads and writes this
            /// label directly.
            /// </summary>
            private CT7x.Shell.Controls.MetroLabel enteredText;
            private CT7x.Shell.Controls.MetroPINButton uppercase;
            private CT7x.Shell.Controls.MetroPINButton lowercase;
            private CT7x.Shell.Controls.MetroPINButton numbers;
            private CT7x.Shell.Controls.MetroPINButton symbols;
            private CT7x.Shell.Controls.MetroPINButton backspace;
            private CT7x.Shell.Controls.MetroPINButton ok;
            /// <summary>
            /// Used by both the Lowercase and Uppercase modes; the EntryType setter switches its
            /// Uppercase flag instead of swapping keypads.
            /// </summary>
            private CT7x.Shell.Controls.LetterKeypad letterKeypad;
            private CT7x.Shell.Controls.SymbolKeypad symbolKeypad;
            private CT7x.Shell.Controls.NumberKeypad numberKeypad;
        #endregion

        #region Events
            #region Cancelled
                /// <summary>
                /// Private backing delegate that OnBackClick raises; the public Cancelled event
                /// below wraps it.
                /// </summary>
                private event EventHandler CancelledEvent;
                public event EventHandler Cancelled
                {
                    // Subscribing and unsubscribing lock on this instance, so concurrent callers
                    // change the delegate one at a time.
                    add
                    {
                        lock (this)
                        {
                            CancelledEvent += value;
                        }
                    }
                    remove
                    {
                        lock (this)
                        {
                            CancelledEvent -= value;
                        }
                    }
                }
            #endregion
            #region Accepted
                /// <summary>
                /// Private backing delegate raised by ok_Click; the entered text is not cleared
                /// when it fires.
                /// </summary>
                private event EventHandler AcceptedEvent;
                public event EventHandler Accepted
                {
                    add
                    {
                        lock (this)
                        {
                            AcceptedEvent += value;
                        }
                    }
                    remove
                    {
                        lock (this)
                        {
                            AcceptedEvent -= value;
                        }
                    }
                }
            #endregion
        #endregion

        /// <summary>
        /// InitializeComponent must create the child controls before InitializeView runs, because
        /// the styling code dereferences them.
        /// </summary>
        public TextEntryView() : base()
        {
            InitializeComponent();

            InitializeView();
        }

        /// <summary>
        /// Reads and writes the base view's header block, so the title is not stored anywhere in
        /// this class.
        /// </summary>
        public string Title
        {
            get { return this.HeaderBlock.Text; }
            set { this.HeaderBlock.Text = value; }
        }

        /// <summary>
        /// Applies theme fonts and colours, subscribes the handlers, then calls Reset so the view
        /// starts empty in lowercase mode. The header and notification bar are shown and the menu
        /// bar is hidden.
        /// </summary>
        protected override void InitializeControls()
        {
            this.Watermark = null;

            enteredText.Font = this.GraphicsService.Fonts.Normal24pt;
            enteredText.ForeColor = GraphicsService.Colors.TextColor;
            enteredText.BackColor = GraphicsService.Colors.ViewBack;
            enteredText.BorderColor = this.GraphicsService.Colors.ThemeColor;
            enteredText.BorderWidth = 2;
            enteredText.TextAlign = HorizontalAlignment.Center;

            letterKeypad.ForeColor = GraphicsService.Colors.TextColor;
            letterKeypad.BackColor = GraphicsService.Colors.ViewBack;
            letterKeypad.ActiveColor = GraphicsService.Colors.ThemeColor;
            letterKeypad.Font = GraphicsService.Fonts.Normal20pt;
            letterKeypad.Visible = true;
            // All three keypads share Keypad_KeyPress, so a key from any keypad appends to the
            // text the same way.
            letterKeypad.KeyPress += new EventHandler<GenericEventArgs<char>>(Keypad_KeyPress);

            symbolKeypad.ForeColor = GraphicsService.Colors.TextColor;
            symbolKeypad.BackColor = GraphicsService.Colors.ViewBack;
            symbolKeypad.ActiveColor = GraphicsService.Colors.ThemeColor;
            symbolKeypad.Font = GraphicsService.Fonts.Normal20pt;
            symbolKeypad.Visible = false;
            symbolKeypad.KeyPress += new EventHandler<GenericEventArgs<char>>(Keypad_KeyPress);

            numberKeypad.ForeColor = GraphicsService.Colors.TextColor;
            numberKeypad.BackColor = GraphicsService.Colors.ViewBack;
            numberKeypad.ActiveColor = GraphicsService.Colors.ThemeColor;
            numberKeypad.Font = GraphicsService.Fonts.Normal20pt;
            numberKeypad.Visible = false;
            numberKeypad.KeyPress += new EventHandler<GenericEventArgs<char>>(Keypad_KeyPress);

            uppercase.Font = GraphicsService.Fonts.Normal16pt;
            uppercase.ForeColor = GraphicsService.Colors.TextColor;
            // Mode buttons use the grey entry-type colour, while OK and backspace use the view
            // background. This keeps the selected mode, shown in the theme colour, easy to tell
            // apart.
            uppercase.BackColor = m_entryTypeBackColor;
            uppercase.ActiveColor = GraphicsService.Colors.ThemeColor;
            uppercase.Text = "ABC";
            uppercase.Click += new EventHandler(uppercase_Click);

            lowercase.Font = GraphicsService.Fonts.Normal16pt;
            lowercase.ForeColor = GraphicsService.Colors.TextColor;
            lowercase.BackColor = m_entryTypeBackColor;
            lowercase.ActiveColor = GraphicsService.Colors.ThemeColor;
            lowercase.Text = "abc";
            lowercase.Click += new EventHandler(lowercase_Click);

            numbers.Font = GraphicsService.Fonts.Normal16pt;
            numbers.ForeColor = GraphicsService.Colors.TextColor;
            numbers.BackColor = m_entryTypeBackColor;
            numbers.ActiveColor = GraphicsService.Colors.ThemeColor;
            numbers.Text = "123";
            numbers.Click += new EventHandler(numbers_Click);

            symbols.Font = GraphicsService.Fonts.Normal16pt;
            symbols.ForeColor = GraphicsService.Colors.TextColor;
            symbols.BackColor = m_entryTypeBackColor;
            symbols.ActiveColor = GraphicsService.Colors.ThemeColor;
            symbols.Text = "@&%";
            symbols.Click += new EventHandler(symbols_Click);

            ok.Font = GraphicsService.Fonts.Normal16pt;
            ok.ForeColor = GraphicsService.Colors.TextColor;
            ok.BackColor = GraphicsService.Colors.ViewBack;
            ok.ActiveColor = GraphicsService.Colors.ThemeColor;
            ok.Text = "OK";
            ok.Click += new EventHandler(ok_Click);

            backspace.Image = GraphicsService.Images.General.DeleteUp;
            backspace.DownImage = GraphicsService.Images.General.DeleteDown;
            backspace.ForeColor = GraphicsService.Colors.TextColor;
            backspace.BackColor = GraphicsService.Colors.ViewBack;
            backspace.ActiveColor = GraphicsService.Colors.ThemeColor;
            backspace.Click += new EventHandler(backspace_Click);

            // At this point m_entryType still holds its default value. Reset's call to the
            // EntryType setter only restores the grey on that value's button, if it matches a
            // case, before it highlights Lowercase.
            this.Reset();

            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }

        /// <summary>
        /// Each mode handler only assigns EntryType; the setter does all of the highlighting and
        /// keypad switching.
        /// </summary>
        private void symbols_Click(object sender, EventArgs e)
        {
            this.EntryType = TextEntryType.Symbols;
        }

        private void numbers_Click(object sender, EventArgs e)
        {
            this.EntryType = TextEntryType.Numbers;
        }

        private void lowercase_Click(object sender, EventArgs e)
        {
            this.EntryType = TextEntryType.Lowercase;
        }

        private void uppercase_Click(object sender, EventArgs e)
        {
            this.EntryType = TextEntryType.Uppercase;
        }

        private void backspace_Click(object sender, EventArgs e)
        {
            // Stops Substring from being called with length -1 on empty text, which would throw.
            // For example, "abc" becomes "ab".
            if (this.Text.Length == 0) return;
            this.Text = this.Text.Substring(0, this.Text.Length - 1);
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // Text is left unchanged, so subscribers can read it and call Reset if they want to
            // clear it.
            this.AcceptedEvent.Fire(this, EventArgs.Empty);
        }

        public string Text
        {
            get
            {
                return this.enteredText.Text;
            }
            set
            {
                this.enteredText.Text = value;
            }
        }

        /// <summary>
        /// Clears the text and selects lowercase letters; InitializeControls calls it, and callers
        /// can use it to reuse the view.
        /// </summary>
        public void Reset()
        {
            this.Text = string.Empty;
            this.EntryType = TextEntryType.Lowercase;
        }

        private void Keypad_KeyPress(object sender, GenericEventArgs<char> e)
        {
            // There is no length limit. For example, Text "ab" plus key 'c' gives "abc".
            this.Text += e.Value;
        }

        /// <summary>
        /// Backing field for EntryType; only the setter below changes it.
        /// </summary>
        TextEntryType m_entryType;
        public TextEntryType EntryType
        {
            get { return m_entryType; }
            set
            {
                // Suspends layout so the colour, z-order and visibility changes below are applied
                // as one batch.
                this.SuspendLayout();

                // reset the old button
                switch (this.EntryType)
                {
                    // This switch runs before m_entryType is assigned, so EntryType still returns
                    // the old mode and only the old button is set back to grey.
                    case TextEntryType.Lowercase:
                        lowercase.BackColor = m_entryTypeBackColor;
                        break;
                    case TextEntryType.Uppercase:
                        uppercase.BackColor = m_entryTypeBackColor;
                        break;
                    case TextEntryType.Numbers:
                        numbers.BackColor = m_entryTypeBackColor;
                        break;
                    case TextEntryType.Symbols:
                        symbols.BackColor = m_entryTypeBackColor;
                        break;
                }

                m_entryType = value;

                // highlight the new button
                switch (this.EntryType)
                {
                    case TextEntryType.Lowercase:
                        lowercase.BackColor = this.GraphicsService.Colors.ThemeColor;
                        // All three keypads share the same bounds, so z-order decides which one is
                        // drawn on top and receives taps.
                        letterKeypad.BringToFront();
                        letterKeypad.Visible = true;
                        letterKeypad.Uppercase = false;
                        symbolKeypad.Visible = false;
                        numberKeypad.Visible = false;
                        break;
                    case TextEntryType.Uppercase:
                        uppercase.BackColor = this.GraphicsService.Colors.ThemeColor;
                        letterKeypad.BringToFront();
                        letterKeypad.Visible = true;
                        letterKeypad.Uppercase = true;
                        symbolKeypad.Visible = false;
                        numberKeypad.Visible = false;
                        break;
                    // The letter keypad is not hidden here. The number keypad covers it because it
                    // is brought to front at the same location and size.
                    case TextEntryType.Numbers:
                        numbers.BackColor = this.GraphicsService.Colors.ThemeColor;
                        symbolKeypad.Visible = false;
                        numberKeypad.BringToFront();
                        numberKeypad.Visible = true;
                        break;
                    case TextEntryType.Symbols:
                        symbols.BackColor = this.GraphicsService.Colors.ThemeColor;
                        symbolKeypad.BringToFront();
                        symbolKeypad.Visible = true;
                        numberKeypad.Visible = false;
                        break;
                }

                // Applies the suspended layout once all changes for the new mode are made.
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Does not call the base implementation; the back action only raises Cancelled, and the
        /// text is kept.
        /// </summary>
        protected override void OnBackClick(object sender, EventArgs e)
        {
            this.CancelledEvent.Fire(this, EventArgs.Empty);
        }

        /// <summary>
        /// Nothing is refreshed here; the captions are literals set in InitializeControls.
        /// </summary>
        protected override void UpdateStrings()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it is not null; the base
            // class then handles its own cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out an 800x480 view. The mode buttons form a 2x2 grid of 70px squares at x 593 and
        /// 669, with a 6px gap. Backspace and OK are 146px wide, which is 70 + 6 + 70, so they span
        /// both columns. The three keypads share the rectangle at (61,151) sized 526x298.
        /// </summary>
        private void InitializeComponent()
        {
            this.enteredText = new CT7x.Shell.Controls.MetroLabel();
            this.uppercase = new CT7x.Shell.Controls.MetroPINButton();
            this.lowercase = new CT7x.Shell.Controls.MetroPINButton();
            this.numbers = new CT7x.Shell.Controls.MetroPINButton();
            this.symbols = new CT7x.Shell.Controls.MetroPINButton();
            this.backspace = new CT7x.Shell.Controls.MetroPINButton();
            this.ok = new CT7x.Shell.Controls.MetroPINButton();
            this.letterKeypad = new CT7x.Shell.Controls.LetterKeypad();
            this.symbolKeypad = new CT7x.Shell.Controls.SymbolKeypad();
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
            // uppercase
            // 
            this.uppercase.Location = new System.Drawing.Point(593, 151);
            this.uppercase.Name = "uppercase";
            this.uppercase.Size = new System.Drawing.Size(70, 70);
            this.uppercase.TabIndex = 17;
            // 
            // lowercase
            // 
            this.lowercase.Location = new System.Drawing.Point(669, 151);
            this.lowercase.Name = "lowercase";
            this.lowercase.Size = new System.Drawing.Size(70, 70);
            this.lowercase.TabIndex = 18;
            // 
            // numbers
            // 
            this.numbers.Location = new System.Drawing.Point(593, 227);
            this.numbers.Name = "numbers";
            this.numbers.Size = new System.Drawing.Size(70, 70);
            this.numbers.TabIndex = 19;
            // 
            // symbols
            // 
            this.symbols.Location = new System.Drawing.Point(669, 227);
            this.symbols.Name = "symbols";
            this.symbols.Size = new System.Drawing.Size(70, 70);
            this.symbols.TabIndex = 20;
            // 
            // backspace
            // 
            this.backspace.Location = new System.Drawing.Point(593, 303);
            this.backspace.Name = "backspace";
            this.backspace.Size = new System.Drawing.Size(146, 70);
            this.backspace.TabIndex = 21;
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(593, 379);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(146, 70);
            this.ok.TabIndex = 22;
            // 
            // letterKeypad
            // 
            this.letterKeypad.Location = new System.Drawing.Point(61, 151);
            this.letterKeypad.Name = "letterKeypad";
            this.letterKeypad.Size = new System.Drawing.Size(526, 298);
            this.letterKeypad.TabIndex = 23;
            // 
            // symbolKeypad
            // 
            this.symbolKeypad.Location = new System.Drawing.Point(61, 151);
            this.symbolKeypad.Name = "symbolKeypad";
            this.symbolKeypad.Size = new System.Drawing.Size(526, 298);
            this.symbolKeypad.TabIndex = 24;
            // 
            // numberKeypad
            // 
            this.numberKeypad.Location = new System.Drawing.Point(61, 151);
            this.numberKeypad.Name = "numberKeypad";
            this.numberKeypad.Size = new System.Drawing.Size(526, 298);
            this.numberKeypad.TabIndex = 24;
            // 
            // TextEntryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.numberKeypad);
            this.Controls.Add(this.symbolKeypad);
            this.Controls.Add(this.letterKeypad);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.backspace);
            this.Controls.Add(this.symbols);
            this.Controls.Add(this.numbers);
            this.Controls.Add(this.lowercase);
            this.Controls.Add(this.uppercase);
            this.Controls.Add(this.enteredText);
            this.Name = "TextEntryView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }
    }
}
