/*
 * Renders a shape whose outline comes from a custom geometry driven by two adjust values, and
 * computes its anchor point from the shape's bounds. BuildPaths fills a ShapeGeometry3 with those
 * values and fixed tables, marks it as custom and asks it for paths in the given box. Render draws
 * those paths with the outline pen inside a saved and restored graphics state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class RadialShape : ShapeBase
{
	internal RadialShape(RenderContext renderContext, float offsetX, float offsetY, ShapeOptions2 options)
		: base(renderContext, offsetX, offsetY, options)
	{
	}

	protected override PointF ComputeAnchor(ShapeObject shape)
	{
		RectangleF inflatedBounds = ShapeGeometry.GetInflatedShapeBounds(shape);
		float scale;
		// For a rotated shape, the vertical scale is the rectangle height plus four times the
		// right handle's berj value, divided by the inflated height. For example, height 40, berj
		// 2 and inflated height 60 give 0.8. Unrotated shapes use a scale of 1.
		if (shape.GetRotation() != 0)
		{
			RectangleF rectangleF = shape.GetRectangle();
			scale = (rectangleF.Height + buci.GetRightHandle().berj() * 4f) / inflatedBounds.Height;
		}
		else
		{
			scale = 1f;
		}
		float x;
		float y;
		// Vertical text swaps width and height: for bounds (10, 20, 80, 40) the anchor is (30,
		// 60), while the other branch gives (50, 40) at scale 1. Only the other branch applies the
		// scale.
		if (shape.IsVerticalText())
		{
			RectangleF rectangleF = shape.GetBounds();
			float left = rectangleF.X;
			rectangleF = shape.GetBounds();
			x = left + rectangleF.Height / 2f;
			rectangleF = shape.GetBounds();
			float top = rectangleF.Y;
			rectangleF = shape.GetBounds();
			y = top + rectangleF.Width / 2f;
		}
		else
		{
			RectangleF rectangleF = shape.GetBounds();
			float left = rectangleF.X;
			rectangleF = shape.GetBounds();
			x = left + rectangleF.Width / 2f;
			rectangleF = shape.GetBounds();
			float top = rectangleF.Y;
			rectangleF = shape.GetBounds();
			y = top + rectangleF.Height * scale / 2f;
		}
		return new PointF(x, y);
	}

	internal static GraphicsPath[] BuildPaths(ShapeObject shape, RectangleF bounds)
	{
		long adjust1;
		long adjust2;
		if (shape.GetFrame() != null)
		{
			// Reads two adjust values when both are given; otherwise both default to 50000.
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
		// The geometry receives two named adjust values, four ColorStop entries, two GradientPoint
		// entries and one path definition with five operators over ten coordinate values.
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[2]
		{
			new Dimension(StringTable.xjd(-301429113), adjust1),
			new Dimension(StringTable.xjd(-301429015), adjust2)
		}, new ColorStop[4]
		{
			new ColorStop(StringTable.xjd(-301288831), BorderStyle.MultiplyDivide, -27273042329602L, 27273042316901L, 100000L, false),
			new ColorStop(StringTable.xjd(-301236449), BorderStyle.AddDivide, -27273042329612L, -27273042329610L, 2L, false),
			new ColorStop(StringTable.xjd(-301288713), BorderStyle.MultiplyDivide, -27273042329603L, 27273042316902L, 100000L, false),
			new ColorStop(StringTable.xjd(-301288712), BorderStyle.AddDivide, -27273042329609L, -27273042329614L, 2L, false)
		}, null, new GradientPoint[2]
		{
			new GradientPoint(false, 27273042316901L, -2147483647L, 2147483647L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329612L, -27273042329615L),
			new GradientPoint(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316902L, -2147483647L, 2147483647L, -27273042329613L, -27273042329614L)
		}, new PathDefinition[1]
		{
			new PathDefinition(new FormulaOperator[5]
			{
				FormulaOperator.abdj,
				FormulaOperator.abdl,
				FormulaOperator.abdl,
				FormulaOperator.abdl,
				FormulaOperator.abdl
			}, new long[10]
			{
				-27273042329608L,
				-27273042329609L,
				-27273042329612L,
				-27273042329609L,
				-27273042329612L,
				-27273042329614L,
				-27273042329610L,
				-27273042329614L,
				-27273042329610L,
				-27273042329611L
			}, 0L, 0L, ArcDirection.bvbn, true, true)
		}, new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
		geometry.SetKind(CustomKind.Custom);
		return geometry.GetPaths(bounds.X, bounds.Y, bounds.Width, bounds.Height);
	}

	internal override void Render()
	{
		GraphicsPath[] paths = BuildPaths(buci, buci.GetRectangle());
		int count = paths.Length;
		if (count > 0)
		{
			// The state is saved before smoothing is changed and restored after drawing, so the
			// antialias setting does not carry over to later drawing on the same context.
			GraphicsState state = buce.Save();
			buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
			GraphicsPath fillPath = new GraphicsPath();
			fillPath.AddRectangle(buci.GetRectangle());
			ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), fillPath);
			LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
			// Every path uses the same pen, and no path is drawn when the right handle's bera
			// returns true.
			for (int i = 0; i < count; i++)
			{
				if (!buci.GetRightHandle().bera())
				{
					buce.DrawPath(pen, paths[i]);
				}
			}
			base.lef();
			buce.RestoreState(state);
			fillPath.Dispose();
		}
	}
}
