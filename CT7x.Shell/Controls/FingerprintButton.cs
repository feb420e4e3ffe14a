/*
 * Draws an enrolment tile whose look follows Content: an empty frame, an add tile with a plus
 * icon, a fingerprint tile naming the finger in PrintID, or a face scan tile. Setting Content or
 * PrintID, or toggling Enabled, disposes the cached up and down bitmaps and invalidates. The next
 * paint then calls BuildBuffers, which picks the builder for the current Content. Mouse down shows
 * the down bitmap, or the up bitmap when a content has none, and mouse up or losing focus returns
 * to the up look.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CT7x.Shell.Constants;
using CT7x.Shell.Properties;

namespace CT7x.Shell.Controls
{
	public class FingerprintButton : AudibleClickControl
	{
		public enum ButtonContent
		{
			Empty,
			Add,
			Fingerprint,
			FaceScan,
			FaceScanLocked,
			AddFaceScan
		}

		private ButtonContent m_buttonContent;
        /// <summary>
        /// Fixed left edge, in pixels, of the caption on the fingerprint and face scan tiles.
        /// </summary>
        const int TextLeft = 75;

	    public override Color BackColor
		{
			get;
	        set;
		}

		public override Color ForeColor
		{
			get;
		    set;
		}

		public ButtonState ButtonState { get; private set; }

	    private FingerID m_printID = FingerID.Unknown;
		private Bitmap m_downBuffer;
		private Bitmap m_upBuffer;

		public FingerprintButton()
		{
			InitializeComponent();
		}

	    /// <summary>
	    /// Unlike PrintID, setting the same value again still discards and invalidates the bitmaps.
	    /// </summary>
	    public ButtonContent Content
		{
			get { return m_buttonContent; }
			set
			{
				m_buttonContent = value;
				ResetBuffers();
			}
		}

		public FingerID PrintID
		{
			get { return m_printID; }
			set
			{
				if (m_printID == value) return;
				m_printID = value;
				ResetBuffers();
			}
		}

		private void ResetBuffers()
		{
			ResetBuffers(true);
		}

		/// <summary>
		/// Disposes both bitmaps, then invalidates only on the control's own thread. From another
		/// thread the bitmaps are just cleared and are rebuilt on the next paint, and any exception
		/// from the check or the invalidate is swallowed.
		/// </summary>
		private void ResetBuffers(bool invalidate)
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
			try
			{
				if (!InvokeRequired)
				{
					Invalidate();
				}
			}
			catch { }
		}

		private void BuildBuffers()
		{
			// Add passes one icon for both states, and FaceScan and FaceScanLocked share a builder
			// that reads Content again to choose the caption.
			switch (Content)
			{
				case ButtonContent.Empty:
					BuildEmptyContent();
					break;
				case ButtonContent.Add:
					BuildAddContent(Resources.Add_Employee_Icon1, Resources.Add_Employee_Icon1);
					break;
				case ButtonContent.Fingerprint:
					BuildFingerprintContent();
					break;
				case ButtonContent.FaceScan:
				case ButtonContent.FaceScanLocked:
					BuildFaceScanContent();
					break;
				case ButtonContent.AddFaceScan:
					BuildAddContent(Resources.face_add_up, Resources.face_add_down);
					break;
			}
		}

		private void BuildEmptyContent()
		{
			// Only an up bitmap is built: at the default 206 by 64 size, a black 202 by 60 fill at
			// (2, 2) inside a white 2-pixel frame. The down buffer stays null, so OnPaint shows
			// this same look while pressed.
			m_upBuffer = new Bitmap(Width, Height);
			using (var g = Graphics.FromImage(m_upBuffer))
			{
				g.Clear(Color.White);
				using (var bBrush = new SolidBrush(Color.Black))
				{
					g.FillRectangle(bBrush, 2, 2, Width - 4, Height - 4);
				}
			}
			m_downBuffer = null;
		}

		private void BuildAddContent(Image upIcon, Image downIcon)
		{
			m_upBuffer = new Bitmap(Width, Height);
			using (var g = Graphics.FromImage(m_upBuffer))
			{
				g.Clear(Color.FromArgb(163, 163, 163));
				g.DrawImage(upIcon, 0, 0);
				 var plusImage = Resources.add_on_grey;
                 // Centres the plus icon in the area right of x 65; at width 206 its left edge is
                 // 65 + 141 / 2 - w / 2, which is 135 - w / 2 with integer division.
                 g.DrawImage(plusImage, 65 + (Size.Width - 65) / 2 - plusImage.Width / 2,
                     Height / 2 - plusImage.Height / 2);
			}

			m_downBuffer = new Bitmap(Width, Height);
			using (var g = Graphics.FromImage(m_downBuffer))
			{
				g.Clear(Color.FromArgb(22, 178, 255));
			    g.DrawImage(downIcon, 0, 0);
                var plusImage = Resources.add_fingerprint_icon_on;
			    g.DrawImage(plusImage, 65 + (Size.Width - 65) / 2 - plusImage.Width / 2,
			        Height / 2 - plusImage.Height / 2);
			}
		}

		/// <summary>
		/// Rebuilds at once because the fingerprint tile uses different colours when disabled. The
		/// buffers it replaces are disposed first.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			ResetBuffers();
			// Rebuilding here leaves the up buffer set, so the repaint that ResetBuffers requested
			// reuses these bitmaps instead of building them again.
			BuildBuffers();
		}

		private void BuildFingerprintContent()
		{
			using (var sBrush = new SolidBrush(ForeColor))
			{
				m_upBuffer = new Bitmap(Width, Height);
				using (var g = Graphics.FromImage(m_upBuffer))
				{
					// Enabled picks the green background and icon, and disabled picks grey.
					if (Enabled)
					{
						g.Clear(Color.FromArgb(89, 204, 47));
                        g.DrawImage(Resources.Add_Employee_Icon2, 0, 0);
					}
					else
					{
						g.Clear(Color.FromArgb(163, 163, 163));
					    g.DrawImage(Resources.Add_Employee_Icon1, 0, 0);
					}
                    var fingerName = EnumHelper.GetDescription(PrintID);
					// Thumbs use their description alone, and every other finger gets " Finger"
					// appended.
					if (PrintID != FingerID.RightThumb && PrintID != FingerID.LeftThumb)
					{
						fingerName += " Finger";
					}
					// Centres the caption vertically: a 64-pixel-high tile with a 20-pixel-high
					// caption puts its top at 22.
					var textSize = g.MeasureString(fingerName, Font);
					g.DrawString(fingerName, Font, sBrush,
						TextLeft, 
						(Height - textSize.Height) / 2);

				}

				// The pressed look is the up bitmap shrunk into the area inset by 2 pixels, so at
				// 206 by 64 it fills 202 by 60 at (2, 2) inside a black frame.
				m_downBuffer = new Bitmap(Width, Height);
				using (var g = Graphics.FromImage(m_downBuffer))
				{
					g.Clear(Color.Black);
					g.DrawImage(m_upBuffer,
						new Rectangle(2, 2, Width - 4, Height - 4),
						new Rectangle(0, 0, Width, Height),
						GraphicsUnit.Pixel);
				}
			}
		}

		/// <summary>
		/// An enrolled face: green tile with the face icon and "Face Scan", plus "(Locked)" when
		/// the template stays on this clock. It keeps the green look when disabled, since the face
		/// settings view disables it to show the state only.
		/// </summary>
		private void BuildFaceScanContent()
		{
			using (var sBrush = new SolidBrush(ForeColor))
			{
				m_upBuffer = new Bitmap(Width, Height);
				using (var g = Graphics.FromImage(m_upBuffer))
				{
					g.Clear(Color.FromArgb(89, 204, 47));
					g.DrawImage(Resources.face_icon_green, 0, 0);
					var text = (Content == ButtonContent.FaceScanLocked) ? "Face Scan (Locked)" : "Face Scan";
					var textSize = g.MeasureString(text, Font);
					g.DrawString(text, Font, sBrush, TextLeft, (Height - textSize.Height) / 2);
				}

				m_downBuffer = new Bitmap(Width, Height);
				using (var g = Graphics.FromImage(m_downBuffer))
				{
					g.Clear(Color.Black);
					g.DrawImage(m_upBuffer,
						new Rectangle(2, 2, Width - 4, Height - 4),
						new Rectangle(0, 0, Width, Height),
						GraphicsUnit.Pixel);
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
			    // Empty content builds no down bitmap, so the up bitmap is shown instead.
			    if (m_downBuffer != null)
			    {
			        e.Graphics.DrawImage(m_downBuffer, 0, 0);
			    }
			    else
			    {
                    e.Graphics.DrawImage(m_upBuffer, 0, 0);  
			    }
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Do nothing.  Save that PPC Poo!
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A disabled button never enters the down state, so it never draws the pressed look.
			if (Enabled)
			{
				ButtonState = ButtonState.Down;
				Refresh();
			}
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
			// The bitmaps are released whether or not disposing is true.
			ResetBuffers(false);
			base.Dispose(disposing);
		}

		private IContainer components = null;

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// EmployeeButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "EmployeeButton";
			this.Size = new System.Drawing.Size(206, 64);
			this.ResumeLayout(false);
		}
	}
}
