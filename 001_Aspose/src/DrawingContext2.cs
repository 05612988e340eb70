/// <summary>
/// Holds a fill style and a line style for one drawing state; both start null and are set and read
/// only through the paired accessors, with no checks.
/// </summary>
internal sealed class DrawingContext2 : StateBase
{
	protected IPointCodec FillStyle;

	protected IPoint LineStyle;

	public DrawingContext2()
	{
	}

	public IPointCodec GetFillStyle()
	{
		return FillStyle;
	}

	public void SetFillStyle(IPointCodec c)
	{
		FillStyle = c;
	}

	public IPoint GetLineStyle()
	{
		return LineStyle;
	}

	public void SetLineStyle(IPoint c)
	{
		LineStyle = c;
	}
}
