/*
 * Rendering state made of a visibility flag, an optional clip rectangle and a paint value. The
 * parameterless constructor gives visible, no clip and a default paint, and the shared Default
 * instance is built that way in the static constructor.
 */
using System.Drawing;

internal sealed class RenderState7
{
	private bool _visible;
	private RectangleF? _clipBounds;
	private BoundsTracker4 _paint;

	static RenderState7() => Default = new RenderState7();

	public RenderState7()
	{
		SetVisible(true);
		SetClipBounds(null);
	}

	public RenderState7(bool Enabled, BoundsTracker4 paint, RectangleF? clipBounds)
	{
		SetVisible(Enabled);
		SetClipBounds(clipBounds);
		SetPaint(paint);
	}

	public static readonly RenderState7 Default;

	internal bool IsVisible()
	{
		bool result = _visible;
		return result;
	}

	internal void SetVisible(bool value)
	{
		_visible = value;
	}

	internal RectangleF? GetClipBounds()
	{
		RectangleF? result = _clipBounds;
		return result;
	}

	internal void SetClipBounds(RectangleF? value)
	{
		_clipBounds = value;
	}

	internal BoundsTracker4 GetPaint() => _paint;

	internal void SetPaint(BoundsTracker4 value)
	{
		_paint = value;
	}

	/// <summary>
	/// Copy operation.
	/// </summary>
	public RenderState7 Clone()
	{
		// Starts from the parameterless defaults, then overwrites all three fields, so the copy
		// matches this instance whatever those defaults are.
		RenderState7 result = new();
		result.SetVisible(IsVisible());
		result.SetClipBounds(GetClipBounds());
		result.SetPaint(GetPaint());
		return result;
	}
}
