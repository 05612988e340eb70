/*
 * Holds three unrelated internal helpers: a static set of operations on runs of 64-bit words
 * addressed by offset and length, a point command element, and a shape that builds a fixed custom
 * geometry and paints it. BitSetHelper either handles arrays itself with Array methods or hands
 * work to BinaryArrayEncoder, ArrayCopier and BitRotator. StyledShape.Render takes three adjust
 * values from the render frame, passes them into a ShapeGeometry3, and fills and strokes the
 * resulting paths between a saved and a restored canvas state. ComputeOutline separately derives
 * five points from a bounding rectangle and the same three-value adjust scheme.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

/// <summary>
/// Every method takes a length in words and an offset into the array, so it can act on a slice of a
/// larger buffer.
/// </summary>
internal static class BitSetHelper
{
	/// <summary>
	/// Rounds up to whole 64-bit words, since + binds tighter than &gt;&gt;: 0 bits gives
	/// 63&gt;&gt;6 = 0, 64 gives 127&gt;&gt;6 = 1, and 65 gives 128&gt;&gt;6 = 2.
	/// </summary>
	public static int WordCount(int bitCount)
	{
		return bitCount + 63 >> 6;
	}

	/// <summary>
	/// The new array starts with every word zero.
	/// </summary>
	public static ulong[] CreateWords(int length)
	{
		return new ulong[length];
	}

	/// <summary>
	/// Only forwards to BinaryArrayEncoder.avrm. The three ranges are given as separate array and
	/// offset pairs, so z may be a different buffer from x and y.
	/// </summary>
	public static void CombineWords(int length, ulong[] x, int xOffset, ulong[] y, int yOffset, ulong[] z, int zOffset)
	{
		BinaryArrayEncoder.avrm(length, x, xOffset, y, yOffset, z, zOffset);
	}

	public static void ShiftWords(int length, ulong[] x, int xOffset, ulong[] y, int yOffset)
	{
		BinaryArrayEncoder.avrn(length, x, xOffset, y, yOffset);
	}

	/// <summary>
	/// Array.Copy copies overlapping ranges in the same array as if the source were first copied
	/// aside, so shifting a slice within one buffer is allowed.
	/// </summary>
	public static void CopyWords(int length, ulong[] x, int xOffset, ulong[] y, int yOffset)
	{
		Array.Copy(x, xOffset, y, yOffset, length);
	}

	public static void ClearWords(int length, ulong[] x, int xOffset)
	{
		Array.Clear(x, xOffset, length);
	}

	/// <summary>
	/// The work is done by ArrayCopier.acrp on the same slice; this wrapper adds nothing.
	/// </summary>
	public static void FillWords(int length, ulong[] x, int xOffset)
	{
		ArrayCopier.acrp(x, xOffset, length);
	}

	/// <summary>
	/// Leaves the slice holding the value one: the lowest word is 1 and the rest are zero.
	/// </summary>
	public static void SetSingleBit(int length, ulong[] x, int xOffset)
	{
		x[xOffset] = 1uL;
		// The length must be at least 1. With 0, Array.Clear gets a count of -1 and throws, after
		// x[xOffset] has already been written.
		Array.Clear(x, xOffset + 1, length - 1);
	}

	/// <summary>
	/// ReduceWords, FoldWords and MeasureWords return whatever the BinaryArrayEncoder overloads
	/// compute; the names here decide nothing.
	/// </summary>
	public static ulong ReduceWords(int length, ulong[] x, int xOffset, ulong[] y, int yOffset)
	{
		return BinaryArrayEncoder.avrp(length, x, xOffset, y, yOffset);
	}

	public static ulong FoldWords(int length, ulong[] x, int xOffset)
	{
		return BinaryArrayEncoder.avrm(length, x, xOffset);
	}

	public static ulong MeasureWords(int length, ulong[] x, int xOffset)
	{
		return BinaryArrayEncoder.avrn(length, x, xOffset);
	}

	/// <summary>
	/// Returns word index times 64 plus BitRotator.omu of the first non-zero word, found by
	/// searching from the top.
	/// </summary>
	public static int HighestSetBit(int length, ulong[] x, int xOffset)
	{
		// Scans from the highest-index word down, so the first non-zero word found is the most
		// significant one.
		for (int index = length - 1; index >= 0; index--)
		{
			ulong word = x[xOffset + index];
			if (word != 0)
			{
				// For example, if the top word of a two-word slice is zero and the lower one is
				// not, the result is 0*64 + omu(lower word).
				return index * 64 + BitRotator.omu(word);
			}
		}
		// A slice that is all zero, or a length of 0 or less, gives 0.
		return 0;
	}
}
/// <summary>
/// A deferred command of kind ElfMov that carries a single Point argument.
/// </summary>
internal sealed class PointElement : DeferredItems
{
	/// <summary>
	/// The base is given an empty argument list, and the point is added afterwards, so it is the
	/// only argument.
	/// </summary>
	internal PointElement(int x, int y)
		: base(CommandKind.ElfMov, new List<CommandArgument>())
	{
		AddItem(new CommandArgument(ArgumentKind.Point, new Point(x, y)));
	}

	/// <summary>
	/// The (int) cast truncates toward zero: (2.7, -2.7) becomes (2, -2), not a rounded point.
	/// </summary>
	internal PointElement(PointF point)
		: this((int)point.X, (int)point.Y)
	{
	}
}
/// <summary>
/// Draws a custom geometry made of several paths, and can report five outline points for a given
/// rectangle.
/// </summary>
internal sealed class StyledShape : ShapeBase
{
	internal StyledShape(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, options)
	{
	}

	/// <summary>
	/// The order is: pick the adjust values, build the geometry, save the canvas, paint the paths
	/// from back to front, call base.lef, restore the canvas.
	/// </summary>
	internal override void Render()
	{
		long item;
		long item2;
		long item3;
		// The defaults 25000, 50000 and 25000 are used both when there is no frame and when the
		// frame has fewer than three buyr entries.
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 2)
			{
				// Indexes 0 to 2 are read only when buyr holds at least three entries. With one or
				// two entries the defaults are used.
				item = Convert.ToInt64(RenderContext2.GetFrame().buyr[0]);
				item2 = Convert.ToInt64(RenderContext2.GetFrame().buyr[1]);
				item3 = Convert.ToInt64(RenderContext2.GetFrame().buyr[2]);
			}
			else
			{
				item = 25000L;
				item2 = 50000L;
				item3 = 25000L;
			}
		}
		else
		{
			item = 25000L;
			item2 = 50000L;
			item3 = 25000L;
		}
		// Built fresh on each call from constant tables. It has three named dimensions fed by
		// item, item2 and item3, 45 named steps (each a BorderStyle operator with three long
		// operands), five ShapePath3 and three GradientPoint entries, three path definitions and
		// two bound pairs. Read as two operands per MoveTo or LineTo and four per ArcTo, the
		// operand arrays have the right sizes: 18, 12 and 30 values for 8, 5 and 11 commands.
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[3]
		{
			new Dimension(StringTable.xjd(-301429113), item),
			new Dimension(StringTable.xjd(-301429015), item2),
			new Dimension(StringTable.xjd(-301176721), item3)
		}, new ColorStop[45]
		{
			new ColorStop(StringTable.xjd(-300964690), BorderStyle.MultiplyDivide, 50000L, -27273042329602L, -27273042329604L, false),
			new ColorStop(StringTable.xjd(-300964712), BorderStyle.Pin, 0L, 27273042316902L, -27273042329612L, false),
			new ColorStop(StringTable.xjd(-300963206), BorderStyle.Pin, 0L, 27273042316901L, 100000L, false),
			new ColorStop(StringTable.xjd(-301423263), BorderStyle.MultiplyDivide, -27273042329604L, -27273042329614L, 100000L, false),
			new ColorStop(StringTable.xjd(-300964713), BorderStyle.MultiplyDivide, -27273042329604L, -27273042329613L, 100000L, false),
			new ColorStop(StringTable.xjd(-300963529), BorderStyle.AddDivide, -27273042329615L, -27273042329616L, 4L, false),
			new ColorStop(StringTable.xjd(-301106263), BorderStyle.AddSubtract, -27273042329653L, 0L, -27273042329617L, false),
			new ColorStop(StringTable.xjd(-300963463), BorderStyle.MultiplyDivide, -27273042329618L, 2L, 1L, false),
			new ColorStop(StringTable.xjd(-300963472), BorderStyle.MultiplyDivide, -27273042329619L, -27273042329619L, 1L, false),
			new ColorStop(StringTable.xjd(-300963507), BorderStyle.MultiplyDivide, -27273042329615L, -27273042329615L, 1L, false),
			new ColorStop(StringTable.xjd(-300963516), BorderStyle.AddSubtract, -27273042329620L, 0L, -27273042329621L, false),
			new ColorStop(StringTable.xjd(-300962126), BorderStyle.SquareRoot, -27273042329622L, 0L, 0L, false),
			new ColorStop(StringTable.xjd(-300962553), BorderStyle.MultiplyDivide, -27273042329623L, -27273042329603L, -27273042329619L, false),
			new ColorStop(StringTable.xjd(-300964722), BorderStyle.MultiplyDivide, 100000L, -27273042329624L, -27273042329604L, false),
			new ColorStop(StringTable.xjd(-300964616), BorderStyle.Pin, 0L, 27273042316903L, -27273042329625L, false),
			new ColorStop(StringTable.xjd(-300964617), BorderStyle.MultiplyDivide, -27273042329604L, 27273042316903L, 100000L, false),
			new ColorStop(StringTable.xjd(-300964306), BorderStyle.AddSubtract, -27273042329618L, -27273042329615L, 0L, false),
			new ColorStop(StringTable.xjd(-300963538), BorderStyle.MultiplyDivide, -27273042329603L, -27273042329603L, 1L, false),
			new ColorStop(StringTable.xjd(-300963547), BorderStyle.MultiplyDivide, -27273042329627L, -27273042329627L, 1L, false),
			new ColorStop(StringTable.xjd(-300963556), BorderStyle.AddSubtract, -27273042329629L, 0L, -27273042329630L, false),
			new ColorStop(StringTable.xjd(-300963573), BorderStyle.SquareRoot, -27273042329631L, 0L, 0L, false),
			new ColorStop(StringTable.xjd(-301103179), BorderStyle.MultiplyDivide, -27273042329632L, -27273042329618L, -27273042329603L, false),
			new ColorStop(StringTable.xjd(-300964031), BorderStyle.AddSubtract, -27273042329618L, -27273042329633L, 0L, false),
			new ColorStop(StringTable.xjd(-300964626), BorderStyle.AddSubtract, -27273042329628L, -27273042329633L, 0L, false),
			new ColorStop(StringTable.xjd(-300963582), BorderStyle.AddSubtract, -27273042329616L, 0L, -27273042329615L, false),
			new ColorStop(StringTable.xjd(-300964635), BorderStyle.MultiplyDivide, -27273042329636L, 1L, 2L, false),
			new ColorStop(StringTable.xjd(-300964315), BorderStyle.AddSubtract, -27273042329634L, 0L, -27273042329637L, false),
			new ColorStop(StringTable.xjd(-300964644), BorderStyle.AddSubtract, -27273042329635L, -27273042329637L, 0L, false),
			new ColorStop(StringTable.xjd(-300964661), BorderStyle.MultiplyDivide, -27273042329616L, 1L, 2L, false),
			new ColorStop(StringTable.xjd(-300964671), BorderStyle.AddSubtract, -27273042329610L, 0L, -27273042329640L, false),
			new ColorStop(StringTable.xjd(-301288712), BorderStyle.AddSubtract, -27273042329611L, 0L, -27273042329627L, false),
			new ColorStop(StringTable.xjd(-301106293), BorderStyle.ArcTan2, -27273042329627L, -27273042329633L, 0L, false),
			new ColorStop(StringTable.xjd(-300964808), BorderStyle.AddSubtract, 0L, 0L, -27273042329643L, false),
			new ColorStop(StringTable.xjd(-300964821), BorderStyle.AddSubtract, -27273042329611L, 0L, -27273042329624L, false),
			new ColorStop(StringTable.xjd(-300964830), BorderStyle.AddDivide, -27273042329618L, -27273042329628L, 2L, false),
			new ColorStop(StringTable.xjd(-300962139), BorderStyle.MultiplyDivide, -27273042329615L, 1L, 2L, false),
			new ColorStop(StringTable.xjd(-300964839), BorderStyle.ArcTan2, -27273042329624L, -27273042329647L, 0L, false),
			new ColorStop(StringTable.xjd(-301106273), BorderStyle.AddSubtract, -27273042329654L, -27273042329643L, 0L, false),
			new ColorStop(StringTable.xjd(-300964843), BorderStyle.AddSubtract, -27273042329654L, 0L, -27273042329648L, false),
			new ColorStop(StringTable.xjd(-300965818), BorderStyle.AddSubtract, -27273042329648L, 0L, -27273042329655L, false),
			new ColorStop(StringTable.xjd(-300964864), BorderStyle.AddSubtract, -27273042329655L, -27273042329648L, 0L, false),
			new ColorStop(StringTable.xjd(-300962470), BorderStyle.MultiplyDivide, -27273042329602L, 1L, 2L, true),
			new ColorStop(StringTable.xjd(-300965064), BorderStyle.MultiplyDivide, -27273042329601L, 3L, 4L, true),
			new ColorStop(StringTable.xjd(-300962492), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 4L, true),
			new ColorStop(StringTable.xjd(-300962482), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 2L, true)
		}, new ShapePath3[5]
		{
			new ShapePath3(-27273042329646L, -27273042329609L, -27273042329654L),
			new ShapePath3(-27273042329647L, -27273042329611L, -27273042329655L),
			new ShapePath3(-27273042329638L, -27273042329642L, -27273042329655L),
			new ShapePath3(-27273042329641L, -27273042329611L, -27273042329655L),
			new ShapePath3(-27273042329639L, -27273042329642L, 0L)
		}, new GradientPoint[3]
		{
			new GradientPoint(false, 27273042316901L, 0L, 27273042316902L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329635L, -27273042329642L),
			new GradientPoint(false, 27273042316902L, 0L, -27273042329612L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329638L, -27273042329611L),
			new GradientPoint(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316903L, 0L, -27273042329625L, -27273042329610L, -27273042329642L)
		}, new PathDefinition[3]
		{
			new PathDefinition(new FormulaOperator[8]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.Close
			}, new long[18]
			{
				-27273042329641L, -27273042329611L, -27273042329638L, -27273042329642L, -27273042329634L, -27273042329642L, -27273042329618L, -27273042329603L, -27273042329649L, -27273042329644L,
				-27273042329628L, -27273042329609L, -27273042329618L, -27273042329603L, -27273042329654L, -27273042329643L, -27273042329639L, -27273042329642L
			}, 0L, 0L, ArcDirection.Normal, false, false),
			new PathDefinition(new FormulaOperator[5]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.Close
			}, new long[12]
			{
				-27273042329646L, -27273042329645L, -27273042329618L, -27273042329603L, -27273042329650L, -27273042329651L, -27273042329608L, -27273042329611L, -27273042329618L, -27273042329603L,
				-27273042329656L, -27273042329652L
			}, 0L, 0L, ArcDirection.DarkenLess, false, false),
			new PathDefinition(new FormulaOperator[11]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo
			}, new long[30]
			{
				-27273042329646L, -27273042329645L, -27273042329618L, -27273042329603L, -27273042329650L, -27273042329651L, -27273042329608L, -27273042329611L, -27273042329618L, -27273042329603L,
				-27273042329656L, -27273042329655L, -27273042329628L, -27273042329609L, -27273042329618L, -27273042329603L, -27273042329654L, -27273042329643L, -27273042329639L, -27273042329642L,
				-27273042329641L, -27273042329611L, -27273042329638L, -27273042329642L, -27273042329634L, -27273042329642L, -27273042329618L, -27273042329603L, -27273042329649L, -27273042329644L
			}, 0L, 0L, ArcDirection.None, true, false)
		}, new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
		// The kind is set to Custom before the paths are requested.
		geometry.SetKind(CustomKind.Custom);
		// The position comes from the inherited bucl and bucm; only the width and height come from
		// the frame rectangle.
		RectangleF rect = new RectangleF(bucl, bucm, RenderContext2.GetRectangle().Width, RenderContext2.GetRectangle().Height);
		// The saved state is passed back to RestoreState at the end, so the smoothing change does
		// not reach later drawing.
		GraphicsState gstate = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// A single pen, taken from the right handle, strokes every path.
		LinePen value = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		// The paths are computed for this shape's own rectangle and come back in the geometry's
		// path order.
		GraphicsPath[] array = geometry.GetPaths(rect.X, rect.Y, rect.Width, rect.Height);
		int pathCount = array.Length;
		// If there are no paths, the method returns here and draws nothing.
		if (pathCount == 0)
		{
			return;
		}
		// Starts at the second-to-last path, so the last path returned is never painted here. With
		// three paths it paints index 1, then index 0, and index 0 ends up on top. With only one
		// path the loop does not run.
		for (int index = pathCount - 2; index >= 0; index--)
		{
			// The fill is skipped when the left handle's aqmb() returns true.
			if (!RenderContext2.GetLeftHandle().aqmb())
			{
				Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), array[index]);
				// Every filled path except the front one gets its brush adjusted with a
				// GlowEffect2 transform first; path 0 keeps the plain brush.
				if (index != 0)
				{
					ShapeGeometry.ApplyColorTransform(brush, new GlowEffect2());
				}
				GraphicsCanvas.FillPath(brush, array[index]);
			}
			// The stroke is decided separately from the fill, so a path can be outlined and not
			// filled, or filled and not outlined.
			if (!RenderContext2.GetRightHandle().bera())
			{
				GraphicsCanvas.DrawPath(value, array[index]);
			}
		}
		// base.lef runs while the canvas still has antialiasing on, before the state is restored.
		base.lef();
		GraphicsCanvas.RestoreState(gstate);
	}

	/// <summary>
	/// Returns five points, computed as plain floats from the bounds and three adjust values.
	/// </summary>
	internal static PointF[] ComputeOutline(RectangleF bounds, Geometry geometry)
	{
		PointF[] array = new PointF[5];
		float left = bounds.X;
		float right = bounds.X + bounds.Width;
		float top = bounds.Y;
		float bottom = bounds.Y + bounds.Height;
		_ = bounds.Width / 2f;
		_ = bounds.Height / 2f;
		float width = bounds.Width;
		float height = bounds.Height;
		// The adjust values scale with the shorter side, so a wide and a tall rectangle with the
		// same short side get the same offsets.
		float size = Math.Min(width, height);
		// The default fractions 0.25, 0.5 and 0.25 are in the same ratio as Render's defaults
		// 25000, 50000 and 25000. Here each fraction is multiplied directly by size.
		float adjust1 = size * 0.25f;
		float adjust2 = size * 0.5f;
		float adjust3 = size * 0.25f;
		// ShapeAdjustValues is read only when it holds at least three entries; otherwise the
		// defaults above are kept.
		if (geometry != null && geometry.ShapeAdjustValues.Count > 2)
		{
			adjust1 = size * (float)geometry.ShapeAdjustValues[0].Value;
			adjust2 = size * (float)geometry.ShapeAdjustValues[1].Value;
			adjust3 = size * (float)geometry.ShapeAdjustValues[2].Value;
		}
		// Worked through for bounds (0, 0, 200, 100): size is 100, so the adjusts are 25, 50 and
		// 25. halfGap is (50 - 25) / 2 = 12.5, and sideWidth is (200 - 25 - 12.5) / 2 = 81.25.
		float halfGap = (adjust2 - adjust1) / 2f;
		float sideWidth = (width - adjust1 - halfGap) / 2f;
		// For the example, point 0 is (187.5 / 4, 0) = (46.875, 0), and point 1 is (25, 100).
		array[0] = new PointF(left + (width - halfGap) / 2f / 2f, top);
		array[1] = new PointF(left + adjust2 / 2f, bottom);
		// For the example, x is 200 - 50 - 81.25 + 81.25 * sqrt(1 - 625/10000), which is about
		// 68.75 + 78.67 = 147.42, and y is 75. If adjust3 is greater than height, or height is
		// zero, the square root becomes NaN.
		array[2] = new PointF(right - adjust2 - sideWidth + sideWidth * (float)Math.Sqrt(1f - adjust3 * adjust3 / (height * height)), bottom - adjust3);
		array[3] = new PointF(right - adjust2 / 2f, bottom);
		// Point 3 is (175, 100) in the example. Point 4 is placed adjust2 to the right of point 1
		// and at point 2's height, giving (75, 75).
		array[4] = new PointF(array[1].X + adjust2, array[2].Y);
		return array;
	}
}
