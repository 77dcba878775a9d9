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
			get{ return _a;}
			set{
				if(value > 0 && value < 256){
					_a = value;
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
					// Handle position scales the value across the width minus 2. Example: value
					// 50, width 250, range 100 gives Left = 124.
					pt.Left = _value * (Width - 2) / (_max - _min);
				}
			}
		}
		
		private int _max = 100;
		public int Max{
			get { return _max;}
			set {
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
		
		private int _a = 150;
		
		private int _BorderWidth = 5;
		
		public SpecialTrackbar()
		{
			InitializeComponent();
			Invalidate();
			
			pt.Top = Height / 2;
			pt.Left = 0;
			// Handle moves and releases recompute Value from the handle's position.
			pt.EndDrag += new RoundPointer.OnEndDragDelegate(End);
			
			Controls.Add(pt);
		}
		
		void InitializeComponent()
		{
			Name = "SpecialTrackbar";
			Size = new System.Drawing.Size(250,60);
		}
		
		/// <summary>
		/// Inverts the handle position into a value over the track width. Example: width 250,
		/// border 5, range 100 gives 2.35 pixels per unit; a handle center at x = 127 gives (127 -
		/// 10) / 2.35 ≈ 50.
		/// </summary>
		private void End()
		{
			int width = Width - 10 - _BorderWidth;
			
			int i = _max - _min;
			decimal v;
			
			
			v = (decimal)width / (decimal)i;
			

					if(Convert.ToInt16((decimal)(pt.Left - _BorderWidth - 5 + pt.ClientRectangle.Width / 2) / v) != _value)
					{
						// Writes the field directly, so the range check in Value is bypassed.
						_value = Convert.ToInt16((decimal)(pt.Left - _BorderWidth - 5 + pt.ClientRectangle.Width / 2) / v);
						Invalidate();
					}
		}
		protected override void OnResize(EventArgs e)
		{
		
			pt.Left = _value * (Width - 2) / (_max - _min);
			pt.Top = Height / 2;
			Invalidate(true);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// Track spans from 5 + border to 5 + border + width, matching the span used in End.
			int width = Width - 10 - _BorderWidth;
			int height = Height - 10 - _BorderWidth;
			
			int i = _max - _min;
			decimal v;
			
			
			v = (decimal)width / (decimal)i;
			
			e.Graphics.FillRectangle(new LinearGradientBrush(ClientRectangle,BackColor,Color.FromArgb(_a,ForeColor),90,false),ClientRectangle);
			
			if(_BorderWidth > 0)
				e.Graphics.DrawRectangle(new Pen(ForeColor,_BorderWidth),ClientRectangle);
				
			e.Graphics.DrawLine(new Pen(LineColor,2),5 + _BorderWidth,height / 2,5 + _BorderWidth + width,height / 2);
			
			// Ticks are drawn only when they are more than one pixel apart.
			if(v > 1){
			for( int k = 0 ; k < i ; k++)
			{
				e.Graphics.DrawLine(new Pen(LineColor,1),5 + _BorderWidth + Convert.ToInt16((decimal)k * v),height / 2 - 3 ,5 + _BorderWidth + Convert.ToInt16((decimal)k * v), height / 2);
			}
			}
			
			if(_ShowPregress){
				StringFormat k = new StringFormat();
				k.Alignment = StringAlignment.Center;
				if(!_ShowPercent)
				e.Graphics.DrawString(Value.ToString(),Font,new SolidBrush(ForeColor),new RectangleF(0,_BorderWidth + 1,Width,_BorderWidth + 1 + Font.Height),k);
				else
				e.Graphics.DrawString(((decimal)(Value * 100) / (decimal)(_max - _min)).ToString() + "%",Font,new SolidBrush(ForeColor),new RectangleF(0,_BorderWidth + 1,Width,_BorderWidth + 1 + Font.Height),k);
			}
		}
	}
}
