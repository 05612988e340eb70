/*
 * lee draws a custom shape. It takes three adjust values from the shape's frame, or fixed
 * defaults, and builds a ShapeGeometry3 from them and constant tables. It then asks the geometry
 * for GraphicsPath objects sized to the shape rectangle, fills and outlines those paths on the
 * graphics wrapper buce, and finally calls lef. Filling depends on a check on the left handle and
 * outlining on a check on the right handle, and the graphics state is saved before drawing and
 * restored after it. GetConnectionPoints is static and separate: it derives five points from a
 * rectangle and, when present, three geometry adjust values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ni = Aspose.Cells.Cells;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ShapeDrawer : ShapeBase
{
	internal ShapeDrawer(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, (ShapeObject) options)
	{
	}

	internal override void lee()
	{
		int index;
		long adjust1 = 0L;
		long adjust2 = 0L;
		long adjust3 = 0L;
		if (this.buci.GetFrame() != null)
		{
			// The list is read at indexes 0, 1 and 2 only when it holds at least three entries.
			if (this.buci.GetFrame().buyr.Count > 2)
			{
				// Convert.ToInt64 accepts any IConvertible entry, such as a boxed int or a numeric
				// string, and yields 0 for a null entry; other entries throw.
				adjust1 = System.Convert.ToInt64(this.buci.GetFrame().buyr[0]);
				adjust2 = System.Convert.ToInt64(this.buci.GetFrame().buyr[1]);
				adjust3 = System.Convert.ToInt64(this.buci.GetFrame().buyr[2]);
			}
			else
			{
				// The same defaults appear again below for the no-frame case, so a change to them
				// belongs in both else branches.
				adjust1 = 25000L;
				adjust2 = 50000L;
				adjust3 = 25000L;
			}
		}
		else
		{
			adjust1 = 25000L;
			adjust2 = 50000L;
			adjust3 = 25000L;
		}
		// The geometry is rebuilt on every call; only the first three Dimension entries depend on
		// the shape, carrying the adjust values, and every other table is constant.
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[]
		{
			new Dimension(StringTable.xjd(-301429113), adjust1),
			new Dimension(StringTable.xjd(-301429015), adjust2),
			new Dimension(StringTable.xjd(-301176721), adjust3)
		}, new ColorStop[]
		{
			new ColorStop(StringTable.xjd(-300964690), (BorderStyle)0, 50000L, -27273042329603L, -27273042329604L, false),
			new ColorStop(StringTable.xjd(-300964712), (BorderStyle)11, 0L, 27273042316902L, -27273042329612L, false),
			new ColorStop(StringTable.xjd(-300963206), (BorderStyle)11, 0L, 27273042316901L, -27273042329613L, false),
			new ColorStop(StringTable.xjd(-301423263), (BorderStyle)0, -27273042329604L, -27273042329614L, 100000L, false),
			new ColorStop(StringTable.xjd(-300964713), (BorderStyle)0, -27273042329604L, -27273042329613L, 100000L, false),
			new ColorStop(StringTable.xjd(-300963529), (BorderStyle)2, -27273042329615L, -27273042329616L, 4L, false),
			new ColorStop(StringTable.xjd(-301106272), (BorderStyle)1, -27273042329652L, 0L, -27273042329617L, false),
			new ColorStop(StringTable.xjd(-300963463), (BorderStyle)0, -27273042329618L, 2L, 1L, false),
			new ColorStop(StringTable.xjd(-300963472), (BorderStyle)0, -27273042329619L, -27273042329619L, 1L, false),
			new ColorStop(StringTable.xjd(-300963507), (BorderStyle)0, -27273042329615L, -27273042329615L, 1L, false),
			new ColorStop(StringTable.xjd(-300963516), (BorderStyle)1, -27273042329620L, 0L, -27273042329621L, false),
			new ColorStop(StringTable.xjd(-300962126), (BorderStyle)14, -27273042329622L, 0L, 0L, false),
			new ColorStop(StringTable.xjd(-301083618), (BorderStyle)0, -27273042329623L, -27273042329602L, -27273042329619L, false),
			new ColorStop(StringTable.xjd(-300964722), (BorderStyle)0, 100000L, -27273042329624L, -27273042329604L, false),
			new ColorStop(StringTable.xjd(-300964616), (BorderStyle)11, 0L, 27273042316903L, -27273042329625L, false),
			new ColorStop(StringTable.xjd(-300964617), (BorderStyle)0, -27273042329604L, -27273042329626L, 100000L, false),
			new ColorStop(StringTable.xjd(-300964022), (BorderStyle)1, -27273042329618L, -27273042329615L, 0L, false),
			new ColorStop(StringTable.xjd(-300963538), (BorderStyle)0, -27273042329602L, -27273042329602L, 1L, false),
			new ColorStop(StringTable.xjd(-300963547), (BorderStyle)0, -27273042329627L, -27273042329627L, 1L, false),
			new ColorStop(StringTable.xjd(-300963556), (BorderStyle)1, -27273042329629L, 0L, -27273042329630L, false),
			new ColorStop(StringTable.xjd(-300963573), (BorderStyle)14, -27273042329631L, 0L, 0L, false),
			new ColorStop(StringTable.xjd(-301147096), (BorderStyle)0, -27273042329632L, -27273042329618L, -27273042329602L, false),
			new ColorStop(StringTable.xjd(-300964681), (BorderStyle)1, -27273042329618L, -27273042329633L, 0L, false),
			new ColorStop(StringTable.xjd(-300964749), (BorderStyle)1, -27273042329628L, -27273042329633L, 0L, false),
			new ColorStop(StringTable.xjd(-300963582), (BorderStyle)1, -27273042329616L, 0L, -27273042329615L, false),
			new ColorStop(StringTable.xjd(-300964635), (BorderStyle)0, -27273042329636L, 1L, 2L, false),
			new ColorStop(StringTable.xjd(-300964680), (BorderStyle)1, -27273042329634L, 0L, -27273042329637L, false),
			new ColorStop(StringTable.xjd(-300964758), (BorderStyle)1, -27273042329635L, -27273042329637L, 0L, false),
			new ColorStop(StringTable.xjd(-300964661), (BorderStyle)0, -27273042329616L, 1L, 2L, false),
			new ColorStop(StringTable.xjd(-300964767), (BorderStyle)1, -27273042329611L, 0L, -27273042329640L, false),
			new ColorStop(StringTable.xjd(-301288831), (BorderStyle)1, -27273042329608L, -27273042329627L, 0L, false),
			new ColorStop(StringTable.xjd(-301106293), (BorderStyle)5, -27273042329627L, -27273042329633L, 0L, false),
			new ColorStop(StringTable.xjd(-300964808), (BorderStyle)1, 0L, 0L, -27273042329643L, false),
			new ColorStop(StringTable.xjd(-300964830), (BorderStyle)1, -27273042329608L, -27273042329624L, 0L, false),
			new ColorStop(StringTable.xjd(-300964821), (BorderStyle)2, -27273042329618L, -27273042329628L, 2L, false),
			new ColorStop(StringTable.xjd(-300962139), (BorderStyle)0, -27273042329615L, 1L, 2L, false),
			new ColorStop(StringTable.xjd(-300964839), (BorderStyle)5, -27273042329624L, -27273042329647L, 0L, false),
			new ColorStop(StringTable.xjd(-300965818), (BorderStyle)1, -27273042329648L, 0L, -27273042329643L, false),
			new ColorStop(StringTable.xjd(-300964864), (BorderStyle)1, -27273042329643L, -27273042329648L, 0L, false),
			new ColorStop(StringTable.xjd(-300964776), (BorderStyle)1, 0L, 0L, -27273042329648L, false),
			new ColorStop(StringTable.xjd(-300962480), (BorderStyle)0, -27273042329603L, 1L, 2L, true),
			new ColorStop(StringTable.xjd(-300962482), (BorderStyle)0, -27273042329601L, 1L, 2L, true),
			new ColorStop(StringTable.xjd(-300964789), (BorderStyle)0, -27273042329601L, 1L, 3L, true),
			new ColorStop(StringTable.xjd(-300962492), (BorderStyle)0, -27273042329601L, 1L, 4L, true),
			new ColorStop(StringTable.xjd(-300965064), (BorderStyle)0, -27273042329601L, 3L, 4L, true)
		}, new ShapePath3[]
		{
			new ShapePath3(-27273042329608L, -27273042329647L, -27273042329653L),
			new ShapePath3(-27273042329642L, -27273042329638L, -27273042329653L),
			new ShapePath3(-27273042329608L, -27273042329641L, -27273042329654L),
			new ShapePath3(-27273042329642L, -27273042329639L, -27273042329655L),
			new ShapePath3(-27273042329610L, -27273042329646L, 0L)
		}, new GradientPoint[]
		{
			new GradientPoint(false, 9223372036854775807L, 9223372036854775807L, 9223372036854775807L, 27273042316901L, 0L, -27273042329613L, -27273042329642L, -27273042329634L),
			new GradientPoint(false, 9223372036854775807L, 9223372036854775807L, 9223372036854775807L, 27273042316902L, 0L, -27273042329612L, -27273042329610L, -27273042329638L),
			new GradientPoint(false, 27273042316903L, 0L, -27273042329625L, 9223372036854775807L, 9223372036854775807L, 9223372036854775807L, -27273042329642L, -27273042329611L)
		}, new PathDefinition[]
		{
			new PathDefinition(new FormulaOperator[]
			{
				(FormulaOperator)1,
				(FormulaOperator)2,
				(FormulaOperator)2,
				(FormulaOperator)3,
				(FormulaOperator)3,
				(FormulaOperator)2,
				(FormulaOperator)0
			}, new long[]
			{
				-27273042329608L,
				-27273042329641L,
				-27273042329642L,
				-27273042329638L,
				-27273042329642L,
				-27273042329634L,
				-27273042329602L,
				-27273042329618L,
				-27273042329643L,
				-27273042329649L,
				-27273042329602L,
				-27273042329618L,
				-27273042329651L,
				-27273042329650L,
				-27273042329642L,
				-27273042329639L
			}, 0L, 0L, (ArcDirection)1, false, false),
			new PathDefinition(new FormulaOperator[]
			{
				(FormulaOperator)1,
				(FormulaOperator)3,
				(FormulaOperator)2,
				(FormulaOperator)3,
				(FormulaOperator)0
			}, new long[]
			{
				-27273042329610L,
				-27273042329628L,
				-27273042329602L,
				-27273042329618L,
				0L,
				-5400000L,
				-27273042329608L,
				-27273042329609L,
				-27273042329602L,
				-27273042329618L,
				-27273042329656L,
				-27273042329655L
			}, 0L, 0L, (ArcDirection)5, false, false),
			new PathDefinition(new FormulaOperator[]
			{
				(FormulaOperator)1,
				(FormulaOperator)3,
				(FormulaOperator)2,
				(FormulaOperator)3,
				(FormulaOperator)2,
				(FormulaOperator)3,
				(FormulaOperator)2,
				(FormulaOperator)2,
				(FormulaOperator)2,
				(FormulaOperator)2,
				(FormulaOperator)3
			}, new long[]
			{
				-27273042329610L,
				-27273042329628L,
				-27273042329602L,
				-27273042329618L,
				0L,
				-5400000L,
				-27273042329608L,
				-27273042329609L,
				-27273042329602L,
				-27273042329618L,
				-27273042329656L,
				-27273042329655L,
				-27273042329610L,
				-27273042329628L,
				-27273042329602L,
				-27273042329618L,
				0L,
				-27273042329643L,
				-27273042329642L,
				-27273042329639L,
				-27273042329608L,
				-27273042329641L,
				-27273042329642L,
				-27273042329638L,
				-27273042329642L,
				-27273042329634L,
				-27273042329602L,
				-27273042329618L,
				-27273042329643L,
				-27273042329649L
			}, 0L, 0L, (ArcDirection)0, true, false)
		}, new BoundPair(
			-27273042329608L, 
			-27273042329609L
		), new BoundPair(
			-27273042329610L, 
			-27273042329611L
		));
		geometry.SetKind(CustomKind.Custom);
		GraphicsPath[] paths = null;
		float x = this.bucl;
		float y = this.bucm;
		// Position comes from bucl and bucm, while only the size is taken from the frame
		// rectangle.
		float width = this.buci.GetRectangle().Width;
		float height = this.buci.GetRectangle().Height;
		// Saving first lets the anti-aliasing set next be undone by the RestoreState call after
		// drawing.
		GraphicsState graphicsState = this.buce.Save();
		this.buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		RectangleF rect = new RectangleF(x, y, width, height);
		// One pen, built from the right handle, serves every outline in the loop.
		LinePen pen = ShapeGeometry.CreatePen(this.buci.GetRightHandle());
		paths = geometry.GetPaths(rect.X, rect.Y, rect.Width, rect.Height);
		int count = paths.Length;
		// With no paths, nothing is drawn and lef is not called.
		if (count != 0)
		{
			// The loop starts at count - 2, so the last path is not drawn here. It runs downward,
			// so path 0 is painted last and ends up above the others. With three paths, indexes 1
			// then 0 are drawn; with a single path, the loop does not run.
			for (index = count - 2; index >= 0; index--)
			{
				// A true aqmb on the left handle skips the fill for this path.
				if (!this.buci.GetLeftHandle().aqmb())
				{
					// A new brush is made for each path, since it is created from that path, and
					// it is disposed right after its fill.
					Brush brush = ShapeGeometry.CreateFillBrush(this.buci.GetLeftHandle(), paths[index]);
					// Path 0 keeps the plain brush; every other drawn path first gets the color
					// transform from a fresh GlowEffect2.
					if (index != 0)
					{
						ShapeGeometry.ApplyColorTransform(brush, new GlowEffect2());
					}
					this.buce.FillPath(brush, paths[index]);
					brush.Dispose();
				}
				// The outline is drawn after the fill, so it stays on top; a true bera on the
				// right handle leaves the path unstroked.
				if (!this.buci.GetRightHandle().bera())
				{
					this.buce.DrawPath(pen, paths[index]);
				}
			}
			// lef runs while the anti-aliased state is still active, before the saved state comes
			// back.
			this.lef();
			this.buce.RestoreState(graphicsState);
		}
	}
	/// <summary>
	/// Computes five points in bounds coordinates from the shorter side and three ratios. Example
	/// with bounds 0,0,100,80 and no adjust values: size 80, shaft 20, head 40, headLength 20,
	/// inset 10 and curve 25, giving (0,10), (20,≈39.5), (0,60), (20,≈79.5) and (100,35).
	/// </summary>
	internal static PointF[] GetConnectionPoints(RectangleF bounds, Aspose.Cells.Drawing.Geometry geometry)
	{
		PointF[] points = new PointF[5];
		float left = bounds.X;
		float top = bounds.Y;
		float right = bounds.X + bounds.Width;
		float bottom = bounds.Y + bounds.Height;
		float width = bounds.Width;
		float height = bounds.Height;
		float size = Math.Min(width, height);
		float shaftWidth = size * 0.25f;
		float headWidth = size * 0.5f;
		float headLength = size * 0.25f;
		// The adjust list is read at indexes 0, 1 and 2 only when it holds at least three
		// values.
		if(geometry != null && geometry.ShapeAdjustValues.Count > 2)
		{
			// Each adjust Value is multiplied by size directly, so 0.3 with size 80 gives 24.
			shaftWidth = size * (float)geometry.ShapeAdjustValues[0].Value;
			headWidth = size * (float)geometry.ShapeAdjustValues[1].Value;
			headLength = size * (float)geometry.ShapeAdjustValues[2].Value;
		}
		// inset is half the gap between the head and shaft widths; curve halves what remains of
		// the height after shaft and inset.
		float inset = (headWidth - shaftWidth) / 2f;
		float curve = (height - shaftWidth - inset) / 2f;
		points[0] = new PointF(left, top + shaftWidth / 2f);
		// The square root stays real only while headLength is at most width; a larger headLength,
		// or a zero width, makes points 1 and 3 NaN in y.
		points[1] = new PointF(left + headLength, bottom - headWidth - curve + curve * (float)Math.Sqrt((double)(1f - headLength * headLength / (width * width))));
		points[2] = new PointF(left, bottom - headWidth / 2f);
		// Point 3 sits directly below point 1, one head width lower.
		points[3] = new PointF(points[1].X, points[1].Y + headWidth);
		points[4] = new PointF(right, top + (height - inset) / 2f);
		return points;
	}
}
