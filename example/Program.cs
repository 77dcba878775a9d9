/*
 * Builds a form holding one trackbar with an orange pointer of 12 by 20 pixels, then runs it.
 */
namespace Dalrarel.ColorPickers
{
	using System.Drawing;
	using System.Windows.Forms;

	static class Program
	{
		static void Main()
		{
			Form form = new Form();
			SpecialTrackbar trackbar = new SpecialTrackbar();
			trackbar.PointerWidth = 12;
			trackbar.PointerHeight = 20;
			trackbar.PointerBackColor = Color.Orange;
			form.Controls.Add(trackbar);
			Application.Run(form);
		}
	}
}
