/*
 * A drawable path built from line, polygon, rectangle and Bezier segments that are added through
 * ahqk. Only Bezier segments, BoundsGeometry and ArcData are accepted as segments. Accept calls
 * the visitor's psc before the base traversal and psd after it, which brackets the children.
 * WriteTo emits the Closed() value as the pathLst attribute, then each segment in order.
 */
using System.Drawing;
using System.IO;

namespace Aspose.Cells;

internal sealed class ShapePath2 : ctj
{
	private bool closed;

	public ShapePath2()
	{
	}

	public bool Closed()
	{
		return closed;
	}

	public void Closed(bool value)
	{
		closed = value;
	}

	public override void Accept(ShapeVisitor visitor)
	{
		visitor.psc(this);
		base.Accept(visitor);
		visitor.psd(this);
	}

	public static ShapePath2 FromPoints(PointF[] points, bool isClosed)
	{
		ShapePath2 shape = new ShapePath2();
		shape.Closed(isClosed);
		shape.AddPolygonPoints(points);
		return shape;
	}

	/// <summary>
	/// The closed flag is not set here, so it keeps its default of false.
	/// </summary>
	public static ShapePath2 FromSegment(PointF start, PointF end)
	{
		ShapePath2 shape = new ShapePath2();
		shape.AddLine(start, end);
		return shape;
	}

	public static ShapePath2 FromRectangle(RectangleF rect)
	{
		ShapePath2 shape = new ShapePath2();
		shape.Closed(true);
		shape.AddRectangle(rect);
		return shape;
	}

	public static ShapePath2 FromPolyline(PointF[] points)
	{
		ShapePath2 shape = new ShapePath2();
		shape.Closed(false);
		shape.AddBeziers(points);
		return shape;
	}

	public void AddRectangle(RectangleF rect)
	{
		BoundsGeometry geometry = new BoundsGeometry();
		geometry.abep().Add(new PointF(rect.Left, rect.Top));
		geometry.abep().Add(new PointF(rect.Right, rect.Top));
		geometry.abep().Add(new PointF(rect.Right, rect.Bottom));
		geometry.abep().Add(new PointF(rect.Left, rect.Bottom));
		ahqk(geometry);
	}

	/// <summary>
	/// Curves take four points and advance by three, so consecutive curves share an endpoint. Seven
	/// points give two curves, and leftover points that cannot complete a curve are dropped.
	/// </summary>
	public void AddBeziers(PointF[] points)
	{
		int count = points.Length;
		for (int i = 0; i < count - 3; i += 3)
		{
			BezierSegment segment = default(BezierSegment);
			segment.awnq(points[i]);
			segment.awnr(points[i + 1]);
			segment.awns(points[i + 2]);
			segment.awnt(points[i + 3]);
			BezierSegment2 bezier = new BezierSegment2(segment);
			ahqk(bezier);
		}
	}

	public void AddSegments(ArcData arcs)
	{
		foreach (BezierSegment segment in arcs.bxeo())
		{
			BezierSegment2 bezier = new BezierSegment2(segment);
			ahqk(bezier);
		}
	}

	public void AddLine(PointF start, PointF end)
	{
		BoundsGeometry geometry = new BoundsGeometry();
		geometry.abep().Add(start);
		geometry.abep().Add(end);
		ahqk(geometry);
	}

	public void AddPolygonPoints(PointF[] points)
	{
		// Points are flattened into an x,y array, so n points give 2n floats.
		float[] array = new float[points.Length * 2];
		for (int i = 0; i < points.Length; i++)
		{
			array[i * 2] = points[i].X;
			array[i * 2 + 1] = points[i].Y;
		}
		BoundsGeometry geometry = new BoundsGeometry(array);
		ahqk(geometry);
	}

	protected override bool IsSupportedSegment(IDrawable2 segment)
	{
		if (!(segment is BezierSegment2))
		{
			if (!(segment is BoundsGeometry))
			{
				return segment is ArcData;
			}
			return true;
		}
		return true;
	}

	public override void WriteTo(TextWriter writer)
	{
		writer.WriteLine("<geom>");
		writer.WriteLine("	<pathLst isDashed=" + Closed().ToString() + ">");
		foreach (IDrawable2 item in ahql())
		{
			item.WriteTo(writer);
		}
		writer.WriteLine("	</pathLst>");
		writer.WriteLine("</geom>");
	}
}
