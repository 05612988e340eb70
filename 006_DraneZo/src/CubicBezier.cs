/*
 * Represents a cubic Bézier curve built from a quadratic start, control and end point, and
 * approximates it as a series of quadratic segments. The constructor raises the quadratic to cubic
 * form. Flatten then halves the curve repeatedly through Subdivide and Split, and ToQuadratic
 * turns each piece back into a three-point PointTriple. The setters let Split fill in default
 * instances one point at a time.
 */
using System.Collections.Generic;
using System.Drawing;

internal struct CubicBezier
{
    private PointF startPoint;
    private PointF controlPoint1;
    private PointF controlPoint2;
    private PointF endPoint;

    public CubicBezier(PointF start, PointF control, PointF end)
    {
        startPoint = start;
        controlPoint1 = new PointF(ElevateDegree(start.X, control.X), ElevateDegree(start.Y, control.Y));
        controlPoint2 = new PointF(ElevateDegree(end.X, control.X), ElevateDegree(end.Y, control.Y));
        endPoint = end;
    }

    /// <summary>
    /// Quadratic-to-cubic degree elevation puts each inner control point two thirds of the way from
    /// an end point to the quadratic control, so an end of 0 and a control of 3 give 2.
    /// </summary>
    private static float ElevateDegree(float endValue, float controlValue)
    {
        return (endValue + 2f * controlValue) / 3f;
    }

    public PointF GetStartPoint()
    {
        return startPoint;
    }

    public void SetStartPoint(PointF point)
    {
        startPoint = point;
    }

    public PointF GetControlPoint1()
    {
        return controlPoint1;
    }

    public void SetControlPoint1(PointF point)
    {
        controlPoint1 = point;
    }

    public PointF GetControlPoint2()
    {
        return controlPoint2;
    }

    public void SetControlPoint2(PointF point)
    {
        controlPoint2 = point;
    }

    public PointF GetEndPoint()
    {
        return endPoint;
    }

    public void SetEndPoint(PointF point)
    {
        endPoint = point;
    }

    public PointTriple[] Flatten()
    {
        return Flatten(this);
    }

    private static PointTriple[] Flatten(CubicBezier curve)
    {
        List<CubicBezier> pieces = new List<CubicBezier>();
        // A depth of 4 splits once into two depth-2 halves, and each of those splits once more,
        // giving four pieces and so four triples.
        Subdivide(curve, 4, pieces);
        PointTriple[] result = new PointTriple[pieces.Count];
        for (int i = 0; i < pieces.Count; i++)
        {
            result[i] = ToQuadratic(pieces[i]);
        }
        return result;
    }

    private static PointTriple ToQuadratic(CubicBezier curve)
    {
        PointTriple triple = default(PointTriple);
        triple.SetFirstPoint(curve.GetStartPoint());
        // The two cubic control points are averaged into the single quadratic control point, so
        // each piece is an approximation rather than an exact conversion.
        triple.SetSecondPoint(Midpoint(curve.GetControlPoint1(), curve.GetControlPoint2()));
        triple.SetThirdPoint(curve.GetEndPoint());
        return triple;
    }

    private static void Subdivide(CubicBezier curve, int depth, List<CubicBezier> pieces)
    {
        CubicBezier[] halves = Split(curve);
        // Depth halves on each level, and the halves are collected once it is 2 or less. A
        // power-of-two depth d therefore yields d pieces, and any depth of 2 or below still splits
        // once into two.
        if (depth > 2)
        {
            int nextDepth = depth / 2;
            foreach (CubicBezier half in halves)
            {
                Subdivide(half, nextDepth, pieces);
            }
            return;
        }
        foreach (CubicBezier half in halves)
        {
            pieces.Add(half);
        }
    }

    /// <summary>
    /// De Casteljau subdivision at t = 0.5: repeated midpoints of the control polygon give the
    /// point middle. It ends the first half and starts the second, so the two halves join exactly.
    /// </summary>
    private static CubicBezier[] Split(CubicBezier curve)
    {
        CubicBezier[] halves = new CubicBezier[2];
        PointF startControl = Midpoint(curve.GetStartPoint(), curve.GetControlPoint1());
        PointF controls = Midpoint(curve.GetControlPoint1(), curve.GetControlPoint2());
        PointF controlEnd = Midpoint(curve.GetControlPoint2(), curve.GetEndPoint());
        PointF left = Midpoint(startControl, controls);
        PointF right = Midpoint(controls, controlEnd);
        PointF middle = Midpoint(left, right);

        // A default instance has all four points at zero until each setter overwrites them.
        halves[0] = default(CubicBezier);
        halves[0].SetStartPoint(curve.GetStartPoint());
        halves[0].SetControlPoint1(startControl);
        halves[0].SetControlPoint2(left);
        halves[0].SetEndPoint(middle);

        halves[1] = default(CubicBezier);
        halves[1].SetStartPoint(middle);
        halves[1].SetControlPoint1(right);
        halves[1].SetControlPoint2(controlEnd);
        halves[1].SetEndPoint(curve.GetEndPoint());
        return halves;
    }

    private static PointF Midpoint(PointF first, PointF second)
    {
        return new PointF((first.X + second.X) / 2f, (first.Y + second.Y) / 2f);
    }
}
