/// <summary>
/// Paints a shape either as a flat rectangle or, when a depth is set, as three filled
/// quadrilaterals plus an outline whose layout is chosen by buci.xau. It then draws the shape's
/// text in a box that is narrowed and moved by that same depth. PaintShape computes the depth
/// field, fills, outlines and then calls DrawText, so the text layout reads the depth of the
/// current paint pass. FormulaReference2 pairs an optional ByteBuffer7 with a required
/// Asn1Collection and turns them into a DerSequence on Open, with the buffer first when present.
/// PackedSymbol keeps an error kind in the top byte and an index in the low 24 bits of one int, and
/// gets its name, code and category from the ErrorValue for its kind.
/// </summary>
internal sealed class CellShapePainter : ShapeBase
{
	/// <summary>
	/// Set by PaintShape and read by DrawText. Calling DrawText on its own uses whatever depth the
	/// last PaintShape left, or 0 before any paint.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private float depth;

	/// <summary>
	/// Passes everything to ShapeBase; depth stays 0 until PaintShape runs.
	/// </summary>
	internal CellShapePainter(RenderContext context, float left, float top, ShapeRenderer2 basewallstyle)
		: base(context, left, top, basewallstyle)
	{
	}

	/// <summary>
	/// Runs in a fixed order: save the graphics state and turn on anti-aliasing, compute depth,
	/// fill unless GetLeftHandle().aqmb() is true, outline unless GetRightHandle().bera() is true,
	/// draw text, then restore the saved state. Every point is an offset from (bucl, bucm) using
	/// the width and height of buci's rectangle.
	/// </summary>
	internal override void PaintShape()
	{
		System.Drawing.PointF[] points;
		float x = bucl;
		float y = bucm;
		float width = buci.GetRectangle().Width;
		float height = buci.GetRectangle().Height;
		System.Drawing.RectangleF rect = new System.Drawing.RectangleF(x, y, width, height);
		// Paired with RestoreState at the end, so the anti-aliasing set next is undone when this
		// call finishes.
		System.Drawing.Drawing2D.GraphicsState graphicsState = buce.Save();
		buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		// The pen comes from the right handle and is only used by the outline step below.
		LinePen pen = BrushFactory2.CreateLinePen(buci.GetRightHandle());
		// One seven-point array is shared by the fill and outline steps. Each case of each switch
		// sets all seven entries before using them, so no value carries over between steps.
		points = new System.Drawing.PointF[7];
		if (buci.GetFrame().buyr.Count > 0)
		{
			// Depth scales with the shape's height: for a height of 80, a row value of 25 and bucj
			// of 100, depth is 80 * 25 / 100 = 20.
			depth = rect.Height * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj;
		}
		else
		{
			// With no entry in buyr, depth is 24% of the height, e.g. 12 for a height of 50.
			depth = rect.Height * 0.24f;
		}
		if (!buci.GetLeftHandle().aqmb())
		{
			// A zero depth leaves no bevel regions, so the whole rectangle is filled with plain
			// white instead of a brush from the left handle.
			if (depth == 0f)
			{
				buce.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), rect);
			}
			else
			{
				// Each case splits the rectangle into three quadrilaterals: one is filled with
				// GetFillBrush, the other two with GetGradientFillBrush using (1, 20) and (0.8,
				// 0). An xau value other than 1 to 4 fills nothing.
				switch (buci.xau)
				{
				case 1:
				{
					// Case 1, with width W, height H and depth d: highlight is the top band
					// (0,d)-(d,0)-(W,0)-(W-d,d), face is (0,d)-(W-d,d)-(W-d,H)-(0,H), and shadow
					// is the right strip (W-d,d)-(W,0)-(W,H-d)-(W-d,H). For W=100, H=50 and d=12,
					// the face spans x 0..88 and y 12..50.
					points[0] = new System.Drawing.PointF(bucl, depth + bucm);
					points[1] = new System.Drawing.PointF(depth + bucl, bucm);
					points[2] = new System.Drawing.PointF(rect.Width + bucl, bucm);
					points[3] = new System.Drawing.PointF(rect.Width - depth + bucl, depth + bucm);
					points[4] = new System.Drawing.PointF(rect.Width + bucl, rect.Height - depth + bucm);
					points[5] = new System.Drawing.PointF(rect.Width - depth + bucl, rect.Height + bucm);
					points[6] = new System.Drawing.PointF(bucl, rect.Height + bucm);
					System.Drawing.Drawing2D.GraphicsPath highlightPath = new System.Drawing.Drawing2D.GraphicsPath();
					highlightPath.AddLine(points[0], points[1]);
					highlightPath.AddLine(points[1], points[2]);
					highlightPath.AddLine(points[2], points[3]);
					highlightPath.AddLine(points[3], points[0]);
					highlightPath.CloseFigure();
					System.Drawing.Brush highlightBrush = BrushFactory2.GetGradientFillBrush(buci.GetLeftHandle(), highlightPath, 1f, 20f);
					buce.FillPath(highlightBrush, highlightPath);
					System.Drawing.Drawing2D.GraphicsPath facePath = new System.Drawing.Drawing2D.GraphicsPath();
					facePath.AddLine(points[0], points[3]);
					facePath.AddLine(points[3], points[5]);
					facePath.AddLine(points[5], points[6]);
					facePath.AddLine(points[6], points[0]);
					facePath.CloseFigure();
					System.Drawing.Brush faceBrush = BrushFactory2.GetFillBrush(buci.GetLeftHandle(), facePath);
					buce.FillPath(faceBrush, facePath);
					System.Drawing.Drawing2D.GraphicsPath shadowPath = new System.Drawing.Drawing2D.GraphicsPath();
					shadowPath.AddLine(points[3], points[2]);
					shadowPath.AddLine(points[2], points[4]);
					shadowPath.AddLine(points[4], points[5]);
					shadowPath.AddLine(points[5], points[3]);
					shadowPath.CloseFigure();
					System.Drawing.Brush shadowBrush = BrushFactory2.GetGradientFillBrush(buci.GetLeftHandle(), shadowPath, 0.8f, 0f);
					buce.FillPath(shadowBrush, shadowPath);
					// Each brush and path created in this case is disposed only after all three
					// fills are done.
					highlightBrush.Dispose();
					highlightPath.Dispose();
					faceBrush.Dispose();
					facePath.Dispose();
					shadowBrush.Dispose();
					shadowPath.Dispose();
					break;
				}
				case 2:
				{
					// Case 2: face is the upper-left rectangle (0,0)-(W-d,H-d), shadow is the
					// right strip (W-d,0)-(W,d)-(W,H)-(W-d,H-d), and highlight is the bottom strip
					// (0,H-d)-(W-d,H-d)-(W,H)-(d,H). The face is filled first and the highlight
					// last.
					points[0] = new System.Drawing.PointF(bucl, rect.Height - depth + bucm);
					points[1] = new System.Drawing.PointF(bucl, bucm);
					points[2] = new System.Drawing.PointF(rect.Width - depth + bucl, bucm);
					points[3] = new System.Drawing.PointF(rect.Width - depth + bucl, rect.Height - depth + bucm);
					points[4] = new System.Drawing.PointF(rect.Width + bucl, depth + bucm);
					points[5] = new System.Drawing.PointF(rect.Width + bucl, rect.Height + bucm);
					points[6] = new System.Drawing.PointF(depth + bucl, rect.Height + bucm);
					System.Drawing.Drawing2D.GraphicsPath facePath = new System.Drawing.Drawing2D.GraphicsPath();
					facePath.AddLine(points[0], points[1]);
					facePath.AddLine(points[1], points[2]);
					facePath.AddLine(points[2], points[3]);
					facePath.AddLine(points[3], points[0]);
					facePath.CloseFigure();
					System.Drawing.Brush faceBrush = BrushFactory2.GetFillBrush(buci.GetLeftHandle(), facePath);
					buce.FillPath(faceBrush, facePath);
					System.Drawing.Drawing2D.GraphicsPath shadowPath = new System.Drawing.Drawing2D.GraphicsPath();
					shadowPath.AddLine(points[3], points[2]);
					shadowPath.AddLine(points[2], points[4]);
					shadowPath.AddLine(points[4], points[5]);
					shadowPath.AddLine(points[5], points[3]);
					shadowPath.CloseFigure();
					System.Drawing.Brush shadowBrush = BrushFactory2.GetGradientFillBrush(buci.GetLeftHandle(), shadowPath, 0.8f, 0f);
					buce.FillPath(shadowBrush, shadowPath);
					System.Drawing.Drawing2D.GraphicsPath highlightPath = new System.Drawing.Drawing2D.GraphicsPath();
					highlightPath.AddLine(points[0], points[3]);
					highlightPath.AddLine(points[3], points[5]);
					highlightPath.AddLine(points[5], points[6]);
					highlightPath.AddLine(points[6], points[0]);
					highlightPath.CloseFigure();
					System.Drawing.Brush highlightBrush = BrushFactory2.GetGradientFillBrush(buci.GetLeftHandle(), highlightPath, 1f, 20f);
					buce.FillPath(highlightBrush, highlightPath);
					highlightBrush.Dispose();
					highlightPath.Dispose();
					faceBrush.Dispose();
					facePath.Dispose();
					shadowBrush.Dispose();
					shadowPath.Dispose();
					break;
				}
				case 3:
				{
					// Case 3: face is the rectangle (d,0)-(W,H-d), shadow is the left strip
					// (d,0)-(d,H-d)-(0,H)-(0,d), and highlight is the bottom strip
					// (d,H-d)-(0,H)-(W-d,H)-(W,H-d).
					points[0] = new System.Drawing.PointF(bucl, depth + bucm);
					points[1] = new System.Drawing.PointF(depth + bucl, bucm);
					points[2] = new System.Drawing.PointF(rect.Width + bucl, bucm);
					points[3] = new System.Drawing.PointF(rect.Width + bucl, rect.Height - depth + bucm);
					points[4] = new System.Drawing.PointF(depth + bucl, rect.Height - depth + bucm);
					points[5] = new System.Drawing.PointF(bucl, rect.Height + bucm);
					points[6] = new System.Drawing.PointF(rect.Width - depth + bucl, rect.Height + bucm);
					System.Drawing.Drawing2D.GraphicsPath facePath = new System.Drawing.Drawing2D.GraphicsPath();
					facePath.AddLine(points[1], points[2]);
					facePath.AddLine(points[2], points[3]);
					facePath.AddLine(points[3], points[4]);
					facePath.AddLine(points[4], points[1]);
					facePath.CloseFigure();
					System.Drawing.Brush faceBrush = BrushFactory2.GetFillBrush(buci.GetLeftHandle(), facePath);
					buce.FillPath(faceBrush, facePath);
					System.Drawing.Drawing2D.GraphicsPath shadowPath = new System.Drawing.Drawing2D.GraphicsPath();
					shadowPath.AddLine(points[1], points[4]);
					shadowPath.AddLine(points[4], points[5]);
					shadowPath.AddLine(points[5], points[0]);
					shadowPath.AddLine(points[0], points[1]);
					shadowPath.CloseFigure();
					System.Drawing.Brush shadowBrush = BrushFactory2.GetGradientFillBrush(buci.GetLeftHandle(), shadowPath, 0.8f, 0f);
					buce.FillPath(shadowBrush, shadowPath);
					System.Drawing.Drawing2D.GraphicsPath highlightPath = new System.Drawing.Drawing2D.GraphicsPath();
					highlightPath.AddLine(points[4], points[5]);
					highlightPath.AddLine(points[5], points[6]);
					highlightPath.AddLine(points[6], points[3]);
					highlightPath.AddLine(points[3], points[4]);
					highlightPath.CloseFigure();
					System.Drawing.Brush highlightBrush = BrushFactory2.GetGradientFillBrush(buci.GetLeftHandle(), highlightPath, 1f, 20f);
					buce.FillPath(highlightBrush, highlightPath);
					highlightBrush.Dispose();
					highlightPath.Dispose();
					faceBrush.Dispose();
					facePath.Dispose();
					shadowBrush.Dispose();
					shadowPath.Dispose();
					break;
				}
				case 4:
				{
					// Case 4: highlight is the top band (0,0)-(W-d,0)-(W,d)-(d,d), shadow is the
					// left strip (d,d)-(0,0)-(0,H-d)-(d,H), and face is the lower-right rectangle
					// (d,d)-(W,H). For W=100, H=50 and d=12, the face spans x 12..100 and y
					// 12..50.
					points[0] = new System.Drawing.PointF(bucl, bucm);
					points[1] = new System.Drawing.PointF(rect.Width - depth + bucl, bucm);
					points[2] = new System.Drawing.PointF(rect.Width + bucl, depth + bucm);
					points[3] = new System.Drawing.PointF(depth + bucl, depth + bucm);
					points[4] = new System.Drawing.PointF(rect.Width + bucl, rect.Height + bucm);
					points[5] = new System.Drawing.PointF(depth + bucl, rect.Height + bucm);
					points[6] = new System.Drawing.PointF(bucl, rect.Height - depth + bucm);
					System.Drawing.Drawing2D.GraphicsPath highlightPath = new System.Drawing.Drawing2D.GraphicsPath();
					highlightPath.AddLine(points[0], points[1]);
					highlightPath.AddLine(points[1], points[2]);
					highlightPath.AddLine(points[2], points[3]);
					highlightPath.AddLine(points[3], points[0]);
					highlightPath.CloseFigure();
					System.Drawing.Brush highlightBrush = BrushFactory2.GetGradientFillBrush(buci.GetLeftHandle(), highlightPath, 1f, 20f);
					buce.FillPath(highlightBrush, highlightPath);
					System.Drawing.Drawing2D.GraphicsPath shadowPath = new System.Drawing.Drawing2D.GraphicsPath();
					shadowPath.AddLine(points[3], points[0]);
					shadowPath.AddLine(points[0], points[6]);
					shadowPath.AddLine(points[6], points[5]);
					shadowPath.AddLine(points[5], points[3]);
					shadowPath.CloseFigure();
					System.Drawing.Brush shadowBrush = BrushFactory2.GetGradientFillBrush(buci.GetLeftHandle(), shadowPath, 0.8f, 0f);
					buce.FillPath(shadowBrush, shadowPath);
					System.Drawing.Drawing2D.GraphicsPath facePath = new System.Drawing.Drawing2D.GraphicsPath();
					facePath.AddLine(points[3], points[2]);
					facePath.AddLine(points[2], points[4]);
					facePath.AddLine(points[4], points[5]);
					facePath.AddLine(points[5], points[3]);
					facePath.CloseFigure();
					System.Drawing.Brush faceBrush = BrushFactory2.GetFillBrush(buci.GetLeftHandle(), facePath);
					buce.FillPath(faceBrush, facePath);
					highlightBrush.Dispose();
					highlightPath.Dispose();
					faceBrush.Dispose();
					facePath.Dispose();
					shadowBrush.Dispose();
					shadowPath.Dispose();
					break;
				}
				}
			}
		}
		// The outline is skipped when the right handle's bera() is true; the fill step above does
		// not depend on this test.
		if (!buci.GetRightHandle().bera())
		{
			if (depth == 0f)
			{
				// The flat case casts to int, so fractional values are truncated, e.g. a width of
				// 40.8 is drawn as 40.
				buce.DrawRectangle(pen, (int)x, (int)y, (int)width, (int)height);
			}
			else
			{
				// Each case rebuilds the same seven points as the matching fill case and traces
				// the edges of its three regions into one path. That path is closed and drawn once
				// with the pen. An xau outside 1 to 4 draws no outline.
				switch (buci.xau)
				{
				case 1:
				{
					// Edges are added in the order of fill case 1: highlight, face, shadow.
					System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath();
					points[0] = new System.Drawing.PointF(bucl, depth + bucm);
					points[1] = new System.Drawing.PointF(depth + bucl, bucm);
					points[2] = new System.Drawing.PointF(rect.Width + bucl, bucm);
					points[3] = new System.Drawing.PointF(rect.Width - depth + bucl, depth + bucm);
					points[4] = new System.Drawing.PointF(rect.Width + bucl, rect.Height - depth + bucm);
					points[5] = new System.Drawing.PointF(rect.Width - depth + bucl, rect.Height + bucm);
					points[6] = new System.Drawing.PointF(bucl, rect.Height + bucm);
					outline.AddLine(points[0], points[1]);
					outline.AddLine(points[1], points[2]);
					outline.AddLine(points[2], points[3]);
					outline.AddLine(points[3], points[0]);
					outline.AddLine(points[0], points[3]);
					outline.AddLine(points[3], points[5]);
					outline.AddLine(points[5], points[6]);
					outline.AddLine(points[6], points[0]);
					outline.AddLine(points[3], points[2]);
					outline.AddLine(points[2], points[4]);
					outline.AddLine(points[4], points[5]);
					outline.AddLine(points[5], points[3]);
					outline.CloseFigure();
					buce.DrawPath(pen, outline);
					break;
				}
				case 2:
				{
					// Edges follow fill case 2: face, shadow, highlight.
					System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath();
					points[0] = new System.Drawing.PointF(bucl, rect.Height - depth + bucm);
					points[1] = new System.Drawing.PointF(bucl, bucm);
					points[2] = new System.Drawing.PointF(rect.Width - depth + bucl, bucm);
					points[3] = new System.Drawing.PointF(rect.Width - depth + bucl, rect.Height - depth + bucm);
					points[4] = new System.Drawing.PointF(rect.Width + bucl, depth + bucm);
					points[5] = new System.Drawing.PointF(rect.Width + bucl, rect.Height + bucm);
					points[6] = new System.Drawing.PointF(depth + bucl, rect.Height + bucm);
					outline.AddLine(points[0], points[1]);
					outline.AddLine(points[1], points[2]);
					outline.AddLine(points[2], points[3]);
					outline.AddLine(points[3], points[0]);
					outline.AddLine(points[3], points[2]);
					outline.AddLine(points[2], points[4]);
					outline.AddLine(points[4], points[5]);
					outline.AddLine(points[5], points[3]);
					outline.AddLine(points[0], points[3]);
					outline.AddLine(points[3], points[5]);
					outline.AddLine(points[5], points[6]);
					outline.AddLine(points[6], points[0]);
					outline.CloseFigure();
					buce.DrawPath(pen, outline);
					break;
				}
				case 3:
				{
					// Edges follow fill case 3: face, shadow, highlight.
					System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath();
					points[0] = new System.Drawing.PointF(bucl, depth + bucm);
					points[1] = new System.Drawing.PointF(depth + bucl, bucm);
					points[2] = new System.Drawing.PointF(rect.Width + bucl, bucm);
					points[3] = new System.Drawing.PointF(rect.Width + bucl, rect.Height - depth + bucm);
					points[4] = new System.Drawing.PointF(depth + bucl, rect.Height - depth + bucm);
					points[5] = new System.Drawing.PointF(bucl, rect.Height + bucm);
					points[6] = new System.Drawing.PointF(rect.Width - depth + bucl, rect.Height + bucm);
					outline.AddLine(points[1], points[2]);
					outline.AddLine(points[2], points[3]);
					outline.AddLine(points[3], points[4]);
					outline.AddLine(points[4], points[1]);
					outline.AddLine(points[1], points[4]);
					outline.AddLine(points[4], points[5]);
					outline.AddLine(points[5], points[0]);
					outline.AddLine(points[0], points[1]);
					outline.AddLine(points[4], points[5]);
					outline.AddLine(points[5], points[6]);
					outline.AddLine(points[6], points[3]);
					outline.AddLine(points[3], points[4]);
					outline.CloseFigure();
					buce.DrawPath(pen, outline);
					break;
				}
				case 4:
				{
					// Edges follow fill case 4: highlight, shadow, face.
					System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath();
					points[0] = new System.Drawing.PointF(bucl, bucm);
					points[1] = new System.Drawing.PointF(rect.Width - depth + bucl, bucm);
					points[2] = new System.Drawing.PointF(rect.Width + bucl, depth + bucm);
					points[3] = new System.Drawing.PointF(depth + bucl, depth + bucm);
					points[4] = new System.Drawing.PointF(rect.Width + bucl, rect.Height + bucm);
					points[5] = new System.Drawing.PointF(depth + bucl, rect.Height + bucm);
					points[6] = new System.Drawing.PointF(bucl, rect.Height - depth + bucm);
					outline.AddLine(points[0], points[1]);
					outline.AddLine(points[1], points[2]);
					outline.AddLine(points[2], points[3]);
					outline.AddLine(points[3], points[0]);
					outline.AddLine(points[3], points[0]);
					outline.AddLine(points[0], points[6]);
					outline.AddLine(points[6], points[5]);
					outline.AddLine(points[5], points[3]);
					outline.AddLine(points[3], points[2]);
					outline.AddLine(points[2], points[4]);
					outline.AddLine(points[4], points[5]);
					outline.AddLine(points[5], points[3]);
					outline.CloseFigure();
					buce.DrawPath(pen, outline);
					break;
				}
				}
			}
		}
		// Text is drawn after the fills and outline so it lies over them, and before the state
		// saved at the start is restored.
		DrawText();
		buce.RestoreState(graphicsState);
	}

	/// <summary>
	/// Builds the text box from buci's rectangle, not from bucl/bucm. The box is narrowed by depth
	/// and moved down by depth, so this must run after PaintShape has set depth.
	/// </summary>
	internal override void DrawText()
	{
		buce.Restore();
		System.Drawing.RectangleF rect = buci.GetRectangle();
		// Removes the depth from the width, e.g. 100 becomes 88 for a depth of 12.
		rect.Width -= depth;
		if (!buci.GetRightHandle().bera())
		{
			// Inflate with negative halves pulls every side in by half of berj(): a value of 2
			// moves X and Y in by 1 and cuts width and height by 2.
			rect.Inflate((0f - buci.GetRightHandle().berj()) / 2f, (0f - buci.GetRightHandle().berj()) / 2f);
		}
		float margin = BrushFactory2.QuarterValue(buci.GetFont().Size);
		// For Left or Top alignment, the margin is added to X only when bnpw() is 0. For Bottom or
		// Right, the width loses the margin only when bnpy() is 0. Any other alignment keeps both
		// unchanged.
		if (buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Left || buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Top)
		{
			if ((int)buci.GetTextBody().bnpw() == 0)
			{
				rect.X += margin;
			}
		}
		else if ((buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Bottom || buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Right) && (int)buci.GetTextBody().bnpy() == 0)
		{
			rect.Width -= margin;
		}
		// The bnpw() and bnpx() offsets are added after the margin step, and Y also moves down by
		// depth, e.g. bnpx() of 3 with a depth of 12 moves Y by 15.
		rect.X += (float)buci.GetTextBody().bnpw();
		rect.Y += (float)buci.GetTextBody().bnpx() + depth;
		int height = buci.GetFont().Height;
		// A box shorter than the font height is grown to that height around its centre: a height
		// of 10 with a font height of 16 gives an offset of 3, so Y moves up by 3 and the height
		// becomes 16.
		if (rect.Height < (float)height)
		{
			float offset = ((float)height - rect.Height) / 2f;
			rect = new System.Drawing.RectangleF(rect.X, rect.Y - offset, rect.Width, height);
		}
		// Text equal to the string from StringTable.xjd(-301373166) is not drawn.
		if (!buci.GetText().Equals(StringTable.xjd(-301373166)))
		{
			BrushFactory2.DrawOrientedText(buce, buci, rect, buci.GetText(), buci.GetOrientation(), buci.GetFont(), buci.GetFontColor(), buci.GetHorizontalAlignment(), buci.GetVerticalAlignment());
		}
	}
}
internal sealed partial class FormulaReference2 : WritableContent
{
	/// <summary>
	/// Optional; when null, Open builds the sequence from content alone.
	/// </summary>
	private readonly ByteBuffer7 primary;

