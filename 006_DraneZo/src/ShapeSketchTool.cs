/*
 * Turns drawing calls into a tree of ShapeNode objects. Each primitive (polyline, rectangle,
 * wedge, arc, Bezier, text block) is built from the pen position in LastPoint. It is then styled
 * by ApplyShapeStyle and added to the current node in Source. While ClearRequested is set, it is
 * queued in Annotations instead. StrokePath groups the queued items into Segments, FillPath wraps
 * Segments in one NodeGroup, and DrawImage styles that group and adds it. Calls that change the
 * transform, matrix or filters drop the current node if it is still empty and start a new one, so
 * each ShapeNode carries one set of transform and clip settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal class ShapeSketchTool : ChartSeriesBase<ShapeNode, StoreHolder2>
{
	/// <summary>
	/// Returned by GetSource as the style setter for this tool.
	/// </summary>
	internal DelegatingWriter Builder;

	/// <summary>
	/// StrokePath fills this with PathShape and Point3D entries, FillPath replaces them with a
	/// single NodeGroup, and ClosePath empties it.
	/// </summary>
	protected internal IList<IGroupItem> Segments;

	public ShapeSketchTool(IGraphicsContext3 a) : base(a)
	{
		// Segments is created before this is handed to DelegatingWriter and TextLayout4, so the
		// list already exists then.
		InitializeSegments();
		Builder = new DelegatingWriter(a, this);
		Layout = new TextLayout4(this);
	}

	private void InitializeSegments()
	{
		Segments = new List<IGroupItem>();
	}

	public override void SetAntialiased(bool a)
	{
		base.SetAntialiased(a);
		// Nothing is rebuilt before a page has created a Source. Otherwise an unused node is
		// discarded and a fresh one is opened.
		if (Source != null)
		{
			RemoveEmptyShape();
			CreateCurrentShape();
		}
	}

	public override IStyleSetter GetSource()
	{
		return Builder;
	}

	public override void ApplyTransform(bool a, float[] b)
	{
		base.ApplyTransform(a, b);
		// After base processing, the same points go through the single-array overload, which
		// builds the polyline.
		ApplyTransform(b);
	}

	public override void ApplyTransform(float[] a)
	{
		base.ApplyTransform(a);
		if (a == null || a.Length == 0)
		{
			return;
		}

		// Works on EvenLength's result, and draws nothing if that result is empty.
		a = EvenLength(a);
		if (a.Length == 0)
		{
			return;
		}

		float[] b;

		int c;

		// The first queued segment after Changed starts at its own first pair. In every other case
		// the current LastPoint is prefixed, so the line continues from the pen.
		if (ClearRequested && Changed)
		{
			b = new float[a.Length];
			// Inverted treats pairs as chained offsets. With LastPoint (10,10) and a = {1,2,3,4},
			// b becomes {11,12,14,16} and the pen ends at (14,16).
			if (Inverted)
			{
				for (c = 0; c < a.Length; c += 2)
				{
					b[c] = LastPoint.X + a[c];
					b[c + 1] = LastPoint.Y + a[c + 1];
					LastPoint.X = b[c];
					LastPoint.Y = b[c + 1];
				}
			}
			else
			{
				Array.Copy(a, 0, b, 0, a.Length);
				LastPoint.X = a[a.Length - 2];
				LastPoint.Y = a[a.Length - 1];
			}

			Changed = false;
		}
		else
		{
			// Two extra slots hold the pen. With LastPoint (5,5) and absolute a = {1,2}, b becomes
			// {5,5,1,2}.
			b = new float[a.Length + 2];
			b[0] = LastPoint.X;
			b[1] = LastPoint.Y;

			int d;

			if (Inverted)
			{
				for (d = 0; d < a.Length; d += 2)
				{
					b[d + 2] = LastPoint.X + a[d];
					b[d + 2 + 1] = LastPoint.Y + a[d + 1];
					LastPoint.X = b[d + 2];
					LastPoint.Y = b[d + 2 + 1];
				}
			}
			else
			{
				Array.Copy(a, 0, b, 2, a.Length);
				LastPoint.X = a[a.Length - 2];
				LastPoint.Y = a[a.Length - 1];
			}
		}

		if (IsFilled)
		{
			LinePoint g = new LinePoint(b);

			if (ClearRequested)
			{
				Annotations.Add(g);
			}
			else
			{
				ApplyShapeStyle(g, false, ClipMode.NoModifications);
				Source.GetItems().Add(g);
			}
		}

		// The test skips the space and control characters.
		if (SymbolVisible && Symbol > ' ')
		{
			string d = Symbol.ToString();
			TextRun2 f = LabelFormat;

			if (!Enabled)
			{
				f = AlternateLabelFormat;
			}

			// ApplyLabelFormat works on a copy rather than on the LabelFormat instance itself.
			f = f.Clone();

			ApplyLabelFormat(f);

			for (int e = 0; e < a.Length; e += 2)
			{
				// The index b.Length - a.Length + e skips the prefixed pen pair, so one marker
				// lands on each new vertex, in scaled coordinates.
				TextBlockBuilder2 g = Layout.LayoutText(d, b[b.Length - a.Length + e] * ScaleX * ZoomX, b[b.Length - a.Length + e + 1] * ScaleY * ZoomY, f)[0];
				Source.GetAttachments().Add(g);
			}
		}
	}

	/// <summary>
	/// Provides text string to be drawn.
	/// </summary>
	/// <param name="a">Text string to be drawn.</param>
	public override void ShowText(string a)
	{
		TextRun2 d = LabelFormat;
		if (!Enabled)
		{
			d = AlternateLabelFormat;
		}

		// The pen is converted to layout coordinates. For example, X 10 with ScaleX 2 and ZoomX
		// 1.5 gives 30.
		float i = LastPoint.X*ScaleX*ZoomX;
		float e = LastPoint.Y * ScaleY * ZoomY;

		d = d.Clone();

		ApplyLabelFormat(d);

		IList<TextBlockBuilder2> h = Layout.LayoutText(a, i, e, d);

		if (h.Count > 0)
		{
			foreach (TextBlockBuilder2 f in h)
			{
				Source.GetAttachments().Add(f);
			}

			// The pen is synced back only when at least one block was produced.
			SyncPositionFromCursor();
		}
	}

	public override void Translate(float a, float b)
	{
		// A zero offset leaves both the layout and the pen untouched.
		if (a == 0 && b == 0)
		{
			return;
		}

		// ShowText(null) runs at the old cursor position before the cursor moves.
		ShowText(null);
		Layout.MoveCursor(a, b);
		SyncPositionFromCursor();
	}

	public override void EndText()
	{
		if (Layout.GetCursor().IsEmpty)
		{
			ShowText(null);
		}

		Layout.BreakLine();
		SyncPositionFromCursor();
	}

	public override void EndGroup(TextRun2 c, bool d)
	{
		base.EndGroup(c, d);

		if (!Layout.GetCursor().IsEmpty)
		{
			if (d)
			{
				Layout.SetMetrics(LabelFormat);
			}
			else
			{
				Layout.SetMetrics(AlternateLabelFormat);
			}
		}
	}

	public override void Save()
	{
		base.Save();

		if (!Layout.GetCursor().IsEmpty)
		{
			Layout.SetMetrics(LabelFormat);
		}
	}

	public override void BeginText()
	{
		base.BeginText();

		if (!Layout.GetCursor().IsEmpty)
		{
			Layout.SetMetrics(AlternateLabelFormat);
		}
	}

	public override void BeginPage(int a)
	{
		base.BeginPage(a);

		// Page 0, or an empty pen, restarts the pen at the origin.
		if (a == 0 || LastPoint.IsEmpty)
		{
			LastPoint = new PointF(0f,0);
		}

		// The default Location takes the blend's X and its Y plus its height.
		if (Location.IsEmpty)
		{
			Location = new PointF(GetZone().GetBlend().GetX(),
				GetZone().GetBlend().GetY() +
				GetZone().GetBlend().GetHeight());
		}

		if (Width == -1)
		{
			SetAlpha(PageGeometry.GetItemLeftExtent(GetZone().GetBlend()) - Location.X);
		}

		if (Height == -1)
		{
			// The expression reduces to bottom minus Location.Y. For example, owner height 800,
			// bottom 700 and Location.Y 100 give 600.
			SetAngle(GetZone().GetBlend().GetOwner().GetHeight() -
				Location.Y - (
					GetZone().GetBlend().GetOwner().GetHeight() -
					GetZone().GetBlend().GetBottom()));
		}

		UpdateLayout();
		// Every page starts with exactly one fresh ShapeNode.
		Shapes.Clear();
		CreateCurrentShape();
	}

	public override IList<ShapeNode> GetSeries()
	{
		// An empty trailing node is dropped so callers never receive it.
		RemoveEmptyShape();
		return base.GetSeries();
	}

	public override void ClosePath()
	{
		base.ClosePath();
		Segments.Clear();
	}

	public override void StrokePath()
	{
		base.StrokePath();

		if (Annotations.Count < 1)
		{
			return;
		}

		// Consecutive ColorSpaceBase items share one PathShape, and a Point3D closes the open
		// batch and stands alone. For example, [C1, C2, P, C3] becomes Path(C1, C2), P, Path(C3).
		// Other item types are ignored.
		PathShape a = new PathShape();

		foreach (IEquatableClone c in Annotations)
		{
			if (c is ColorSpaceBase)
			{
				a.GetItems().Add((ColorSpaceBase)c);
			}
			else if (c is Point3D)
			{
				if (a.GetItems().Count > 0)
				{
					a.Close();
					Segments.Add(a);
					a = new PathShape();
				}

				Segments.Add((Point3D)c);
			}
		}

		if (a.GetItems().Count > 0)
		{
			a.Close();
			Segments.Add(a);
		}

		Annotations.Clear();
	}

	public override void FillPath()
	{
		base.FillPath();

		// Stroking first turns queued annotations into Segments, and these are then replaced by
		// one NodeGroup. If there were none, Segments stays empty.
		StrokePath();

		NodeGroup a = new NodeGroup();

		foreach (IGroupItem c in Segments)
		{
			a.GetChildren().Add(c);
		}

		Segments.Clear();

		if (a.GetChildren().Count > 0)
		{
			Segments.Add(a);
		}
	}

	public override void ShowGlyph(char a)
	{
		base.ShowGlyph(a);
		Layout.SetPosition(5);
	}

	public override void NewPath()
	{
		base.NewPath();
		Layout.SetPosition(1);
	}

	public override void DrawImage(bool a, ClipMode b)
	{
		// Requires FillPath to have left its NodeGroup at Segments[0].
		if (Segments.Count < 1)
		{
			return;
		}

		NodeGroup c = (NodeGroup)Segments[0];
		ApplyShapeStyle(c, a, b);

		Source.GetItems().Add(c);
	}

	public override void DrawLine(float a, float b, bool c, bool d)
	{
		base.DrawLine(a, b, c, d);

		// A pending queued path is closed into Segments before the rectangle is built.
		if (ClearRequested)
		{
			FillPath();
		}

		float e;
		AffineMatrix2 f;
		// In relative mode a and b are signed sizes. LastPoint (10,10) with a = -4, b = 6 gives
		// (6,10,4,6). In absolute mode a = 4, b = 6 gives (4,6,6,4).
		if (c)
		{
			float g = Math.Min(LastPoint.X, LastPoint.X + a);
			float i = Math.Min(LastPoint.Y, LastPoint.Y + b);
			f = new AffineMatrix2(g, i, Math.Abs(a), Math.Abs(b));
		}
		else
		{
			float h = Math.Min(LastPoint.X, a);
			e = Math.Min(LastPoint.Y, b);
			float g = Math.Abs(a - LastPoint.X);
			float i = Math.Abs(b - LastPoint.Y);
			f = new AffineMatrix2(h, e, g, i);
		}

		ApplyShapeStyle(f, d, ClipMode.NoModifications);
		Source.GetItems().Add(f);
	}

	public override void DrawArc(float a, float b, float c, bool d)
	{
		base.DrawArc(a, b, c, d);

		if (ClearRequested)
		{
			FillPath();
		}

		// Only angles of 360 or more are reduced; negative values pass unchanged.
		if (b >= 360)
		{
			b %= 360f;
		}

		PathShape a2;
		LinePoint b2;
		ArcSegment2 c2;
		float[] curve;

		float e = LastPoint.X + PageGeometry.ScaleByCosine(b, a);
		float f = LastPoint.Y + PageGeometry.ScaleBySine(b, a);

		// (e, f) - last coordinates

		if (a < 0)
		{
			// A negative radius is drawn with its magnitude and its start angle turned by 180.
			b += 180;
		}

		// c arrives as a sweep and becomes the end angle.
		c += b;

		c2 = new ArcSegment2(LastPoint.X, LastPoint.Y, Math.Abs(a), b, c);

		// The wedge is a line from the pen to the edge, the arc, and a line from GetBlackPoint's
		// first pair back to the pen. LastPoint is not moved.
		a2 = new PathShape();
		b2 = new LinePoint(new[] {LastPoint.X, LastPoint.Y, e, f});
		a2.GetItems().Add(b2);
		a2.GetItems().Add(c2);

		curve = c2.GetBlackPoint();
		b2 = new LinePoint(new[] { curve[0], curve[1], LastPoint.X, LastPoint.Y});
		a2.GetItems().Add(b2);

		ApplyShapeStyle(a2, d, ClipMode.NoModifications);
		Source.GetItems().Add(a2);
	}

	public override void LineTo(float a, float b)
	{
		base.LineTo(a, b);

		// This method does not move LastPoint.
		Point3D c = new Point3D(LastPoint.X, LastPoint.Y, a);

		if (ClearRequested)
		{
			Annotations.Add(c);
			return;
		}

		ApplyShapeStyle(c, false, ClipMode.NoModifications);
		Source.GetItems().Add(c);
	}

	public override void DrawRectangle(float a, float b, float c, float d, bool e)
	{
		base.DrawRectangle(a, b, c, d, e);

		float f, g;
		ArcSegment2 h;
		float i;

		PointF j;

		// In relative mode the centre is the pen plus (a,b) and the radius is their hypotenuse. In
		// both modes the start angle is the offset's magnitude plus GetAngle, and c becomes start
		// plus sweep.
		if (e)
		{
			f = PageGeometry.ComputeHypotenuse(a, b);
			j = new PointF(LastPoint.X+a, LastPoint.Y+b);

			float x = GetAngle(j, LastPoint);
			g = Math.Abs(PageGeometry.ComputeAngleOffset(j.X, j.Y, LastPoint.X, LastPoint.Y));
			g += x;

			c += g;
			h = new ArcSegment2(j.X, j.Y, f, g, c);
		}
		else
		{
			f = PageGeometry.ComputeDistanceAlongLine(a, LastPoint.X, b, LastPoint.Y);
			j = new PointF(a, b);

			float x = GetAngle(j, LastPoint);
			i = Math.Abs(PageGeometry.ComputeAngleOffset(j.X, j.Y, LastPoint.X, LastPoint.Y));
			i += x;

			c += i;
			h = new ArcSegment2(j.X, j.Y, f, i, c);
		}

		if (ClearRequested)
		{
			Annotations.Add(h);
		}
		else
		{
			ApplyShapeStyle(h, false, ClipMode.NoModifications);
			Source.GetItems().Add(h);
		}

		// The pen moves to the arc end: radius f at the end angle c.
		LastPoint.X = j.X + PageGeometry.ScaleByCosine(c, f);
		LastPoint.Y = j.Y + PageGeometry.ScaleBySine(c, f);
	}

	public override void DrawRectangle(float a, float b, float c, float d, float e, bool f)
	{
		base.DrawRectangle(a, b, c, d, e, f);

		if (f)
		{
			// Each point is relative to the one before it: (a,b) to the pen, and (c,d) to the new
			// (a,b).
			a = LastPoint.X + a;
			b = LastPoint.Y + b;

			c = a + c;
			d = b + d;
		}

		// k and l form the centre of the circle through the pen, (a,b) and (c,d), found from the
		// chord slopes i and j. For example, (0,0), (1,1) and (2,0) give i = 1, j = -1, centre
		// (1,0) and radius 1.
		float i = (b - LastPoint.Y) / (a - LastPoint.X);
		float j = (d - b) / (c - a);
		float k = (i * j * (LastPoint.Y - d) + j * (LastPoint.X + a) - i * (a + c)) / (2 * (j - i));
		float l = -(1 / j) * (k - (a + c) / 2) + (b + d) / 2;
		float m = PageGeometry.ComputeAngleOffset(k, l, LastPoint.X, LastPoint.Y);
		float n = PageGeometry.ComputeAngleOffset(k, l, c, d);
		float o = PageGeometry.ComputeDistanceAlongLine(k, LastPoint.X, l, LastPoint.Y);
		ArcSegment2 h = new ArcSegment2(k, l, o, m, n);

		LastPoint.X = c;
		LastPoint.Y = d;

		if (ClearRequested)
		{
			Annotations.Add(h);
			return;
		}

		ApplyShapeStyle(h, false, ClipMode.NoModifications);
		Source.GetItems().Add(h);
	}

	/// <summary>
	/// Provides cubic Bezier curves drawing.
	/// </summary>
	/// <param name="a">Coordinates of the curves, six values per curve.</param>
	/// <param name="b">If true presents relative coordinates; otherwise absolute.</param>
	public override void DrawPolygon(float[] a, bool b)
	{
		base.DrawPolygon(a, b);

		// At least one curve needs six values.
		if (a.Length < 6)
		{
			return;
		}

		EvenLength(a);

		// Each six values give two control points and an end point, and leftover values are
		// ignored. Fourteen values draw two curves.
		int g = a.Length/6;
		for (int c = 0; c < g; c++)
		{
			float[] d = new float[8];
			d[0] = LastPoint.X;
			d[1] = LastPoint.Y;

			// All three relative pairs are offsets from the pen at the start of that curve, not
			// from each other.
			if (b)
			{
				for (int e = 0; e < 6; e += 2)
				{
					d[e + 2] = LastPoint.X + a[c * 6 + e];
					d[e + 2 + 1] = LastPoint.Y + a[c * 6 + e + 1];
				}

				LastPoint.X = d[6];
				LastPoint.Y = d[7];
			}
			else
			{
				Array.Copy(a, c * 6, d, 2, 6);
				LastPoint.X = a[c * 6 + 4];
				LastPoint.Y = a[c * 6 + 5];
			}

			QuadShape f = new QuadShape(d);

			if (ClearRequested)
			{
				Annotations.Add(f);
				if (Changed)
				{
					Changed = false;
				}
			}
			else
			{
				ApplyShapeStyle(f, false, ClipMode.NoModifications);
				Source.GetItems().Add(f);
			}
		}
	}

	public override void DrawCurve(float[] a, bool b)
	{
		base.DrawCurve(a, b);

		// ValueRange is re-applied through AddFilter, which also opens a new node.
		if (ValueRange != null)
		{
			AddFilter(ValueRange);
		}
	}

	public override void SetMatrix(float[] a)
	{
		base.SetMatrix(a);
		RemoveEmptyShape();
		CreateCurrentShape();
	}

	public override void AddFilter(LineStyle2 a)
	{
		base.AddFilter(a);
		RemoveEmptyShape();
		CreateCurrentShape();
	}

	public override void RemoveFilter(LineStyle2 a)
	{
		base.RemoveFilter(a);
		RemoveEmptyShape();
		CreateCurrentShape();
	}

	public override void SetRotation(int a)
	{
		// An unchanged rotation draws nothing.
		if (Rotation == a)
		{
			return;
		}

		base.SetRotation(a);

		float b, c;
		float[] d;

		float e = PageGeometry.ScaleByFourteenPointOne(Math.Min(StartPoint.X, EndPoint.X));
		float f = PageGeometry.ScaleByFourteenPointOne(Math.Min(StartPoint.Y, EndPoint.Y));
		b = PageGeometry.ScaleByFourteenPointOne(Math.Max(StartPoint.X, EndPoint.X));
		c = PageGeometry.ScaleByFourteenPointOne(Math.Max(StartPoint.Y, EndPoint.Y));

		// The scaled bound corners are arranged per rotation and passed to DrawCurve as absolute
		// values. Angles other than 90, 180 and 270 use the plain min/max order.
		switch (a)
		{
			case 90: d = new[] {b, f, -c, b}; break;
			case 180: d = new[] {b, c, -b, -c}; break;
			case 270: d = new[] {e, c, c, -b}; break;
			default: d = new[] {e, f, b, c}; break;
		}

		DrawCurve(d, false);
	}

	public virtual void CreateCurrentShape()
	{
		ShapeNode a = new ShapeNode(Width, Height);

		a.SetX(Location.X);
		a.SetY(Location.Y);
		a.SetOffsetY(BottomLeft.Y);
		a.SetOffsetX(BottomLeft.X);

		a.GetTransform().SetTranslateX(StartPoint.X);
		a.GetTransform().SetTranslateY(StartPoint.Y);
		a.GetTransform().SetRotation(Rotation);

		// Negative data origins push the translation outward. For example, StartPoint.X 5,
		// DataBounds.X -10 and scale 2 give 25. Without data bounds, a negative start is clamped
		// to 0.
		if (!DataBounds.IsEmpty)
		{
			if (DataBounds.X < 0)
			{
				a.GetTransform().SetTranslateX(a.GetTransform().GetTranslateX() -
										(float)DataBounds.X*ScaleX*ZoomX);
			}

			if (DataBounds.Y < 0)
			{
				a.GetTransform().SetTranslateY(a.GetTransform().GetTranslateY() -
										(float)DataBounds.Y*ScaleY*ZoomY);
			}
		}
		else
		{
			if (StartPoint.X < 0)
			{
				a.GetTransform().SetTranslateX(0);
			}

			if (StartPoint.Y < 0)
			{
				a.GetTransform().SetTranslateY(0);
			}
		}

		if (!ClipBounds.IsEmpty)
		{
			AffineMatrix2 b = new AffineMatrix2((float)ClipBounds.X, (float)ClipBounds.Y, (float)ClipBounds.Width, (float)ClipBounds.Height);

			ClipPath epsClip = new ClipPath();
			epsClip.GetItems().Add(b);

			a.SetStyle(epsClip);
		}

		a.GetTransform().SetScaleX(ScaleX*ZoomX);
		a.GetTransform().SetScaleY(ScaleY*ZoomY);

		Shapes.Add(a);

		// The node becomes Source, where later primitives are added.
		Source = a;
	}

	protected void RemoveEmptyShape()
	{
		// If there are no graphics or paths, both empty then remove node

		ShapeNode a = Source;

		if (a != null)
		{
			// A node is removed only when both its items and its attachments are null or empty.
			if (a.GetItems() == null ||
			    a.GetItems().Count == 0)
			{
				if (a.GetAttachments() == null ||
				    a.GetAttachments().Count == 0)
				{
					Shapes.Remove(a);
				}
			}
		}
	}

	public virtual void ApplyShapeStyle(StoreHolder2 a, bool b, ClipMode c)
	{
		// The width is divided by the node's horizontal scale. Axis width 2 with ScaleX 2 and zoom
		// 1 stores 1, which the node scales back to 2.
		a.GetStore().SetLineWidth(Axis.GetLineWidth(Axis.GetCurrent()) / ScaleX /
			Math.Abs(ZoomX));
		a.GetStore().SetLineCap(Stroke.GetLineCap());
		a.GetStore().SetLineJoin(Stroke.GetLineJoin());
		a.GetStore().SetDashStyle((int)Stroke.GetDashStyle());

		if (Fill != null)
		{
			float[] d = Fill.GetDashArray(GetOpacity(), ScaleX*Math.Abs(ZoomX));
			Fill.Reset();

			a.GetStore().SetDashArray(d);
		}

		// Filled shapes get fill without stroke and the "F" operator, plus "Lc" for local
		// coordinates. Stroked shapes take the axis value as their anchor.
		if (b)
		{
			a.GetStore().SetFilled(true);
			a.GetStore().SetStroked(false);

			Renderer.SetColor(Axis.GetFillColor(Axis.GetCurrent()));
			ColorValue8 e = Renderer.GetAnchor();

			a.GetStore().SetFillColor(e);
			a.GetStore().AddOperator("F");

			if (c.Equals(ClipMode.UseLocalCoordinates))
			{
				a.GetStore().AddOperator("Lc");
			}
		}
		else
		{
			a.GetStore().SetAnchor(GetAxisValue());
		}
	}

	public virtual void SyncPositionFromCursor()
	{
		// The scaling ShowText applies is undone, so LastPoint stays in unscaled units.
		LastPoint.X = Layout.GetCursor().X/ScaleX/ZoomX;
		LastPoint.Y = Layout.GetCursor().Y/ScaleY/ZoomY;
	}
}
