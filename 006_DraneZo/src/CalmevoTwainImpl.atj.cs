/// <summary>
/// Forwards drawing calls to the wrapped IPathBuilder7 and narrows each coordinate to float.
/// AddSection closes the current figure before moving to a new start point, AddRow draws a line,
/// AddCell draws a cubic curve, and Close closes the figure.
/// </summary>
internal sealed class RenderAdapter : IElementBuilder, ApplyContext
{
	private IPathBuilder7 pathBuilder;

	public RenderAdapter(IPathBuilder7 pathBuilder)
	{
		this.pathBuilder = pathBuilder;
	}

	public void AddSection(Point2D3 point)
	{
		pathBuilder.CloseFigure();
		pathBuilder.MoveTo((float)point.GetX(), (float)point.GetY());
	}

	public void AddRow(Point2D2 point)
	{
		pathBuilder.LineTo((float)point.GetX(), (float)point.GetY());
	}

	public void AddCell(Transform2D curve)
	{
		pathBuilder.CurveTo((float)curve.GetX1(), (float)curve.GetY1(), (float)curve.GetX2(), (float)curve.GetY2(), (float)curve.GetX3(), (float)curve.GetY3());
	}

	public void Close()
	{
		pathBuilder.CloseFigure();
	}
}
