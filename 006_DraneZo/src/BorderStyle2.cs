/*
 * Holds one line style per side of a rectangle and turns those styles into drawable segments. Both
 * constructors fill all four slots with the same colour and width, which default to black and 1.
 * SetEdge replaces a single slot. GetSegments walks the element's bounds from the bottom-left
 * corner up the left side, across the top, down the right side and back along the bottom.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class BorderStyle2
{
	private SegmentBuilder3[] segments;

	private ColorValue9 color;

	private float width;

	public BorderStyle2()
	{
		segments = new SegmentBuilder3[4];
		color = ColorValue9.Black;
		width = 1f;
		for (int i = 0; i < 4; i++)
		{
			// Each side gets its own SegmentBuilder3, so a later SetEdge on one side leaves the
			// other three unchanged.
			segments[i] = new SegmentBuilder3(GetColor(), GetWidth());
		}
	}

	public BorderStyle2(ColorValue9 style, float width)
	{
		segments = new SegmentBuilder3[4];
		color = style;
		this.width = width;
		for (int i = 0; i < 4; i++)
		{
			segments[i] = new SegmentBuilder3(GetColor(), GetWidth());
		}
	}

	public ColorValue9 GetColor()
	{
		return color;
	}

	public float GetWidth()
	{
		return width;
	}

	public void SetEdge(spu s, ColorValue9 style, float width)
	{
		SegmentBuilder3 builder = new SegmentBuilder3(style, width);
		// The spu value is used directly as the array index, so it must be 0 to 3. GetSegments
		// reads the indices in the order left, top, right, bottom.
		int num = (int)s;
		segments[num] = builder;
	}

	public Node5[] GetSegments(DrawableElement element)
	{
		List<Node5> list = new List<Node5>();
		// Example: location (10,20) and size (30,40) give left 10, right 40, top 20 and bottom 60,
		// so the left side runs from (10,60) to (10,20).
		RectangleF rectangleF = new RectangleF(element.GetLocation(), element.GetSize());
		if (segments[0] != null)
		{
			list.AddRange(segments[0].BuildSegments(new PointF(rectangleF.Left, rectangleF.Bottom), new PointF(rectangleF.Left, rectangleF.Top)));
		}
		if (segments[1] != null)
		{
			list.AddRange(segments[1].BuildSegments(new PointF(rectangleF.Left, rectangleF.Top), new PointF(rectangleF.Right, rectangleF.Top)));
		}
		if (segments[2] != null)
		{
			list.AddRange(segments[2].BuildSegments(new PointF(rectangleF.Right, rectangleF.Top), new PointF(rectangleF.Right, rectangleF.Bottom)));
		}
		if (segments[3] != null)
		{
			list.AddRange(segments[3].BuildSegments(new PointF(rectangleF.Right, rectangleF.Bottom), new PointF(rectangleF.Left, rectangleF.Bottom)));
		}
		return list.ToArray();
	}
}
