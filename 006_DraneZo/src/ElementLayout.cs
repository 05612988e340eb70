/*
 * Abstract base for a laid-out element that fixes its size, origin, bounds and two LayoutInfo
 * parts at construction and leaves drawing to subclasses. Each value has a public getter and only
 * a private setter, so none can change after the constructor; the two Render overloads draw either
 * to an IBitmapContext or to an IPrintSession at an x, y position.
 */
using System.Drawing;

internal abstract class ElementLayout
{
	private SizeF size;

	private PointF origin;

	private LayoutInfo primaryPart;

	private LayoutInfo secondaryPart;

	private RectangleF bounds;

	public abstract void Render(PageRenderer4 renderer, IBitmapContext context, float x, float y, RenderOptions9 options);

	public abstract void Render(PageRenderer4 renderer, IPrintSession session, float x, float y, RenderOptions9 options);

	protected ElementLayout(SizeF layoutSize, PointF layoutOrigin, LayoutInfo primary, LayoutInfo secondary, RectangleF layoutBounds)
	{
		SetSize(layoutSize);
		SetOrigin(layoutOrigin);
		SetPrimaryPart(primary);
		SetSecondaryPart(secondary);
		SetBounds(layoutBounds);
	}

	public SizeF GetSize()
	{
		return size;
	}

	private void SetSize(SizeF value)
	{
		size = value;
	}

	public PointF GetOrigin()
	{
		return origin;
	}

	private void SetOrigin(PointF value)
	{
		origin = value;
	}

	public LayoutInfo GetPrimaryPart()
	{
		return primaryPart;
	}

	private void SetPrimaryPart(LayoutInfo value)
	{
		primaryPart = value;
	}

	public LayoutInfo GetSecondaryPart()
	{
		return secondaryPart;
	}

	private void SetSecondaryPart(LayoutInfo value)
	{
		secondaryPart = value;
	}

	public RectangleF GetBounds()
	{
		return bounds;
	}

	private void SetBounds(RectangleF value)
	{
		bounds = value;
	}
}
