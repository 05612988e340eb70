using System.Drawing;

internal sealed class PathAdapter : SvgPathWalker
{
	private IGraphicsState3 state;
	
	internal PathAdapter(IGraphicsState3 state)
	{
		this.state = state;
	}

	/// <summary>
	/// Coordinates pass through unchanged; no transform is applied here.
	/// </summary>
	protected override void OnMoveTo(PointF point)
	{
		state.MoveTo(point.X, point.Y);
	}

	protected override void OnLineTo(PointF point)
	{
		state.LineTo(point.X, point.Y);
	}

	protected override void OnCurveTo(PointF control1, PointF control2, PointF end)
	{
		state.CurveTo(control1.X, control1.Y, control2.X, control2.Y, end.X, end.Y);
	}

	protected override void OnClosePath()
	{
		state.ClosePath();
	}
}
