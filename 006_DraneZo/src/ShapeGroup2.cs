/// <summary>
/// Holds a collection of point-like items and edits them in place: MoveTo shifts every recognised
/// point by an offset, and AddSegment maps each one through the linear part of a matrix. Items of
/// four types are recognised, and a Transform2D carries three points that are all changed; any
/// other item is left as it is.
/// </summary>
internal sealed class ShapeGroup2 : IPathRenderer2
{
    private CloneableCollection items;

    public ShapeGroup2(CloneableCollection items)
    {
        this.items = items;
    }

    public CloneableCollection GetBounds()
    {
        return items;
    }

    public void MoveTo(double dx, double dy)
    {
        foreach (ICloneableVector item in items.GetItems())
        {
            Point2D3 point3 = item as Point2D3;
            if (point3 != null)
            {
                point3.SetX(point3.GetX() + dx);
                point3.SetY(point3.GetY() + dy);
                continue;
            }

            Point2D2 point2 = item as Point2D2;
            Transform2D transform = item as Transform2D;
            Point2D point = item as Point2D;
            if (point2 != null)
            {
                point2.SetX(point2.GetX() + dx);
                point2.SetY(point2.GetY() + dy);
            }
            else if (transform != null)
            {
                // All three point pairs of the transform move by the same offset.
                transform.SetX1(transform.GetX1() + dx);
                transform.SetY1(transform.GetY1() + dy);
                transform.SetX2(transform.GetX2() + dx);
                transform.SetY2(transform.GetY2() + dy);
                transform.SetX3(transform.GetX3() + dx);
                transform.SetY3(transform.GetY3() + dy);
            }
            else if (point != null)
            {
                point.SetX(point.GetX() + dx);
                point.SetY(point.GetY() + dy);
            }
        }
    }

    /// <summary>
    /// Replaces every recognised point with its image under the matrix, in place, using the same
    /// type tests and order as MoveTo.
    /// </summary>
    public void AddSegment(AffineMatrix6 matrix)
    {
        double x;
        double y;
        foreach (ICloneableVector item in items.GetItems())
        {
            Point2D3 point3 = item as Point2D3;
            if (point3 != null)
            {
                TransformPoint(point3.GetX(), point3.GetY(), matrix, out x, out y);
                point3.SetX(x);
                point3.SetY(y);
                continue;
            }

            Point2D2 point2 = item as Point2D2;
            Transform2D transform = item as Transform2D;
            Point2D point = item as Point2D;
            if (point2 != null)
            {
                TransformPoint(point2.GetX(), point2.GetY(), matrix, out x, out y);
                point2.SetX(x);
                point2.SetY(y);
            }
            else if (transform != null)
            {
                TransformPoint(transform.GetX1(), transform.GetY1(), matrix, out x, out y);
                transform.SetX1(x);
                transform.SetY1(y);
                TransformPoint(transform.GetX2(), transform.GetY2(), matrix, out x, out y);
                transform.SetX2(x);
                transform.SetY2(y);
                TransformPoint(transform.GetX3(), transform.GetY3(), matrix, out x, out y);
                transform.SetX3(x);
                transform.SetY3(y);
            }
            else if (point != null)
            {
                TransformPoint(point.GetX(), point.GetY(), matrix, out x, out y);
                point.SetX(x);
                point.SetY(y);
            }
        }
    }

    private static void TransformPoint(double x, double y, AffineMatrix6 matrix, out double resultX, out double resultY)
    {
        // Only the linear terms are applied and no translation is added; for example, with A=0,
        // B=-1, C=1, D=0 the point (2, 3) becomes (2·0 + 3·(−1), 2·1 + 3·0) = (−3, 2), a quarter
        // turn.
        resultX = x * matrix.GetA() + y * matrix.GetB();
        resultY = x * matrix.GetC() + y * matrix.GetD();
    }
}
