using System;
using System.Drawing;

namespace CT7x.Shell.Controls
{
    /// <summary>
    /// Base of the keypads built from a string of keys: key i enters keys[i], shows that same
    /// character as its Text, is named "button" + i and sits where the subclass's layout puts it.
    /// </summary>
    public abstract class CharacterKeypad : KeypadBase
    {
        /// <summary>
        /// Fills m_buttons (slot i holds key i) and adds the keys, in order, to Controls; called
        /// from the subclass's InitializeComponent, before any KeypadBase property is set.
        /// </summary>
        protected void AddKeys(string keys, Size keySize, Func<int, Point> location)
        {
            m_buttons = new MetroPINButton[keys.Length];

            for (int i = 0; i < keys.Length; i++)
            {
                var button = new MetroPINButton();
                button.Location = location(i);
                button.Name = "button" + i;
                button.Size = keySize;
                button.TabIndex = i;
                button.Tag = keys[i];
                button.Text = keys[i].ToString();
                button.Click += ButtonClickHandler;

                m_buttons[i] = button;
                this.Controls.Add(button);
            }
        }
    }
}
