/*
 * Turns element nodes into path objects: curves from CurveMath.CreateCircleCurves or
 * CreateEllipseCurves, a point list as one polyline element, or a box as a plain rectangle or a
 * path built from four corner templates. Attribute values come from node.Attributes and are
 * converted through the shared LengthConverter2. The SvgTransformer is applied only to point-list
 * groups that carry one particular attribute. The nested ArcPathBuilder expands coordinate
 * templates, scaled by box size and corner radii, into lines and cubic segments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ShapeFactory
{
	private LengthConverter2 lengthConverter;

	private SvgTransformer transformer;

	private ArcPathBuilder arcBuilder;

	internal ShapeFactory(LengthConverter2 converter, SvgTransformer svgTransformer)
	{
		lengthConverter = converter;
		transformer = svgTransformer;
		arcBuilder = new ArcPathBuilder();
	}

	/// <summary>
	/// Reads keys 0 to Count-1 in order, so the keys must run contiguously from 0 or the dictionary
	/// indexer throws KeyNotFoundException; for example, {0: 1.5, 1: 2} gives [1.5, 2].
	/// </summary>
	internal BitmapElement ToFloatArray(ElementNode7 node, Dictionary<int, float> values, bool closed)
	{
		float[] array = new float[values.Count];
		for (int i = 0; i < values.Count; i++)
		{
			array[i] = values[i];
		}
		return new BitmapElement(array);
	}

	/// <summary>
	/// coords holds start, two control points and end as eight values. t runs evenly from 0 to 1,
	/// so a count of 5 samples t = 0, 0.25, 0.5, 0.75 and 1. A count of 0 returns an empty array,
	/// and a count of 1 computes t as 0/0, which is NaN in float arithmetic.
	/// </summary>
	internal static PointF[] SampleBezier(float[] coords, int count)
	{
		PointF[] points = new PointF[count];
		for (int i = 0; i < count; i++)
		{
			float t = (float)i / (float)(count - 1);
			points[i] = CurveMath.CubicBezierPoint(new PointF(coords[0], coords[1]), new PointF(coords[2], coords[3]), new PointF(coords[4], coords[5]), new PointF(coords[6], coords[7]), t);
		}
		return points;
	}

	/// <summary>
	/// Expects at least eight values in the same start, control, control, end order as
	/// SampleBezier.
	/// </summary>
	internal CubicCurve CreateCurve(float[] coords)
	{
		CubicCurve result = default(CubicCurve);
		result.SetStart(new PointF(coords[0], coords[1]));
		result.SetControl1(new PointF(coords[2], coords[3]));
		result.SetControl2(new PointF(coords[4], coords[5]));
		result.SetEnd(new PointF(coords[6], coords[7]));
		return result;
	}

	/// <summary>
	/// Reflects point through center: (2,3) around (5,5) gives (8,7).
	/// </summary>
	private PointF MirrorPoint(PointF point, PointF center)
	{
		PointF result = default(PointF);
		result.X = center.X + (center.X - point.X);
		result.Y = center.Y + (center.Y - point.Y);
		return result;
	}

	/// <summary>
	/// Only three attribute keys are recognised, and any key that is absent leaves its value at 0.
	/// Each key's own string is also passed to ConvertLength, which may use it to choose a
	/// reference length.
	/// </summary>
	internal PathBuilder7 BuildCurvePath(ElementNode7 node, bool closed, SizeF viewport)
	{
		float centerX = 0f;
		float centerY = 0f;
		float radius = 0f;
		foreach (KeyValuePair<string, string> item in node.Attributes)
		{
			string key = item.Key.ToString();
			if (key == StringTable5.Lookup(-844957284))
			{
				centerX = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844957284)], StringTable5.Lookup(-844957284), node);
			}
			else if (key == StringTable5.Lookup(-844683427))
			{
				centerY = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844683427)], StringTable5.Lookup(-844683427), node);
			}
			else if (key == StringTable5.Lookup(-844728657))
			{
				radius = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844728657)], StringTable5.Lookup(-844728657), node);
			}
		}
		// Each array from CreateCircleCurves is an eight-value cubic segment that becomes one
		// QuadShape, in list order.
		List<float[]> list = new List<float[]>(CurveMath.CreateCircleCurves(radius, centerX, centerY).ToArray());
		PathBuilder7 path = new PathBuilder7();
		int index = 0;
		while (index < list.Count)
		{
			float[] coords = list[index];
			CubicCurve curve = default(CubicCurve);
			curve.SetStart(new PointF(coords[0], coords[1]));
			curve.SetControl1(new PointF(coords[2], coords[3]));
			curve.SetControl2(new PointF(coords[4], coords[5]));
			curve.SetEnd(new PointF(coords[6], coords[7]));
			path.Add(new QuadShape(curve));
			index++;
		}
		return path;
	}

	internal PathBuilder7 BuildRectanglePath(ElementNode7 node, SizeF viewport)
	{
		// Called before the attribute loop so that the loop reads whatever ResolveAttributes
		// leaves in node.Attributes.
		node.ResolveAttributes();
		float centerX = 0f;
		float centerY = 0f;
		float radiusX = 0f;
		float radiusY = 0f;
		foreach (KeyValuePair<string, string> item in node.Attributes)
		{
			string key = item.Key.ToString();
			if (key == StringTable5.Lookup(-844957284))
			{
				centerX = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844957284)], StringTable5.Lookup(-844957284), node);
			}
			else if (key == StringTable5.Lookup(-844952430))
			{
				radiusX = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844952430)], StringTable5.Lookup(-844952430), node);
			}
			else if (key == StringTable5.Lookup(-844683427))
			{
				centerY = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844683427)], StringTable5.Lookup(-844683427), node);
			}
			else if (key == StringTable5.Lookup(-844952423))
			{
				radiusY = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844952423)], StringTable5.Lookup(-844952423), node);
			}
		}
		// The centre and two radii become a bounding box: centerX 10 and radiusX 4 give left 6 and
		// width 8.
		float left = centerX - radiusX;
		float top = centerY - radiusY;
		float width = radiusX * 2f;
		float height = radiusY * 2f;
		List<float[]> list = new List<float[]>(CurveMath.CreateEllipseCurves(left, top, width, height).ToArray());
		PathBuilder7 path = new PathBuilder7();
		int index = 0;
		while (index < list.Count)
		{
			float[] coords = list[index];
			CubicCurve curve = default(CubicCurve);
			curve.SetStart(new PointF(coords[0], coords[1]));
			curve.SetControl1(new PointF(coords[2], coords[3]));
			curve.SetControl2(new PointF(coords[4], coords[5]));
			curve.SetEnd(new PointF(coords[6], coords[7]));
			path.Add(new QuadShape(curve));
			index++;
		}
		return path;
	}

	/// <summary>
	/// All points go into one BitmapElement inside one PathBuilder7, with closing handled through
	/// SetClosed as well as the repeated first pair from ParsePoints.
	/// </summary>
	internal PathElement BuildShapeGroup(ElementNode7 node, SizeF viewport, bool closed)
	{
		float[] points = ParsePoints(viewport, node, closed, true);
		PathElement element = new PathElement();
		PathBuilder7 path = new PathBuilder7();
		path.Add(new BitmapElement(points));
		path.SetClosed(closed);
		element.Add(path);
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844755432)))
		{
			transformer.ApplyTransform(node, element, viewport);
		}
		return element;
	}

	/// <summary>
	/// The attribute text is cleaned, split on two separators and stripped of empty pieces; each
	/// piece becomes one float. When closed is set, two extra slots repeat the first two values:
	/// four pieces give six floats ending with the first pair again.
	/// </summary>
	internal float[] ParsePoints(SizeF viewport, ElementNode7 node, bool closed, bool convert)
	{
		float[] points = new float[0];
		string[] parts = TextBlockRenderer.CleanFontName(node.Attributes[StringTable5.Lookup(-844921440)], false).Split(new string[2]
		{
			StringTable5.Lookup(-844753871),
			StringTable5.Lookup(-844756260)
		}, StringSplitOptions.RemoveEmptyEntries);
		points = ((!closed) ? new float[parts.Length] : new float[parts.Length + 2]);
		int index = 0;
		foreach (string part in parts)
		{
			points[index] = ((!convert) ? lengthConverter.ConvertLength(part.Trim(), string.Empty, node) : lengthConverter.ConvertLength(part.Trim(), string.Empty, node));
			index++;
		}
		if (closed)
		{
			points[index] = points[0];
			points[index + 1] = points[1];
		}
		return points;
	}

	internal PathBuilder7 BuildArcShape(ElementNode7 node, SizeF viewport)
	{
		PathBuilder7 path = new PathBuilder7();
		node.ResolveAttributes();
		// If any of the four position and size attributes is absent, an empty path is returned,
		// and it is not marked closed.
		if (!node.Attributes.ContainsKey(StringTable5.Lookup(-844726322)) || !node.Attributes.ContainsKey(StringTable5.Lookup(-844726311)) || !node.Attributes.ContainsKey(StringTable5.Lookup(-844738425)) || !node.Attributes.ContainsKey(StringTable5.Lookup(-844736841)))
		{
			return path;
		}
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844372083)))
		{
			lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844372083)], string.Empty, node);
		}
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844372060)))
		{
			lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844372060)], string.Empty, node);
		}
		float width = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844738425)], StringTable5.Lookup(-844738425), node);
		float height = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844736841)], StringTable5.Lookup(-844736841), node);
		float x = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844726322)], StringTable5.Lookup(-844726322), node);
		float y = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844726311)], StringTable5.Lookup(-844726311), node);
		// Either radius attribute on its own is enough to build rounded corners; the radius that
		// is absent stays 0.
		if (node.Attributes.ContainsKey(StringTable5.Lookup(-844952430)) || node.Attributes.ContainsKey(StringTable5.Lookup(-844952423)))
		{
			RectangleF rect = new RectangleF(x, y, width, height);
			float radiusX = 0f;
			float radiusY = 0f;
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844952430)))
			{
				radiusX = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844952430)], StringTable5.Lookup(-844952430), node);
			}
			if (node.Attributes.ContainsKey(StringTable5.Lookup(-844952423)))
			{
				radiusY = lengthConverter.ConvertLength(node.Attributes[StringTable5.Lookup(-844952423)], StringTable5.Lookup(-844952423), node);
			}
			// The same radius pair is passed as both the first and second radius, so every
			// template row uses it. The four template paths are appended in order A, B, C, D.
			PathBuilder7 corner = arcBuilder.CornerPathA(rect, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
			for (int i = 0; i < corner.GetCount(); i++)
			{
				path.Add(corner[i]);
			}
			corner = arcBuilder.CornerPathB(rect, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
			for (int j = 0; j < corner.GetCount(); j++)
			{
				path.Add(corner[j]);
			}
			corner = arcBuilder.CornerPathC(rect, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
			for (int k = 0; k < corner.GetCount(); k++)
			{
				path.Add(corner[k]);
			}
			corner = arcBuilder.CornerPathD(rect, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
			for (int l = 0; l < corner.GetCount(); l++)
			{
				path.Add(corner[l]);
			}
		}
		else
		{
			// With no radius attributes, the box is added as a plain rectangle.
			path.AddRectangle(new RectangleF(x, y, width, height));
		}
		path.SetClosed(true);
		return path;
	}

	internal sealed class ArcPathBuilder
	{
		/// <summary>
		/// Evaluates to about 0.2239.
		/// </summary>
		private static double controlOffset = 0.5 - 0.6666666666666666 * (Math.Sqrt(2d) - 1d);

		/// <summary>
		/// One entry per template row, read by BuildCorner: 0 moves the pen, 1 draws a line, and 3
		/// adds a cubic segment; any other value adds nothing.
		/// </summary>
		private int[] segmentTypes;

		/// <summary>
		/// Each row holds groups of four factors per point: a box-width factor, an x-radius factor,
		/// a box-height factor and a y-radius factor.
		/// </summary>
		private static double[][] cornerA;

		private static double[][] cornerB;

		private static double[][] cornerC;

		private static double[][] cornerD;

		internal PathBuilder7 CornerPathA(RectangleF bounds, PointF firstRadius, PointF secondRadius)
		{
			return BuildCorner(cornerA, bounds, firstRadius, secondRadius);
		}

		internal PathBuilder7 CornerPathB(RectangleF bounds, PointF firstRadius, PointF secondRadius)
		{
			return BuildCorner(cornerB, bounds, firstRadius, secondRadius);
		}

		internal PathBuilder7 CornerPathC(RectangleF bounds, PointF firstRadius, PointF secondRadius)
		{
			return BuildCorner(cornerC, bounds, firstRadius, secondRadius);
		}

		internal PathBuilder7 CornerPathD(RectangleF bounds, PointF firstRadius, PointF secondRadius)
		{
			return BuildCorner(cornerD, bounds, firstRadius, secondRadius);
		}

		/// <summary>
		/// Each template row yields up to three points (coords has six slots). Each point is x = X
		/// + f0*Width + f1*rx and y = Y + f2*Height + f3*ry. Rows 0 and 1 use firstRadius and later
		/// rows use secondRadius, each capped at the box size. Example: box (0,0,100,50), radius
		/// (10,10) and factors [1,-1,0,0] give the point (90,0).
		/// </summary>
		private PathBuilder7 BuildCorner(double[][] template, RectangleF bounds, PointF firstRadius, PointF secondRadius)
		{
			PointF current = PointF.Empty;
			PathBuilder7 path = new PathBuilder7();
			int curveCount = 0;
			for (int i = 0; i <= template.Length; i++)
			{
				float[] coords = new float[6];
				if (i == template.Length)
				{
					// Leaving from inside the loop is how the method returns once every row has
					// been processed.
					return path;
				}
				int coordIndex = 0;
				double[] factors = template[i];
				float radiusX = Math.Min(bounds.Width, (i > 1) ? secondRadius.X : firstRadius.X);
				float radiusY = Math.Min(bounds.Height, (i > 1) ? secondRadius.Y : firstRadius.Y);
				for (int j = 0; j < factors.Length; j += 4)
				{
					coords[coordIndex++] = (float)((double)bounds.X + factors[j] * (double)bounds.Width + factors[j + 1] * (double)radiusX);
					coords[coordIndex++] = (float)((double)bounds.Y + factors[j + 2] * (double)bounds.Height + factors[j + 3] * (double)radiusY);
				}
				int segmentType = segmentTypes[i];
				switch (segmentType)
				{
				case 0:
				{
					current = new PointF(coords[0], coords[1]);
					break;
				}
				case 1:
				{
					PointF lineEnd = new PointF(coords[0], coords[1]);
					path.AddLine(current, lineEnd);
					current = lineEnd;
					break;
				}
				case 3:
				{
					// A curve row needs three points: two control points and the end, starting
					// from the current pen position.
					PointF curveEnd = new PointF(coords[4], coords[5]);
					QuadShape segment = new QuadShape(current, new PointF(coords[0], coords[1]), new PointF(coords[2], coords[3]), curveEnd);
					current = curveEnd;
					path.Add(segment);
					curveCount++;
					break;
				}
				}
			}
			return path;
		}
	}
}
