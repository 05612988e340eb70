/// <summary>
/// Appends path segments to the drawing context reached through container.GetColors().dwnn(). Each
/// method first updates the context's current point with ajkw, then maps the point through
/// ajkx().gqvg, adds the mapped result to ajkz().dgkf(), and returns it. The relative methods add
/// their deltas to the current point. A relative move yields CoordinatePair4, while an absolute
/// move yields DoublePair, the same type as a line. Cubic deltas chain: each control point is
/// offset from the previous one, so start (10,10) with three (1,0) deltas gives (11,10), (12,10),
/// (13,10). AddClosePath scans backward for the latest CoordinatePair4, appends a Point2D2 at its
/// coordinates without moving the current point, and returns null, appending nothing, when none is
/// found.
/// </summary>
internal sealed class PathBuilder6
{
	public static CoordinatePair4 AddRelativeMoveTo(IResourceContainer container, double dx, double dy)
	{
		DrawingContext context = container.GetColors().dwnn();
		context.ajkw(new DoublePoint(context.ajkv().GetX() + dx, context.ajkv().GetY() + dy));
		double x;
		double y;
		context.ajkx().gqvg(context.ajkv().GetX(), context.ajkv().GetY(), out x, out y);
		CoordinatePair4 point = new CoordinatePair4(x, y);
		context.ajkz().dgkf().Add(point);
		return point;
	}

	public static DoublePair AddMoveTo(IResourceContainer container, double px, double py)
	{
		DrawingContext context = container.GetColors().dwnn();
		context.ajkw(new DoublePoint(px, py));
		double x;
		double y;
		context.ajkx().gqvg(context.ajkv().GetX(), context.ajkv().GetY(), out x, out y);
		DoublePair point = new DoublePair(x, y);
		context.ajkz().dgkf().Add(point);
		return point;
	}

	public static DoublePair AddRelativeLineTo(IResourceContainer container, double dx, double dy)
	{
		DrawingContext context = container.GetColors().dwnn();
		context.ajkw(new DoublePoint(context.ajkv().GetX() + dx, context.ajkv().GetY() + dy));
		double x;
		double y;
		context.ajkx().gqvg(context.ajkv().GetX(), context.ajkv().GetY(), out x, out y);
		DoublePair point = new DoublePair(x, y);
		context.ajkz().dgkf().Add(point);
		return point;
	}

	public static CurveSegment3 AddRelativeCubicCurve(IResourceContainer container, double dx1, double dy1, double dx2, double dy2, double dx3, double dy3)
	{
		DrawingContext context = container.GetColors().dwnn();
		double startX = context.ajkv().GetX();
		double startY = context.ajkv().GetY();
		double x1 = startX + dx1;
		double y1 = startY + dy1;
		double x2 = x1 + dx2;
		double y2 = y1 + dy2;
		double x3 = x2 + dx3;
		double y3 = y2 + dy3;
		context.ajkw(new DoublePoint(x3, y3));
		double pageX1;
		double pageY1;
		context.ajkx().gqvg(x1, y1, out pageX1, out pageY1);
		double pageX2;
		double pageY2;
		context.ajkx().gqvg(x2, y2, out pageX2, out pageY2);
		double pageX3;
		double pageY3;
		context.ajkx().gqvg(x3, y3, out pageX3, out pageY3);
		CurveSegment3 curve = new CurveSegment3(pageX1, pageY1, pageX2, pageY2, pageX3, pageY3);
		context.ajkz().dgkf().Add(curve);
		return curve;
	}

	internal static Point2D2 AddClosePath(IResourceContainer container)
	{
		DrawingContext context = container.GetColors().dwnn();
		Point2D2 result = null;
		for (int index = context.ajkz().dgkf().Count - 1; index >= 0; index--)
		{
			if (context.ajkz().dgkf()[index] is CoordinatePair4)
			{
				CoordinatePair4 start = (CoordinatePair4)context.ajkz().dgkf()[index];
				result = new Point2D2(start.GetX(), start.GetY());
				context.ajkz().dgkf().Add(result);
				break;
			}
		}
		return result;
	}
}
