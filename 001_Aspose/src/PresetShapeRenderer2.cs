/*
 * Draws a preset shape of kind Sun inside the context's bounds. Render reads one adjust value,
 * builds a ShapeGeometry2 from the static tables, and draws it with ShapeRenderer3 using the
 * handle colours and weight and the rotation. It then draws the outline. Anti-aliasing is switched
 * on only between saving and restoring the graphics state.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PresetShapeRenderer2 : ShapeBase
{
	internal PresetShapeRenderer2(RenderContext canvas, float x, float y, ShapeRenderer2 shape) : base(canvas, x, y, (ShapeObject)shape)
	{
	}

	internal override void Render()
	{
		// Casting to int truncates any fractional part of the bounds before the rectangle is
		// built.
		int left = (int)this.RenderContext2.GetLeft();
		int top = (int)this.RenderContext2.GetTop();
		int width = (int)this.RenderContext2.GetWidth();
		int height = (int)this.RenderContext2.GetHeight();
		RectangleF rect = new RectangleF((float)left, (float)top, (float)width, (float)height);
		// The state is saved so that the anti-alias setting does not leak to later drawing.
		GraphicsState state = this.GraphicsCanvas.Save();
		this.GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		if (this.RenderContext2.GetFrame().Adjustments.Count > 0)
		{
			// Only the first adjustment is used, and its GetRow value becomes the single adjust
			// value.
			int num = Convert.ToInt32(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow());
			this.adjustValues = new int[] { num };
		}
		else
		{
			// With no adjustments the value defaults to 5400, the same as the field's initial
			// value.
			this.adjustValues = new int[] { 5400 };
		}
		// A new geometry is built on every call, with 21600 passed for both sizes.
		ShapeGeometry2 geometry = new ShapeGeometry2(PresetShapeRenderer2.vertices, PresetShapeRenderer2.segmentInfo, PresetShapeRenderer2.formulas, this.adjustValues, PresetShapeRenderer2.handles, 21600, 21600, int.MinValue, int.MinValue, PresetShapeRenderer2.connectionPoints);
		// A left handle still at its default gets white as its colour before it is passed to the
		// renderer.
		if (this.RenderContext2.GetLeftHandle().IsDefault())
		{
			this.RenderContext2.GetLeftHandle().SetColor(Color.White);
		}
		// The right handle supplies the colour and weight, and the left handle supplies the second
		// colour.
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.Sun, left, top, width, height, this.RenderContext2.GetRightHandle().GetColor(), this.RenderContext2.GetRightHandle().GetWeight(), this.RenderContext2.GetLeftHandle().GetColor(), geometry);
		renderer.SetRotation((float)this.RenderContext2.GetRotation());
		renderer.Draw(this.GraphicsCanvas, this.RenderContext2, rect);
		// The outline is drawn after the shape, so it sits on top.
		base.DrawOutline();
		// Restores the saved state, which undoes the anti-alias setting.
		this.GraphicsCanvas.RestoreState(state);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[]
	{
		5400
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[]
	{
		new Point(0, 10800),
		new Point(-2147483644, -2147483640),
		new Point(-2147483644, -2147483639),
		new Point(-2147483638, -2147483637),
		new Point(-2147483636, -2147483635),
		new Point(-2147483634, -2147483633),
		new Point(-2147483632, -2147483631),
		new Point(-2147483630, -2147483629),
		new Point(-2147483628, -2147483627),
		new Point(-2147483626, -2147483625),
		new Point(-2147483624, -2147483623),
		new Point(-2147483622, -2147483621),
		new Point(-2147483620, -2147483619),
		new Point(-2147483618, -2147483617),
		new Point(-2147483616, -2147483615),
		new Point(-2147483614, -2147483613),
		new Point(-2147483612, -2147483611),
		new Point(-2147483610, -2147483609),
		new Point(-2147483608, -2147483607),
		new Point(-2147483606, -2147483605),
		new Point(-2147483604, -2147483603),
		new Point(-2147483602, -2147483601),
		new Point(-2147483600, -2147483599),
		new Point(-2147483598, -2147483597),
		new Point(int.MinValue, int.MinValue),
		new Point(-2147483647, -2147483647)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] segmentInfo = new ushort[]
	{
		2,
		24576,
		32768,
		2,
		24576,
		32768,
		2,
		24576,
		32768,
		2,
		24576,
		32768,
		2,
		24576,
		32768,
		2,
		24576,
		32768,
		2,
		24576,
		32768,
		2,
		24576,
		32768,
		41730,
		24576,
		32768
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] connectionPoints = new Point[]
	{
		new Point(10800, 0),
		new Point(0, 10800),
		new Point(10800, 21600),
		new Point(21600, 10800)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[]
	{
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(32768, 21600, 0, 327),
		new PathCommand3(8192, 327, 0, 2700),
		new PathCommand3(8193, 1026, 5080, 7425),
		new PathCommand3(8192, 1027, 2540, 0),
		new PathCommand3(32768, 10125, 0, 327),
		new PathCommand3(8193, 1029, 2120, 7425),
		new PathCommand3(8192, 1030, 210, 0),
		new PathCommand3(16384, 10800, 1031, 0),
		new PathCommand3(32768, 10800, 0, 1031),
		new PathCommand3(129, 0, 10800, 450),
		new PathCommand3(130, 0, 10800, 450),
		new PathCommand3(24705, 1028, 1032, 450),
		new PathCommand3(24706, 1028, 1032, 450),
		new PathCommand3(24705, 1028, 1033, 450),
		new PathCommand3(24706, 1028, 1033, 450),
		new PathCommand3(129, 0, 10800, 900),
		new PathCommand3(130, 0, 10800, 900),
		new PathCommand3(24705, 1028, 1032, 900),
		new PathCommand3(24706, 1028, 1032, 900),
		new PathCommand3(24705, 1028, 1033, 900),
		new PathCommand3(24706, 1028, 1033, 900),
		new PathCommand3(129, 0, 10800, 1350),
		new PathCommand3(130, 0, 10800, 1350),
		new PathCommand3(24705, 1028, 1032, 1350),
		new PathCommand3(24706, 1028, 1032, 1350),
		new PathCommand3(24705, 1028, 1033, 1350),
		new PathCommand3(24706, 1028, 1033, 1350),
		new PathCommand3(129, 0, 10800, 1800),
		new PathCommand3(130, 0, 10800, 1800),
		new PathCommand3(24705, 1028, 1032, 1800),
		new PathCommand3(24706, 1028, 1032, 1800),
		new PathCommand3(24705, 1028, 1033, 1800),
		new PathCommand3(24706, 1028, 1033, 1800),
		new PathCommand3(129, 0, 10800, 2250),
		new PathCommand3(130, 0, 10800, 2250),
		new PathCommand3(24705, 1028, 1032, 2250),
		new PathCommand3(24706, 1028, 1032, 2250),
		new PathCommand3(24705, 1028, 1033, 2250),
		new PathCommand3(24706, 1028, 1033, 2250),
		new PathCommand3(129, 0, 10800, 2700),
		new PathCommand3(130, 0, 10800, 2700),
		new PathCommand3(24705, 1028, 1032, 2700),
		new PathCommand3(24706, 1028, 1032, 2700),
		new PathCommand3(24705, 1028, 1033, 2700),
		new PathCommand3(24706, 1028, 1033, 2700),
		new PathCommand3(129, 0, 10800, 3150),
		new PathCommand3(130, 0, 10800, 3150),
		new PathCommand3(24705, 1028, 1032, 3150),
		new PathCommand3(24706, 1028, 1032, 3150),
		new PathCommand3(24705, 1028, 1033, 3150),
		new PathCommand3(24706, 1028, 1033, 3150),
		new PathCommand3(8321, 327, 10800, 450),
		new PathCommand3(8321, 327, 10800, 2250)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PointPair[] handles = new PointPair[]
	{
		new PointPair(new Point(-2147483596, -2147483596), new Point(-2147483595, -2147483595))
	};
}