	/// <summary>
	/// Required; the constructor throws ArgumentNullException when it is null.
	/// </summary>
	private readonly Asn1Collection content;

	public FormulaReference2(ByteBuffer7 primary, Asn1Collection content)
	{
		this.primary = primary;
		this.content = content ?? throw new System.ArgumentNullException(StringTable.xjd(-301970426));
	}

	/// <summary>
	/// Null gives null, and an existing FormulaReference2 comes back as the same instance. Anything
	/// else is converted through Asn1Collection.FromObject into a new wrapper.
	/// </summary>
	public static FormulaReference2 FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		FormulaReference2 reference = source as FormulaReference2;
		if (reference != null)
		{
			return reference;
		}
		return new FormulaReference2(Asn1Collection.FromObject(source));
	}

	/// <summary>
	/// Reads the collection with Asn1Collection.FromStream, passing isExplicit through.
	/// </summary>
	public static FormulaReference2 FromSource(CellRangeExpression source, bool isExplicit)
	{
		return new FormulaReference2(Asn1Collection.FromStream(source, isExplicit));
	}

	/// <summary>
	/// Same as FromSource, except that it calls Asn1Collection.FromStreamOptional.
	/// </summary>
	public static FormulaReference2 FromSourceStrict(CellRangeExpression source, bool isExplicit)
	{
		return new FormulaReference2(Asn1Collection.FromStreamOptional(source, isExplicit));
	}

	public ByteBuffer7 GetPrimary()
	{
		return primary;
	}

	/// <summary>
	/// Primary comes first in the sequence when present; content is always included.
	/// </summary>
	public override BinaryObject Open()
	{
		if (primary != null)
		{
			return DerSequence.btpp(primary, content);
		}
		return DerSequence.btpp(content);
	}
}
/// <summary>
/// Holds one packed int, and every getter derives its result from it.
/// </summary>
internal sealed class PackedSymbol : ErrorValue
{
	/// <summary>
	/// Kind in bits 24 and up, index in the low 24 bits.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly int packed;

