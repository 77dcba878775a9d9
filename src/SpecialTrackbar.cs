/*
 * Draws a horizontal slider and keeps a child RoundPointer in step with Value. Setting Value moves
 * the handle through PlacePointer, while dragging the handle calls End through EndDrag to turn its
 * position back into Value without moving it. Both directions and OnPaint share one track that
 * starts 5 + BorderWidth pixels in and spans Width - 10 - BorderWidth pixels.
 */
namespace Dalrarel.ColorPickers
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	public class SpecialTrackbar : UserControl
	{
		public int BorderWidth {
			get{return _BorderWidth;}
			set{
				_BorderWidth = value;
				Invalidate();
			}
		}
		public int Alpha {
			get{ return _alpha;}
			set{
				// Values outside 0 to 255 are ignored, since this is the alpha passed to
				// Color.FromArgb in OnPaint.
				if(value >= 0 && value < 256){
					_alpha = value;
					Invalidate();
				}
			}
		}
		public bool ShowPregress {
			get {return _ShowPregress;}
			set{
				_ShowPregress = value;
				Invalidate();
			}
		}
		
		public bool ShowPercent{
			get {return _ShowPercent;}
			set{
				_ShowPercent = value;
				Invalidate();
			}
		}
		
		public Color _LineColor = Color.BlueViolet;
		public Color LineColor {
			get {return _LineColor;}
			set {_LineColor = value;}
		}
		private int _value = 0;
		public int Value{
			get { return _value;}
			set{
				// Both bounds are inclusive: with Min 0 and Max 100, 0 to 100 are accepted and
				// other values are silently ignored.
				if(value <= _max && value >= _min)
				{
					_value = value;
		
					Invalidate();
					PlacePointer();
				}
			}
		}
		
		private int _max = 100;
		public int Max{
			get { return _max;}
			set {
				// Max stays above Min and Min below Max, so the range is at least 1 and the
				// divisions by it in End, PlacePointer and OnPaint never divide by zero.
				if (value > _min)
				{
					_max = value;
					Invalidate();
				}				
			}
		}
		private int _min = 0;
		public int Min{
			get { return _min;}
			set {
				if (value < _max)
				{
					_min = value;
					Invalidate();
				}
			}
		}
		private RoundPointer pt = new RoundPointer();
		public Color PointerBackColor{
			get {return pt.BackColor;}
			set{
				pt.BackColor = value;
				pt.Invalidate();				
			}
		}
		public int PointerWidth{
			get { return pt.Width;}
			set{
				pt.Width = value;
				pt.Invalidate();				
			}
		}
		public int PointerHeight{
			get { return pt.Height;}
			set{
				pt.Height = value;
				pt.Invalidate();				
			}
		}
		public Color PointerForeColor{
			get {return pt.ForeColor;}
			set{
				pt.ForeColor = value;
				pt.Invalidate();				
			}
		}

		private bool _ShowPregress = true;
		private bool _ShowPercent = true;
		
		private int _alpha = 150;
		
		private int _BorderWidth = 5;
		
		public SpecialTrackbar()
		{
			InitializeComponent();
			Invalidate();
			
			pt.Top = Height / 2;
			pt.Left = 0;
			// End runs on every drag move and on every mouse up over the handle.
			pt.EndDrag += End;
			
			Controls.Add(pt);
		}
		
		void InitializeComponent()
		{
			Name = "SpecialTrackbar";
			Size = new System.Drawing.Size(250,60);
		}
		
		/// <summary>
		/// Inverts the handle position into a value over the track width. Example: width 250,
		/// border 5, range 100 gives 2.35 pixels per unit; a handle center at x = 127 gives Min +
		/// (127 - 10) / 2.35 ≈ Min + 50, kept within Min and Max.
		/// </summary>
		private void End()
		{
			int width = Width - 10 - _BorderWidth;
			
			int i = _max - _min;
			decimal v;
			
			
			v = (decimal)width / (decimal)i;
			

					// Convert.ToInt32 rounds the decimal to the nearest integer, and the clamp
					// keeps a handle dragged past the ends at Min or Max.
					int value = Math.Max(_min, Math.Min(_max, _min + Convert.ToInt32((pt.Left - _BorderWidth - 5 + pt.ClientRectangle.Width / 2) / v)));
					if(value != _value)
					{
						_value = value;
						Invalidate();
					}
		}
		// Handle center sits on the track where End reads the value back. Example: Min 0, range
		// 100, width 250, border 5: value 50 puts the center at 10 + 117.5.
		private void PlacePointer()
		{
			pt.Left = Convert.ToInt32((decimal)(_value - _min) * (Width - 10 - _BorderWidth) / (_max - _min)) + 5 + _BorderWidth - pt.ClientRectangle.Width / 2;
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The track width depends on Width, so the handle is re-placed for the current Value;
			// Invalidate(true) repaints the handle too.
			PlacePointer();
			pt.Top = Height / 2;
			Invalidate(true);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			int width = Width - 10 - _BorderWidth;
			int height = Height - 10 - _BorderWidth;
			
			int i = _max - _min;
			decimal v;
			
			
			v = (decimal)width / (decimal)i;
			
			// Vertical gradient from BackColor to ForeColor at the Alpha opacity.
			using(LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle,BackColor,Color.FromArgb(_alpha,ForeColor),90,false))
				e.Graphics.FillRectangle(brush,ClientRectangle);
			
			if(_BorderWidth > 0)
				using(Pen border = new Pen(ForeColor,_BorderWidth))
					e.Graphics.DrawRectangle(border,ClientRectangle);
				
			// The track sits at half of Height - 10 - BorderWidth: with Height 60 and border 5
			// that is y = 22.
			using(Pen line = new Pen(LineColor,2))
				e.Graphics.DrawLine(line,5 + _BorderWidth,height / 2,5 + _BorderWidth + width,height / 2);
			
			// Ticks are drawn only above one pixel per unit: width 235 over range 100 gives 2.35
			// and 100 ticks, while range 300 gives none.
			if(v > 1){
			using(Pen tick = new Pen(LineColor,1))
			for( int k = 0 ; k < i ; k++)
			{
				e.Graphics.DrawLine(tick,5 + _BorderWidth + Convert.ToInt16(k * v),height / 2 - 3 ,5 + _BorderWidth + Convert.ToInt16(k * v), height / 2);
			}
			}
			
			if(_ShowPregress){
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				using(SolidBrush text = new SolidBrush(ForeColor))
				if(!_ShowPercent)
				e.Graphics.DrawString(Value.ToString(),Font,text,new RectangleF(0,_BorderWidth + 1,Width,_BorderWidth + 1 + Font.Height),format);
				else
				e.Graphics.DrawString(((decimal)(Value - _min) * 100 / (_max - _min)).ToString() + "%",Font,text,new RectangleF(0,_BorderWidth + 1,Width,_BorderWidth + 1 + Font.Height),format);
			}
		}
	}
}
