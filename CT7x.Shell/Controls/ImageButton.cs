/*
 * Shows UpImage while released and DownImage while the mouse is held, switching on mouse down and
 * mouse up and repainting at once.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace CT7x.Shell.Controls
{
	public class ImageButton : AudibleClickControl
	{
		public ImageButton()
		{
			InitializeComponent();
		}

		private bool buttonDown;

	    public Image DownImage { get; set; }

	    public Image UpImage { get; set; }

	    protected override void OnPaint(PaintEventArgs e)
		{
			Image image = null;
			if (buttonDown)
			{
				image = DownImage;
			}
			else
			{
				image = UpImage;
			}

			// With no image for the current state nothing is drawn, which leaves whatever the base
			// background paint produced.
			if (image != null)
			{
				e.Graphics.DrawImage(image, 0, 0);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
		    buttonDown = true;
			Refresh();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
		    buttonDown = false;
			Refresh();
			base.OnMouseUp(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components = null;

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ImageButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "ImageButton";
			this.Size = new System.Drawing.Size(50, 50);
			this.ResumeLayout(false);

		}
	}
}
