/*
 * Turns styled nodes and parsed path commands into vector geometry. It produces cubic Bezier
 * segments for path curve commands, curve outlines built by CurveMath from a center and radius or
 * from a bounding box, coordinate polylines, and rectangles with optional rounded corners.
 * Attribute lengths go through unitConverter to points, and when a transform attribute is present,
 * transformParser applies it after the shape is built. BuildPathSegments is the stateful part: it
 * appends eight-float cubic data to current.extraEntries, and a later smooth command reads the
 * previous command's extraEntries to mirror a control point, so commands have to be processed in
 * path order.
 */
using System;
using System.Collections;
using System.Drawing;

internal sealed class PathGeometryBuilder
{
	[FieldFlag]
	private UnitConverter unitConverter;

	[FieldFlag]
	private TransformParser transformParser;

	private ArcCurveBuilder arcBuilder;

	internal PathGeometryBuilder(UnitConverter converter, TransformParser parser)
	{
		unitConverter = converter;
		transformParser = parser;
		arcBuilder = new ArcCurveBuilder();
	}

	/// <summary>
	/// Reads values under integer keys 0 to Count - 1, so the Hashtable must hold exactly those
	/// keys with boxed float values, as the Count-keyed extraEntries tables do; a missing key
	/// yields null and the unboxing cast throws.
	/// </summary>
	internal BoundsGeometry ToFloatArray(StyledNode node, Hashtable values, bool flag)
	{
		float[] array = new float[values.Count];
		int index = 0;
		for (index = 0; index < values.Count; index++)
		{
			array[index] = (float)values[index];
		}
		return new BoundsGeometry(array);
	}

	/// <summary>
	/// Evaluates the cubic given by the four x,y pairs in points at count evenly spaced t values
	/// from 0 to 1 inclusive; count 5 gives t = 0, 0.25, 0.5, 0.75 and 1, while count 1 gives 0/0,
	/// which is NaN.
	/// </summary>
	internal static PointF[] SampleBezier(float[] points, int count)
	{
		PointF[] array = new PointF[count];
		for (int i = 0; i < count; i++)
		{
			float t = (float)i / (float)(count - 1);
			array[i] = CurveMath.ablo(new PointF(points[0], points[1]), new PointF(points[2], points[3]), new PointF(points[4], points[5]), new PointF(points[6], points[7]), t);
		}
		return array;
	}

	/// <summary>
	/// Fills the four segment points from consecutive x,y pairs, in the start, control, control,
	/// end layout that BuildPathSegments stores.
	/// </summary>
	internal BezierSegment CreateBezierSegment(float[] points)
	{
		BezierSegment result = default(BezierSegment);
		result.awnq(new PointF(points[0], points[1]));
		result.awnr(new PointF(points[2], points[3]));
		result.awns(new PointF(points[4], points[5]));
		result.awnt(new PointF(points[6], points[7]));
		return result;
	}

	/// <summary>
	/// Mirrors control through current, giving 2 * current - control; control (1,2) and current
	/// (3,3) give (5,4).
	/// </summary>
	private PointF ReflectPoint(PointF control, PointF current)
	{
		return new PointF
		{
			X = current.X + (current.X - control.X),
			Y = current.Y + (current.Y - control.Y)
		};
	}