	/// <summary>
	/// Example: kind 3 and index 5 give 0x03000005. The OR does not mask the index, so an index
	/// above 0xFFFFFF or below zero changes the kind bits. Because the shift is signed, only kinds
	/// 0 to 127 come back unchanged from GetKind.
	/// </summary>
	internal PackedSymbol(int kind, int index)
	{
		packed = (kind << 24) | index;
	}

	/// <summary>
	/// Takes an already packed value; Encode(int) uses it to wrap the result of BitOps.awxh.
	/// </summary>
	private PackedSymbol(int value)
	{
		packed = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetKind()
	{
		// The signed shift drops the 24 index bits; for 0x03000005 it returns 3.
		return packed >> 24;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		// Name, code and category all come from the ErrorValue that agsm returns for the kind. Two
		// symbols of the same kind but different index therefore share them.
		return ErrorValue.agsm(GetKind()).GetName();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override byte GetCode()
	{
		return ErrorValue.agsm(GetKind()).GetCode();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override NumberValue GetCategory()
	{
		return ErrorValue.agsm(GetKind()).GetCategory();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind6 GetPointerSize()
	{
		// Only the kind equal to ErrorValue.agsb's kind yields atof; every other kind yields atog.
		if (GetKind() != ErrorValue.agsb.GetKind())
		{
			return ValueKind6.atog;
		}
		return ValueKind6.atof;
	}

	public override bool IsSameKind(FormulaValue2 other)
	{
		// nqn() is checked before the cast. Only kinds are compared, so the index is ignored.
		return other.nqn() && ((ErrorValue)(object)other).GetKind() == GetKind();
	}

	public override Token2 Encode(char[] text, FormulaParser3 ctx, FrameBuffer writer)
	{
		// Writes the packed value through BitOps.awxg, then advances PayloadSize by 2 more.
		BitOps.awxg(packed, writer);
		writer.PayloadSize += 2;
		return this;
	}

	public override Token2 EncodeDirect(char[] text, FormulaParser3 ctx, FrameBuffer writer)
	{
		// After awxg, two bytes are written at PayloadSize, which advances by one after each:
		// first the constant 28, then the kind's code from GetCode.
		BitOps.awxg(packed, writer, 0);
		writer.Buffer[writer.PayloadSize++] = 28;
		writer.Buffer[writer.PayloadSize++] = GetCode();
		return this;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetValue()
	{
		// Returns the raw packed int, with kind and index together.
		return packed;
	}

	public override Token2 Encode(int channel)
	{
		// Channel 0 returns this same instance. Any other channel builds a new symbol from the
		// value BitOps.awxh returns, so GetKind re-reads the kind from that value.
		if (channel == 0)
		{
			return this;
		}
		return new PackedSymbol(BitOps.awxh(packed, channel));
	}

	public override Token2 GetBase()
	{
		// Returns the ErrorValue for this kind without the index, the same one the getters above
		// consult.
		return ErrorValue.agsm(GetKind());
	}

	public override void Encode(char[] text, FormulaParser3 ctx, System.Text.StringBuilder builder)
	{
		// awxg appends its part before the kind's name. The text and ctx arguments are not used.
		BitOps.awxg(packed, builder);
		builder.Append(GetName());
	}

	/// <summary>
	/// Produces the same output as the three-argument overload above.
	/// </summary>
	public override void Encode(System.Text.StringBuilder builder)
	{
		BitOps.awxg(packed, builder);
		builder.Append(GetName());
	}
}
