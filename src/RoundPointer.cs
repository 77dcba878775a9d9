/*
 * A handle dragged sideways inside its parent, which is cast to SpecialTrackbar and so must be
 * one. Mouse down arms dragging, each armed move shifts it and raises EndDrag, and mouse up
 * disarms it and raises EndDrag again.
 */
namespace Dalrarel.ColorPickers
{
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	public class RoundPointer : UserControl
	{
		private bool CanDrag;
		public delegate void OnEndDragDelegate();
		private OnEndDragDelegate endDragHandler;
		public event OnEndDragDelegate EndDrag
		{
  			[MethodImpl(MethodImplOptions.Synchronized)]
  			add
			{
				endDragHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				endDragHandler -= value;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (CanDrag)
			{
				// Moves are kept only while the resulting center stays between 6 pixels and the
				// parent's inner right border.
				if (e.X + Left + ClientRectangle.Width / 2 > 6)				
					if (e.X + Left + ClientRectangle.Width / 2 < Parent.Width - ((SpecialTrackbar)Parent).BorderWidth)
						Location = new Point(e.X + Left, Top);
					
					
				Invalidate();
				if (endDragHandler != null)
					endDragHandler();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			CanDrag = false;
			if (endDragHandler != null)
				endDragHandler();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			CanDrag = true;
		}
	}
}