	/// <summary>
	/// Appends cubic data for current to current.extraEntries, eight floats per segment, then turns
	/// every eight floats in extraEntries into one BezierSegment2. startX/startY is the pen
	/// position before the command, and relative forms add it to each coordinate. Quadratic forms
	/// are converted by CurveMath.ablo and appended as returned. Other command kinds append
	/// nothing.
	/// </summary>
	internal ArrayList BuildPathSegments(StyledNode node, ref ConfigurationTable current, ConfigurationTable previous, bool flag, float startX, float startY)
	{
		float[] points = new float[8];
		if (current.kind == PathCommand2.CurveTo || current.kind == PathCommand2.CurveToRelative)
		{
			// Layout: [0,1] is the start, [2,3] and [4,5] are the control points, and [6,7] is the
			// end point.
			points[0] = startX;
			points[1] = startY;
			if (current.kind == PathCommand2.CurveToRelative)
			{
				points[2] = startX + (float)current.entries[0];
				points[3] = startY + (float)current.entries[1];
				points[4] = startX + (float)current.entries[2];
				points[5] = startY + (float)current.entries[3];
				points[6] = startX + (float)current.entries[4];
				points[7] = startY + (float)current.entries[5];
			}
			else
			{
				points[2] = (float)current.entries[0];
				points[3] = (float)current.entries[1];
				points[4] = (float)current.entries[2];
				points[5] = (float)current.entries[3];
				points[6] = (float)current.entries[4];
				points[7] = (float)current.entries[5];
			}
			foreach (float value in points)
			{
				// Keys are the running Count, so extraEntries works as an append-only list from 0,
				// and Count - 4 to Count - 1 reach the last segment's second control point and end
				// point.
				current.extraEntries.Add(current.extraEntries.Count, value);
			}
		}
		else if (current.kind == PathCommand2.SmoothCurveTo || current.kind == PathCommand2.SmoothCurveToRelative)
		{
			// Each group of four entries is a second control point and an end point, and a count
			// not divisible by 4 throws; eight entries make two segments.
			int remainder = current.entries.Count % 4;
			if (remainder != 0)
			{
				throw new Exception(StringTable.xjd(-300943277));
			}
			// lastX/lastY carry each segment's end into the next group, and relative groups are
			// offset from it rather than from startX/startY.
			float lastX = startX;
			float lastY = startY;
			for (int j = 0; j < current.entries.Count; j += 4)
			{
				Array.Clear(points, 0, points.Length);
				points[0] = lastX;
				points[1] = lastY;
				if (j == 0)
				{
					// The first group mirrors the previous command's last second control point
					// through that command's stored end point, but only after a cubic command;
					// otherwise the first control point equals the start.
					switch (previous.kind)
					{
					case PathCommand2.CurveTo:
					case PathCommand2.CurveToRelative:
					case PathCommand2.SmoothCurveTo:
					case PathCommand2.SmoothCurveToRelative:
					{
						PointF reflected = ReflectPoint(new PointF((float)previous.extraEntries[previous.extraEntries.Count - 4], (float)previous.extraEntries[previous.extraEntries.Count - 3]), new PointF((float)previous.extraEntries[previous.extraEntries.Count - 2], (float)previous.extraEntries[previous.extraEntries.Count - 1]));
						points[2] = reflected.X;
						points[3] = reflected.Y;
						break;
					}
					default:
						points[0] = startX;
						points[1] = startY;
						points[2] = startX;
						points[3] = startY;
						break;
					}
				}
				else
				{
					// Later groups mirror the second control point of the segment this command
					// just appended.
					PointF reflected2 = ReflectPoint(new PointF((float)current.extraEntries[current.extraEntries.Count - 4], (float)current.extraEntries[current.extraEntries.Count - 3]), new PointF((float)current.extraEntries[current.extraEntries.Count - 2], (float)current.extraEntries[current.extraEntries.Count - 1]));
					points[2] = reflected2.X;
					points[3] = reflected2.Y;
				}
				if (current.kind == PathCommand2.SmoothCurveToRelative)
				{
					points[4] = lastX + (float)current.entries[j];
					points[5] = lastY + (float)current.entries[1 + j];
					points[6] = lastX + (float)current.entries[2 + j];
					points[7] = lastY + (float)current.entries[3 + j];
				}
				else
				{
					points[4] = (float)current.entries[j];
					points[5] = (float)current.entries[1 + j];
					points[6] = (float)current.entries[2 + j];
					points[7] = (float)current.entries[3 + j];
				}
				foreach (float value2 in points)
				{
					current.extraEntries.Add(current.extraEntries.Count, value2);
				}
				// With start (0,0) and relative groups (1,1,2,0) and (3,1,4,0), the first segment
				// ends at (2,0) and the second at (6,0).
				lastX = (float)current.extraEntries[current.extraEntries.Count - 2];
				lastY = (float)current.extraEntries[current.extraEntries.Count - 1];
			}
		}
		else if (current.kind == PathCommand2.QuadraticCurveTo || current.kind == PathCommand2.QuadraticCurveToRelative)
		{
			// Quadratic input is six floats (start, control and end), absolute once any relative
			// offset is added.
			float[] quadPoints = new float[6];
			quadPoints[0] = startX;
			quadPoints[1] = startY;
			if (current.kind == PathCommand2.QuadraticCurveToRelative)
			{
				quadPoints[2] = startX + (float)current.entries[0];
				quadPoints[3] = startY + (float)current.entries[1];
				quadPoints[4] = startX + (float)current.entries[2];
				quadPoints[5] = startY + (float)current.entries[3];
			}
			else
			{
				quadPoints[2] = (float)current.entries[0];
				quadPoints[3] = (float)current.entries[1];
				quadPoints[4] = (float)current.entries[2];
				quadPoints[5] = (float)current.entries[3];
			}
			points = CurveMath.ablo(quadPoints);
			foreach (float value3 in points)
			{
				current.extraEntries.Add(current.extraEntries.Count, value3);
			}
		}
		else if (current.kind == PathCommand2.SmoothQuadraticCurveTo || current.kind == PathCommand2.SmoothQuadraticCurveToRelative)
		{
			float[] smoothPoints = new float[6];
			// Mirroring happens only after a quadratic command; otherwise the control point is the
			// start itself, which makes the quadratic a straight line to the end.
			switch (previous.kind)
			{
			case PathCommand2.QuadraticCurveTo:
			case PathCommand2.QuadraticCurveToRelative:
			case PathCommand2.SmoothQuadraticCurveTo:
			case PathCommand2.SmoothQuadraticCurveToRelative:
				smoothPoints[0] = startX;
				smoothPoints[1] = startY;
				// The reflection reads previous.extraEntries at Count-4 and Count-3, which for a
				// stored eight-float segment is its second control point. The quadratic control
				// point is recovered from it as end + 1.5 * (control - end). The mirror point is
				// startX/startY.
				PointF reflected3 = ReflectPoint(new PointF(startX + 1.5f * ((float)previous.extraEntries[previous.extraEntries.Count - 4] - startX), startY + 1.5f * ((float)previous.extraEntries[previous.extraEntries.Count - 3] - startY)), new PointF(startX, startY));
				// With start (0,0) and a stored second control point (2,2), the recovered control
				// is (3,3) and its mirror is (-3,-3).
				smoothPoints[2] = reflected3.X;
				smoothPoints[3] = reflected3.Y;
				break;
			default:
				smoothPoints[0] = startX;
				smoothPoints[1] = startY;
				smoothPoints[2] = startX;
				smoothPoints[3] = startY;
				break;
			}
			// Only the end point is read from entries, as two values.
			if (current.kind == PathCommand2.SmoothQuadraticCurveToRelative)
			{
				smoothPoints[4] = startX + (float)current.entries[0];
				smoothPoints[5] = startY + (float)current.entries[1];
			}
			else
			{
				smoothPoints[4] = (float)current.entries[0];
				smoothPoints[5] = (float)current.entries[1];
			}
			points = CurveMath.ablo(smoothPoints);
			foreach (float value4 in points)
			{
				current.extraEntries.Add(current.extraEntries.Count, value4);
			}
		}
		ArrayList segments = new ArrayList();
		// Entries already present before this call are converted too, since the loop starts at 0.
		for (int k = 0; k < current.extraEntries.Count; k += 8)
		{
			BezierSegment fourPoints = default(BezierSegment);
			fourPoints.awnq(new PointF((float)current.extraEntries[k], (float)current.extraEntries[1 + k]));
			fourPoints.awnr(new PointF((float)current.extraEntries[2 + k], (float)current.extraEntries[3 + k]));
			fourPoints.awns(new PointF((float)current.extraEntries[4 + k], (float)current.extraEntries[5 + k]));
			fourPoints.awnt(new PointF((float)current.extraEntries[6 + k], (float)current.extraEntries[7 + k]));
			BezierSegment2 segment = new BezierSegment2(fourPoints);
			segments.Add(segment);
		}
		return segments;
	}

