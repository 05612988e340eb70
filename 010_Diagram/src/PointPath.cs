/*
 * Polyline segment holding a color and an ArrayList of PointF values. It can be built from two
 * endpoints, a flat coordinate array or a point array, with black as the default color. Accept
 * transforms the points in place through a matrix, and GetHandler returns a copy with its own
 * list. The bounds overload of Apply widens min and max to cover every transformed point.
 */
using System;
using System.Collections;
using System.Drawing;

internal sealed class PointPath : GeometrySegment, IVisitor, IContextProvider
{
	private readonly ArgbColor color;
	private readonly ArrayList points = new ArrayList();
	public PointPath() : this(ArgbColor.Black)
	{
	}
	public PointPath(ArgbColor color) : base()
	{
			this.color = color;
	}
	public PointPath(PointF start, PointF end) : this(start, end, ArgbColor.Black)
	{
	}
	public PointPath(PointF start, PointF end, ArgbColor color)
	{
			points.Add(start);
			points.Add(end);
			this.color = color;
	}
	public PointPath(float[] coordinates) : this(coordinates, ArgbColor.Black)
	{
	}
	public PointPath(float[] coordinates, ArgbColor color)
	{
			// Values are read as x,y pairs; an odd trailing value is ignored, e.g. 5 values give 2
			// points.
			int count = coordinates.Length / 2;
			for (int index = 0; index < count; ++index)
			{
				points.Add(new PointF(coordinates[index * 2], coordinates[index * 2 + 1]));
			}

			this.color = color;
	}
	public PointPath(PointF[] source) : this(source, ArgbColor.Black)
	{
	}
	public PointPath(PointF[] source, ArgbColor color)
	{
			foreach (PointF point in source)
			{
				points.Add(point);
			}

			this.color = color;
	}
	public ArrayList GetPoints()
	{
			return points;
	}

	public override void Apply(NodeVisitor visitor)
	{
			visitor.Visit(this);
	}

	public void Accept(TransformMatrix matrix)
	{
			// Points are copied into an array for TransformPoints and then written back at the
			// same indexes.
			PointF[] transformed = new PointF[points.Count];
			for (int index = 0; index < points.Count; ++index)
			{
				transformed[index] = (PointF)points[index];
			}

			matrix.TransformPoints(transformed);
			for (int index = 0; index < transformed.Length; ++index)
			{
				points[index] = transformed[index];
			}
	}

	public GeometrySegment GetHandler()
	{
			// The copy gets its own list, so a later Accept on either path leaves the other
			// unchanged.
			PointPath copy = new PointPath(color);
			for (int index = 0; index < points.Count; ++index)
			{
				PointF point = (PointF)points[index];
				copy.points.Add(new PointF(point.X, point.Y));
			}

			return copy;
	}

	public override void Apply(ref System.Drawing.PointF min, ref System.Drawing.PointF max, TransformMatrix matrix)
	{
			base.Apply(ref min, ref max, matrix);
			if (matrix == null)
			{
				// A null matrix is replaced by a new TransformMatrix so the loop below can always
				// transform.
				matrix = new TransformMatrix();
			}

			// min and max only move outward from the values passed in; each point is transformed
			// once for each of the four comparisons.
			foreach (System.Drawing.PointF point in GetPoints())
			{
				min.X = Math.Min(min.X, matrix.TransformPoint(point).X);
				min.Y = Math.Min(min.Y, matrix.TransformPoint(point).Y);
				max.X = Math.Max(max.X, matrix.TransformPoint(point).X);
				max.Y = Math.Max(max.Y, matrix.TransformPoint(point).Y);
			}
	}

	public ArgbColor GetMode()
	{
			return color;
	}
}
