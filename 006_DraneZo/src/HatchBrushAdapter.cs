/*
 * Produces a hatch fill from a hatch style and two paints: the background paint gives the first
 * color and the foreground paint the second, each resolved against the render context's palette
 * and layout. Both getters create a SolidColorPaint on first access when the field is null, so
 * they never return null, even after a setter was given null. Received segments go to both paints,
 * background first. A copy calls Duplicate on both paints instead of sharing them.
 */
using System.Drawing.Drawing2D;

internal sealed class HatchBrushAdapter : EvaluatorBase
{
	private IPathSegments _foregroundBrush;

	private HatchStyle _hatchStyle;

	private IPathSegments _backgroundBrush;

	public override ScaledSource GetDefaultValue(RenderContext6 context)
	{
		ColorValue9 fromColor = GetBackgroundColor(context);
		ColorValue9 toColor = GetForegroundColor(context);
		return new HatchFill(GetHatchStyle(), fromColor, toColor);
	}

	private ColorValue9 GetBackgroundColor(RenderContext6 context)
	{
		return GetBackgroundBrush().Transform(context.GetPalette(), context.GetLayout());
	}

	private ColorValue9 GetForegroundColor(RenderContext6 context)
	{
		return GetForegroundBrush().Transform(context.GetPalette(), context.GetLayout());
	}

	public override void Receive(IPathSegments segments)
	{
		GetBackgroundBrush().Receive(segments);
		GetForegroundBrush().Receive(segments);
	}

	public override EvaluatorBase CreateCopy()
	{
		HatchBrushAdapter copy = new HatchBrushAdapter();
		copy.SetHatchStyle(GetHatchStyle());
		copy.SetForegroundBrush(GetForegroundBrush().Duplicate());
		copy.SetBackgroundBrush(GetBackgroundBrush().Duplicate());
		return copy;
	}

	/// <summary>
	/// Returns only the background color, the same value GetDefaultValue passes as the hatch's
	/// first color.
	/// </summary>
	public override ColorValue9 __na5eabb8ce8e56960a87aeb7f(RenderContext6 context)
	{
		return GetBackgroundColor(context);
	}

	public HatchStyle GetHatchStyle()
	{
		return _hatchStyle;
	}

	public void SetHatchStyle(HatchStyle style)
	{
		_hatchStyle = style;
	}

	public IPathSegments GetForegroundBrush()
	{
		if (_foregroundBrush == null)
		{
			_foregroundBrush = new SolidColorPaint();
		}
		return _foregroundBrush;
	}

	public void SetForegroundBrush(IPathSegments brush)
	{
		_foregroundBrush = brush;
	}

	public IPathSegments GetBackgroundBrush()
	{
		if (_backgroundBrush == null)
		{
			_backgroundBrush = new SolidColorPaint();
		}
		return _backgroundBrush;
	}

	public void SetBackgroundBrush(IPathSegments brush)
	{
		_backgroundBrush = brush;
	}
}
