/*
 * Serves as the base for keypads built from MetroPINButton controls. ButtonClickHandler turns a
 * button click into a KeyPress carrying the char stored in that button's Tag. The font and colour
 * setters copy their value to every button in m_buttons, so the whole keypad is styled in one
 * place. m_buttons is never filled here, so it must be set before any of those setters runs,
 * because each one loops over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using OpenNETCF;

namespace CT7x.Shell.Controls
{
	public class KeypadBase : UserControl
	{
	    /// <summary>
	    /// Because it has the same name as Control.KeyPress, this event hides that one and carries
	    /// the pressed character instead of key event arguments.
	    /// </summary>
	    public event EventHandler<GenericEventArgs<char>> KeyPress;

		public KeypadBase()
		{
		    InitializeComponent();
		}

	    /// <summary>
	    /// These properties hide the base ones rather than override them, so code holding a Control
	    /// reference reads and sets the base values; only BackColor also passes its value to the
	    /// base.
	    /// </summary>
	    public Font Font
		{
			get { return m_font; }
			set
			{
				m_font = value;
				foreach (var b in m_buttons)
				{
					b.Font = m_font;
				}
			}
		}

		private Font m_font;

		public Color ForeColor
		{
			get { return m_foreColor; }
			set
			{
				m_foreColor = value;
				foreach (var b in m_buttons)
				{
					b.ForeColor = m_foreColor;
				}
			}
		}

		private Color m_foreColor;

		public Color BackColor
		{
			get { return m_backColor; }
			set
			{
				m_backColor = value;
				base.BackColor = m_backColor;
				foreach (var b in m_buttons)
				{
					b.BackColor = m_backColor;
				}
			}
		}

		private Color m_backColor;

		public Color ActiveColor
		{
			get { return m_activeColor; }
			set
			{
				m_activeColor = value;
				foreach (var b in m_buttons)
				{
					b.ActiveColor = m_activeColor;
				}
			}
		}

		private Color m_activeColor;

		protected MetroPINButton[] m_buttons;

		protected void ButtonClickHandler(object sender, EventArgs e)
		{
		    var b = sender as MetroPINButton;
			if (b == null)
			{
				if (System.Diagnostics.Debugger.IsAttached)
				{
					System.Diagnostics.Debugger.Break();
				}
				return;
			}

		    // The button's Tag must hold a boxed char, because the unboxing cast throws for any
		    // other content.
		    KeyPress.Fire(this, new GenericEventArgs<char>((char)b.Tag));
		}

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
			// 
			// KeypadBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "KeypadBase";
			this.Size = new System.Drawing.Size(357, 150);
			this.ResumeLayout(false);

		}

        private IContainer components = null;
	}
}
