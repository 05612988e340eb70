/*
 * Turns styled nodes into filled shapes, adds them to a drawing element and widens the caller's
 * bounds rectangle by what was drawn. Path text is split into letters and numbers by
 * TokenizePathData, grouped into per-command segment tables in BuildPathGroup, with SplitSegment
 * moving overflow values into new segments, and then replayed into straight point runs, arcs and
 * Bezier curves. Each Render method builds geometry, may attach a clip from BuildReferencedGroup,
 * applies transform and paint, and then either adds the shape or hands it to RenderReference.
 * Bounds are then measured by rendering off-screen in MeasureBounds. Nothing in this class adds to
 * elementsById, so clip lookups find only entries that other code puts into the table returned by
 * GetElementsById.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System;

internal sealed class SvgPathRenderer
{
	/// <summary>
	/// Converts attribute strings to point values. The same instance is handed to geometryBuilder
	/// and paintFactory, so every length this class produces uses one conversion.
	/// </summary>
	[FieldFlag]
	private UnitConverter unitConverter;

	/// <summary>
	/// Built in the constructor from the same converter and transform parser, and used by every
	/// Render method and by clip building.
	/// </summary>
	private PathGeometryBuilder geometryBuilder;

	[FieldFlag]
	private readonly TransformParser transformParser;

	private SvgPaintFactory paintFactory;

	[FieldFlag]
	private DocumentRenderer2 document;

	/// <summary>
	/// Cleared at the start of every segment in BuildPathGroup's second pass.
	/// </summary>
	private readonly Hashtable pendingSegments = new Hashtable();

	/// <summary>
	/// Maps id strings to StyledNode objects. BuildReferencedGroup looks up clip ids here and skips
	/// ids it cannot find.
	/// </summary>
	private readonly Hashtable elementsById = new Hashtable();

	/// <summary>
	/// The assignment order matters: paintFactory is created last because it is given
	/// this.unitConverter and this.transformParser, and both fields must already be set.
	/// </summary>
	internal SvgPathRenderer(DocumentRenderer2 c, UnitConverter e, TransformParser g)
	{
		document = c;
		unitConverter = e;
		geometryBuilder = new PathGeometryBuilder(e, g);
		transformParser = g;
		paintFactory = new SvgPaintFactory(this, unitConverter, transformParser);
	}

	public Hashtable GetElementsById()
	{
		return elementsById;
	}

	internal UnitConverter GetLengthResolver()
	{
		return unitConverter;
	}

	public PathGeometryBuilder GetShapeFactory()
	{
		return geometryBuilder;
	}

	public SvgPaintFactory GetStyleApplier()
	{
		return paintFactory;
	}

	public DocumentRenderer2 GetDocument()
	{
		return document;
	}

	/// <summary>
	/// Works in two passes. First, each token becomes a new segment (a command letter) or a point
	/// value appended to the last segment; segments and their entries are Hashtables keyed 0..n-1
	/// and used as lists. Second, the segments are replayed while tracking the current point and
	/// the subpath start. Straight runs collect in a PointBuffer that is flushed into a ShapePath2
	/// before arcs and curves. Finished paths go into the returned shape, and the node's transform
	/// is applied last.
	/// </summary>
	internal FilledShape BuildPathGroup(StyledNode c)
	{
		FilledShape shape = new FilledShape();
		PathCommand2 command = PathCommand2.None;
		// A Hashtable returns null for a missing key, so a node without this attribute makes
		// ToString throw here.
		ArrayList tokens = TokenizePathData(c.GetAttributes()[StringTable.xjd(-301457252)].ToString());
		Hashtable segments = new Hashtable();
		// Set when the path opens with a relative move. Tokens 1 and 2 are that move's
		// coordinates, so a bare number at token index 3 starts an implicit relative line.
		bool implicitLine = false;
		// Alternates between the first and second value of a coordinate pair. It is never set for
		// arc commands, whose seven values do not form pairs.
		bool expectSecond = false;
		int tokenIndex = 0;
		foreach (string token in tokens)
		{
			PathCommand2 current = ParseCommand(token);
			// Trace "m 10 20 30 40": at token 3 ("30") a LineToRelative segment is opened, so 30
			// and 40 become a line rather than more move values.
			if (implicitLine && tokenIndex == 3 && current == PathCommand2.None)
			{
				segments.Add(segments.Count, new ConfigurationTable(PathCommand2.LineToRelative, new Hashtable()));
				command = PathCommand2.LineToRelative;
				implicitLine = false;
			}
			if (current != PathCommand2.None)
			{
				// A leading relative move starts from the origin (0,0), so it is stored as an
				// absolute MoveTo.
				if (segments.Count == 0 && current == PathCommand2.MoveToRelative)
				{
					current = PathCommand2.MoveTo;
					implicitLine = true;
				}
				segments.Add(segments.Count, new ConfigurationTable(current, new Hashtable()));
				command = current;
				expectSecond = false;
			}
			else if (segments.Count != 0)
			{
				// The current entry count is used as the next key, which keeps entry keys
				// contiguous from 0.
				int count = ((ConfigurationTable)segments[segments.Count - 1]).entries.Count;
				if (expectSecond)
				{
					((ConfigurationTable)segments[segments.Count - 1]).entries.Add(count, unitConverter.ConvertToPoints(token, string.Empty, c));
					expectSecond = false;
				}
				else
				{
					((ConfigurationTable)segments[segments.Count - 1]).entries.Add(count, unitConverter.ConvertToPoints(token, string.Empty, c));
					if (command != PathCommand2.ArcTo && command != PathCommand2.ArcToRelative)
					{
						expectSecond = true;
					}
				}
			}
			// Runs after every token. A move segment that grows past two values, or a curve
			// segment that grows past six, loses its last value to a new segment, and command
			// follows that new segment's kind.
			SplitSegment(ref segments, ref command);
			tokenIndex++;
		}
		// Replay state: points holds the straight-line run, currentX/currentY is the pen position,
		// startX/startY is where the current subpath began, and subpathStart is the index of that
		// subpath's first segment.
		PointBuffer points = new PointBuffer();
		float currentX = 0f;
		float currentY = 0f;
		float startX = 0f;
		float startY = 0f;
		int subpathStart = 0;
		ShapePath2 path = new ShapePath2();
		for (int i = 0; i < segments.Count; i++)
		{
			pendingSegments.Clear();
			ConfigurationTable previous = null;
			ConfigurationTable segment = (ConfigurationTable)segments[i];
			ConfigurationTable next = null;
			if (i < segments.Count - 1)
			{
				next = (ConfigurationTable)segments[i + 1];
			}
			if (i > 0)
			{
				previous = (ConfigurationTable)segments[i - 1];
			}
			if (segment.kind == PathCommand2.MoveTo)
			{
				// Starting a new subpath first flushes any buffered points into the current path,
				// closes it, and adds it to the shape if path.ahqk() reports a positive count.
				if (points.IsFull())
				{
					path.ahqk(points.ToArray());
					path.Closed(true);
					points.Reset();
					if (path.ahqk() > 0)
					{
						shape.ahqk(path);
					}
					path = new ShapePath2();
				}
				// Values are read in pairs. Only points that TryAdd accepts move the pen and are
				// copied into extraEntries; ClosePath later reads segment 0's extraEntries to
				// return to the first point.
				for (int j = 0; j < segment.entries.Count; j += 2)
				{
					if (points.TryAdd((float)segment.entries[j], (float)segment.entries[j + 1]))
					{
						currentX = points.GetPreviousX();
						currentY = points.GetPreviousY();
						segment.extraEntries.Add(segment.extraEntries.Count, currentX);
						segment.extraEntries.Add(segment.extraEntries.Count, currentY);
					}
				}
				startX = currentX;
				startY = currentY;
			}
			else if (segment.kind == PathCommand2.MoveToRelative)
			{
				if (points.IsFull())
				{
					path.ahqk(points.ToArray());
					path.Closed(true);
					points.Reset();
					if (path.ahqk() > 0)
					{
						shape.ahqk(path);
					}
					path = new ShapePath2();
				}
				for (int j = 0; j < segment.entries.Count; j += 2)
				{
					// Each relative pair is offset from the pen, so "m 5 5" from (10,10) adds the
					// point (15,15).
					if (points.TryAdd(currentX + (float)segment.entries[j], currentY + (float)segment.entries[j + 1]))
					{
						currentX = points.GetPreviousX();
						currentY = points.GetPreviousY();
						segment.extraEntries.Add(segment.extraEntries.Count, currentX);
						segment.extraEntries.Add(segment.extraEntries.Count, currentY);
					}
				}
				startX = currentX;
				startY = currentY;
			}
			else if (segment.kind == PathCommand2.LineTo)
			{
				// LineTo needs at least one x/y pair; otherwise it throws ArgumentException with a
				// message taken from StringTable.
				if (segment.entries.Count < 2)
				{
					throw new System.ArgumentException(StringTable.xjd(-300941661));
				}
				// An arc, curve or close empties the buffer, so the pen position is added again
				// here to start the new run where the previous piece ended.
				if (previous != null && points.IsEmpty())
				{
					points.TryAdd(currentX, currentY);
				}
				float lineX = (float)segment.entries[0];
				float lineY = (float)segment.entries[1];
				for (int j = 0; j < segment.entries.Count; j += 2)
				{
					lineX = (float)segment.entries[j];
					lineY = (float)segment.entries[j + 1];
					if (points.TryAdd(lineX, lineY))
					{
						segment.extraEntries.Add(segment.extraEntries.Count, currentX);
						segment.extraEntries.Add(segment.extraEntries.Count, currentY);
					}
				}
				// The pen moves to the last pair read, whether or not TryAdd accepted it.
				currentX = lineX;
				currentY = lineY;
			}
			else if (segment.kind == PathCommand2.LineToRelative)
			{
				if (previous != null && points.IsEmpty())
				{
					points.TryAdd(currentX, currentY);
				}
				for (int j = 0; j < segment.entries.Count; j += 2)
				{
					if (points.TryAdd(currentX + (float)segment.entries[j], currentY + (float)segment.entries[j + 1]))
					{
						currentX = points.GetPreviousX();
						currentY = points.GetPreviousY();
						segment.extraEntries.Add(segment.extraEntries.Count, currentX);
						segment.extraEntries.Add(segment.extraEntries.Count, currentY);
					}
				}
			}
			else if (segment.kind == PathCommand2.HorizontalLineTo)
			{
				// Each value replaces x and keeps the pen's y: from (5,7), "H 10" adds the point
				// (10,7).
				if (previous != null)
				{
					points.TryAdd(currentX, currentY);
				}
				for (int j = 0; j < segment.entries.Count; j++)
				{
					if (points.TryAdd((float)segment.entries[j], currentY))
					{
						currentX = points.GetPreviousX();
						currentY = points.GetPreviousY();
						segment.extraEntries.Add(segment.extraEntries.Count, currentX);
						segment.extraEntries.Add(segment.extraEntries.Count, currentY);
					}
				}
			}
			else if (segment.kind == PathCommand2.HorizontalLineToRelative)
			{
				// Nothing is drawn when this is the first segment, because the whole block depends
				// on previous. From (10,7), "h 3" adds (13,7).
				if (previous != null)
				{
					points.TryAdd(currentX, currentY);
					for (int j = 0; j < segment.entries.Count; j++)
					{
						if (points.TryAdd(currentX + (float)segment.entries[j], currentY))
						{
							currentX = points.GetPreviousX();
							currentY = points.GetPreviousY();
							segment.extraEntries.Add(segment.extraEntries.Count, currentX);
							segment.extraEntries.Add(segment.extraEntries.Count, currentY);
						}
					}
				}
			}
			else if (segment.kind == PathCommand2.VerticalLineTo)
			{
				// Same as the horizontal case with the axes swapped: from (10,7), "V 2" adds
				// (10,2). It also does nothing as the first segment.
				if (previous != null)
				{
					points.TryAdd(currentX, currentY);
					for (int j = 0; j < segment.entries.Count; j++)
					{
						if (points.TryAdd(currentX, (float)segment.entries[j]))
						{
							currentX = points.GetPreviousX();
							currentY = points.GetPreviousY();
							segment.extraEntries.Add(segment.extraEntries.Count, currentX);
							segment.extraEntries.Add(segment.extraEntries.Count, currentY);
						}
					}
				}
			}
			else if (segment.kind == PathCommand2.VerticalLineToRelative)
			{
				if (previous != null)
				{
					points.TryAdd(currentX, currentY);
					for (int j = 0; j < segment.entries.Count; j++)
					{
						if (points.TryAdd(currentX, currentY + (float)segment.entries[j]))
						{
							currentX = points.GetPreviousX();
							currentY = points.GetPreviousY();
							segment.extraEntries.Add(segment.extraEntries.Count, currentX);
							segment.extraEntries.Add(segment.extraEntries.Count, currentY);
						}
					}
				}
			}
			else if (segment.kind == PathCommand2.ArcTo || segment.kind == PathCommand2.ArcToRelative)
			{
				// Buffered straight points are flushed first so the arc follows them in order
				// within the path.
				if (points.IsFull())
				{
					path.ahqk(points.ToArray());
				}
				// Each arc uses seven values: radii at j and j+1, rotation at j+2, two flags at
				// j+3 and j+4 where nonzero means true, and the end point at j+5 and j+6. For the
				// relative form the end point is offset from the pen: from (10,10), "a 5 5 0 0 1
				// 10 0" ends at (20,10).
				for (int j = 0; j < segment.entries.Count; j += 7)
				{
					float offsetX = 0f;
					float offsetY = 0f;
					if (segment.kind == PathCommand2.ArcToRelative)
					{
						offsetX = currentX;
						offsetY = currentY;
					}
					ArcGeometry.AddArcToPath(new PointF(currentX, currentY), new PointF((float)segment.entries[j + 5] + offsetX, (float)segment.entries[j + 6] + offsetY), new SizeF((float)segment.entries[j], (float)segment.entries[j + 1]), (float)segment.entries[j + 2], (float)segment.entries[j + 3] != 0f, (float)segment.entries[j + 4] != 0f, path);
					currentX = (float)segment.entries[j + 5] + offsetX;
					currentY = (float)segment.entries[j + 6] + offsetY;
				}
				// The buffer is cleared so later line segments re-seed it from the pen position.
				points.Reset();
			}
			else if (segment.kind == PathCommand2.CurveTo || segment.kind == PathCommand2.CurveToRelative || segment.kind == PathCommand2.SmoothCurveTo || segment.kind == PathCommand2.SmoothCurveToRelative || segment.kind == PathCommand2.QuadraticCurveTo || segment.kind == PathCommand2.QuadraticCurveToRelative || segment.kind == PathCommand2.SmoothQuadraticCurveTo || segment.kind == PathCommand2.SmoothQuadraticCurveToRelative)
			{
				if (points.IsFull())
				{
					path.ahqk(points.ToArray());
				}
				// The builder receives the previous segment and the pen position, and it takes
				// segment by ref. It returns Bezier pieces that are appended to the open path.
				ArrayList curves = geometryBuilder.BuildPathSegments(c, ref segment, previous, true, currentX, currentY);
				foreach (BezierSegment2 curve in curves)
				{
					path.ahqk(curve);
				}
				// If a move follows, the path is finished here so the next subpath starts in a
				// fresh ShapePath2.
				if (next != null && (next.kind == PathCommand2.MoveTo || next.kind == PathCommand2.MoveToRelative))
				{
					if (path.ahqk() > 0)
					{
						shape.ahqk(path);
					}
					path = new ShapePath2();
				}
				points.Reset();
				// The pen moves to the end point of the last returned curve, read through
				// Shape().awnt().
				BezierSegment2 lastCurve = (BezierSegment2)curves[curves.Count - 1];
				currentX = lastCurve.Shape().awnt().X;
				currentY = lastCurve.Shape().awnt().Y;
			}
			else if (segment.kind == PathCommand2.ClosePath)
			{
				// Close adds the pen position. For the first subpath only (subpathStart 0) it also
				// adds the first point recorded by segment 0, so the outline returns to where it
				// began.
				points.TryAdd(currentX, currentY);
				if (subpathStart == 0 && points.TryAdd((float)((ConfigurationTable)segments[0]).extraEntries[0], (float)((ConfigurationTable)segments[0]).extraEntries[1]))
				{
					currentX = points.GetPreviousX();
					currentY = points.GetPreviousY();
					segment.extraEntries.Add(segment.extraEntries.Count, currentX);
					segment.extraEntries.Add(segment.extraEntries.Count, currentY);
				}
				if (points.IsFull())
				{
					path.ahqk(points.ToArray());
				}
				// The path is marked closed and added to the shape if it has content, and a new
				// path starts for any later segments.
				path.Closed(true);
				if (path.ahqk() > 0)
				{
					shape.ahqk(path);
				}
				path = new ShapePath2();
				// After closing, the pen moves to the saved subpath start, and startX/startY take
				// the last buffered point.
				currentX = points.GetPreviousX();
				currentY = points.GetPreviousY();
				float savedX = startX;
				float savedY = startY;
				startX = currentX;
				startY = currentY;
				currentX = savedX;
				currentY = savedY;
				points.Reset();
				// subpathStart moves to the next segment only when one exists, so the
				// first-subpath rule above stops applying after the first close.
				if (i < segments.Count - 1)
				{
					subpathStart = i + 1;
				}
			}
		}
		// Points still buffered at the end of the data are flushed, and the last open path is
		// added.
		if (points.IsFull())
		{
			path.ahqk(points.ToArray());
		}
		if (path.ahqk() > 0)
		{
			shape.ahqk(path);
		}
		// The node's transform is applied to the finished shape, so callers of BuildPathGroup do
		// not apply it again.
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301358941)))
		{
			transformParser.adjb(c, shape);
		}
		return shape;
	}

	/// <summary>
	/// Draws a path node. When either of two size attributes is present, a string built from their
	/// point values is put in front of the transform attribute, or becomes that attribute. This
	/// changes the node's attribute table in place before BuildPathGroup reads it. Clip, paint,
	/// reference routing and three ApplyLabel passes follow. The bounds g are then grown by the
	/// measured shape in points.
	/// </summary>
	internal void RenderElement(StyledNode c, DrawingElement e, ref RectangleF g, ObjectBase i)
	{
		string empty = string.Empty;
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301208323)) || c.GetAttributes().ContainsKey(StringTable.xjd(-301255337)))
		{
			float width = 0f;
			float height = 0f;
			if (c.GetAttributes().ContainsKey(StringTable.xjd(-301208323)))
			{
				width = unitConverter.ConvertToPoints(c.GetAttributes()[StringTable.xjd(-301208323)].ToString(), StringTable.xjd(-301208323), c);
			}
			if (c.GetAttributes().ContainsKey(StringTable.xjd(-301255337)))
			{
				height = unitConverter.ConvertToPoints(c.GetAttributes()[StringTable.xjd(-301255337)].ToString(), StringTable.xjd(-301255337), c);
			}
			// Both values are formatted with the invariant culture, so the decimal separator does
			// not depend on the machine's locale.
			empty = StringTable.xjd(-300941596) + width.ToString(CultureInfo.InvariantCulture) + StringTable.xjd(-301355181) + height.ToString(CultureInfo.InvariantCulture) + StringTable.xjd(-301355198);
			if (c.GetAttributes().ContainsKey(StringTable.xjd(-301358941)))
			{
				string value = empty + c.GetAttributes()[StringTable.xjd(-301358941)]?.ToString();
				c.GetAttributes()[StringTable.xjd(-301358941)] = value;
			}
			else
			{
				c.GetAttributes().Add(StringTable.xjd(-301358941), empty);
			}
		}
		FilledShape shape = BuildPathGroup(c);
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301288839)) || c.GetAttributes().ContainsKey(StringTable.xjd(-300941622)))
		{
			shape.SetClip(BuildReferencedGroup(c));
		}
		paintFactory.ApplyStyle(shape, c, e, i);
		// When paint leaves shape.qkl() with a bgdt() of zero, it is raised to 1.
		if (shape.qkl() != null && shape.qkl().bgdt() == 0f)
		{
			shape.qkl().bgds(1f);
		}
		// Nodes with this attribute go through RenderReference, which may draw a raster copy
		// instead of adding the shape.
		if (c.GetAttributes().Contains(StringTable.xjd(-301333727)))
		{
			RenderReference((string)c.GetAttributes()[StringTable.xjd(-301333727)], e, shape);
		}
		else
		{
			e.ahqk((IDrawable2)shape);
		}
		// The three ApplyLabel passes run after the shape is added and receive the same bounds by
		// ref.
		new ArrowShapeTransform().ApplyLabel(c, shape, e, ref g, this, unitConverter, i);
		new SmoothCurveShape().ApplyLabel(c, shape, e, ref g, this, unitConverter, i);
		new MaskRenderer().ApplyLabel(c, shape, e, ref g, this, unitConverter, i);
		RectangleF rectangleF = MeasureBounds(shape, true);
		GeometryHelper.TransformBounds(shape.GetTransform(), rectangleF, ref g);
	}

	/// <summary>
	/// Maps a token to its command. Z and z both give ClosePath, and any other token, including
	/// every number, gives None.
	/// </summary>
	private PathCommand2 ParseCommand(string c)
	{
		switch (c)
		{
		case "M":
			return PathCommand2.MoveTo;
		case "m":
			return PathCommand2.MoveToRelative;
		case "Z":
			return PathCommand2.ClosePath;
		case "z":
			return PathCommand2.ClosePath;
		case "L":
			return PathCommand2.LineTo;
		case "l":
			return PathCommand2.LineToRelative;
		case "H":
			return PathCommand2.HorizontalLineTo;
		case "h":
			return PathCommand2.HorizontalLineToRelative;
		case "V":
			return PathCommand2.VerticalLineTo;
		case "v":
			return PathCommand2.VerticalLineToRelative;
		case "C":
			return PathCommand2.CurveTo;
		case "c":
			return PathCommand2.CurveToRelative;
		case "S":
			return PathCommand2.SmoothCurveTo;
		case "s":
			return PathCommand2.SmoothCurveToRelative;
		case "Q":
			return PathCommand2.QuadraticCurveTo;
		case "q":
			return PathCommand2.QuadraticCurveToRelative;
		case "T":
			return PathCommand2.SmoothQuadraticCurveTo;
		case "t":
			return PathCommand2.SmoothQuadraticCurveToRelative;
		case "A":
			return PathCommand2.ArcTo;
		case "a":
			return PathCommand2.ArcToRelative;
		default:
			return PathCommand2.None;
		}
	}

	/// <summary>
	/// The caller must pass a non-empty table. Only move and curve commands are split. When the
	/// last segment has more than two move values or more than six curve values, its last value
	/// starts a new segment. Example: "M 1 2 3" puts 3 into a new LineTo, and "C 1 2 3 4 5 6 7"
	/// puts 7 into a new CurveTo. Because e is updated, values that follow go into the new segment.
	/// </summary>
	internal static void SplitSegment(ref Hashtable c, ref PathCommand2 e)
	{
		ConfigurationTable last = (ConfigurationTable)c[c.Count - 1];
		if (e == PathCommand2.MoveToRelative || e == PathCommand2.MoveTo)
		{
			if (last.entries.Count > 2)
			{
				ConfigurationTable lineSegment = new ConfigurationTable(e, new Hashtable());
				if (e == PathCommand2.MoveToRelative)
				{
					lineSegment.kind = PathCommand2.LineToRelative;
				}
				if (e == PathCommand2.MoveTo)
				{
					lineSegment.kind = PathCommand2.LineTo;
				}
				e = lineSegment.kind;
				lineSegment.entries.Add(lineSegment.entries.Count, last.entries[last.entries.Count - 1]);
				last.entries.Remove(last.entries.Count - 1);
				c.Add(c.Count, lineSegment);
			}
		}
		if (e == PathCommand2.CurveToRelative || e == PathCommand2.CurveTo)
		{
			if (last.entries.Count > 6)
			{
				ConfigurationTable curveSegment = new ConfigurationTable(e, new Hashtable());
				if (e == PathCommand2.CurveToRelative)
				{
					curveSegment.kind = PathCommand2.CurveToRelative;
				}
				if (e == PathCommand2.CurveTo)
				{
					curveSegment.kind = PathCommand2.CurveTo;
				}
				e = curveSegment.kind;
				curveSegment.entries.Add(curveSegment.entries.Count, last.entries[last.entries.Count - 1]);
				last.entries.Remove(last.entries.Count - 1);
				c.Add(c.Count, curveSegment);
			}
		}
	}

	/// <summary>
	/// Draws a node whose geometry comes from BuildCurvePath, passing i through. Clip, then
	/// transform, then paint are applied before the shape is added or routed through
	/// RenderReference. The measured bounds are then merged into g.
	/// </summary>
	internal void RenderShape(StyledNode c, DrawingElement e, ref RectangleF g, bool i, ObjectBase o)
	{
		FilledShape shape = new FilledShape();
		shape.ahqk(GetShapeFactory().BuildCurvePath(c, i));
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301288839)) || c.GetAttributes().ContainsKey(StringTable.xjd(-300941622)))
		{
			shape.SetClip(BuildReferencedGroup(c));
		}
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301358941)))
		{
			transformParser.adjb(c, shape);
		}
		paintFactory.ApplyStyle(shape, c, e, o);
		if (c.GetAttributes().Contains(StringTable.xjd(-301333727)))
		{
			RenderReference((string)c.GetAttributes()[StringTable.xjd(-301333727)], e, shape);
		}
		else
		{
			e.ahqk((IDrawable2)shape);
		}
		RectangleF rectangleF = MeasureBounds(shape, true);
		GeometryHelper.TransformBounds(shape.GetTransform(), rectangleF, ref g);
	}

	/// <summary>
	/// Same pipeline as RenderShape, with geometry from BuildRectangleShape. The bool i is not used
	/// here.
	/// </summary>
	internal void RenderPrimitive(StyledNode c, DrawingElement e, ref RectangleF g, bool i, ObjectBase o)
	{
		ShapePath2 path = GetShapeFactory().BuildRectangleShape(c);
		FilledShape shape = new FilledShape();
		shape.ahqk(path);
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301288839)) || c.GetAttributes().ContainsKey(StringTable.xjd(-300941622)))
		{
			shape.SetClip(BuildReferencedGroup(c));
		}
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301358941)))
		{
			transformParser.adjb(c, shape);
		}
		paintFactory.ApplyStyle(shape, c, e, o);
		if (c.GetAttributes().Contains(StringTable.xjd(-301333727)))
		{
			RenderReference((string)c.GetAttributes()[StringTable.xjd(-301333727)], e, shape);
		}
		else
		{
			e.ahqk((IDrawable2)shape);
		}
		RectangleF rectangleF = MeasureBounds(shape, true);
		GeometryHelper.TransformBounds(shape.GetTransform(), rectangleF, ref g);
	}

	/// <summary>
	/// Geometry comes from the builder's own BuildPathGroup with i passed through. This method then
	/// applies the node's transform itself and runs the same three ApplyLabel passes as
	/// RenderElement.
	/// </summary>
	internal void RenderGeometry(StyledNode c, DrawingElement e, ref RectangleF g, bool i, ObjectBase o)
	{
		FilledShape shape = GetShapeFactory().BuildPathGroup(c, i);
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301288839)) || c.GetAttributes().ContainsKey(StringTable.xjd(-300941622)))
		{
			shape.SetClip(BuildReferencedGroup(c));
		}
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301358941)))
		{
			transformParser.adjb(c, shape);
		}
		paintFactory.ApplyStyle(shape, c, e, o);
		if (c.GetAttributes().Contains(StringTable.xjd(-301333727)))
		{
			RenderReference((string)c.GetAttributes()[StringTable.xjd(-301333727)], e, shape);
		}
		else
		{
			e.ahqk((IDrawable2)shape);
		}
		new ArrowShapeTransform().ApplyLabel(c, shape, e, ref g, this, unitConverter, o);
		new SmoothCurveShape().ApplyLabel(c, shape, e, ref g, this, unitConverter, o);
		new MaskRenderer().ApplyLabel(c, shape, e, ref g, this, unitConverter, o);
		RectangleF rectangleF = MeasureBounds(shape, true);
		GeometryHelper.TransformBounds(shape.GetTransform(), rectangleF, ref g);
	}

	/// <summary>
	/// Same pipeline as RenderShape, with geometry from BuildRoundedPath.
	/// </summary>
	internal void RenderNode(StyledNode c, DrawingElement e, ref RectangleF g, ObjectBase i)
	{
		FilledShape shape = new FilledShape();
		shape.ahqk(GetShapeFactory().BuildRoundedPath(c));
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301288839)) || c.GetAttributes().ContainsKey(StringTable.xjd(-300941622)))
		{
			shape.SetClip(BuildReferencedGroup(c));
		}
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301358941)))
		{
			transformParser.adjb(c, shape);
		}
		paintFactory.ApplyStyle(shape, c, e, i);
		if (c.GetAttributes().Contains(StringTable.xjd(-301333727)))
		{
			RenderReference((string)c.GetAttributes()[StringTable.xjd(-301333727)], e, shape);
		}
		else
		{
			e.ahqk((IDrawable2)shape);
		}
		RectangleF rectangleF = MeasureBounds(shape, true);
		GeometryHelper.TransformBounds(shape.GetTransform(), rectangleF, ref g);
	}

	/// <summary>
	/// Draws a node from four attribute values. Each recognised attribute name fills one fixed slot
	/// of array, and slots for missing attributes stay 0. Unlike the other Render methods, the
	/// transform is applied before the clip, and the shape is always added directly without
	/// RenderReference.
	/// </summary>
	internal void RenderRectangle(StyledNode c, DrawingElement e, ref RectangleF g, ObjectBase i)
	{
		FilledShape shape = new FilledShape();
		float[] array = new float[4];
		foreach (object key in c.GetAttributes().Keys)
		{
			string name = key.ToString();
			if (!(name == StringTable.xjd(-301288831)))
			{
				if (!(name == StringTable.xjd(-301288712)))
				{
					if (!(name == StringTable.xjd(-301236449)))
					{
						if (name == StringTable.xjd(-301288713))
						{
							array[3] = unitConverter.ConvertToPoints(c.GetAttributes()[StringTable.xjd(-301288713)].ToString(), StringTable.xjd(-301288713), c);
						}
					}
					else
					{
						array[2] = unitConverter.ConvertToPoints(c.GetAttributes()[StringTable.xjd(-301236449)].ToString(), StringTable.xjd(-301236449), c);
					}
				}
				else
				{
					array[1] = unitConverter.ConvertToPoints(c.GetAttributes()[StringTable.xjd(-301288712)].ToString(), StringTable.xjd(-301288712), c);
				}
			}
			else
			{
				array[0] = unitConverter.ConvertToPoints(c.GetAttributes()[StringTable.xjd(-301288831)].ToString(), StringTable.xjd(-301288831), c);
			}
		}
		BoundsGeometry value = new BoundsGeometry(array);
		ShapePath2 path = new ShapePath2();
		path.ahqk(value);
		shape.ahqk(path);
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301358941)))
		{
			transformParser.adjb(c, shape);
		}
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301288839)) || c.GetAttributes().ContainsKey(StringTable.xjd(-300941622)))
		{
			shape.SetClip(BuildReferencedGroup(c));
		}
		paintFactory.ApplyStyle(shape, c, e, i);
		e.ahqk((IDrawable2)shape);
		new ArrowShapeTransform().ApplyLabel(c, shape, e, ref g, this, unitConverter, i);
		new MaskRenderer().ApplyLabel(c, shape, e, ref g, this, unitConverter, i);
		RectangleF rectangleF = MeasureBounds(shape, true);
		// A zero-width or zero-height result is replaced by shape.qkl().bgdt(), so a shape that is
		// flat along one axis still gives bounds a nonzero size.
		if (0f >= rectangleF.Width)
		{
			rectangleF.Width = shape.qkl().bgdt();
		}
		if (0f >= rectangleF.Height)
		{
			rectangleF.Height = shape.qkl().bgdt();
		}
		GeometryHelper.TransformBounds(shape.GetTransform(), rectangleF, ref g);
	}

	/// <summary>
	/// Returns true only for a non-null string that starts with one of two StringTable prefixes.
	/// </summary>
	public bool IsUrlReference(string c)
	{
		return c != null && (c.StartsWith(StringTable.xjd(-301288855)) || c.StartsWith(StringTable.xjd(-300941761)));
	}

	/// <summary>
	/// Removes every occurrence of a prefix, cuts at the first ')', trims single quotes and drops
	/// one leading '#'. For example, if "'#a1')" remains after the removal, it becomes "'#a1'",
	/// then "#a1", then "a1". An empty result makes text[0] throw IndexOutOfRangeException.
	/// </summary>
	public string ExtractReferenceId(string c)
	{
		string text = string.Empty;
		text = c.Replace(StringTable.xjd(-300941782), string.Empty);
		int index = text.IndexOf(')');
		if (index != -1)
		{
			text = text.Substring(0, index);
		}
		text = text.Trim('\'');
		if (text[0] == '#')
		{
			text = text.Remove(0, 1);
		}
		return text;
	}

	/// <summary>
	/// Splits the first clip attribute on a separator and resolves each id through elementsById,
	/// skipping unknown ids. group is recreated for each resolved id, so the result holds only the
	/// last one's geometry. When only the other attribute is present, nothing is resolved and the
	/// method returns null. It also returns null when the group ends up empty.
	/// </summary>
	internal FilledShape BuildReferencedGroup(StyledNode c)
	{
		FilledShape group = null;
		if (c.GetAttributes().ContainsKey(StringTable.xjd(-301288839)))
		{
			string[] separator = new string[1] { StringTable.xjd(-301351693) };
			string[] references = GeometryHelper.SplitTextByDelimiters(c.GetAttributes()[StringTable.xjd(-301288839)].ToString(), separator);
			foreach (string reference in references)
			{
				string key = ExtractReferenceId(reference);
				if (!elementsById.ContainsKey(key))
				{
					continue;
				}
				StyledNode clipNode = (StyledNode)elementsById[key];
				// When the referenced node's attribute has this exact value, child coordinates are
				// treated as fractions of the referencing element's size, which GetElementSize
				// measures in pixels.
				bool relativeUnits = clipNode.GetAttributes().ContainsKey(StringTable.xjd(-300941785)) && clipNode.GetAttributes()[StringTable.xjd(-300941785)].ToString() == StringTable.xjd(-300941813);
				RectangleF size = default(RectangleF);
				if (relativeUnits)
				{
					size = GetElementSize(c);
				}
				group = new FilledShape();
				foreach (object childKey in clipNode.GetChildren().Keys)
				{
					StyledNode child = (StyledNode)clipNode.GetChildren()[childKey];
					if (relativeUnits)
					{
						string text = child.GetText();
						if (text == StringTable.xjd(-301354248) || text == StringTable.xjd(-301244156) || text == StringTable.xjd(-301288942) || text == StringTable.xjd(-300942884) || text == StringTable.xjd(-301286114))
						{
							// Only the five shape tags handled below are scaled. Their attribute
							// tables are rewritten in place on the node stored in elementsById.
							ScaleRelativeAttributes(ref child, size);
						}
					}
					string tag = child.GetText();
					if (tag == StringTable.xjd(-301354248))
					{
						group.ahqk(GetShapeFactory().BuildCurvePath(child, true));
					}
					else if (tag == StringTable.xjd(-301244156))
					{
						group.ahqk(GetShapeFactory().BuildRoundedPath(child));
					}
					else if (tag == StringTable.xjd(-301288942))
					{
						// These two tags replace group with a whole new shape instead of adding a
						// path to it.
						group = BuildPathGroup(child);
					}
					else if (tag == StringTable.xjd(-300942884))
					{
						group = GetShapeFactory().BuildPathGroup(child, true);
					}
					else if (tag == StringTable.xjd(-301286114))
					{
						group.ahqk(GetShapeFactory().BuildRectangleShape(child));
					}
				}
			}
		}
		if (group == null || group.ahqk() == 0)
		{
			return null;
		}
		return group;
	}

	/// <summary>
	/// Non-url values add the shape unchanged. Url values are resolved in paintFactory's
	/// definitions. When found, every child with the matched tag is rasterized and the original
	/// shape is not added. When not found, the shape is added as it is.
	/// </summary>
	internal void RenderReference(string c, DrawingElement e, FilledShape g)
	{
		if (!c.StartsWith(StringTable.xjd(-301288855)))
		{
			e.ahqk((IDrawable2)g);
			return;
		}
		string key = ExtractReferenceId(c);
		if (paintFactory.GetDefinitions().ContainsKey(key))
		{
			StyledNode filter = (StyledNode)paintFactory.GetDefinitions()[key];
			foreach (object childKey in filter.GetChildren().Keys)
			{
				StyledNode child = (StyledNode)filter.GetChildren()[childKey];
				if (child.GetText() == StringTable.xjd(-300941709))
				{
					RasterizeElement(child, e, g);
				}
			}
			return;
		}
		e.ahqk((IDrawable2)g);
	}

	/// <summary>
	/// Measures the shape's pixel bounds by rendering it on a 1×1 bitmap. The bounds are grown by
	/// the radius on every side, and the shape is drawn into a bitmap of that size and blurred. The
	/// PNG bytes are then added as a RenderRequest positioned in points.
	/// </summary>
	internal void RasterizeElement(StyledNode c, DrawingElement e, FilledShape g)
	{
		Bitmap measureBitmap = new Bitmap(1, 1);
		Graphics measureGraphics = Graphics.FromImage(measureBitmap);
		measureGraphics.Clear(Color.Transparent);
		measureGraphics.PageUnit = GraphicsUnit.Pixel;
		DocumentRenderer renderer = new DocumentRenderer(new DefaultRenderHandler());
		renderer.way(g, measureGraphics);
		float x = renderer.way().GetBounds().X;
		float y = renderer.way().GetBounds().Y;
		float width = renderer.way().GetBounds().Width;
		RectangleF rectangleF = new RectangleF(x, y, width, renderer.way().GetBounds().Height);
		measureGraphics.Dispose();
		measureBitmap.Dispose();
		float radius = 1f;
		if (c.GetAttributes().Contains(StringTable.xjd(-300941722)))
		{
			// The radius defaults to 1 and is parsed with the invariant culture.
			radius = Convert.ToSingle((string)c.GetAttributes()[StringTable.xjd(-300941722)], CultureInfo.InvariantCulture);
		}
		// Growing by the radius leaves room for the blur: bounds (10,10,20,20) with radius 2
		// become (8,8,24,24).
		rectangleF.Inflate(radius, radius);
		using (Bitmap bitmap = new Bitmap((int)rectangleF.Width, (int)rectangleF.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
		{
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.Transparent);
				graphics.PageUnit = GraphicsUnit.Pixel;
				// Translating by minus the bounds origin puts the shape's top-left corner at pixel
				// (0,0) of the bitmap.
				graphics.Transform = new Matrix(1f, 0f, 0f, 1f, 0f - rectangleF.X, 0f - rectangleF.Y);
				new DocumentRenderer(new DefaultRenderHandler()).way(g, graphics);
			}
			using (Bitmap blurred = new BitmapBlurrer(bitmap).abxn((int)radius))
			{
				MemoryStream memoryStream = new MemoryStream();
				blurred.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
				byte[] imageData = memoryStream.ToArray();
				// All four values are converted using the bitmap's horizontal resolution,
				// including the vertical ones.
				rectangleF.X = (float)UnitConverter2.PixelsToPointsAtDpi(rectangleF.X, blurred.HorizontalResolution);
				rectangleF.Y = (float)UnitConverter2.PixelsToPointsAtDpi(rectangleF.Y, blurred.HorizontalResolution);
				rectangleF.Width = (float)UnitConverter2.PixelsToPointsAtDpi(rectangleF.Width, blurred.HorizontalResolution);
				rectangleF.Height = (float)UnitConverter2.PixelsToPointsAtDpi(rectangleF.Height, blurred.HorizontalResolution);
				RenderRequest value = new RenderRequest(rectangleF.Location, rectangleF.Size, imageData);
				e.ahqk((IDrawable2)value);
			}
		}
	}

	/// <summary>
	/// Multiplies fraction values by the reference size and writes them back as strings with a
	/// StringTable suffix. One group of attribute names is scaled by width and the other by height,
	/// and any other attribute is left alone. The keys are copied into an ArrayList first because
	/// the table is changed while it is being iterated.
	/// </summary>
	private void ScaleRelativeAttributes(ref StyledNode c, RectangleF e)
	{
		foreach (object key in new ArrayList(c.GetAttributes().Keys))
		{
			string text = key.ToString();
			if (!(text == StringTable.xjd(-301208323)) && !(text == StringTable.xjd(-301136309)) && !(text == StringTable.xjd(-301432573)) && !(text == StringTable.xjd(-301208695)))
			{
				if (!(text == StringTable.xjd(-301255337)) && !(text == StringTable.xjd(-301408356)) && !(text == StringTable.xjd(-301208699)))
				{
					continue;
				}
				float scaledHeight = Convert.ToSingle((string)c.GetAttributes()[key], CultureInfo.InvariantCulture);
				scaledHeight *= e.Height;
				c.GetAttributes()[text] = scaledHeight.ToString() + StringTable.xjd(-301412079);
			}
			else
			{
				float scaledWidth = Convert.ToSingle((string)c.GetAttributes()[key], CultureInfo.InvariantCulture);
				scaledWidth *= e.Width;
				c.GetAttributes()[text] = scaledWidth.ToString() + StringTable.xjd(-301412079);
			}
		}
	}

	/// <summary>
	/// Builds geometry for the recognised tags and measures it in pixels. Only Size is filled, so
	/// Location stays (0,0), and an unrecognised tag gives an empty rectangle.
	/// </summary>
	internal RectangleF GetElementSize(StyledNode c)
	{
		RectangleF result = default(RectangleF);
		RectangleF rectangleF;
		string tag = c.GetText();
		if (tag == StringTable.xjd(-301354248))
		{
			FilledShape pathShape = new FilledShape();
			pathShape.ahqk(GetShapeFactory().BuildCurvePath(c, true));
			rectangleF = MeasureBounds(pathShape, false);
			result.Size = rectangleF.Size;
		}
		else if (tag == StringTable.xjd(-301244156))
		{
			FilledShape roundShape = new FilledShape();
			roundShape.ahqk(GetShapeFactory().BuildRoundedPath(c));
			rectangleF = MeasureBounds(roundShape, false);
			result.Size = rectangleF.Size;
		}
		else if (tag == StringTable.xjd(-301288942))
		{
			FilledShape groupShape = BuildPathGroup(c);
			rectangleF = MeasureBounds(groupShape, false);
			result.Size = rectangleF.Size;
		}
		else if (tag == StringTable.xjd(-300942884))
		{
			FilledShape rectShape = GetShapeFactory().BuildPathGroup(c, true);
			rectangleF = MeasureBounds(rectShape, false);
			result.Size = rectangleF.Size;
		}
		else if (tag == StringTable.xjd(-300941749))
		{
			FilledShape otherShape = GetShapeFactory().BuildPathGroup(c, true);
			rectangleF = MeasureBounds(otherShape, false);
			result.Size = rectangleF.Size;
		}
		else if (tag == StringTable.xjd(-301286114))
		{
			ShapePath2 path = GetShapeFactory().BuildRectangleShape(c);
			FilledShape pathHolder = new FilledShape();
			pathHolder.ahqk(path);
			rectangleF = MeasureBounds(pathHolder, false);
			result.Size = rectangleF.Size;
		}
		return result;
	}

	/// <summary>
	/// Renders the shape off-screen so DocumentRenderer records its bounds, which are read back
	/// through way().GetBounds(). With toPoints set, all four values are converted from pixels at
	/// 96 DPI. Otherwise the raw pixel values are returned.
	/// </summary>
	internal RectangleF MeasureBounds(FilledShape c, bool toPoints)
	{
		using (Bitmap measureBitmap = new Bitmap(1, 1))
		using (Graphics graphics = Graphics.FromImage(measureBitmap))
		{
			graphics.Clear(Color.Transparent);
			graphics.PageUnit = GraphicsUnit.Pixel;
			DocumentRenderer renderer = new DocumentRenderer(new DefaultRenderHandler());
			renderer.way(c, graphics);
			if (toPoints)
			{
				return new RectangleF((float)UnitConverter2.PixelsToPointsAtDpi(renderer.way().GetBounds().X, 96.0), (float)UnitConverter2.PixelsToPointsAtDpi(renderer.way().GetBounds().Y, 96.0), (float)UnitConverter2.PixelsToPointsAtDpi(renderer.way().GetBounds().Width, 96.0), (float)UnitConverter2.PixelsToPointsAtDpi(renderer.way().GetBounds().Height, 96.0));
			}
			return new RectangleF(renderer.way().GetBounds().X, renderer.way().GetBounds().Y, renderer.way().GetBounds().Width, renderer.way().GetBounds().Height);
		}
	}

	/// <summary>
	/// Scans the text one character at a time. A pending number is emitted only when a separator, a
	/// command letter, a minus sign or a second dot is reached. Before scanning, newlines and tabs
	/// become spaces and a StringTable suffix is appended.
	/// </summary>
	internal static ArrayList TokenizePathData(string c)
	{
		ArrayList tokens = new ArrayList();
		string text = c.Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ') + StringTable.xjd(-301352415);
		string current = string.Empty;
		bool hasDot = false;
		bool inArc = false;
		int arcIndex = 0;
		for (int index = 0; index < text.Length; index++)
		{
			char ch = text[index];
			switch (ch)
			{
			case 'A':
			case 'C':
			case 'H':
			case 'L':
			case 'M':
			case 'Q':
			case 'S':
			case 'T':
			case 'V':
			case 'Z':
			case 'a':
			case 'c':
			case 'h':
			case 'l':
			case 'm':
			case 'q':
			case 's':
			case 't':
			case 'v':
			case 'z':
				// A command letter resets the number and arc counters, emits any pending number
				// and then emits the letter itself. 'e' and 'E' are not in this list, so they fall
				// to default and stay inside numbers as exponents.
				inArc = ch == 'A' || ch == 'a';
				arcIndex = 0;
				hasDot = false;
				if (current != string.Empty)
				{
					tokens.Add(current);
					current = string.Empty;
				}
				tokens.Add(ch.ToString());
				break;
			case '.':
				// A second dot starts a new number: "0.5.3" yields "0.5", and ".3" begins the next
				// token.
				if (hasDot)
				{
					if (inArc)
					{
						if (arcIndex == 7)
						{
							arcIndex = 0;
						}
						arcIndex++;
					}
					tokens.Add(current);
					current = ch.ToString();
				}
				else
				{
					hasDot = true;
					current += ch;
				}
				break;
			case '-':
				// A minus sign splits numbers unless it follows an exponent mark: "10-5" yields
				// "10" and "-5", while "1e-5" stays one token.
				if (current != string.Empty && current[current.Length - 1] != 'e' && current[current.Length - 1] != 'E')
				{
					if (inArc)
					{
						if (arcIndex == 7)
						{
							arcIndex = 0;
						}
						arcIndex++;
					}
					hasDot = false;
					tokens.Add(current);
					current = ch.ToString();
				}
				else
				{
					current += ch;
				}
				break;
			case ' ':
			case ',':
				if (!(current != string.Empty))
				{
					break;
				}
				// arcIndex counts the values emitted inside an arc from 1 to 7 and then goes back
				// to 1, so repeated argument groups are counted again.
				if (inArc)
				{
					if (arcIndex == 7)
					{
						arcIndex = 0;
					}
					arcIndex++;
				}
				hasDot = false;
				tokens.Add(current);
				current = string.Empty;
				break;
			default:
				// The two flags of an arc may be written without separators, so each character at
				// those positions becomes its own token. Trace "a5 5 0 115 5": after "5", "5", "0"
				// have been emitted, "1" and "1" are emitted separately, then "5".
				if (inArc && (arcIndex == 3 || arcIndex == 4))
				{
					hasDot = false;
					tokens.Add(ch.ToString());
					current = string.Empty;
					arcIndex++;
				}
				else
				{
					current += ch;
				}
				break;
			}
		}
		return tokens;
	}
}
