/*
 * Xunit tests drive a SpecialTrackbar through its property setters and drive its handle, the
 * RoundPointer at Controls[0], by invoking its non-public mouse handlers through reflection. Each
 * test then checks the handle's position, the trackbar's Value, or pixels of off-screen renders,
 * comparing them directly or against a rebuilt expected image.
 */
namespace Dalrarel.ColorPickers
{
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using Xunit;

	public class SpecialTrackbarTests
	{
		/// <summary>
		/// The name must match a non-public instance method that takes one argument; the event is a
		/// single left click at (x, 5).
		/// </summary>
		static void Mouse(RoundPointer pt, string name, int x)
		{
			typeof(RoundPointer).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pt, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0) });
		}

		static Bitmap Render(Control tb)
		{
			// The bitmap matches the control's size, so pixel coordinates in the asserts are
			// client coordinates.
			Bitmap b = new Bitmap(tb.Width, tb.Height);
			tb.DrawToBitmap(b, tb.ClientRectangle);
			return b;
		}

		static bool Same(Bitmap a, Bitmap b)
		{
			// Stops at the first differing pixel and reads b at a's size, so b must be at least as
			// large as a.
			for (int x = 0; x < a.Width; x++)
				for (int y = 0; y < a.Height; y++)
					if (a.GetPixel(x, y) != b.GetPixel(x, y))
						return false;
			return true;
		}

		static Bitmap WithCaption(SpecialTrackbar tb, Bitmap bare, string text)
		{
			// Rebuilds the expected caption by drawing text centered in a strip from y 6, in the
			// control's font and ForeColor, over a copy of the caption-free render.
			Bitmap b = (Bitmap)bare.Clone();
			StringFormat f = new StringFormat();
			f.Alignment = StringAlignment.Center;
			using (Graphics g = Graphics.FromImage(b))
				g.DrawString(text, tb.Font, new SolidBrush(tb.ForeColor), new RectangleF(0, 6, tb.Width, 6 + tb.Font.Height), f);
			return b;
		}

		[Fact]
		public void ValueFromCodeMovesTheHandleWithinMinAndMax()
		{
			SpecialTrackbar tb = new SpecialTrackbar();
			tb.PointerWidth = 20;
			RoundPointer pt = (RoundPointer)tb.Controls[0];
			tb.Max = 150;
			tb.Min = 50;
			tb.Value = 100;
			Assert.Equal(118, pt.Left);
			// Releasing the mouse must not recompute Value from where the handle sits.
			Mouse(pt, "OnMouseUp", 0);
			Assert.Equal(100, tb.Value);
			tb.Value = 150;
			Assert.Equal(235, pt.Left);
			tb.Value = 50;
			Assert.Equal(0, pt.Left);
			// Both out-of-range values are expected to be ignored, so Value stays at 50 from the
			// previous step.
			tb.Value = 151;
			tb.Value = 49;
			Assert.Equal(50, tb.Value);
			Assert.Equal(0, pt.Left);
			tb.Max = 100000;
			tb.Value = 100000;
			Mouse(pt, "OnMouseUp", 0);
			Assert.Equal(100000, tb.Value);
		}

		[Fact]
		public void MinAndMaxIgnoreAnEmptyRange()
		{
			SpecialTrackbar tb = new SpecialTrackbar();
			// Min is still 0 here, so Max = 0 would be an empty range and is ignored; Min = 100
			// then meets Max 100 and is ignored too.
			tb.Max = 0;
			tb.Min = 100;
			Assert.Equal(0, tb.Min);
			Assert.Equal(100, tb.Max);
			tb.Max = 200;
			tb.Value = 150;
			Assert.Equal(111, tb.Controls[0].Left);
		}

		[Fact]
		public void DragMovesTheHandleAndTheValueFollows()
		{
			SpecialTrackbar tb = new SpecialTrackbar();
			tb.PointerWidth = 20;
			RoundPointer pt = (RoundPointer)tb.Controls[0];
			int ends = 0;
			pt.EndDrag += () => ends++;
			// No button is down yet, so this move must neither shift the handle nor raise EndDrag.
			Mouse(pt, "OnMouseMove", 100);
			Assert.Equal(0, pt.Left);
			Assert.Equal(0, ends);
			Mouse(pt, "OnMouseDown", 0);
			Mouse(pt, "OnMouseMove", 100);
			Assert.Equal(100, pt.Left);
			Assert.Equal(43, tb.Value);
			Mouse(pt, "OnMouseMove", 140);
			// Both moves are expected to leave the handle at 100.
			Mouse(pt, "OnMouseMove", -105);
			Assert.Equal(100, pt.Left);
			Mouse(pt, "OnMouseMove", -103);
			Assert.Equal(0, tb.Value);
			Mouse(pt, "OnMouseUp", 0);
			// The four moves during the drag plus the release give the five expected raises.
			Assert.Equal(5, ends);
			Mouse(pt, "OnMouseMove", 20);
			Assert.Equal(-3, pt.Left);
		}

		[Fact]
		public void ResizePlacesTheHandleAgain()
		{
			SpecialTrackbar tb = new SpecialTrackbar();
			tb.Value = 50;
			tb.Size = new Size(500, 100);
			Assert.Equal(177, tb.Controls[0].Left);
			Assert.Equal(50, tb.Controls[0].Top);
		}

		[Fact]
		public void PaintsBorderLineAndTicks()
		{
			SpecialTrackbar tb = new SpecialTrackbar();
			tb.ForeColor = Color.Red;
			tb.LineColor = Color.Blue;
			Bitmap b = Render(tb);
			Assert.Equal(Color.Red.ToArgb(), b.GetPixel(0, 10).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(201, 22).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(198, 20).ToArgb());
			// With no border, pixel (0, 10) loses ForeColor, and Max 240 moves the line pixels
			// checked below.
			tb.BorderWidth = 0;
			tb.Max = 240;
			b = Render(tb);
			Assert.NotEqual(Color.Red.ToArgb(), b.GetPixel(0, 10).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(200, 25).ToArgb());
			Assert.NotEqual(Color.Blue.ToArgb(), b.GetPixel(200, 23).ToArgb());
		}

		[Fact]
		public void CaptionShowsValueOrPercentage()
		{
			SpecialTrackbar tb = new SpecialTrackbar();
			tb.Max = 200;
			tb.Min = 100;
			tb.Value = 150;
			tb.ShowPregress = false;
			Bitmap bare = Render(tb);
			tb.ShowPregress = true;
			Assert.False(Same(bare, Render(tb)));
			// Value 150 in the range 100 to 200 gives (150 - 100) / (200 - 100) = 50%.
			Assert.True(Same(WithCaption(tb, bare, "50%"), Render(tb)));
			tb.ShowPercent = false;
			Assert.True(Same(WithCaption(tb, bare, "150"), Render(tb)));
		}

		[Fact]
		public void AlphaOutsideZeroTo255IsIgnored()
		{
			SpecialTrackbar tb = new SpecialTrackbar();
			Bitmap before = Render(tb);
			tb.Alpha = -1;
			tb.Alpha = 256;
			Assert.True(Same(before, Render(tb)));
			tb.Alpha = 255;
			// Only 255, inside 0 to 255, is expected to change the render.
			Assert.False(Same(before, Render(tb)));
		}

		[Fact]
		public void PointerStyleShapesTheHandle()
		{
			SpecialTrackbar tb = new SpecialTrackbar();
			tb.PointerWidth = 12;
			tb.PointerHeight = 20;
			tb.PointerBackColor = Color.Orange;
			Bitmap b = Render(tb.Controls[0]);
			Assert.Equal(new Size(12, 20), b.Size);
			Assert.Equal(Color.Orange.ToArgb(), b.GetPixel(11, 19).ToArgb());
		}
	}
}
