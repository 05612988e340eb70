/*
 * Draws a shape as one custom curve. BuildOutlinePaths takes two adjustment values plus fixed
 * tables of guides, handles and a path, and turns them into GraphicsPaths sized to a rectangle.
 * Render places that rectangle at the renderer's stored left and top, using the shape's own width
 * and height. It then strokes each path with the shape's pen inside a saved graphics state, so the
 * anti-aliasing it turns on is undone afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CurvedShapeRenderer : ShapeBase
{
	internal CurvedShapeRenderer(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options)
	{
	}

	/// <summary>
	/// Static, so a caller can get outline paths for any shape and rectangle without a renderer
	/// instance. The guides refer to each other through the long codes, and GetPaths scales the
	/// finished geometry to the given bounds.
	/// </summary>
	internal static GraphicsPath[] BuildOutlinePaths(ShapeObject shape, RectangleF bounds)
	{
		long adjust1 = 0L;
		long adjust2 = 0L;
		// A null frame gets the same two 50000 defaults as a frame with fewer than two
		// adjustments. Convert.ToInt64 throws if either entry it reads cannot be converted.
		if (shape.GetFrame() != null)
		{
			// When at least two adjustments are present, the first two are read; fewer use the
			// defaults.
			if (shape.GetFrame().buyr.Count > 1)
			{
				adjust1 = Convert.ToInt64(shape.GetFrame().buyr[0]);
				adjust2 = Convert.ToInt64(shape.GetFrame().buyr[1]);
			}
			else
			{
				adjust1 = 50000L;
				adjust2 = 50000L;
			}
		}
		else
		{
			adjust1 = 50000L;
			adjust2 = 50000L;
		}
		// The single path has one MoveTo and three CubicBezierTo operators. These use 2 + 3 × 6 =
		// 20 values, which matches the 20 entries in its long array.
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[2]
		{
			new Dimension(StringTable.xjd(-301429113), adjust1),
			new Dimension(StringTable.xjd(-301429015), adjust2)
		}, new ColorStop[10]
		{
			new ColorStop(StringTable.xjd(-301236449), BorderStyle.MultiplyDivide, -27273042329602L, 27273042316901L, 100000L, false),
			new ColorStop(StringTable.xjd(-301288831), BorderStyle.AddDivide, -27273042329608L, -27273042329612L, 2L, false),
			new ColorStop(StringTable.xjd(-300964306), BorderStyle.AddDivide, -27273042329610L, -27273042329612L, 2L, false),
			new ColorStop(StringTable.xjd(-300964315), BorderStyle.AddDivide, -27273042329612L, -27273042329614L, 2L, false),
			new ColorStop(StringTable.xjd(-300964031), BorderStyle.AddDivide, -27273042329614L, -27273042329610L, 2L, false),
			new ColorStop(StringTable.xjd(-300964680), BorderStyle.MultiplyDivide, -27273042329603L, 27273042316902L, 100000L, false),
			new ColorStop(StringTable.xjd(-301288712), BorderStyle.AddDivide, -27273042329609L, -27273042329617L, 2L, false),
			new ColorStop(StringTable.xjd(-301288713), BorderStyle.AddDivide, -27273042329609L, -27273042329618L, 2L, false),
			new ColorStop(StringTable.xjd(-300964022), BorderStyle.AddDivide, -27273042329618L, -27273042329617L, 2L, false),
			new ColorStop(StringTable.xjd(-300964681), BorderStyle.AddDivide, -27273042329611L, -27273042329617L, 2L, false)
		}, (ShapePath3[])null, new GradientPoint[2]
		{
			new GradientPoint(false, 27273042316901L, -2147483647L, 2147483647L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329612L, -27273042329618L),
			new GradientPoint(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316902L, -2147483647L, 2147483647L, -27273042329614L, -27273042329617L)
		}, new PathDefinition[1]
		{
			new PathDefinition(new FormulaOperator[4]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.CubicBezierTo,
				FormulaOperator.CubicBezierTo,
				FormulaOperator.CubicBezierTo
			}, new long[20]
			{
				-27273042329608L,
				-27273042329609L,
				-27273042329613L,
				-27273042329609L,
				-27273042329612L,
				-27273042329619L,
				-27273042329612L,
				-27273042329618L,
				-27273042329612L,
				-27273042329620L,
				-27273042329615L,
				-27273042329617L,
				-27273042329614L,
				-27273042329617L,
				-27273042329616L,
				-27273042329617L,
				-27273042329610L,
				-27273042329621L,
				-27273042329610L,
				-27273042329611L
			}, 0L, 0L, ArcDirection.Normal, true, true)
		}, new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
		geometry.SetKind(CustomKind.Custom);
		return geometry.GetPaths(bounds.X, bounds.Y, bounds.Width, bounds.Height);
	}

	internal override void Render()
	{
		int index;
		GraphicsPath[] paths;
		int count;
		GraphicsPath fillPath;
		float left = bucl;
		float top = bucm;
		RectangleF rectangle = buci.GetRectangle();
		float width = rectangle.Width;
		rectangle = buci.GetRectangle();
		float height = rectangle.Height;
		// Position comes from the renderer's bucl and bucm fields and size from the shape's
		// rectangle. The rectangle is fetched twice, once for each dimension.
		RectangleF bounds = new RectangleF(left, top, width, height);
		paths = BuildOutlinePaths(buci, bounds);
		count = paths.Length;
		// With no paths, nothing is saved, filled or stroked, and base.lef() is not called.
		if (count > 0)
		{
			GraphicsState state = buce.Save();
			buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
			fillPath = new GraphicsPath();
			fillPath.AddRectangle(bounds);
			// The fill brush is built over the whole bounds rectangle from the left handle, not
			// over the curve paths.
			ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), fillPath);
			LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
			// Every path is stroked with the same pen. bera() on the right handle is checked once
			// per path, and while it returns true no outline is drawn.
			for (index = 0; index < count; index++)
			{
				if (!buci.GetRightHandle().bera())
				{
					buce.DrawPath(pen, paths[index]);
				}
			}
			// base.lef() runs while anti-aliasing is still on. RestoreState comes last, so later
			// drawing does not inherit that setting.
			base.lef();
			buce.RestoreState(state);
		}
	}
}
