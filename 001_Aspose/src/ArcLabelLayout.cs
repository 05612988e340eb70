/*
 * Builds a one-figure outline for a chart shape from a fixed custom geometry of a move, two lines,
 * an arc and a close, scaled into the rectangle it is given. It also shrinks the shape's rectangle
 * toward its bottom-right corner and hands the result to the base class.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArcLabelLayout : ShapeBase
{
	/// <summary>
	/// Hidden from debugger variable windows; holds whatever path the latest BuildPath call
	/// returned.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private GraphicsPath path;

	internal ArcLabelLayout(RenderContext parent, float x, float y, ShapeOptions2 chartPoint)
		: base(parent, x, y, (ShapeObject)chartPoint)
	{
	}

	/// <summary>
	/// Resets path before building, so an empty GraphicsPath comes back when the geometry yields no
	/// figures. Otherwise only the first returned figure is kept and returned.
	/// </summary>
	internal override GraphicsPath BuildPath(RectangleF rect)
	{
		path = new GraphicsPath();
		GraphicsPath[] array = CreateShapePath(buci, rect);
		if (array.Length != 0)
		{
			path = array[0];
		}
		return path;
	}

	/// <summary>
	/// Static, so it needs no instance. The single path definition runs its five operators over the
	/// ten coordinate references, and GetPaths maps the result into rect's position and size.
	/// </summary>
	internal static GraphicsPath[] CreateShapePath(ShapeObject chartObject, RectangleF rect)
	{
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[0], new ColorStop[2]
		{
			new ColorStop(StringTable.xjd(-300962482), BorderStyle.None, -27273042329601L, 1L, 2L, true),
			new ColorStop(StringTable.xjd(-300962492), BorderStyle.None, -27273042329601L, 1L, 4L, true)
		}, (ShapePath3[])null, new GradientPoint[0], new PathDefinition[1]
		{
			new PathDefinition(new FormulaOperator[5]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.Close
			}, new long[10]
			{
				-27273042329610L,
				-27273042329609L,
				-27273042329610L,
				-27273042329611L,
				-27273042329608L,
				-27273042329611L,
				-27273042329602L,
				-27273042329603L,
				-27273042329612L,
				-27273042329613L
			}, 0L, 0L, ArcDirection.Default, true, true)
		}, new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
		geometry.SetKind(CustomKind.Custom);
		return geometry.GetPaths(rect.X, rect.Y, rect.Width, rect.Height);
	}

	/// <summary>
	/// Dividing each side by the square root of 2 keeps about 70.7 percent of it. A 100 by 50
	/// rectangle at (0,0) becomes a 70.71 by 35.36 box at (29.29, 14.64), which shares the original
	/// bottom-right corner.
	/// </summary>
	internal override void AlignToCorner()
	{
		RectangleF rectangleF = buci.GetRectangle();
		float width = (float)((double)rectangleF.Width / Math.Sqrt(2.0));
		rectangleF = buci.GetRectangle();
		float height = (float)((double)rectangleF.Height / Math.Sqrt(2.0));
		RectangleF rect = default(RectangleF);
		rectangleF = buci.GetRectangle();
		rect.X = rectangleF.Right - width;
		rectangleF = buci.GetRectangle();
		rect.Y = rectangleF.Bottom - height;
		rect.Width = width;
		rect.Height = height;
		base.lyf(rect);
	}
}
