/*
 * Builds vector shapes and glyphs for one canvas state and hands them to the current layer. Path
 * pieces first gather in pendingShapes. FlushShapes groups them into committedItems, and
 * CommitPath wraps those into a path stored on the state, which DrawPath then styles and adds to
 * the layer. Shapes passed with toPath false skip all of this and go straight to the layer,
 * already styled. Every public add method calls Initialize lazily, and GetLayers clears
 * isInitialized, so the next drawing call rebuilds the scale factors and starts over with a single
 * fresh layer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class PathBuilder : PathCanvas, kuy
{
	/// <summary>
	/// Takes the state from the canvas, binds a glyph layout to this builder and starts the pen at
	/// the origin.
	/// </summary>
	public PathBuilder(jas canvas)
		: base(canvas)
	{
		currentState = ((jib)canvas).aycm();
		glyphLayout = new vjl(this);
		currentPoint = new PointF(0f, 0f);
	}

	/// <summary>
	/// Empties both shape lists, reopens the path and sets the state's path to null, so the next
	/// CommitPath starts a new path instead of appending to an old one.
	/// </summary>
	public override void ResetPath()
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		currentState = ((jib)acou).aycm();
		pendingShapes.Clear();
		isPathOpen = true;
		isDirty = false;
		committedItems.Clear();
		((edp)currentState).brry(null);
	}

	/// <summary>
	/// isDirty is set even when nothing is pending.
	/// </summary>
	public override void FlushShapes()
	{
		isDirty = true;
		if (pendingShapes.Count < 1)
		{
			return;
		}
		bww group = new bww();
		// Runs of vcb shapes collect into one group, and each hxe ends the running group and is
		// then stored on its own. For example, pending [vcb a, vcb b, hxe h, vcb c] becomes
		// committed [group(a,b), h, group(c)]. Shapes of any other type are cleared without being
		// committed.
		foreach (lao shape in pendingShapes)
		{
			if (shape is vcb)
			{
				group.ajcg().Add((vcb)shape);
			}
			else if (shape is hxe)
			{
				if (group.ajcg().Count > 0)
				{
					group.__n9da6e9611ece0d5709ccc1f5();
					committedItems.Add(group);
					group = new bww();
				}
				committedItems.Add((hxe)shape);
			}
		}
		if (group.ajcg().Count > 0)
		{
			committedItems.Add(group);
		}
		// Clearing here keeps a second flush from adding the same shapes again.
		pendingShapes.Clear();
	}

	/// <summary>
	/// Closes the path and moves all committed items into a new bkb. If the state has no path yet,
	/// the bkb becomes its path; otherwise it is appended inside the existing path. Nothing is
	/// attached when the bkb is empty.
	/// </summary>
	public override void CommitPath()
	{
		currentState = ((jib)acou).aycm();
		isPathOpen = false;
		FlushShapes();
		bkb path = new bkb();
		foreach (eko item in committedItems)
		{
			path.aguz().Add(item);
		}
		committedItems.Clear();
		if (path.aguz().Count > 0)
		{
			if (((edp)currentState).brrx() == null)
			{
				((edp)currentState).brry(path);
			}
			else
			{
				((edp)currentState).brrx().aguz().Add(path);
			}
		}
	}

	/// <summary>
	/// Commits an open path first. The path is drawn only if it has at least one item: the current
	/// stroke and fill settings are applied to it and it is added to the layer. Glyphs that AddText
	/// deferred onto the state then get their graphic state applied.
	/// </summary>
	public void DrawPath()
	{
		currentState = ((jib)acou).aycm();
		if (isPathOpen)
		{
			CommitPath();
		}
		if (((edp)currentState).brrx() != null && ((edp)currentState).brrx().aguz().Count != 0)
		{
			rsx path = ((edp)currentState).brrx();
			ApplyStateTo(path);
			currentLayer.adlh().Add(path);
			if (((edp)currentState).brrz().Count > 0)
			{
				foreach (ezu item in ((edp)currentState).brrz())
				{
					ApplyGraphicState(item.__n4ce685f1b3905e3112a089c1());
				}
			}
		}
	}

	public void AddText(char[] text, int[] horizontalAdvances, int[] verticalAdvances, bool deferred)
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		fontContext = acou.akzc(true);
		currentState = ((jib)acou).aycm();
		// A negative Y in the offset negates X before it reaches apxn. For example, an offset of
		// (2, -1) passes -2 * edmo().
		PointF offset = currentState.arrs();
		if (offset.Y < 0f)
		{
			glyphLayout.apxn((0f - currentState.arrs().X) * currentState.arrr().edmo());
		}
		else
		{
			glyphLayout.apxn(currentState.arrs().X * currentState.arrr().edmo());
		}
		// The size passed to the text renderer is the font value times offset Y times chlt.
		float num = fontContext.__n644442db44e4504ef605e043() * currentState.arrs().Y * currentState.arrr().chlt();
		textRenderer.aakf(num, true);
		// Vertical direction passes 3 to the layout; any other direction passes 0.
		if (currentState.arrr() == lob.Vertical)
		{
			glyphLayout.apxl(3);
		}
		else
		{
			glyphLayout.apxl(0);
		}
		shg style = fontContext.cunn();
		float x = currentPoint.X;
		float y = currentPoint.Y;
		// Glyphs are placed one at a time only when advances are given for the current direction.
		// Otherwise the whole string is laid out in one call further down.
		if (currentState.arrr() == lob.Horizontal && horizontalAdvances != null || (currentState.arrr() == lob.Vertical && verticalAdvances != null))
		{
			for (int i = 0; i < text.Length; i++)
			{
				ezu glyph = ((vjl)glyphLayout).djzm(text[i], x, y, style);
				// A null glyph is skipped, and the pen does not advance for it.
				if (glyph == null)
				{
					continue;
				}
				glyph.aull(strokeWidth + currentState.arrs());
				// Deferred glyphs wait on the state until DrawPath. The others are styled and
				// added to the layer at once.
				if (deferred)
				{
					((edp)currentState).brrz().Add(glyph);
				}
				else
				{
					ApplyGraphicState(glyph.__n4ce685f1b3905e3112a089c1());
					currentLayer.eiag().Add(glyph);
				}
				// The layout value is saved, replaced by strokeWidth while advancing and restored
				// afterwards.
				float num2 = glyphLayout.apxt();
				glyphLayout.apxu(strokeWidth);
				// Advances are scaled by scaleX or scaleY. In vertical mode x and y are swapped
				// going into the layout and swapped back coming out, so the layout always advances
				// along its first coordinate.
				PointF pointF = ((currentState.arrr() == lob.Vertical) ? glyphLayout.apxl(y, x, verticalAdvances[i] * scaleY, 0f) : glyphLayout.apxl(x, y, horizontalAdvances[i] * scaleX, 0f));
				x = ((currentState.arrr() == lob.Vertical) ? pointF.Y : pointF.X);
				y = ((currentState.arrr() == lob.Vertical) ? pointF.X : pointF.Y);
				glyphLayout.apxu(num2);
			}
			// Only this branch stores the pen directly; the whole-string branch relies on
			// SyncPosition.
			currentPoint.X = x;
			currentPoint.Y = y;
			return;
		}
		IList<ezu> glyphs = ((vjl)glyphLayout).djzm(text, x, y, style);
		// Same save, replace and restore of the layout value as in the per-glyph loop.
		float num3 = glyphLayout.apxt();
		glyphLayout.apxu(strokeWidth);
		if (glyphs.Count > 0)
		{
			if (deferred)
			{
				foreach (ezu item in glyphs)
				{
					item.aull(currentState.arrr().edmn());
					((edp)currentState).brrz().Add(item);
				}
			}
			else
			{
				foreach (ezu item in glyphs)
				{
					item.aull(currentState.arrr().edmn());
					ApplyGraphicState(item.__n4ce685f1b3905e3112a089c1());
					currentLayer.eiag().Add(item);
				}
			}
		}
		glyphLayout.apxu(num3);
		SyncPosition();
	}

	public void AddArc(RectangleF bounds, PointF start, PointF end, bool clockwise)
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		if (!isPathOpen)
		{
			isPathOpen = true;
		}
		// When start equals end, an lno built from the bounds is queued instead, placed at (X, Y +
		// Height).
		if (start.Equals(end))
		{
			pendingShapes.Add(new lno(bounds.X, bounds.Y + bounds.Height, bounds.Width, bounds.Height));
			isDirty = true;
		}
		else
		{
			// The centre is the middle of the bounds, so bounds of (0, 0, 10, 10) give (5, 5). A
			// start or end on the centre is rejected.
			PointF pointF = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
			if (pointF.Equals(start) || pointF.Equals(end))
			{
				throw new ArgumentException(StringTable.belq(-8902885));
			}
			// The radius is measured from the centre to start. A counterclockwise arc shifts both
			// angles by 180.
			float radius = kac.eaia(pointF.X, start.X, pointF.Y, start.Y);
			float startAngle = kac.bpsr(pointF.X, pointF.Y, start.X, start.Y);
			float endAngle = kac.bpsr(pointF.X, pointF.Y, end.X, end.Y);
			if (!clockwise)
			{
				startAngle += 180f;
				endAngle += 180f;
			}
			bci item = new bci(pointF.X, pointF.Y, radius, startAngle, endAngle);
			pendingShapes.Add(item);
		}
		// The pen ends at the arc's end point in both cases.
		currentPoint.X = end.X;
		currentPoint.Y = end.Y;
	}

	public override void AddBezier(float[] points, bool relative)
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		if (!isPathOpen)
		{
			isPathOpen = true;
		}
		// The base works in unscaled units, so the pen is divided by the scales before the call
		// and multiplied back after it. With scaleX 2, an X of 10 becomes 5 and then 10 again.
		// Because scaleY is negative, Y flips sign and then flips back.
		currentPoint = new PointF(currentPoint.X / scaleX, currentPoint.Y / scaleY);
		base.AddBezier(points, relative);
		currentPoint = new PointF(currentPoint.X * scaleX, currentPoint.Y * scaleY);
	}

	public void AddPolygon(float[] points, bool relative)
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		if (!isPathOpen)
		{
			isPathOpen = true;
		}
		// isRelative is switched to the argument only for this call and restored afterwards.
		// hasPendingBreak is set before the points are handed to the base.
		bool wasRelative = isRelative;
		isRelative = relative;
		hasPendingBreak = true;
		currentPoint = new PointF(currentPoint.X / scaleX, currentPoint.Y / scaleY);
		base.acqw(points);
		currentPoint = new PointF(currentPoint.X * scaleX, currentPoint.Y * scaleY);
		isRelative = wasRelative;
	}

	public void AddSector(RectangleF bounds, PointF start, PointF end, bool toPath)
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		eko shape;
		if (start.Equals(end))
		{
			shape = new lno(bounds.X, bounds.Y + bounds.Height, bounds.Width, bounds.Height);
		}
		else
		{
			PointF pointF = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
			if (pointF.Equals(start) || pointF.Equals(end))
			{
				throw new ArgumentException(StringTable.belq(-8902885));
			}
			float radius = kac.eaia(pointF.X, start.X, pointF.Y, start.Y);
			float num = kac.bpsr(pointF.X, pointF.Y, start.X, start.Y);
			float num2 = kac.bpsr(pointF.X, pointF.Y, end.X, end.Y);
			// Both angles are moved into [0, 360), and the start angle is raised by 360 when it is
			// below the end angle, so the arc runs upward from the end angle. For example, start
			// 30 and end 300 give an arc from 300 to 390.
			if (num2 < 0f)
			{
				num2 += 360f;
			}
			if (num < 0f)
			{
				num += 360f;
			}
			if (num < num2)
			{
				num += 360f;
			}
			bci item = new bci(pointF.X, pointF.Y, radius, num2, num);
			bww group = new bww();
			group.ajcg().Add(item);
			// A straight line from start to end closes the arc within the same group.
			lvp item2 = new lvp(new float[4] { start.X, start.Y, end.X, end.Y });
			group.ajcg().Add(item2);
			shape = group;
		}
		// Path shapes go to committedItems directly, skip FlushShapes grouping, and move the pen
		// to the bounds origin. Otherwise the shape goes straight to the layer.
		if (toPath)
		{
			if (!isPathOpen)
			{
				isPathOpen = true;
			}
			QueueCommitted(shape);
			currentPoint.X = bounds.X;
			currentPoint.Y = bounds.Y;
		}
		else
		{
			AddToLayer(shape);
		}
	}

	public void AddRectangle(RectangleF bounds, bool toPath)
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		// Same toPath routing and pen placement as AddSector.
		lno rectangle = new lno(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		if (toPath)
		{
			QueueCommitted(rectangle);
			currentPoint.X = bounds.X;
			currentPoint.Y = bounds.Y;
		}
		else
		{
			AddToLayer(rectangle);
		}
	}

	public void AddEllipse(RectangleF bounds, bool toPath)
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		isu ellipse = new isu(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		if (toPath)
		{
			QueueCommitted(ellipse);
			currentPoint.X = bounds.X;
			currentPoint.Y = bounds.Y;
		}
		else
		{
			AddToLayer(ellipse);
		}
	}

	public void AddRoundedRectangle(RectangleF bounds, float radiusX, float radiusY, bool toPath)
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		// bkjl and bkjm receive radiusX and radiusY on an isu built from the bounds.
		isu rounded = new isu(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		rounded.bkjl(radiusX);
		rounded.bkjm(radiusY);
		if (toPath)
		{
			QueueCommitted(rounded);
			currentPoint.X = bounds.X;
			currentPoint.Y = bounds.Y;
		}
		else
		{
			AddToLayer(rounded);
		}
	}

	public void AddTwoArcs(RectangleF bounds, PointF start, PointF end, bool toPath)
	{
		if (!isInitialized)
		{
			Initialize(0);
		}
		PointF pointF = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
		if (pointF.Equals(start) || pointF.Equals(end))
		{
			throw new ArgumentException(StringTable.belq(-8902885));
		}
		float radius = kac.eaia(pointF.X, start.X, pointF.Y, start.Y);
		float num = kac.bpsr(pointF.X, pointF.Y, start.X, start.Y);
		float num2 = kac.bpsr(pointF.X, pointF.Y, end.X, end.Y);
		// Builds a closed outline: a line from the centre to end, the arc, then a line from start
		// back to the centre. It uses the same angle normalisation as AddSector.
		lvp item = new lvp(new float[4] { pointF.X, pointF.Y, end.X, end.Y });
		lvp item2 = new lvp(new float[4] { start.X, start.Y, pointF.X, pointF.Y });
		if (num2 < 0f)
		{
			num2 += 360f;
		}
		if (num < 0f)
		{
			num += 360f;
		}
		if (num < num2)
		{
			num += 360f;
		}
		bci item3 = new bci(pointF.X, pointF.Y, radius, num2, num);
		bww group = new bww();
		group.ajcg().Add(item);
		group.ajcg().Add(item3);
		group.ajcg().Add(item2);
		eko shape = group;
		if (toPath)
		{
			QueueCommitted(shape);
			currentPoint.X = bounds.X;
			currentPoint.Y = bounds.Y;
		}
		else
		{
			AddToLayer(shape);
		}
	}

	public override void Initialize(int mode)
	{
		currentState = ((jib)acou).aycm();
		// scaleY is negated, so layer Y runs opposite to input Y.
		scaleX = ((hxt)acou.akzc()).dyrw() * currentState.arrr().edmo();
		scaleY = 0f - ((hxt)acou.akzc()).dyrw() * currentState.arrr().chlt();
		((CanvasBase<ShapeLayer, ShapeItem>)this).acqw(acou.akzc().afql().atcd());
		acqx(acou.akzc().afql().atce());
		strokeWidth = currentState.arrr().edmn();
		// Old layers are dropped. One layer is created, its origin offset by chls times the
		// scales, and given strokeWidth and both scales.
		layers.Clear();
		ShapeLayer layer = new ShapeLayer(baseX, baseY);
		layer.__n5d737130b986cbcafbbe8644().ahvu(0f + currentState.arrr().chls().X * scaleX);
		layer.__n5d737130b986cbcafbbe8644().ahvv(baseY + currentState.arrr().chls().Y * scaleY);
		layer.__n5d737130b986cbcafbbe8644().ahvw(strokeWidth);
		layer.__n5d737130b986cbcafbbe8644().ahvx(scaleX);
		layer.__n5d737130b986cbcafbbe8644().ahvy(scaleY);
		// brsb is attached only when at least one of its two lists has entries.
		if (((edp)currentState).brsb() != null && (((edp)currentState).brsb().cpaz().Count > 0 || ((edp)currentState).brsb().cpbb().Count > 0))
		{
			layer.dkro(((edp)currentState).brsb());
		}
		layers.Add(layer);
		currentLayer = layer;
		isInitialized = true;
	}

	/// <summary>
	/// Clearing isInitialized makes the next add call run Initialize, which discards these layers
	/// from the builder.
	/// </summary>
	public override IList<ShapeLayer> GetLayers()
	{
		isInitialized = false;
		return base.GetLayers();
	}

	public override void ResetState(float[] values)
	{
		// An empty layer is removed before the builder is rebuilt.
		RemoveEmptyLayer();
		Initialize(0);
	}

	public void ApplyStyle(shg style)
	{
		ApplyGraphicState(style);
	}

	public bool IsReady()
	{
		return isInitialized;
	}

	protected internal void ApplyStateTo(ShapeItem item)
	{
		currentState = ((jib)acou).aycm();
		// The line width is arrq divided by the magnitude of lineScale, so the sign of lineScale
		// does not matter.
		item.cqyb().ahvt(currentState.arrq() / Math.Abs(lineScale));
		item.cqyb().ahvt(currentState.arrr());
		item.cqyb().ahvt(currentState.arrr());
		item.cqyb().ahvt((int)currentState.arrr());
		item.cqyb().ahvu(false);
		if (currentState.arrr() != null)
		{
			float[] value = currentState.arrr().btvh(1f, 1f);
			item.cqyb().ahvt(value);
		}
		if (currentState.arrr() != null)
		{
			item.cqyb().ahvt(true);
			// dashPattern is updated only when both it and arrq are non-null.
			if (currentState.arrq() != null && dashPattern != null)
			{
				dashPattern.atex(currentState.arrq());
			}
			item.cqyb().ahvu(currentState.arrr());
			item.cqyb().ahvt(StringTable.belq(-8899275));
			if ((int)currentState.arrr() == 0)
			{
				item.cqyb().ahvt(StringTable.belq(-8693655));
			}
		}
		if (currentState.arrq() != null)
		{
			item.cqyb().ahvu(true);
			item.cqyb().ahvt(currentState.arrq());
		}
	}

	protected internal override void ApplyGraphicState(shg style)
	{
		currentState = ((jib)acou).aycm();
		style.cunn(currentState.arrr());
		style.cunq(currentState.arrq());
		// Fill only, stroke only, both, or neither of arrr and arrq selects Fill, Stroke,
		// FillStroke or Invisible.
		if (currentState.arrr() != null && currentState.arrq() == null)
		{
			style.cunn(piv.Fill);
		}
		else if (currentState.arrr() == null && currentState.arrq() != null)
		{
			style.cunn(piv.Stroke);
		}
		else if (currentState.arrr() != null && currentState.arrq() != null)
		{
			style.cunn(piv.FillStroke);
		}
		else
		{
			style.cunn(piv.Invisible);
		}
		// A non-zero arrt scales the style value by arrt and scaleX. For example, 12 × 0.5 × 2
		// gives 12.
		if (currentState.arrt() != 0f)
		{
			float value = style.__n644442db44e4504ef605e043() * currentState.arrt() * scaleX;
			style.cunx(value);
		}
	}

	/// <summary>
	/// Goes straight to committedItems, so FlushShapes does not regroup these shapes.
	/// </summary>
	private void QueueCommitted(eko shape)
	{
		committedItems.Add(shape);
		isDirty = true;
	}

	private void AddToLayer(eko shape)
	{
		// Pending path pieces are discarded before the styled shape is added to the layer.
		pendingShapes.Clear();
		ApplyStateTo((ShapeItem)shape);
		currentLayer.adlh().Add(shape);
	}
}
