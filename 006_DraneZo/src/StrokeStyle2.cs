using System.Drawing;

internal sealed class StrokeStyle2 : IFloatSetting, IProducer<Pen>
{
	private IByteCursor source;
	private Pen pen;
	private ITransaction fallback;
	public StrokeStyle2(IByteCursor _LColor, double _Opacity, IPageContext2 _Q)
	{
		this.source = _LColor;
		if (this.source is ImageResource)
		{
			// Image sources produce a pen from the brush. Path-evaluator sources set no pen, only
			// a fallback pattern, so Produce gives null and Width throws for them.
			this.pen = new Pen((ObjectFactory6.CreateGradient(this.source, _Opacity, RenderFlags2.None) as FillBrush).Produce);
		}
		else if (this.source is PathEvaluator)
		{
			FillBrush fill = ObjectFactory6.CreateGradientWithStops(this.source, _Opacity, RenderFlags2.None, _Q) as FillBrush;
			this.fallback = fill.GetPattern();
		}
		else
		{
			Color lcolor = (_LColor as ColorValue5).Produce;
			// Opacity is scaled from the range 0 to 1 up to 0 to 255 and the fraction cut off: 0.5
			// gives alpha 127. Values outside 0 to 1 make FromArgb throw.
			Color color = Color.FromArgb((int)(_Opacity * 255.0), lcolor.R, lcolor.G, lcolor.B);
			this.pen = new Pen(color);
		}
	}
	public StrokeStyle2(IByteCursor _LColor, double _Opacity, float _Thickness)
	{
		this.source = _LColor;
		// This overload expects a ColorValue5 source. Any other type gives null and a null
		// reference exception.
		Color lcolor = (_LColor as ColorValue5).Produce;
		Color color = Color.FromArgb((int)(_Opacity * 255.0), lcolor.R, lcolor.G, lcolor.B);
		this.pen = new Pen(color, _Thickness);
	}
	/// <summary>
	/// Returns the pattern used when the source gives no pen.
	/// </summary>
	/// <returns>  </returns>
	public ITransaction Fallback()
	{
		return this.fallback;
	}
	/// <summary>
	/// Gets the pen.
	/// </summary>
	public Pen Produce
	{
		get
		{
			return this.pen;
		}
	}
	/// <summary>
	/// SetPen will set the pen.
	/// </summary>
	/// <param name="_Value"> pen </param>
	public void SetPen(Pen _Value)
	{
		this.pen = _Value;
	}
	/// <summary>
	/// Gets the colour source of the stroke.
	/// </summary>
	public IByteCursor Source
	{
		get
		{
			return this.source;
		}
	}

	/// <summary>
	/// Gets or sets the thickness of the pen.
	/// </summary>
	public float Width
	{
		get
		{
			return this.pen.Width;
		}
		set
		{
			this.pen.Width = value;
		}
	}
	public void Apply(IPathBuilder7 builder, float x, float y)
	{
	}
}
