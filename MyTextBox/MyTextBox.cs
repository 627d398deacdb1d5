using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MyTextBox
{
	public class MyTextBox : Label
	{
		#region Constructor & Destructor
		public MyTextBox()
		{
			this.components = null;
			InitializeComponent();
			// UserPaint makes OnPaint run for this control.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);

			Rectangle b = this.ClientRectangle;
			// Height/4 is integer division before widening to float, so a height of 23 gives a
			// corner size of 5, not 5.75.
			float l = this.Height/4;
			using (GraphicsPath p = RoundRect(b, l))
				this.Region = new Region(p);
		}
		
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Paint the control
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Rectangle b = this.ClientRectangle;
			float l = this.Height/4;
			// The region is rebuilt on every paint, so the clipped shape follows the current size
			// after a resize. The path and the region that it replaces are freed.
			Region old = this.Region;
			using (GraphicsPath p = RoundRect(b, l))
				this.Region = new Region(p);
			if (old != null) old.Dispose();
		}

		// The designer sets the size after the constructor; a region set before the window
		// exists is the one that Mono keeps.
		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);
			Region old = this.Region;
			using (GraphicsPath p = RoundRect(this.ClientRectangle, this.Height/4))
				this.Region = new Region(p);
			if (old != null) old.Dispose();
		}
		#endregion

		#region Create the path
		/// <summary>
		/// Each corner is a Bezier pulled toward the rectangle's corner point, and c is both the
		/// corner's width and its height.
		/// </summary>
		private GraphicsPath RoundRect(RectangleF r, float c)
		{
			float x = r.X, y = r.Y, w = r.Width, h = r.Height;

			GraphicsPath p = new GraphicsPath();
			p.AddBezier(x, y+c, x, y, x+c, y, x+c, y);
			p.AddLine(x+c, y, x+w-c, y);
			p.AddBezier(x+w-c, y, x+w, y, x+w, y+c, x+w, y+c);
			p.AddLine(x+w, y+c, x+w, y+h-c);
			p.AddBezier(x+w, y+h-c, x+w, y+h, x+w-c, y+h, x+w-c, y+h);
			p.AddLine(x+w-c, y+h, x+c, y+h);
			p.AddBezier(x+c, y+h, x, y+h, x, y+h-c, x, y+h-c);
			p.AddLine(x, y+h-c, x, y+c);
			// An open figure gives an empty region under libgdiplus.
			p.CloseFigure();
			return p;
		}
		#endregion

		#region Component Designer generated code
		// Required designer variable.
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
