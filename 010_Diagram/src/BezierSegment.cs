/*
 * Holds one cubic Bezier curve as a start point, two control points and an end point, and flattens
 * it into ControlPoints records. Flatten splits the curve in recursive halves through Subdivide
 * and Split, collecting the pieces in an ArrayList, then ToControlPoints turns each piece into a
 * three-point record. Split and Midpoint use only the four points, so pieces can be built through
 * the setters on an empty instance.
 */
using Aspose.Diagram;
using System.Collections;
using System.Drawing;

/// <summary>
/// Represents the cubic bezier curve,consist of four points PO,P1,P2,P3.
/// </summary>
internal sealed class BezierSegment
{
    private PointF startPoint;
    private PointF control1;
    private PointF control2;
    private PointF endPoint;

    /// <summary>
    /// Raises a quadratic curve (dot1, control dot2, dot3) to cubic form: each inner control lies
    /// two thirds of the way from its end toward dot2. Example with dot1.X = 0, dot2.X = 3, dot3.X
    /// = 6: control1.X = (0 + 6) / 3 = 2 and control2.X = (6 + 6) / 3 = 4.
    /// </summary>
    public BezierSegment(PointF dot1, PointF dot2, PointF dot3)
    {
        this.startPoint = dot1;
        this.control1 = new PointF(Interpolate(dot1.X, dot2.X), Interpolate(dot1.Y, dot2.Y));
        this.control2 = new PointF(Interpolate(dot3.X, dot2.X), Interpolate(dot3.Y, dot2.Y));
        this.endPoint = dot3;
    }

    public BezierSegment() { }

    /// <summary>
    /// Takes all four points in order but scales every coordinate by 72, so a point at (1.5, 2) is
    /// stored as (108, 144).
    /// </summary>
    internal BezierSegment(PointF dot1, PointF dot2, PointF dot3, PointF dot4)
    {
        this.startPoint.X = dot1.X * 72;
        this.startPoint.Y = dot1.Y * 72;

        this.control1.X = dot2.X * 72;
        this.control1.Y = dot2.Y * 72;

        this.control2.X = dot3.X * 72;
        this.control2.Y = dot3.Y * 72;

        this.endPoint.X = dot4.X * 72;
        this.endPoint.Y = dot4.Y * 72;
    }

    /// <summary>
    /// Returns (pDot1 + 2 * pDot2) / 3, the point one third of the way from pDot2 back toward
    /// pDot1.
    /// </summary>
    private static float Interpolate(float pDot1, float pDot2)
    {
        return (float)(pDot1 + 2 * pDot2) / 3;
    }

    public PointF GetStartPoint()
    {
        return this.startPoint;
    }

    public void SetStartPoint(PointF P0)
    {
        this.startPoint = P0;
    }

    public PointF GetControl1()
    {
        return this.control1;
    }

    public void SetControl1(PointF P1)
    {
        this.control1 = P1;
    }

    public PointF GetControl2()
    {
        return this.control2;
    }

    public void SetControl2(PointF P2)
    {
        this.control2 = P2;
    }

    public PointF GetEndPoint()
    {
        return this.endPoint;
    }

    public void SetEndPoint(PointF P3)
    {
        this.endPoint = P3;
    }


    /// <summary>
    /// Converts the curve to an array of bezier points
    /// by dividing it in halves twice.
    /// </summary>
    /// <returns>The bezier points.</returns>
    public ControlPoints[] Flatten()
    {
        return Flatten(this);
    }

    /// <summary>
    /// Converts the curve to an array of bezier points
    /// by dividing it in halves twice.
    /// </summary>
    /// <returns>The bezier points.</returns>
    private static ControlPoints[] Flatten(BezierSegment curve)
    {
        ArrayList points = new ArrayList();
        // A count of 4 gives two rounds of halving, so the list ends with four pieces in order
        // along the curve.
        Subdivide(curve, 4, points);

        ControlPoints[] bzrPnts = new ControlPoints[points.Count];
        for (int cnt = 0; cnt < points.Count; cnt++)
            bzrPnts[cnt] = ToControlPoints((BezierSegment)points[cnt]);

        return bzrPnts;
    }

    /// <summary>
    /// The middle point is the midpoint of the two controls, so the record keeps both ends exactly
    /// and only approximates the shape between them.
    /// </summary>
    private static ControlPoints ToControlPoints(BezierSegment curve)
    {
        ControlPoints bzrPnt = default(ControlPoints);
        bzrPnt.FirstPoint(curve.GetStartPoint());
        bzrPnt.SecondPoint(Midpoint(curve.GetControl1(), curve.GetControl2()));
        bzrPnt.ThirdPoint(curve.GetEndPoint());

        return bzrPnt;
    }

    /// <summary>
    /// Each level halves cnt and recurses while it is above 2; at 2 or less the two halves are
    /// added to the list. Tracing cnt = 4: split into 2, cnt becomes 2, each half splits once more
    /// and adds 2, giving 4 pieces. A start of 8 gives 8 pieces, and any start of 2 or less gives
    /// 2.
    /// </summary>
    private static void Subdivide(BezierSegment curve, int cnt, ArrayList points)
    {
        BezierSegment[] crv = Split(curve);
        if (cnt > 2)
        {
            cnt = cnt / 2;
            foreach (BezierSegment c in crv)
                Subdivide(c, cnt, points);
        }
        else
            foreach (BezierSegment c in crv)
                points.Add(c);
    }

    /// <summary>
    /// Splits at the parameter midpoint by repeated midpoints of the control polygon (de
    /// Casteljau): the Q points average neighbouring points, the R points average the Qs, and P,
    /// the average of R0 and R1, lies on the curve and joins the two halves.
    /// </summary>
    private static BezierSegment[] Split(BezierSegment curve)
    {
        // calculate Q0..Q2 and R0,R1

        BezierSegment[] crv = new BezierSegment[2];
        PointF Q0 = Midpoint(curve.GetStartPoint(), curve.GetControl1());
        PointF Q1 = Midpoint(curve.GetControl1(), curve.GetControl2());
        PointF Q2 = Midpoint(curve.GetControl2(), curve.GetEndPoint());

        PointF R0 = Midpoint(Q0, Q1);
        PointF R1 = Midpoint(Q1, Q2);

        PointF P = Midpoint(R0, R1);


        crv[0] = new BezierSegment();
        crv[0].SetStartPoint(curve.GetStartPoint());
        crv[0].SetControl1(Q0);
        crv[0].SetControl2(R0);
        crv[0].SetEndPoint(P);

        crv[1] = new BezierSegment();
        crv[1].SetStartPoint(P);
        crv[1].SetControl1(R1);
        crv[1].SetControl2(Q2);
        crv[1].SetEndPoint(curve.GetEndPoint());

        return crv;
    }

    private static PointF Midpoint(PointF dot1, PointF dot2)
    {
        return new PointF((dot1.X + (dot2.X)) / 2f, (dot1.Y + (dot2.Y)) / 2f);
    }
}