	/// <summary>
	/// Attributes missing from the node leave their value at 0; each float array CurveMath.ablo
	/// returns becomes one Bezier segment built from its first eight values.
	/// </summary>
	internal ShapePath2 BuildCurvePath(StyledNode node, bool flag)
	{
		float centerX = 0f;
		float centerY = 0f;
		float radius = 0f;
		foreach (object key in node.GetAttributes().Keys)
		{
			string text = key.ToString();
			if (text == StringTable.xjd(-301136309))
			{
				centerX = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301136309)].ToString(), StringTable.xjd(-301136309), node);
			}
			else if (text == StringTable.xjd(-301408356))
			{
				centerY = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301408356)].ToString(), StringTable.xjd(-301408356), node);
			}
			else if (text == StringTable.xjd(-301432573))
			{
				radius = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301432573)].ToString(), StringTable.xjd(-301432573), node);
			}
		}
		ArrayList curves = CurveMath.ablo(radius, centerX, centerY);
		ShapePath2 path = new ShapePath2();
		for (int i = 0; i < curves.Count; i++)
		{
			float[] values = (float[])curves[i];
			BezierSegment segment = default(BezierSegment);
			segment.awnq(new PointF(values[0], values[1]));
			segment.awnr(new PointF(values[2], values[3]));
			segment.awns(new PointF(values[4], values[5]));
			segment.awnt(new PointF(values[6], values[7]));
			BezierSegment2 bezier = new BezierSegment2(segment);
			path.ahqk(bezier);
		}
		return path;
	}

	/// <summary>
	/// Defaults are merged before attributes are read; center (10,20) with radii 4 and 3 becomes
	/// left 6, top 17, width 8 and height 6.
	/// </summary>
	internal ShapePath2 BuildRoundedPath(StyledNode node)
	{
		node.MergeDefaults();
		float centerX = 0f;
		float radiusX = 0f;
		float centerY = 0f;
		float radiusY = 0f;
		foreach (object key in node.GetAttributes().Keys)
		{
			string text = key.ToString();
			if (text == StringTable.xjd(-301136309))
			{
				centerX = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301136309)].ToString(), StringTable.xjd(-301136309), node);
			}
			else if (text == StringTable.xjd(-300942861))
			{
				radiusX = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-300942861)].ToString(), StringTable.xjd(-300942861), node);
			}
			else if (text == StringTable.xjd(-301408356))
			{
				centerY = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301408356)].ToString(), StringTable.xjd(-301408356), node);
			}
			else if (text == StringTable.xjd(-300942870))
			{
				radiusY = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-300942870)].ToString(), StringTable.xjd(-300942870), node);
			}
		}
		float left = centerX - radiusX;
		float top = centerY - radiusY;
		float width = radiusX * 2f;
		float height = radiusY * 2f;
		ArrayList curves = CurveMath.ablo(left, top, width, height);
		ShapePath2 path = new ShapePath2();
		for (int i = 0; i < curves.Count; i++)
		{
			float[] values = (float[])curves[i];
			BezierSegment segment = default(BezierSegment);
			segment.awnq(new PointF(values[0], values[1]));
			segment.awnr(new PointF(values[2], values[3]));
			segment.awns(new PointF(values[4], values[5]));
			segment.awnt(new PointF(values[6], values[7]));
			BezierSegment2 bezier = new BezierSegment2(segment);
			path.ahqk(bezier);
		}
		return path;
	}

	/// <summary>
	/// The whole coordinate list becomes one BoundsGeometry inside one path and one filled shape,
	/// and the transform is applied to the filled shape.
	/// </summary>
	internal FilledShape BuildPathGroup(StyledNode node, bool closed)
	{
		float[] coordinates = ParseCoordinates(node, closed, true);
		FilledShape shape = new FilledShape();
		ShapePath2 path = new ShapePath2();
		BoundsGeometry geometry = new BoundsGeometry(coordinates);
		path.ahqk(geometry);
		shape.ahqk(path);
		if (node.GetAttributes().ContainsKey(StringTable.xjd(-301358941)))
		{
			transformParser.adjb(node, shape);
		}
		return shape;
	}

	/// <summary>
	/// Converts each non-empty token of the coordinate attribute to points and, when closed,
	/// repeats the first x,y pair at the end; tokens converting to 1, 2, 3 and 4 give [1,2,3,4,1,2]
	/// when closed.
	/// </summary>
	internal float[] ParseCoordinates(StyledNode node, bool closed, bool flag)
	{
		string[] parts = GeometryHelper.SplitTextByDelimiters(Convert.ToString(node.GetAttributes()[StringTable.xjd(-300942879)]), new string[] { StringTable.xjd(-301353964), StringTable.xjd(-301352415) });
		// The array is sized by the raw token count and trimmed to the parsed values at the end,
		// so skipped empty tokens leave no trailing slots.
		float[] coordinates = new float[parts.Length];
		if (closed)
		{
			coordinates = new float[parts.Length + 2];
		}
		int count = 0;
		bool isSecond = false;
		foreach (string text in parts)
		{
			if (!string.IsNullOrEmpty(text.Trim()))
			{
				if (!isSecond)
				{
					coordinates[count] = unitConverter.ConvertToPoints(text.Trim(), string.Empty, node);
					isSecond = true;
				}
				else
				{
					if (flag)
					{
						coordinates[count] = unitConverter.ConvertToPoints(text.Trim(), string.Empty, node);
					}
					else
					{
						coordinates[count] = unitConverter.ConvertToPoints(text.Trim(), string.Empty, node);
					}
					isSecond = false;
				}
				count++;
			}
		}
		// With no parsed values, a closed result is [0, 0], with both copies read from the
		// zero-filled array.
		if (closed)
		{
			coordinates[count] = coordinates[0];
			coordinates[count + 1] = coordinates[1];
		}
		Array.Resize(ref coordinates, closed ? count + 2 : count);
		return coordinates;
	}

	/// <summary>
	/// Returns the new path untouched unless all four position and size attributes exist. If either
	/// radius attribute is present, the outline is built from four ArcCurveBuilder corners in the
	/// order top-left, top-right, bottom-right, bottom-left, with a missing radius counting as 0;
	/// otherwise a plain rectangle is added. The path is then closed and any transform applied.
	/// </summary>
	internal ShapePath2 BuildRectangleShape(StyledNode node)
	{
		ShapePath2 path = new ShapePath2();
		node.MergeDefaults();
		if (!node.GetAttributes().ContainsKey(StringTable.xjd(-301208323)) || !node.GetAttributes().ContainsKey(StringTable.xjd(-301255337)) || !node.GetAttributes().ContainsKey(StringTable.xjd(-301208695)) || !node.GetAttributes().ContainsKey(StringTable.xjd(-301208699)))
		{
			return path;
		}
		float width = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301208695)]?.ToString(), StringTable.xjd(-301208695), node);
		float height = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301208699)]?.ToString(), StringTable.xjd(-301208699), node);
		float left = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301208323)]?.ToString(), StringTable.xjd(-301208323), node);
		float top = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301255337)]?.ToString(), StringTable.xjd(-301255337), node);
		if (node.GetAttributes().ContainsKey(StringTable.xjd(-300942861)) || node.GetAttributes().ContainsKey(StringTable.xjd(-300942870)))
		{
			RectangleF rect = new RectangleF(left, top, width, height);
			float radiusX = 0f;
			float radiusY = 0f;
			if (node.GetAttributes().ContainsKey(StringTable.xjd(-300942861)))
			{
				radiusX = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-300942861)]?.ToString(), StringTable.xjd(-300942861), node);
			}
			if (node.GetAttributes().ContainsKey(StringTable.xjd(-300942870)))
			{
				radiusY = unitConverter.ConvertToPoints(node.GetAttributes()[StringTable.xjd(-300942870)]?.ToString(), StringTable.xjd(-300942870), node);
			}
			ShapePath2 corner = arcBuilder.BuildTopLeftArc(rect, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
			// Path receives the corners' segments in the order the corners are built.
			for (int i = 0; i < corner.ahqk(); i++)
			{
				path.ahqk(corner[i]);
			}
			corner = arcBuilder.BuildTopRightArc(rect, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
			for (int j = 0; j < corner.ahqk(); j++)
			{
				path.ahqk(corner[j]);
			}
			corner = arcBuilder.BuildBottomRightArc(rect, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
			for (int k = 0; k < corner.ahqk(); k++)
			{
				path.ahqk(corner[k]);
			}
			corner = arcBuilder.BuildBottomLeftArc(rect, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
			for (int l = 0; l < corner.ahqk(); l++)
			{
				path.ahqk(corner[l]);
			}
		}
		else
		{
			path.AddRectangle(new RectangleF(left, top, width, height));
		}
		path.Closed(true);
		if (node.GetAttributes().ContainsKey(StringTable.xjd(-301358941)))
		{
			transformParser.adjb(node, path);
		}
		return path;
	}
}
