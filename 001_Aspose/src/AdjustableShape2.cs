/*
 * Draws one preset shape. Draw picks a single adjust value from the frame's adjust list and builds
 * a ShapeGeometry2 from the static vertex, segment and command tables plus that value. A
 * ShapeRenderer3 takes that geometry with the context's position, size and handle data. The
 * renderer then gets rotation, print and lock settings and paints onto the base canvas.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;

internal sealed class AdjustableShape2 : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[1] { 10800 };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[4]
	{
		new Point(0, 0),
		new Point(int.MinValue, 0),
		new Point(int.MinValue, 21600),
		new Point(21600, 21600)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] segments = new ushort[2] { 3, 32768 };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] commands = new PathCommand3[1]
	{
		new PathCommand3(8192, 327, 0, 0)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] handles = new Point[0];

	internal AdjustableShape2(RenderContext c, float e, float g, ShapeRenderer2 i)
		: base(c, e, g, i)
	{
	}

	internal override void Draw()
	{
		int num = (int)base.RenderContext2.GetLeft();
		int num2 = (int)base.RenderContext2.GetTop();
		int width = (int)base.RenderContext2.GetWidth();
		int height = (int)base.RenderContext2.GetHeight();
		int num3 = 0;
		ArrayList buyr = base.RenderContext2.GetFrame().buyr;
		// The first entry is used only when its column is 327, the same id the single path command
		// carries, and then its row becomes the adjust value. An empty list or any other column
		// falls back to 10800. A first entry that is not an IndexPair2 makes the cast throw.
		if (buyr.Count > 0)
		{
			if (((IndexPair2)buyr[0]).GetColumn() == 327)
			{
				num3 = Convert.ToInt32(((IndexPair2)buyr[0]).GetRow());
			}
			else
			{
				num3 = 10800;
			}
		}
		else
		{
			num3 = 10800;
		}
		adjustValues = new int[1] { num3 };
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segments, commands, adjustValues, null, 21600, 21600, int.MinValue, int.MinValue, handles);
		ShapeRenderer3 shapeRenderer = new ShapeRenderer3((ShapeKind4)34, num, num2, width, height, base.RenderContext2.GetRightHandle().berc(), base.RenderContext2.GetRightHandle().berj(), base.RenderContext2.GetLeftHandle().aqmc(), geometry);
		shapeRenderer.kzo((float)base.RenderContext2.GetRotation());
		shapeRenderer.kzp(base.RenderContext2.IsPrinted());
		shapeRenderer.kzo(base.RenderContext2.IsLocked2());
		// The drawing position comes from bucl and bucm. The size uses the unrounded float width
		// and height, unlike the truncated ints given to the renderer.
		RectangleF bounds = new RectangleF(base.bucl, base.bucm, base.RenderContext2.GetWidth(), base.RenderContext2.GetHeight());
		shapeRenderer.kzo(base.GraphicsCanvas, base.RenderContext2, bounds);
	}
}
