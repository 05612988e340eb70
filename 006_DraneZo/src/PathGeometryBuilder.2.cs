/*
 * Turns XPS path segments into two GDI+ paths: a fill path whose fill mode follows the clip's fill
 * rule, and an outline path that holds only stroked segments. StartPath must run first because it
 * creates both paths. MoveTo begins a figure, the segment methods extend it from the current
 * points, and EndFigure may close it. Arcs become cubic Béziers through the center math in
 * GetArcPoints, quadratics are raised to cubics, and curves that collapse to a point become
 * straight lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Page.XPS.XpsModel;

internal sealed class PathGeometryBuilder : IVisitor, IDisposable
{
    /// <summary>
    /// When true, every segment goes into the fill path and the outline path gets nothing. Only the
    /// constructor sets it.
    /// </summary>
    private bool m_IsAddStartPoint;
    private bool m_CloseFigure;
    /// <summary>
    /// Set by each MoveTo. When true, segments reach the fill path even if m_IsAddStartPoint is
    /// false.
    /// </summary>
    private bool m_IsStrokeShape;
    /// <summary>
    /// Count of the clip's febq items. EndFigure closes the outline figure itself only when this is
    /// 1 and closeFigure was not requested.
    /// </summary>
    private int m_PathCount;
    private GraphicsPath m_GeometryPath;
    private GraphicsPath m_OutlinePath;
    private Matrix m_Txf;
    /// <summary>
    /// The current points of the fill and outline paths. The outline point advances even over
    /// unstroked segments, so a later stroked one starts where the geometry really is.
    /// </summary>
    private PointF m_StartGeometryPoint;
    private PointF m_StartOutlinePoint;
    /// <summary>
    /// True when the previous segment was stroked and an outline figure is open. A stroked segment
    /// after a MoveTo or an unstroked gap opens a new figure instead of bridging the gap.
    /// </summary>
    private bool m_IsAddStartFigure;

    internal PathGeometryBuilder(bool IsAddStartPoint, bool closeFigure = false)
        : base(null)
    {
        m_CloseFigure = closeFigure;
        m_IsAddStartPoint = IsAddStartPoint;
    }

    internal GraphicsPath GetFillPath()
    {
        return m_GeometryPath;
    }

    internal GraphicsPath GetStrokePath()
    {
        return m_OutlinePath;
    }

    internal Matrix GetTransform()
    {
        return m_Txf;
    }

    private void StartFigureInGeometryPath(PointF startPoint)
    {
        m_GeometryPath.StartFigure();
        m_StartGeometryPoint = startPoint;
    }

    private void StartFigureInOutlinePath(PointF startPoint)
    {
        m_OutlinePath.StartFigure();
        m_StartOutlinePoint = startPoint;
    }

    /// <summary>
    /// Allocates both paths, so it must precede every other call. NonZero maps to Winding and any
    /// other rule to Alternate. m_Txf is assigned only if the clip has a transform whose bmhi() is
    /// false; otherwise it keeps its old value, which is null on a new builder.
    /// </summary>
    internal override void StartPath(ClipElement clip)
    {
        m_PathCount = clip.febq().Count;
        m_GeometryPath = new GraphicsPath(clip.febo() == XpsFillRule.NonZero
                                              ? FillMode.Winding
                                              : FillMode.Alternate);
        m_OutlinePath = new GraphicsPath();
        if (clip.__n9bb6be5b8b4b9f6d0a628356() != null)
        {
            if (!clip.__n9bb6be5b8b4b9f6d0a628356().bmhi())
            {
                m_Txf = MatrixConverter.barq(clip.__n9bb6be5b8b4b9f6d0a628356().bmhu());
            }
        }
    }

    /// <summary>
    /// Opens a fill figure only for stroked segments or when m_IsAddStartPoint is set. When frwc()
    /// is 0, the start point is also added on its own. No outline figure opens here, only the
    /// outline point moves.
    /// </summary>
    internal override bool MoveTo(MoveSegment segment)
    {
        m_IsStrokeShape = segment.fmja();
        if (m_IsStrokeShape || m_IsAddStartPoint)
        {
            StartFigureInGeometryPath(segment.fmiy());
            if (segment.frwc() == 0)
            {
                m_GeometryPath.AddLines(new PointF[] { m_StartGeometryPoint });
            }
        }
        m_StartOutlinePoint = segment.fmiy();
        return true;
    }

    /// <summary>
    /// Adds a line from the outline's current point back to fmiy() only when fmiu() is set, the
    /// outline has at least two points and the two points differ. Clearing m_IsAddStartFigure makes
    /// the next stroked segment open a fresh figure.
    /// </summary>
    internal override void EndFigure(MoveSegment segment)
    {
        if (segment.fmiu() && m_OutlinePath.PointCount > 1 && m_StartOutlinePoint != segment.fmiy())
        {
            m_OutlinePath.AddLine(m_StartOutlinePoint, segment.fmiy());

            if ((m_PathCount == 1) && !m_CloseFigure)
            {
                m_OutlinePath.CloseFigure();
            }
        }
        m_IsAddStartFigure = false;
    }

    /// <summary>
    /// Each branch draws from its own current point to brhx(). The outline branch runs only for
    /// arcs with elbf() set and only while m_IsAddStartPoint is false.
    /// </summary>
    internal override void ArcTo(ArcSegment arc)
    {
        if (m_IsAddStartPoint || m_IsStrokeShape)
        {
            AddArcPoints(m_StartGeometryPoint, arc.brhx(), arc.brhz(), arc.brib(), arc.brid(),
                         arc.brif() == XpsSweepDirection.Clockwise, m_GeometryPath);
            m_StartGeometryPoint = arc.brhx();
        }

        if (!m_IsAddStartPoint && arc.elbf())
        {
            if (!m_IsAddStartFigure)
            {
                StartFigureInOutlinePath(m_StartOutlinePoint);
            }
            AddArcPoints(m_StartOutlinePoint, arc.brhx(), arc.brhz(), arc.brib(), arc.brid(),
                         arc.brif() == XpsSweepDirection.Clockwise, m_OutlinePath);
        }
        m_StartOutlinePoint = arc.brhx();
        m_IsAddStartFigure = arc.elbf();
    }

    /// <summary>
    /// An empty array returns before any path or point changes. Each branch puts its current point
    /// first and drops repeats before AddLines, so [A, A, B] becomes [A, B].
    /// </summary>
    internal override void PolylineTo(PolyLineSegment polyLine)
    {
        if (polyLine.fowh().Length == 0)
        {
            return;
        }
        if (m_IsAddStartPoint || m_IsStrokeShape)
        {
            var points = new List<PointF>();

            points.Add(m_StartGeometryPoint);

            points.AddRange(polyLine.fowh());
            RemoveSamePoints(points);

            m_StartGeometryPoint = points[points.Count - 1];

            m_GeometryPath.AddLines(points.ToArray());
        }

        if (!m_IsAddStartPoint && polyLine.elbf())
        {
            if (!m_IsAddStartFigure)
            {
                StartFigureInOutlinePath(m_StartOutlinePoint);
            }
            var points = new List<PointF>();

            points.Add(m_StartOutlinePoint);

            points.AddRange(polyLine.fowh());
            RemoveSamePoints(points);

            m_OutlinePath.AddLines(points.ToArray());
        }
        m_StartOutlinePoint = polyLine.fowh()[polyLine.fowh().Length - 1];
        m_IsAddStartFigure = polyLine.elbf();
    }

    /// <summary>
    /// Removes exact repeats of the last kept point in place, keeping the first of each run, so [A,
    /// A, B, B, A] becomes [A, B, A]. Callers always pass at least one point.
    /// </summary>
    private static void RemoveSamePoints(List<PointF> points)
    {
        PointF firstPoint = points[0];
        int i = 1;
        while (i < points.Count)
        {
            if (firstPoint == points[i])
            {
                points.RemoveAt(i);
            }
            else
            {
                firstPoint = points[i];
                i++;
            }
        }
    }

    /// <summary>
    /// Points come in triples (control, control, end), so the count must be a multiple of three. A
    /// triple whose points all match the current point at two decimals becomes a line, and the
    /// current point does not move.
    /// </summary>
    internal override void BezierTo(CubicSegment bezier)
    {
        if (bezier.fowh().Length == 0)
        {
            return;
        }
        if (m_IsAddStartPoint || m_IsStrokeShape)
        {
            for (int i = 0; i < bezier.fowh().Length; i += 3)
            {
                PointF p1 = bezier.fowh()[i];
                PointF p2 = bezier.fowh()[i + 1];
                PointF p3 = bezier.fowh()[i + 2];
                if (CheckBezierNotLine(m_StartGeometryPoint, p1, p2, p3, m_GeometryPath))
                {
                    m_GeometryPath.AddBezier(m_StartGeometryPoint, p1, p2, p3);
                    m_StartGeometryPoint = p3;
                }
            }
        }

        if (!m_IsAddStartPoint && bezier.elbf())
        {
            if (!m_IsAddStartFigure)
            {
                StartFigureInOutlinePath(m_StartOutlinePoint);
            }
            for (int i = 0; i < bezier.fowh().Length; i += 3)
            {
                PointF p1 = bezier.fowh()[i];
                PointF p2 = bezier.fowh()[i + 1];
                PointF p3 = bezier.fowh()[i + 2];
                if (CheckBezierNotLine(m_StartOutlinePoint, p1, p2, p3, m_OutlinePath))
                {
                    m_OutlinePath.AddBezier(m_StartOutlinePoint, p1, p2, p3);
                    m_StartOutlinePoint = p3;
                }
            }
        }
        m_StartOutlinePoint = bezier.fowh()[bezier.fowh().Length - 1];
        m_IsAddStartFigure = bezier.elbf();
    }

    /// <summary>
    /// Points come in pairs (control C, end E). Starting from S, each quadratic becomes a cubic
    /// with controls S + 2/3(C − S) and E + 2/3(C − E).
    /// </summary>
    internal override void QuadraticTo(QuadraticSegment bezier)
    {
        if (bezier.fowh().Length == 0)
        {
            return;
        }
        if (m_IsAddStartPoint || m_IsStrokeShape)
        {
            for (int i = 0; i < bezier.fowh().Length; i += 2)
            {
                PointF p = bezier.fowh()[i + 1];
                PointF p1 = new PointF(
                    GetBezierPoint(m_StartGeometryPoint.X, bezier.fowh()[i].X),
                    GetBezierPoint(m_StartGeometryPoint.Y, bezier.fowh()[i].Y));
                PointF p2 = new PointF(
                    GetBezierPoint(p.X, bezier.fowh()[i].X),
                    GetBezierPoint(p.Y, bezier.fowh()[i].Y));
                if (CheckBezierNotLine(m_StartGeometryPoint, p1, p2, p, m_GeometryPath))
                {
                    m_GeometryPath.AddBezier(m_StartGeometryPoint, p1, p2, p);
                    m_StartGeometryPoint = p;
                }
            }
        }

        if (!m_IsAddStartPoint && bezier.elbf())
        {
            if (!m_IsAddStartFigure)
            {
                StartFigureInOutlinePath(m_StartOutlinePoint);
            }
            for (int i = 0; i < bezier.fowh().Length; i += 2)
            {
                PointF p = bezier.fowh()[i + 1];
                PointF p1 = new PointF(
                    GetBezierPoint(m_StartOutlinePoint.X, bezier.fowh()[i].X),
                    GetBezierPoint(m_StartOutlinePoint.Y, bezier.fowh()[i].Y));
                PointF p2 = new PointF(
                    GetBezierPoint(p.X, bezier.fowh()[i].X),
                    GetBezierPoint(p.Y, bezier.fowh()[i].Y));
                if (CheckBezierNotLine(m_StartOutlinePoint, p1, p2, p, m_OutlinePath))
                {
                    m_OutlinePath.AddBezier(m_StartOutlinePoint, p1, p2, p);
                    m_StartOutlinePoint = p;
                }
            }
        }
        m_StartOutlinePoint = bezier.fowh()[bezier.fowh().Length - 1];
        m_IsAddStartFigure = bezier.elbf();
    }

    /// <summary>
    /// li = -1 means the endpoints coincide and li = 0 means a radius is zero or negligible; both
    /// draw a straight line. Otherwise the list holds li triples, and each cubic starts where the
    /// previous triple ended, with the first starting at start.
    /// </summary>
    private static void AddArcPoints(PointF start, PointF end, SizeF size, float rotationAngle, bool isLargeArc,
                                     bool isClockwise, GraphicsPath path)
    {
        int pointsCount, li;
        List<PointF> arcSegmentPoints =
            GetArcPoints(start.X, start.Y, size.Width, size.Height, rotationAngle, isLargeArc, isClockwise, end.X, end.Y, out li);
        if (li == -1)
        {
            path.AddLine(start, end);
            return;
        }

        if (li == 0)
        {
            path.AddLine(start, end);
            return;
        }

        for (pointsCount = 0; pointsCount < arcSegmentPoints.Count; pointsCount += 3)
        {
            PointF pointCur = pointsCount == 0 ? start : arcSegmentPoints[pointsCount - 1];
            PointF point1 = arcSegmentPoints[pointsCount];
            PointF point2 = arcSegmentPoints[pointsCount + 1];
            PointF point3 = arcSegmentPoints[pointsCount + 2];
            if (CheckBezierNotLine(pointCur, point1, point2, point3, path))
            {
                path.AddBezier(pointCur, point1, point2, point3);
            }
        }
    }

    /// <summary>
    /// The half-chord is rotated back by the rotation angle, converted from degrees with π/180, and
    /// divided by the radii, which turns the ellipse into a unit circle. If the scaled half-chord
    /// is longer than 1, the radii grow by its length and the center is the midpoint. Otherwise the
    /// center is offset across the chord, on the side picked by comparing the large-arc and sweep
    /// flags.
    /// </summary>
    private static List<PointF> GetArcPoints(float currX, float currY, float rX, float rY, float rotationAngle, bool isLargeArcFlag, bool isOpp,
        float xEnd, float yEnd, out int li)
    {
        List<PointF> pointList;
        float sinT, cosT;
        float x, y;
        float cosAlfa, sinAlfa;
        PointF start;
        PointF end;
        PointF current;
        float factor;
        float cos_alpha;//cos_сдвига_текущей_точки
        float sin_alpha;//sin_сдвига_текущей_точки
        float lastCosAlfa;
        float lastSinAlfa;

        bool areEqual = false;
        PointF[] points;
        float x1;
        li = -1;
        x = (xEnd - currX) / 2;
        y = (yEnd - currY) / 2;

        float value = x * x + y * y;
        if (value < 1e-12f)
        {
            return null; // Частный случай, ничего не рисуем.
        }
        // A passing check also makes the radius positive, so the math below sees absolute radii.
        if (!ZeroSquareCheck(value, 1e-12f, ref rX) ||
            !ZeroSquareCheck(value, 1e-12f, ref rY))
        {
            li = 0;
            return null; // Частный случай. Рисуем прямую линию.
        }
        if (rX == 0 || rY == 0)
        {
            li = 0;
            return null;// Частный случай. Рисуем прямую линию.
        }

        rotationAngle = -rotationAngle * 0.017453292f;
        float cos = (float)Math.Cos(rotationAngle);
        float sin = (float)Math.Sin(rotationAngle);
        x1 = (x * cos) - (y * sin);
        y = (x * sin) + (y * cos);
        x = x1;

        x /= rX;
        y /= rY;

        value = x * x + y * y;
        if (value > 1)
        {
            // Эллипс не огрмный - увеличим его, чтобы начальная и конечная точки лежали на эллипсе.
            x1 = (float)Math.Sqrt(value);
            rX *= x1;
            rY *= x1;
            sinT = cosT = 0;
            areEqual = true;
            x /= x1;
            y /= x1;
        }
        else
        {
            // For a scaled half-chord (0.6, 0), value is 0.36 and x1 = sqrt(0.64/0.36) ≈ 1.333.
            // That makes (cosT, sinT) equal (0, ±0.8), which puts start and end at (∓0.6, ∓0.8)
            // relative to the center, both on the unit circle.
            x1 = (float)Math.Sqrt((1 - value) / value);
            if (isLargeArcFlag != isOpp)
            {
                cosT = -x1 * y;
                sinT = x1 * x;
            }
            else
            {
                cosT = x1 * y;
                sinT = -x1 * x;
            }
        }

        start = new PointF(-x - cosT, -y - sinT);
        end = new PointF(x - cosT, y - sinT);
        // Maps unit-circle points back by scaling by the radii, undoing the rotation and moving
        // the origin to the midpoint. The translate below then adds the center offset through the
        // same linear part.
        Matrix transform = new Matrix(cos * rX, -sin * rX, sin * rY, cos * rY, (xEnd + currX) / 2, (yEnd + currY) / 2);
        if (!areEqual)
        {
            transform.Translate(transform.Elements[0] * cosT + transform.Elements[2] * sinT,
                                transform.Elements[1] * cosT + transform.Elements[3] * sinT, MatrixOrder.Append);
        }
        GetDeltaCentralAngle(start, end, isLargeArcFlag, isOpp, out cosAlfa, out sinAlfa, out li);
        factor = K1342Opt(cosAlfa, 1);
        if (!isOpp)
        {
            factor = -factor;
        }
        // A unit point (X, Y) has tangent (−Y, X). Scaled by factor, whose sign follows the sweep,
        // it gives the handle added after each segment start and subtracted before each end.
        lastCosAlfa = -factor * start.Y;
        lastSinAlfa = factor * start.X;
        pointList = new List<PointF>();

        // Builds li − 1 segments by rotating start by the step angle. The last segment is built
        // separately so that it ends at end.
        for (int arcCount = 1; arcCount < li; arcCount++)
        {
            current = new PointF(start.X * cosAlfa - start.Y * sinAlfa, start.X * sinAlfa + start.Y * cosAlfa);

            cos_alpha = -factor * current.Y;
            sin_alpha = factor * current.X;

            points = new[]
                         {
                             new PointF(start.X + lastCosAlfa, start.Y + lastSinAlfa),
                             new PointF(current.X - cos_alpha, current.Y - sin_alpha),
                             current
                         };
            transform.TransformPoints(points);

            pointList.AddRange(points);

            start = current;
            lastCosAlfa = cos_alpha;
            lastSinAlfa = sin_alpha;
        }

        cos_alpha = -factor * end.Y;
        sin_alpha = factor * end.X;
        points = new[]
                     {
                         new PointF(start.X + lastCosAlfa, start.Y + lastSinAlfa),
                         new PointF(end.X - cos_alpha, end.Y - sin_alpha)
                     };

        transform.TransformPoints(points);

        pointList.AddRange(points);
        // The exact caller end point replaces a transformed value, so rounding leaves no gap. The
        // list ends up with 3 × li points.
        pointList.Add(new PointF(xEnd, yEnd));
        transform.Dispose();
        return pointList;
    }

    /// <summary>
    /// Returns true when result² exceeds value·e and then makes result non-negative; a false return
    /// leaves result unchanged. With value 4 and e 1e-12, |result| must be above 2e-6.
    /// </summary>
    private static bool ZeroSquareCheck(float value, float e, ref float result)
    {
        bool lessScalar;
        lessScalar = (result * result) > (value * e);
        if (lessScalar)
        {
            if (result < 0)
            {
                result = -result;
            }
        }
        return lessScalar;
    }

    /// <summary>
    /// start and end are unit vectors, so their dot and cross products are the cosine and sine of
    /// the angle between them. A small arc within 90 degrees is one segment and keeps those values.
    /// Otherwise the arc is split into 2, 3 or 4 parts, and the angle is placed in 0 to 2π for
    /// isOpp or −2π to 0 otherwise, then divided evenly.
    /// </summary>
    private static void GetDeltaCentralAngle(PointF start, PointF end, bool isLargeArcFlag,
                                             bool isOpp, out float cos_alpha, out float sin_alpha,
                                             out int quarterArcCount)
    {
        cos_alpha = start.X * end.X + start.Y * end.Y;
        sin_alpha = start.X * end.Y - start.Y * end.X;

        if (cos_alpha >= 0)
        {
            // Угол между точками <= Pi/2.

            if (isLargeArcFlag)
            {
                quarterArcCount = 4;// Разбиваем дугу окружности на 4 части.
            }
            else
            {
                quarterArcCount = 1;
                return;
            }
        }
        else
        {
            // Угол между точками >= Pi/2
            quarterArcCount = isLargeArcFlag ? 3 : 2;
        }
        float alpha = (float)Math.Atan2(sin_alpha, cos_alpha);
        if (isOpp)
        {
            if (alpha < 0)
            {
                alpha += 2 * (float)Math.PI;
            }
        }
        else
        {
            if (alpha > 0)
            {
                alpha -= 2 * (float)Math.PI;
            }
        }

        alpha /= quarterArcCount;
        cos_alpha = (float)Math.Cos(alpha);
        sin_alpha = (float)Math.Sin(alpha);
    }

    /// <summary>
    /// Called with maxLen 1, valueAlfa is cos²(θ/2), baseLine is sin(θ/2) and secondMember is
    /// cos(θ/2). The result is 4(1 − cos(θ/2))/(3 sin(θ/2)), the cubic handle length for the arc. A
    /// quarter arc (cos 0) gives about 0.5523, and 180 degrees or a negligible result gives 0.
    /// </summary>
    private static float K1342Opt(float cos, float maxLen)
    {
        float maxLenSquare;
        float result;
        float valueAlfa;
        maxLenSquare = maxLen * maxLen;
        result = 0;// k для случая, когда точки совпадают.
        valueAlfa = (maxLenSquare + cos) / 2;
        if (valueAlfa < 0)
        {
            return result; // Угол >=180 градусам.
        }

        // Считаем по заданной формуле.
        float largePartBaseLine;
        largePartBaseLine = maxLenSquare - valueAlfa;
        if (largePartBaseLine <= 0)
        {
            return result;
        }
        float baseLine;
        baseLine = (float)Math.Sqrt(largePartBaseLine);
        float secondMember;
        secondMember = (float)Math.Sqrt(valueAlfa);
        result = 4 * (maxLen - secondMember) / 3;
        if (result <= baseLine * 1e-6f)
        //Число должно быть маленьким, чтобы если шаг дуги (Pi/2) делился на него без остатка,  и округлялся до ближайшего целого до double.
        {
            return 0; // Вырождение достигнуто.
        }
        result = 4 * (maxLen - secondMember) / baseLine / 3;
        return result;
    }

    /// <summary>
    /// When all four points match after rounding to two decimals, a straight line to p3 is added
    /// here instead, and false tells the caller to skip the Bézier.
    /// </summary>
    private static bool CheckBezierNotLine(PointF startPoint, PointF p1, PointF p2, PointF p3, GraphicsPath path)
    {
        if (Math.Round(startPoint.X, 2) == Math.Round(p1.X, 2) &&
            Math.Round(startPoint.Y, 2) == Math.Round(p1.Y, 2) &&
            Math.Round(p1.X, 2) == Math.Round(p2.X, 2) &&
            Math.Round(p1.Y, 2) == Math.Round(p2.Y, 2) &&
            Math.Round(p2.X, 2) == Math.Round(p3.X, 2) &&
            Math.Round(p2.Y, 2) == Math.Round(p3.Y, 2))
        {

            path.AddLine(startPoint, p3);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Raises one axis of a quadratic to a cubic as (start + 2·point)/3. For example, start 0 and
    /// control 3 give 2.
    /// </summary>
    private static float GetBezierPoint(float start, float point)
    {
        float result = start;
        float above_border = 2;
        float quad = point;
        result = (result + above_border * quad) / 3;
        return result;
    }

    #region Члены IDisposable

    /// <summary>
    /// Only the fill path is disposed; the outline path and the transform are not touched here.
    /// </summary>
    public void Dispose()
    {
        m_GeometryPath.Dispose();
    }

    #endregion

    public bool ValidateUnit<T>(KeyedTarget<T> info) where T : BuildItem
    {
        return true;
    }

    public void ProcessUnit<T>(KeyedTarget<T> info) where T : BuildItem
    {
    }
}
