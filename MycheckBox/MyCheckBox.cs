using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace MycheckBox
{
	public class MyCheckBox : Control
	{
		#region Constructor & Destructor
		public MyCheckBox()
		{
			this.components = null;
			InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Check state
		private bool bChecked = false;

		/// <summary>
		/// True while the box is ticked. Setting it repaints the box.
		/// </summary>
		public bool Checked
		{
			get { return bChecked; }
			set { bChecked = value; this.Invalidate(); }
		}

		/// <summary>
		/// The same state under the name the designer code also sets.
		/// </summary>
		public bool CheckState
		{
			get { return Checked; }
			set { Checked = value; }
		}

		// A click toggles the tick.
		protected override void OnClick(EventArgs e)
		{
			this.Checked = !this.Checked;
			base.OnClick(e);
		}
		#endregion

		#region Paint the control
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Rectangle b = new Rectangle(0, 0, this.Width-1, this.Height-1);
			using(Pen p = new Pen(this.ForeColor, 2))
			{
				e.Graphics.DrawRectangle(p, b);
				if(bChecked)
				{
					e.Graphics.DrawLines(p, new Point[] {
						new Point(b.Width/5, b.Height/2),
						new Point(b.Width*2/5, b.Height*4/5),
						new Point(b.Width*4/5, b.Height/5) });
				}
			}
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
