/*
 * Holds the rectangle, zoom factor and scaled flag of a linear gradient brush, with a getter and
 * setter for each. Both public constructors set the bounds before passing the gradient stops to
 * SetRanges. The longer one also stores the zoom and scaled flag, then passes the tile mode to
 * SetTransform as its last step. The private constructor leaves the bounds empty, the zoom at zero
 * and the flag false.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

internal sealed class LinearGradientFill : BrushBase, IBoundedElement, IRangeCollection, IGraphicsContext4, ITypedResource, IDisposable
{
	private float zoom;

	private bool scaled;

	private RectangleF bounds = RectangleF.Empty;

	public LinearGradientFill(RectangleF bounds, GradientStop[] stops)
		: base(BrushKind.LinearGradient)
	{
		SetBounds(bounds);
		SetRanges(stops);
	}

	public LinearGradientFill(RectangleF bounds, float zoom, bool scaled, GradientStop[] stops, ImageTileMode tileMode)
		: base(BrushKind.LinearGradient)
	{
		SetBounds(bounds);
		this.zoom = zoom;
		this.scaled = scaled;
		SetRanges(stops);
		SetTransform(tileMode);
	}

	private LinearGradientFill()
		: base(BrushKind.LinearGradient)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public RectangleF GetBounds()
	{
		return bounds;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetBounds(RectangleF value)
	{
		bounds = value;
	}

	internal bool GetScaled()
	{
		return scaled;
	}

	internal void SetScaled(bool scaled)
	{
		this.scaled = scaled;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetZoom()
	{
		return zoom;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetZoom(float value)
	{
		zoom = value;
	}
}
