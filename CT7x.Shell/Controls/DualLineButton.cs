/*
 * Draws a bordered button with a centred main caption and a smaller second caption, caching one
 * bitmap for the released look and one for the pressed look. Changing either caption or the active
 * colour, or resizing, disposes both bitmaps, and the next paint rebuilds them from the current
 * colours, fonts and border width. Mouse down and mouse up flip ButtonState and repaint at once,
 * and painting just copies the cached bitmap that matches that state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace CT7x.Shell.Controls
{
	public class DualLineButton : AudibleClickControl
	{
		public ButtonState ButtonState { get; private set; }

	    public override Color ForeColor { get; set; }

	    public override Color BackColor { get; set; }

	    public int BorderWidth { get; set; }

		/// <summary>
		/// Both bitmaps are built together and cleared together, so OnPaint tests only the up
		/// buffer.
		/// </summary>
		private Bitmap m_downBuffer;
		private Bitmap m_upBuffer;

		public DualLineButton()
		{
			InitializeComponent();
			ForeColor = Color.White;
			BackColor = Color.Black;
			BorderWidth = 2;
		}

		protected override void OnResize(EventArgs e)
		{
			ResetBuffers();
			base.OnResize(e);
		}

		private Color m_activeColor;
		private string m_text;
		private string m_secondaryText;

	    public string Text
		{
			get { return m_text; }
			set
			{
				// Skipping an unchanged value keeps the cached bitmaps and avoids a repaint.
				if (Text == value) return;
				m_text = value;
				ResetBuffers();
				Refresh();
			}
		}

		public string SecondaryText
		{
			get { return m_secondaryText; }
			set
			{
				if (SecondaryText == value) return;
				m_secondaryText = value;
				ResetBuffers();
			}
		}

		public Color ActiveColor
		{
			get { return m_activeColor; }
			set
			{
				if (value == ActiveColor) return;
				m_activeColor = value;
				ResetBuffers();
			}
		}

		/// <summary>
		/// Only disposes and clears the cached bitmaps; OnPaint rebuilds them at their current size
		/// when it finds the up buffer null, which is why OnResize calls this.
		/// </summary>
		private void ResetBuffers()
		{
			lock (this)
			{
				if (m_upBuffer != null)
				{
					m_upBuffer.Dispose();
					m_upBuffer = null;
				}
				if (m_downBuffer != null)
				{
					m_downBuffer.Dispose();
					m_downBuffer = null;
				}
			}
		}

	    public Font SecondaryFont { get; set; }

	    protected virtual void BuildBuffers()
		{
			using (var textBrush = new SolidBrush(ForeColor))
			using (var backBrush = new SolidBrush(BackColor))
			using (var activeBrush = new SolidBrush(ActiveColor))
			{
				m_upBuffer = new Bitmap(Width, Height);
				m_downBuffer = new Bitmap(Width, Height);

				using (var upGraph = Graphics.FromImage(m_upBuffer))
				using (var dnGraph = Graphics.FromImage(m_downBuffer))
				{
					// Clearing to ForeColor and then filling the inset rectangle leaves a
					// ForeColor frame BorderWidth pixels wide; with the default 2 on a 100 by 60
					// control, the fill is 96 by 56 at (2, 2).
					upGraph.Clear(ForeColor);
					dnGraph.Clear(ForeColor);

					upGraph.FillRectangle(backBrush, BorderWidth, BorderWidth, Width - 2 * BorderWidth, Height - 2 * BorderWidth);
					dnGraph.FillRectangle(activeBrush, BorderWidth, BorderWidth, Width - 2 * BorderWidth, Height - 2 * BorderWidth);

					var textSize = upGraph.MeasureString(Text, Font);
					// Centres the main caption horizontally; its top and the second caption's
					// position are fixed pixel offsets that do not follow the control's height.
					float x = (Width - textSize.Width)/2;
					int y = 43;
                    upGraph.DrawString(Text??string.Empty, Font, textBrush, x, y);
					dnGraph.DrawString(Text ?? string.Empty, Font, textBrush, x, y);

					textSize = upGraph.MeasureString(SecondaryText, SecondaryFont);
					x = 18;
				    y = 105;
                    upGraph.DrawString(SecondaryText ?? string.Empty, SecondaryFont, textBrush, x, y);
					dnGraph.DrawString(SecondaryText ?? string.Empty, SecondaryFont, textBrush, x, y);
				}
			}
			
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_upBuffer == null) BuildBuffers();

			if (ButtonState == ButtonState.Up)
			{
				e.Graphics.DrawImage(m_upBuffer, 0, 0);
			}
			else
			{
				e.Graphics.DrawImage(m_downBuffer, 0, 0);
			}
		}

		/// <summary>
		/// Nothing is lost by skipping the erase, because OnPaint covers the whole client area with
		/// a full-size bitmap.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Do nothing.  Save that PPC Poo!
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			// Squash the framework behavior
		    base.OnClick(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			ButtonState = ButtonState.Down;
			Refresh();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			ButtonState = ButtonState.Up;
			Refresh();
			base.OnMouseUp(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			// Returning to Up when focus leaves keeps the button from staying drawn pressed if no
			// mouse-up arrives.
			ButtonState = ButtonState.Up;
			Refresh();
			base.OnLostFocus(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				ResetBuffers();
			}
			base.Dispose(disposing);
		}

		private IContainer components = null;

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
	}
}
