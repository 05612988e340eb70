/*
 * Wraps a System.Drawing HatchBrush behind the custom Brush base. It exposes the hatch style and
 * colors, a scale value that starts at 1, and the inner brush itself through CreateBrush.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class HatchBrushWrapper : Brush, IBrushFactory
{
	public HatchBrushWrapper(HatchStyle style, Color foreColor)
	{
		this.hatchBrush = new HatchBrush(style, foreColor);
	}

	public HatchBrushWrapper(HatchStyle style, Color foreColor, Color backColor)
	{
		this.hatchBrush = new HatchBrush(style, foreColor, backColor);
	}

	public HatchStyle GetHatchStyle()
	{
		return this.hatchBrush.HatchStyle;
	}

	public Color GetForegroundColor()
	{
		return this.hatchBrush.ForegroundColor;
	}

	public Color GetBackgroundColor()
	{
		return this.hatchBrush.BackgroundColor;
	}

	public float GetScale()
	{
		return this.scale;
	}

	public void SetScale(float value)
	{
		this.scale = value;
	}

	public override object Clone()
	{
		// The copy is rebuilt from the style and colors only, so its scale starts at 1 again,
		// whatever this wrapper's scale is.
		return new HatchBrushWrapper(this.GetHatchStyle(), this.GetForegroundColor(), this.GetBackgroundColor());
	}

	protected override void Dispose(bool disposing)
	{
		// Disposal always disposes the inner brush, whether or not disposing is true.
		this.hatchBrush.Dispose();
	}

	public Brush CreateBrush()
	{
		// This returns the wrapped brush itself, not a copy, so disposing the wrapper also
		// disposes the brush a caller received here.
		return this.hatchBrush;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private HatchBrush hatchBrush;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float scale = 1f;
}
