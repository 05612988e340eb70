/*
 * Draws an elliptical shape and the text inside it. DrawShape reads up to two adjust values from
 * the frame's buyr list. When both values are positive and their scaled sizes fit the bounds, it
 * fills and strokes the ellipse directly. Otherwise it builds a geometry from the static tables,
 * which share a 21600-unit coordinate space, and passes it to ShapeRenderer3. Both paths save the
 * canvas state first, call DrawText and then restore the state. DrawText fits the text area inside
 * the ellipse before drawing.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal sealed class GeometricShape : ShapeBase
{
	internal GeometricShape(RenderContext context, float x, float y, ShapeRenderer2 shape) : base(context, x, y, (ShapeObject)shape)
	{
	}

	internal override void DrawShape()
	{
		// The bounds are truncated to whole units before the rectangle is built, so fractional
		// positions are dropped.
		int x = (int)this.RenderContext2.GetLeft();
		int y = (int)this.RenderContext2.GetTop();
		int w = (int)this.RenderContext2.GetWidth();
		int h = (int)this.RenderContext2.GetHeight();
		RectangleF rectangle = new RectangleF((float)x, (float)y, (float)w, (float)h);
		GraphicsState gs = this.GraphicsCanvas.Save();
		this.GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		int firstAdjust = 0;
		int secondAdjust = 0;
		// Entries are matched on their column, 327 or 328 or 329, and the row supplies the value.
		// Default 1350 or 25920 fills any slot that is not supplied. For example, one entry with
		// column 328 and row 5000 gives {1350, 5000}. Column pairs that match none of the branches
		// leave both values at 0. The field is replaced only when the list is non-empty.
		if (this.RenderContext2.GetFrame().buyr.Count > 0)
		{
			switch (this.RenderContext2.GetFrame().buyr.Count)
			{
			case 1:
				if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327)
				{
					firstAdjust = Convert.ToInt32(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow());
					secondAdjust = 25920;
				}
				else if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 328)
				{
					firstAdjust = 1350;
					secondAdjust = Convert.ToInt32(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow());
				}
				break;
			case 2:
				// For the pair (328, 329), the first entry's row becomes the second value and the
				// first value takes its default.
				if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 328)
				{
					firstAdjust = Convert.ToInt32(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow());
					secondAdjust = Convert.ToInt32(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow());
				}
				else if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
				{
					firstAdjust = Convert.ToInt32(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow());
					secondAdjust = 25920;
				}
				else if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
				{
					firstAdjust = 1350;
					secondAdjust = Convert.ToInt32(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow());
				}
				break;
			// With three or more entries, the entries are ignored and both defaults are used.
			default:
				firstAdjust = 1350;
				secondAdjust = 25920;
				break;
			}
			this.adjustValues = new int[]
			{
				firstAdjust,
				secondAdjust
			};
		}
		// When the list is empty, both local values stay 0 even though the field keeps its
		// defaults, so the direct ellipse path below is skipped.
		float scaledWidth = Math.Abs(rectangle.Width * (firstAdjust / ShapeScale));
		float scaledHeight = Math.Abs(rectangle.Height * (secondAdjust / ShapeScale));
		LinePen brush = BrushFactory2.CreateLinePen(this.RenderContext2.GetRightHandle());
		// The direct path is taken only when both values are positive and both scaled sizes stay
		// within the rectangle. Any other case uses the geometry renderer.
		if (firstAdjust > 0 && secondAdjust > 0 && scaledWidth <= rectangle.Width && scaledHeight <= rectangle.Height)
		{
			if (!this.RenderContext2.GetLeftHandle().aqmb())
			{
				// The path only gives the fill brush its bounds; it is disposed once the ellipse
				// is filled.
				GraphicsPath gp = new GraphicsPath();
				gp.AddRectangle(rectangle);
				Brush brush2 = BrushFactory2.GetFillBrush(this.RenderContext2.GetLeftHandle(), gp);
				this.GraphicsCanvas.FillEllipse(brush2, rectangle);
				gp.Dispose();
			}
			if (!this.RenderContext2.GetRightHandle().bera())
			{
				// The outline is drawn after the fill, so the whole stroke stays visible.
				this.GraphicsCanvas.DrawEllipse(brush, rectangle);
			}
			this.DrawText(this.RenderContext2.GetRectangle());
			// The state is restored before the early return, so both exits leave the canvas as
			// they found it.
			this.GraphicsCanvas.RestoreState(gs);
			return;
		}
		// The vertex, segment, formula, text and connection tables are passed with 21600 as width
		// and height, so the renderer reads them in that space. The current adjust values feed the
		// formulas.
		ShapeGeometry2 geometry = new ShapeGeometry2(GeometricShape.vertices, GeometricShape.segmentInfo, GeometricShape.formulas, this.adjustValues, GeometricShape.textRectangles, 21600, 21600, int.MinValue, int.MinValue, GeometricShape.connectionPoints);
		// When aqme() is true, the fill handle is set to white before aqmc() is read for the
		// renderer.
		if (this.RenderContext2.GetLeftHandle().aqme())
		{
			this.RenderContext2.GetLeftHandle().aqma(Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.zea, x, y, w, h, this.RenderContext2.GetRightHandle().berc(), this.RenderContext2.GetRightHandle().berj(), this.RenderContext2.GetLeftHandle().aqmc(), geometry);
		// The rotation is applied to the renderer before the drawing call that follows.
		renderer.kzo((float)this.RenderContext2.GetRotation());
		renderer.kzo(this.GraphicsCanvas, this.RenderContext2, rectangle);
		this.DrawText(this.RenderContext2.GetRectangle());
		this.GraphicsCanvas.RestoreState(gs);
	}

	/// <summary>
	/// The text area is shrunk to the rectangle inscribed in the ellipse. When the line is drawn,
	/// it is shrunk further by half the line width. After that, the insets from the text body are
	/// applied and the height is kept large enough for one line of the font.
	/// </summary>
	internal override void DrawText(RectangleF bounds)
	{
		this.GraphicsCanvas.Restore();
		bounds = ShapeRenderer6.GetInscribedEllipseRect(bounds);
		if (!this.RenderContext2.GetRightHandle().bera())
		{
			bounds.Inflate(-this.RenderContext2.GetRightHandle().berj() / 2f, -this.RenderContext2.GetRightHandle().berj() / 2f);
		}
		float margin = BrushFactory2.QuarterValue(this.RenderContext2.GetFont().Size);
		// The quarter-font-size margin is added only on the aligned side, and only when that
		// side's inset is zero.
		if (this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Left || this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Top)
		{
			if ((int)this.RenderContext2.GetTextBody().bnpw() == 0)
			{
				bounds.X += margin;
			}
		}
		else if ((this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Bottom || this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Right) && (int)this.RenderContext2.GetTextBody().bnpy() == 0)
		{
			bounds.Width -= margin;
		}
		// The insets bnpw, bnpy, bnpx and bnpz shrink the left, right, top and bottom edges, in
		// that order.
		bounds.X += (float)this.RenderContext2.GetTextBody().bnpw();
		bounds.Width -= (float)(this.RenderContext2.GetTextBody().bnpw() + this.RenderContext2.GetTextBody().bnpy());
		bounds.Y += (float)this.RenderContext2.GetTextBody().bnpx();
		bounds.Height -= (float)(this.RenderContext2.GetTextBody().bnpx() + this.RenderContext2.GetTextBody().bnpz());
		// A box shorter than the font grows equally above and below, but never past the shape's
		// rectangle height.
		if (bounds.Height < this.RenderContext2.GetFont().Height)
		{
			bounds.Inflate(0f, (this.RenderContext2.GetFont().Height - bounds.Height) / 2f);
			if (bounds.Height > this.RenderContext2.GetRectangle().Height)
			{
				bounds.Height = this.RenderContext2.GetRectangle().Height;
			}
		}
		// When the text equals this StringTable entry, nothing is drawn.
		if (this.RenderContext2.GetText().Equals(StringTable.xjd(-301373166)))
		{
			return;
		}
		BrushFactory2.DrawOrientedText(this.GraphicsCanvas, this.RenderContext2, bounds, this.RenderContext2.GetText(), this.RenderContext2.GetOrientation(), this.RenderContext2.GetFont(), this.RenderContext2.GetFontColor(), this.RenderContext2.GetHorizontalAlignment(), this.RenderContext2.GetVerticalAlignment());
	}

	/// <summary>
	/// These are the defaults used when the frame supplies no adjust entries; DrawShape overwrites
	/// them otherwise.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[]
	{
		1350,
		25920
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[]
	{
		new Point(0, 0),
		new Point(21600, 21600),
		new Point(int.MinValue, -2147483647),
		new Point(-2147483646, -2147483645),
		new Point(-2147483644, -2147483643)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] segmentInfo = new ushort[]
	{
		46340,
		1,
		24576,
		32768
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] connectionPoints = new Point[]
	{
		new Point(10800, 0),
		new Point(3160, 3160),
		new Point(0, 10800),
		new Point(3160, 18440),
		new Point(10800, 21600),
		new Point(18440, 18440),
		new Point(21600, 10800),
		new Point(18440, 3160),
		new Point(-2147483644, -2147483643)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[]
	{
		new PathCommand3(16384, 10800, 1030, 0),
		new PathCommand3(16384, 10800, 1031, 0),
		new PathCommand3(16384, 10800, 1032, 0),
		new PathCommand3(16384, 10800, 1033, 0),
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(8192, 328, 0, 0),
		new PathCommand3(16393, 10800, 1034, 0),
		new PathCommand3(16394, 10800, 1034, 0),
		new PathCommand3(16393, 10800, 1035, 0),
		new PathCommand3(16394, 10800, 1035, 0),
		new PathCommand3(8206, 1036, 0, 11),
		new PathCommand3(8206, 1036, 11, 0),
		new PathCommand3(24584, 1038, 1037, 0),
		new PathCommand3(8192, 327, 0, 10800),
		new PathCommand3(8192, 328, 0, 10800)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PointPair[] textRectangles = new PointPair[]
	{
		new PointPair(new Point(3200, 3200), new Point(18400, 18400))
	};
}
