/*
 * Builds the outline of a connector's end decorations (arrowheads, circles, squares, bars, crow's
 * feet and diamonds) and appends it to a ShapeGeometry. DrawArrowHead reads the start or end arrow
 * code and size from an ArrowEndSpec, stores lineScale in the static lineWidthScale field, and
 * hands off to one private builder per code. Each builder gets a size factor from GetSizeFactor
 * and places points at fractions of that size around the tip, mirrored along X by atStart. It adds
 * at least one GeometryPath through Add2 and returns a distance that DrawArrowHead passes back
 * unchanged. DrawArrowPath works on its own: it reshapes a custom cap path from a LineStyle2 and
 * moves it to a position.
 */
namespace Aspose.Diagram;

using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// All members are static, so the only state kept between calls is lineWidthScale. Every builder
/// has the same signature (geometry, tip, size, atStart) and the same return meaning, which keeps
/// the dispatch switch uniform. To add a style, write one more builder of that shape and one more
/// case.
/// </summary>
internal sealed class ArrowHeadRenderer
{
    /// <summary>
    /// Holds the lineScale of the most recent DrawArrowHead call, and GetSizeFactor divides by it.
    /// A static float starts at 0, so a GetSizeFactor call before any DrawArrowHead would divide a
    /// nonzero factor by zero and yield positive infinity rather than throw. DrawArrowPath neither
    /// reads nor writes this field.
    /// </summary>
    private static float lineWidthScale;

    /// <summary>
    /// Takes the end-cap path of the line style's start custom cap and transforms its points.
    /// Scaling and a quarter-turn rotation come first, then every coordinate is multiplied by 0.75,
    /// and the result is offset by position and appended to geometry. Nothing is added when the cap
    /// has no path. For example, with line width 2 a cap point 4 units from the cap origin ends 4 ×
    /// 2 × 0.75 = 6 units from the origin before the offset.
    /// </summary>
    public static void DrawArrowPath(ShapeGeometry geometry, PointF position, bool atStart, float lineScale, LineStyle2 lineStyle)
    {
        // The cast goes through object, so a cap object that is not a PathLineCap throws
        // InvalidCastException here. A null cap leads to a NullReferenceException when
        // GetEndCapPath is called.
        GraphicsPath capPath = ((PathLineCap)(object)lineStyle.GetStartCustomCap()).GetEndCapPath();
        float scale = lineStyle.GetWidth();
        // Widths at or below 1 are raised to 1, so a thin line never shrinks the cap below its own
        // drawn size. A width of 0.25 gives scale 1, while 3 gives scale 3; without this clamp a
        // 0.25 width would draw the cap at a quarter size.
        if (lineStyle.GetWidth() <= 1.0)
        {
            scale = 1f;
        }
        // A cap without a path leaves geometry untouched, and the method returns normally.
        if (capPath != null)
        {
            Matrix matrix = new Matrix();
            // Matrix.Scale and Matrix.Rotate prepend by default, so points are rotated first and
            // then scaled. Because the scale is uniform, swapping the two calls would not change
            // the result.
            matrix.Scale(scale, scale);
            matrix.Rotate(-90f);
            // Transform rewrites the points of capPath itself. The GDI+ Matrix holds a native
            // resource, so it is disposed as soon as the transform is applied.
            capPath.Transform(matrix);
            matrix.Dispose();
            // PathPoints supplies the transformed points. Each is multiplied by 0.75 into a
            // separate array; PointF is a struct, so changing the local point leaves sourcePoints
            // as it was. For example, (4, -2) becomes (3, -1.5).
            PointF[] sourcePoints = capPath.PathPoints;
            PointF[] scaledPoints = new PointF[sourcePoints.Length];
            for (int index = 0; index < sourcePoints.Length; index++)
            {
                PointF point = sourcePoints[index];
                point.X *= 0.75f;
                point.Y *= 0.75f;
                scaledPoints[index] = point;
            }
            // The second argument is false here, as in the open-outline builders such as
            // DrawOpenArrow.
            GeometryPath path = GeometryPath.FromPoints(scaledPoints, false);
            // This matrix carries position.X and position.Y in its last two arguments after 1, 0,
            // 0, 1. It is applied after the 0.75 multiply, so the position offset itself is never
            // shrunk.
            TransformMatrix translation = new TransformMatrix(1f, 0f, 0f, 1f, position.X, position.Y);
            path.Transform(translation);
            geometry.Add2(path);
        }
    }

    /// <summary>
    /// Entry point for one line end. It records lineScale, picks the begin or end arrow code and
    /// size, and calls the matching builder with geometry, position and atStart. It returns
    /// whatever that builder returns. A code with no case (0, negatives, or anything above 45)
    /// leaves geometry unchanged and returns 0.
    /// </summary>
    public static float DrawArrowHead(ShapeGeometry geometry, PointF position, ArrowEndSpec arrowSpec, bool atStart, float lineScale)
    {
        float extent = 0f;
        // This assignment must come before the switch, because every case calls GetSizeFactor,
        // which divides by this field. If it moved later, the arrow would be sized by the
        // lineScale of the previous call.
        lineWidthScale = lineScale;
        // atStart chooses the Begin getters for both the code and the size, so one call draws
        // exactly one end; drawing both ends of a line takes two calls.
        int arrowType = (atStart ? arrowSpec.GetBeginArrow() : arrowSpec.GetEndArrow());
        ArrowSizeValue arrowSize = (atStart ? arrowSpec.GetBeginArrowSize() : arrowSpec.GetEndArrowSize());
        int selected = arrowType;
        // Each case computes the size factor once and passes it unchanged to its builder. Builders
        // multiply it by their own fractions, so the default factor 0.8 with lineScale 1 puts an
        // open arrow's back corners at 0.05 × 0.8 = 0.04 from the tip.
        switch (selected)
        {
            case 1:
                extent = DrawOpenArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 2:
                extent = DrawFilledArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 3:
                extent = DrawWideOpenArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 4:
                extent = DrawFilledWideArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 5:
                extent = DrawFilledArrowWithBackCurve(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 6:
                extent = DrawFilledArrowWithFrontCurve(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 7:
                extent = DrawCurvedOpenArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 8:
                extent = DrawCurvedFilledArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 9:
                extent = DrawSlash(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            // Codes 10 and 42 draw the same filled circle.
            case 10:
            case 42:
                extent = DrawFilledCircle(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 11:
                extent = DrawFilledSquare(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 12:
                extent = DrawLongOpenArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 13:
                extent = DrawFilledIndentedArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 14:
                extent = DrawClosedLongArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 15:
                extent = DrawClosedSmallArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 16:
                extent = DrawClosedArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 17:
                extent = DrawOpenArrowWithBackCurve(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 18:
                extent = DrawOpenArrowWithFrontCurve(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 19:
                extent = DrawCurvedBackedArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            // Codes 20 and 41 draw the same outlined circle.
            case 20:
            case 41:
                extent = DrawCircle(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 21:
                extent = DrawSquare(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 22:
                extent = DrawDiamond(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 23:
                extent = DrawOffsetSlash(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 24:
                extent = DrawSingleBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 25:
                extent = DrawDoubleBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 26:
                extent = DrawTripleBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 27:
                extent = DrawCrowFoot(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 28:
                extent = DrawCrowFootWithBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 29:
                extent = DrawCrowFootWithCircle(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 30:
                extent = DrawBarWithCircle(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 31:
                extent = DrawCircleWithBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 32:
                extent = DrawCircleWithDoubleBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 33:
                extent = DrawCircleWithTripleBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 34:
                extent = DrawCircleWithDiamond(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 35:
                extent = DrawFilledCircleWithBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 36:
                extent = DrawFilledCircleWithDoubleBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 37:
                extent = DrawFilledCircleWithTripleBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 38:
                extent = DrawFilledCircleWithDiamond(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 39:
                extent = DrawDoubleFilledArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 40:
                extent = DrawDoubleClosedArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 43:
                extent = DrawDoubleOpenArrow(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 44:
                extent = DrawOpenArrowWithBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
            case 45:
                extent = DrawDoubleOpenArrowWithBar(geometry, position, GetSizeFactor(arrowSize), atStart);
                break;
        }
        // Stays 0 when no case matched, because it is initialised to 0 and only a builder call
        // assigns it.
        return extent;
    }

    /// <summary>
    /// Three points, back corner, tip and back corner, with the corners 0.05·size along the axis
    /// and 0.05·size to each side. For the end, tip (10, 5) and size 0.8 give (9.96, 4.96), (10,
    /// 5), (9.96, 5.04). The start branch mirrors the corners into +X, because the line body lies
    /// on that side of a start tip. Returns 0.
    /// </summary>
    private static float DrawOpenArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            // For a start arrow the X offsets are added. For an end arrow they are subtracted in
            // the else branch; only the sign of the X offset differs between the branches.
            points[0] = new PointF(tip.X + 0.05f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X + 0.05f * size, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.05f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X - 0.05f * size, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, false));
        return 0f;
    }

    /// <summary>
    /// Uses the same three points as DrawOpenArrow. It differs only by passing true to FromPoints
    /// and by setting the owner's brush as the geometry target afterwards. Returns 0.
    /// </summary>
    private static float DrawFilledArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            points[0] = new PointF(tip.X + 0.05f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X + 0.05f * size, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.05f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X - 0.05f * size, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, true));
        // Every builder whose name contains Filled ends with this call after its Add2 calls, and
        // no other builder makes it. The brush comes from the geometry's GetOwner3 result.
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Same shape as DrawOpenArrow, but the back corners sit 0.1·size along the axis, twice as
    /// deep, with the same 0.05·size half-width. With size 1 and an end tip at X = 100 the corners
    /// are at X = 99.9.
    /// </summary>
    private static float DrawWideOpenArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            points[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, false));
        return 0f;
    }

    /// <summary>
    /// Draws a filled triangle whose placement depends on the owner's width. Below 0.02 the point
    /// sits on the tip, corners are 0.1·size back and the result is 0. Otherwise the whole triangle
    /// is pushed back along the axis. Both paths pass true to FromPoints and set the owner's brush.
    /// </summary>
    private static float DrawFilledWideArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        // The threshold compares the owner's GetWidth result with 0.02. A width of exactly 0.02
        // takes the pushed-back branch below.
        if (geometry.GetOwner3().GetWidth() < 0.02f)
        {
            if (atStart)
            {
                points[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
                points[1] = tip;
                points[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            }
            else
            {
                points[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
                points[1] = tip;
                points[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            }
            geometry.Add2(GeometryPath.FromPoints(points, true));
            geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
            return 0f;
        }
        // Wide branch: the point moves 0.04·size away from the tip and the corners go to
        // 0.135·size, keeping a 0.095·size triangle depth. With size 1 and a start tip at X = 0,
        // the points are (0.135, -0.05), (0.04, 0), (0.135, 0.05).
        if (atStart)
        {
            points[0] = new PointF(tip.X + 0.135f * size, tip.Y - 0.05f * size);
            points[1] = new PointF(tip.X + 0.04f * size, tip.Y);
            points[2] = new PointF(tip.X + 0.135f * size, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.135f * size, tip.Y - 0.05f * size);
            points[1] = new PointF(tip.X - 0.04f * size, tip.Y);
            points[2] = new PointF(tip.X - 0.135f * size, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, true));
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        // This returns 0.04·size, the distance of the point back from tip.
        return 0.04f * size;
    }

    /// <summary>
    /// Adds the 0.1·size-deep open triangle, then a four-point curve from one back corner to the
    /// other. Its two inner points lie 0.02·size closer to the tip and 0.02·size either side of the
    /// axis. The brush is set afterwards and the result is 0. For an end tip at X = 100 and size 1,
    /// the inner curve points have X = 99.92 before the division.
    /// </summary>
    private static float DrawFilledArrowWithBackCurve(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] arrowPoints;
        PointF[] curvePoints;
        if (atStart)
        {
            arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            curvePoints = new PointF[4];
            // Curve points are divided by 72 before FromOpenPoints, while the triangle's points go
            // to FromPoints undivided. Any change to the arrow's coordinates has to keep this
            // split, or the curve and the triangle will drift apart.
            curvePoints[0] = new PointF(arrowPoints[0].X / 72f, arrowPoints[0].Y / 72f);
            curvePoints[1] = new PointF((arrowPoints[0].X - 0.02f * size) / 72f, (tip.Y - 0.02f * size) / 72f);
            curvePoints[2] = new PointF((arrowPoints[0].X - 0.02f * size) / 72f, (tip.Y + 0.02f * size) / 72f);
            curvePoints[3] = new PointF(arrowPoints[arrowPoints.Length - 1].X / 72f, arrowPoints[arrowPoints.Length - 1].Y / 72f);
        }
        else
        {
            arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            curvePoints = new PointF[4];
            curvePoints[0] = new PointF(arrowPoints[0].X / 72f, arrowPoints[0].Y / 72f);
            curvePoints[1] = new PointF((arrowPoints[0].X + 0.02f * size) / 72f, (tip.Y - 0.02f * size) / 72f);
            curvePoints[2] = new PointF((arrowPoints[0].X + 0.02f * size) / 72f, (tip.Y + 0.02f * size) / 72f);
            curvePoints[3] = new PointF(arrowPoints[arrowPoints.Length - 1].X / 72f, arrowPoints[arrowPoints.Length - 1].Y / 72f);
        }
        // The triangle path is added before the curve path, so the geometry holds them in that
        // order.
        geometry.Add2(GeometryPath.FromPoints(arrowPoints, false));
        geometry.Add2(GeometryPath.FromOpenPoints(curvePoints));
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Same structure as DrawFilledArrowWithBackCurve, but the two inner curve points are placed
    /// 0.02·size farther from the tip than the back corners, not closer. For an end tip at X = 100
    /// and size 1, the corners are at 99.9 and the inner points at 99.88, each then divided by 72.
    /// Returns 0.
    /// </summary>
    private static float DrawFilledArrowWithFrontCurve(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] arrowPoints;
        PointF[] curvePoints;
        if (atStart)
        {
            arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            curvePoints = new PointF[4];
            curvePoints[0] = new PointF(arrowPoints[0].X / 72f, arrowPoints[0].Y / 72f);
            curvePoints[1] = new PointF((arrowPoints[0].X + 0.02f * size) / 72f, (tip.Y - 0.02f * size) / 72f);
            curvePoints[2] = new PointF((arrowPoints[0].X + 0.02f * size) / 72f, (tip.Y + 0.02f * size) / 72f);
            curvePoints[3] = new PointF(arrowPoints[arrowPoints.Length - 1].X / 72f, arrowPoints[arrowPoints.Length - 1].Y / 72f);
        }
        else
        {
            arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            curvePoints = new PointF[4];
            curvePoints[0] = new PointF(arrowPoints[0].X / 72f, arrowPoints[0].Y / 72f);
            curvePoints[1] = new PointF((arrowPoints[0].X - 0.02f * size) / 72f, (tip.Y - 0.02f * size) / 72f);
            curvePoints[2] = new PointF((arrowPoints[0].X - 0.02f * size) / 72f, (tip.Y + 0.02f * size) / 72f);
            curvePoints[3] = new PointF(arrowPoints[arrowPoints.Length - 1].X / 72f, arrowPoints[arrowPoints.Length - 1].Y / 72f);
        }
        geometry.Add2(GeometryPath.FromPoints(arrowPoints, false));
        geometry.Add2(GeometryPath.FromOpenPoints(curvePoints));
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Draws two four-point curves, all divided by 72. The upper one runs from the upper back
    /// corner (0.1·size back, 0.05·size up) to the tip. The lower one runs from the tip to the
    /// lower back corner. Their inner points sit 0.05 and 0.07·size back, only 0.005 and 0.007·size
    /// off the axis. No straight path is added, and the result is 0.
    /// </summary>
    private static float DrawCurvedOpenArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] upperCurve;
        PointF[] lowerCurve;
        if (atStart)
        {
            upperCurve = new PointF[4];
            upperCurve[0] = new PointF((tip.X + 0.1f * size) / 72f, (tip.Y - 0.05f * size) / 72f);
            upperCurve[1] = new PointF((tip.X + 0.07f * size) / 72f, (tip.Y - 0.007f * size) / 72f);
            upperCurve[2] = new PointF((tip.X + 0.05f * size) / 72f, (tip.Y - 0.005f * size) / 72f);
            upperCurve[3] = new PointF(tip.X / 72f, tip.Y / 72f);
            lowerCurve = new PointF[4];
            lowerCurve[0] = new PointF(tip.X / 72f, tip.Y / 72f);
            lowerCurve[1] = new PointF((tip.X + 0.05f * size) / 72f, (tip.Y + 0.005f * size) / 72f);
            lowerCurve[2] = new PointF((tip.X + 0.07f * size) / 72f, (tip.Y + 0.007f * size) / 72f);
            lowerCurve[3] = new PointF((tip.X + 0.1f * size) / 72f, (tip.Y + 0.05f * size) / 72f);
        }
        else
        {
            upperCurve = new PointF[4];
            upperCurve[0] = new PointF((tip.X - 0.1f * size) / 72f, (tip.Y - 0.05f * size) / 72f);
            upperCurve[1] = new PointF((tip.X - 0.07f * size) / 72f, (tip.Y - 0.007f * size) / 72f);
            upperCurve[2] = new PointF((tip.X - 0.05f * size) / 72f, (tip.Y - 0.005f * size) / 72f);
            upperCurve[3] = new PointF(tip.X / 72f, tip.Y / 72f);
            lowerCurve = new PointF[4];
            lowerCurve[0] = new PointF(tip.X / 72f, tip.Y / 72f);
            lowerCurve[1] = new PointF((tip.X - 0.05f * size) / 72f, (tip.Y + 0.005f * size) / 72f);
            lowerCurve[2] = new PointF((tip.X - 0.07f * size) / 72f, (tip.Y + 0.007f * size) / 72f);
            lowerCurve[3] = new PointF((tip.X - 0.1f * size) / 72f, (tip.Y + 0.05f * size) / 72f);
        }
        // The upper curve ends at the tip and the lower curve starts there, so the two paths meet
        // at the tip in the order added.
        geometry.Add2(GeometryPath.FromOpenPoints(upperCurve));
        geometry.Add2(GeometryPath.FromOpenPoints(lowerCurve));
        return 0f;
    }

    /// <summary>
    /// Same coordinates as DrawCurvedOpenArrow, built in temporary arrays and then assigned to
    /// upperCurve and lowerCurve, followed by the owner's brush. Returns 0.
    /// </summary>
    private static float DrawCurvedFilledArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] upperCurve;
        PointF[] lowerCurve;
        if (atStart)
        {
            PointF[] upperPoints = new PointF[4];
            upperPoints[0] = new PointF((tip.X + 0.1f * size) / 72f, (tip.Y - 0.05f * size) / 72f);
            upperPoints[1] = new PointF((tip.X + 0.07f * size) / 72f, (tip.Y - 0.007f * size) / 72f);
            upperPoints[2] = new PointF((tip.X + 0.05f * size) / 72f, (tip.Y - 0.005f * size) / 72f);
            upperPoints[3] = new PointF(tip.X / 72f, tip.Y / 72f);
            upperCurve = upperPoints;
            PointF[] lowerPoints = new PointF[4];
            lowerPoints[0] = new PointF(tip.X / 72f, tip.Y / 72f);
            lowerPoints[1] = new PointF((tip.X + 0.05f * size) / 72f, (tip.Y + 0.005f * size) / 72f);
            lowerPoints[2] = new PointF((tip.X + 0.07f * size) / 72f, (tip.Y + 0.007f * size) / 72f);
            lowerPoints[3] = new PointF((tip.X + 0.1f * size) / 72f, (tip.Y + 0.05f * size) / 72f);
            lowerCurve = lowerPoints;
        }
        else
        {
            PointF[] upperPoints = new PointF[4];
            upperPoints[0] = new PointF((tip.X - 0.1f * size) / 72f, (tip.Y - 0.05f * size) / 72f);
            upperPoints[1] = new PointF((tip.X - 0.07f * size) / 72f, (tip.Y - 0.007f * size) / 72f);
            upperPoints[2] = new PointF((tip.X - 0.05f * size) / 72f, (tip.Y - 0.005f * size) / 72f);
            upperPoints[3] = new PointF(tip.X / 72f, tip.Y / 72f);
            upperCurve = upperPoints;
            PointF[] lowerPoints = new PointF[4];
            lowerPoints[0] = new PointF(tip.X / 72f, tip.Y / 72f);
            lowerPoints[1] = new PointF((tip.X - 0.05f * size) / 72f, (tip.Y + 0.005f * size) / 72f);
            lowerPoints[2] = new PointF((tip.X - 0.07f * size) / 72f, (tip.Y + 0.007f * size) / 72f);
            lowerPoints[3] = new PointF((tip.X - 0.1f * size) / 72f, (tip.Y + 0.05f * size) / 72f);
            lowerCurve = lowerPoints;
        }
        geometry.Add2(GeometryPath.FromOpenPoints(upperCurve));
        geometry.Add2(GeometryPath.FromOpenPoints(lowerCurve));
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// One straight line through the tip, from (-0.05·size, -0.05·size) to (+0.05·size, +0.05·size)
    /// relative to it. atStart is not read, so both ends get the same slash. With size 1 and the
    /// tip at the origin, it runs from (-0.05, -0.05) to (0.05, 0.05). Returns 0.
    /// </summary>
    private static float DrawSlash(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.05f * size, tip.Y - 0.05f * size), new PointF(tip.X + 0.05f * size, tip.Y + 0.05f * size)));
        return 0f;
    }

    /// <summary>
    /// A full 0–360 arc in a 0.06·size square centred on the tip, so the radius is 0.03·size. The
    /// arc is appended to a fresh GeometryPath, and the owner's brush is set. atStart is not read
    /// because the shape is centred. Returns 0.
    /// </summary>
    private static float DrawFilledCircle(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath path = new GeometryPath();
        // The corner is the tip minus half the side. With size 1 and the tip at (10, 10), the box
        // spans 9.97 to 10.03 on both axes.
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.03f * size, tip.Y - 0.03f * size), new SizeF(0.06f * size, 0.06f * size));
        ArcGeometry arc = new ArcGeometry(bounds, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.Add2(path);
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// The same 0.06·size box as DrawFilledCircle, added as a rectangle path and given the owner's
    /// brush. Returns 0.
    /// </summary>
    private static float DrawFilledSquare(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.03f * size, tip.Y - 0.03f * size), new SizeF(0.06f * size, 0.06f * size));
        geometry.Add2(GeometryPath.FromRectangle(bounds));
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Open three-point arrow with back corners 0.15·size along the axis and 0.05·size to each
    /// side. It is the deepest of the open single arrows. Returns 0.
    /// </summary>
    private static float DrawLongOpenArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            points[0] = new PointF(tip.X + 0.15f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X + 0.15f * size, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.15f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X - 0.15f * size, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, false));
        return 0f;
    }

    /// <summary>
    /// Filled triangle with corners 0.14·size back. For an end arrow the middle point is pulled
    /// 0.03·size back from the tip; the start branch keeps it on the tip. Both branches return
    /// 0.14·size, the depth of the corners.
    /// </summary>
    private static float DrawFilledIndentedArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            points[0] = new PointF(tip.X + 0.14f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X + 0.14f * size, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.14f * size, tip.Y - 0.05f * size);
            points[1] = new PointF(tip.X - 0.03f * size, tip.Y);
            points[2] = new PointF(tip.X - 0.14f * size, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, true));
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0.14f * size;
    }

    /// <summary>
    /// Same points as DrawLongOpenArrow but with true passed to FromPoints and no brush call. It
    /// returns 0.15·size, the depth of its back corners.
    /// </summary>
    private static float DrawClosedLongArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            points[0] = new PointF(tip.X + 0.15f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X + 0.15f * size, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.15f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X - 0.15f * size, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, true));
        return 0.15f * size;
    }

    /// <summary>
    /// Three points with corners 0.05·size back and 0.05·size to each side, passed with true.
    /// Returns 0.05·size, matching that depth; size 0.8 gives 0.04.
    /// </summary>
    private static float DrawClosedSmallArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            points[0] = new PointF(tip.X + 0.05f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X + 0.05f * size, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.05f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X - 0.05f * size, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, true));
        return 0.05f * size;
    }

    /// <summary>
    /// Same points as DrawWideOpenArrow, passed with true and no brush. Returns 0.1·size, the depth
    /// of the corners.
    /// </summary>
    private static float DrawClosedArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            points[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, true));
        return 0.1f * size;
    }

    /// <summary>
    /// Same two paths as DrawFilledArrowWithBackCurve, including the division by 72 of the curve,
    /// but no brush is set. Returns 0.09·size, which is 0.01·size short of the 0.1·size corner
    /// depth.
    /// </summary>
    private static float DrawOpenArrowWithBackCurve(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] arrowPoints;
        PointF[] curvePoints;
        if (atStart)
        {
            arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            curvePoints = new PointF[4];
            curvePoints[0] = new PointF(arrowPoints[0].X / 72f, arrowPoints[0].Y / 72f);
            curvePoints[1] = new PointF((arrowPoints[0].X - 0.02f * size) / 72f, (tip.Y - 0.02f * size) / 72f);
            curvePoints[2] = new PointF((arrowPoints[0].X - 0.02f * size) / 72f, (tip.Y + 0.02f * size) / 72f);
            curvePoints[3] = new PointF(arrowPoints[arrowPoints.Length - 1].X / 72f, arrowPoints[arrowPoints.Length - 1].Y / 72f);
        }
        else
        {
            arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            curvePoints = new PointF[4];
            curvePoints[0] = new PointF(arrowPoints[0].X / 72f, arrowPoints[0].Y / 72f);
            curvePoints[1] = new PointF((arrowPoints[0].X + 0.02f * size) / 72f, (tip.Y - 0.02f * size) / 72f);
            curvePoints[2] = new PointF((arrowPoints[0].X + 0.02f * size) / 72f, (tip.Y + 0.02f * size) / 72f);
            curvePoints[3] = new PointF(arrowPoints[arrowPoints.Length - 1].X / 72f, arrowPoints[arrowPoints.Length - 1].Y / 72f);
        }
        geometry.Add2(GeometryPath.FromPoints(arrowPoints, false));
        geometry.Add2(GeometryPath.FromOpenPoints(curvePoints));
        return 0.09f * size;
    }

    /// <summary>
    /// Same two paths as DrawFilledArrowWithFrontCurve, without the brush. Returns 0.12·size: the
    /// 0.1·size corner depth plus the 0.02·size that the inner curve points extend beyond the
    /// corners.
    /// </summary>
    private static float DrawOpenArrowWithFrontCurve(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] arrowPoints;
        PointF[] curvePoints;
        if (atStart)
        {
            arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            curvePoints = new PointF[4];
            curvePoints[0] = new PointF(arrowPoints[0].X / 72f, arrowPoints[0].Y / 72f);
            curvePoints[1] = new PointF((arrowPoints[0].X + 0.02f * size) / 72f, (tip.Y - 0.02f * size) / 72f);
            curvePoints[2] = new PointF((arrowPoints[0].X + 0.02f * size) / 72f, (tip.Y + 0.02f * size) / 72f);
            curvePoints[3] = new PointF(arrowPoints[arrowPoints.Length - 1].X / 72f, arrowPoints[arrowPoints.Length - 1].Y / 72f);
        }
        else
        {
            arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            curvePoints = new PointF[4];
            curvePoints[0] = new PointF(arrowPoints[0].X / 72f, arrowPoints[0].Y / 72f);
            curvePoints[1] = new PointF((arrowPoints[0].X - 0.02f * size) / 72f, (tip.Y - 0.02f * size) / 72f);
            curvePoints[2] = new PointF((arrowPoints[0].X - 0.02f * size) / 72f, (tip.Y + 0.02f * size) / 72f);
            curvePoints[3] = new PointF(arrowPoints[arrowPoints.Length - 1].X / 72f, arrowPoints[arrowPoints.Length - 1].Y / 72f);
        }
        geometry.Add2(GeometryPath.FromPoints(arrowPoints, false));
        geometry.Add2(GeometryPath.FromOpenPoints(curvePoints));
        return 0.12f * size;
    }

    /// <summary>
    /// Upper and lower curves as in DrawCurvedOpenArrow, but with inner points 0.008 and 0.01·size
    /// off the axis. A third four-point curve joins the two back corners, with inner points
    /// 0.02·size toward the tip and 0.02·size either side. Returns 0.09·size, as
    /// DrawOpenArrowWithBackCurve does.
    /// </summary>
    private static float DrawCurvedBackedArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] upperCurve;
        PointF[] lowerCurve;
        PointF[] startBackPoints;
        PointF[] endBackPoints;
        PointF[] backCurve;
        if (atStart)
        {
            PointF[] upperPoints = new PointF[4];
            upperPoints[0] = new PointF((tip.X + 0.1f * size) / 72f, (tip.Y - 0.05f * size) / 72f);
            upperPoints[1] = new PointF((tip.X + 0.07f * size) / 72f, (tip.Y - 0.01f * size) / 72f);
            upperPoints[2] = new PointF((tip.X + 0.05f * size) / 72f, (tip.Y - 0.008f * size) / 72f);
            upperPoints[3] = new PointF(tip.X / 72f, tip.Y / 72f);
            upperCurve = upperPoints;
            PointF[] lowerPoints = new PointF[4];
            lowerPoints[0] = new PointF(tip.X / 72f, tip.Y / 72f);
            lowerPoints[1] = new PointF((tip.X + 0.05f * size) / 72f, (tip.Y + 0.008f * size) / 72f);
            lowerPoints[2] = new PointF((tip.X + 0.07f * size) / 72f, (tip.Y + 0.01f * size) / 72f);
            lowerPoints[3] = new PointF((tip.X + 0.1f * size) / 72f, (tip.Y + 0.05f * size) / 72f);
            lowerCurve = lowerPoints;
            startBackPoints = new PointF[4];
            // upperCurve and lowerCurve already hold coordinates divided by 72, so they are used
            // as they are, and only the 0.02·size offset below is divided by 72.
            startBackPoints[0] = upperCurve[0];
            startBackPoints[1] = new PointF(upperCurve[0].X - 0.02f * size / 72f, (tip.Y - 0.02f * size) / 72f);
            startBackPoints[2] = new PointF(upperCurve[0].X - 0.02f * size / 72f, (tip.Y + 0.02f * size) / 72f);
            startBackPoints[3] = lowerCurve[lowerCurve.Length - 1];
            backCurve = startBackPoints;
        }
        else
        {
            PointF[] upperPoints = new PointF[4];
            upperPoints[0] = new PointF((tip.X - 0.1f * size) / 72f, (tip.Y - 0.05f * size) / 72f);
            upperPoints[1] = new PointF((tip.X - 0.07f * size) / 72f, (tip.Y - 0.01f * size) / 72f);
            upperPoints[2] = new PointF((tip.X - 0.05f * size) / 72f, (tip.Y - 0.008f * size) / 72f);
            upperPoints[3] = new PointF(tip.X / 72f, tip.Y / 72f);
            upperCurve = upperPoints;
            PointF[] lowerPoints = new PointF[4];
            lowerPoints[0] = new PointF(tip.X / 72f, tip.Y / 72f);
            lowerPoints[1] = new PointF((tip.X - 0.05f * size) / 72f, (tip.Y + 0.008f * size) / 72f);
            lowerPoints[2] = new PointF((tip.X - 0.07f * size) / 72f, (tip.Y + 0.01f * size) / 72f);
            lowerPoints[3] = new PointF((tip.X - 0.1f * size) / 72f, (tip.Y + 0.05f * size) / 72f);
            lowerCurve = lowerPoints;
            endBackPoints = new PointF[4];
            endBackPoints[0] = upperCurve[0];
            endBackPoints[1] = new PointF(upperCurve[0].X + 0.02f * size / 72f, (tip.Y - 0.02f * size) / 72f);
            endBackPoints[2] = new PointF(upperCurve[0].X + 0.02f * size / 72f, (tip.Y + 0.02f * size) / 72f);
            endBackPoints[3] = lowerCurve[lowerCurve.Length - 1];
            backCurve = endBackPoints;
        }
        // The back curve is added last, so it follows the upper and lower curves in the geometry.
        geometry.Add2(GeometryPath.FromOpenPoints(upperCurve));
        geometry.Add2(GeometryPath.FromOpenPoints(lowerCurve));
        geometry.Add2(GeometryPath.FromOpenPoints(backCurve));
        return 0.09f * size;
    }

    /// <summary>
    /// An outlined full circle in a 0.07·size box centred on the tip, radius 0.035·size. Returns
    /// 0.04·size, which is 0.005·size past the circle's edge. With size 1 that is 0.04 against a
    /// 0.035 radius.
    /// </summary>
    private static float DrawCircle(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath path = new GeometryPath();
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.035f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        ArcGeometry arc = new ArcGeometry(bounds, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.Add2(path);
        return 0.04f * size;
    }

    /// <summary>
    /// Same 0.07·size box as DrawCircle, added as a rectangle path and given no brush. Returns
    /// 0.04·size, like DrawCircle.
    /// </summary>
    private static float DrawSquare(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.035f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        geometry.Add2(GeometryPath.FromRectangle(bounds));
        return 0.04f * size;
    }

    /// <summary>
    /// Five points walk the diamond: upper corner, tip, lower corner, far vertex 0.2·size along the
    /// axis, then the upper corner again. The repeated first point closes the outline in the array
    /// itself. The points are passed with true, and the result is 0.2·size, the far vertex.
    /// </summary>
    private static float DrawDiamond(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[5];
        if (atStart)
        {
            points[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            points[3] = new PointF(tip.X + 0.2f * size, tip.Y);
            points[4] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            points[1] = tip;
            points[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            points[3] = new PointF(tip.X - 0.2f * size, tip.Y);
            points[4] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, true));
        return 0.2f * size;
    }

    /// <summary>
    /// One line that stays clear of the tip, covering 0.05 to 0.15·size along the axis. For a start
    /// arrow it runs from (+0.05, +0.05) to (+0.15, -0.05) times size. For an end arrow it runs
    /// from (-0.15, +0.05) to (-0.05, -0.05). Y therefore falls as X rises in both cases. Returns
    /// 0.
    /// </summary>
    private static float DrawOffsetSlash(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.05f * size, tip.Y + 0.05f * size), new PointF(tip.X + 0.15f * size, tip.Y - 0.05f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.15f * size, tip.Y + 0.05f * size), new PointF(tip.X - 0.05f * size, tip.Y - 0.05f * size)));
        }
        return 0f;
    }

    /// <summary>
    /// A single cross bar 0.07·size back from the tip, running from +0.04·size to -0.04·size across
    /// the axis, so its length is 0.08·size. Returns 0.
    /// </summary>
    private static float DrawSingleBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.07f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.07f * size, tip.Y - 0.04f * size)));
        }
        return 0f;
    }

    /// <summary>
    /// Bars at 0.07 and 0.105·size back, 0.035·size apart, each 0.08·size long. Returns 0.
    /// </summary>
    private static float DrawDoubleBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.105f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.105f * size, tip.Y - 0.04f * size)));
        }
        return 0f;
    }

    /// <summary>
    /// Extends DrawDoubleBar with a third bar at 0.14·size, keeping the 0.035·size spacing. Returns
    /// 0.
    /// </summary>
    private static float DrawTripleBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.105f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.14f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.14f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.105f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.14f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.14f * size, tip.Y - 0.04f * size)));
        }
        return 0f;
    }

    /// <summary>
    /// Three points, passed with false. The two outer points lie on the tip's X at ±0.05·size
    /// across the axis, and the middle point lies on the axis toward the line body. The start
    /// branch places it at larger X, the end branch at smaller X. Returns 0.
    /// </summary>
    private static float DrawCrowFoot(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            points[0] = new PointF(tip.X, tip.Y - 0.05f * size);
            points[1] = new PointF(tip.X + 0.1f, tip.Y);
            points[2] = new PointF(tip.X, tip.Y + 0.05f * size);
        }
        else
        {
            points[0] = new PointF(tip.X, tip.Y - 0.05f * size);
            points[1] = new PointF(tip.X - 0.1f, tip.Y);
            points[2] = new PointF(tip.X, tip.Y + 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(points, false));
        return 0f;
    }

    /// <summary>
    /// A bar at 0.105·size back is added first, then the three-point foot with its middle point on
    /// the axis toward the line body. The X offset of that middle point is 0.065 in both branches.
    /// Returns 0.
    /// </summary>
    private static float DrawCrowFootWithBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points = new PointF[3];
        if (atStart)
        {
            points[0] = new PointF(tip.X, tip.Y - 0.05f * size);
            points[1] = new PointF(tip.X + 0.065f, tip.Y);
            points[2] = new PointF(tip.X, tip.Y + 0.05f * size);
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.105f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            points[0] = new PointF(tip.X, tip.Y - 0.05f * size);
            points[1] = new PointF(tip.X - 0.065f, tip.Y);
            points[2] = new PointF(tip.X, tip.Y + 0.05f * size);
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.105f * size, tip.Y - 0.04f * size)));
        }
        geometry.Add2(GeometryPath.FromPoints(points, false));
        return 0f;
    }

    /// <summary>
    /// Draws the three-point foot, then a straight line from the tip to the foot's middle point,
    /// then a full circle 0.07·size across. For a start arrow the circle spans 0.075 to 0.145·size
    /// along the axis; for an end arrow it spans 0.08 to 0.15·size back. Returns 0.15·size.
    /// </summary>
    private static float DrawCrowFootWithCircle(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points;
        GeometryPath circlePath = new GeometryPath();
        RectangleF circleBounds;
        if (atStart)
        {
            points = new PointF[3];
            points[0] = new PointF(tip.X, tip.Y - 0.05f * size);
            points[1] = new PointF(tip.X + 0.065f, tip.Y);
            points[2] = new PointF(tip.X, tip.Y + 0.05f * size);
            circleBounds = new RectangleF(new PointF(tip.X + 0.075f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        }
        else
        {
            PointF[] endPoints = new PointF[3];
            endPoints[0] = new PointF(tip.X, tip.Y - 0.05f * size);
            endPoints[1] = new PointF(tip.X - 0.065f, tip.Y);
            endPoints[2] = new PointF(tip.X, tip.Y + 0.05f * size);
            points = endPoints;
            circleBounds = new RectangleF(new PointF(tip.X - 0.15f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        }
        // Paths are added in the order foot, tip line, circle. points[1] is the foot's middle
        // point in both branches, so the tip line always ends there.
        geometry.Add2(GeometryPath.FromPoints(points, false));
        geometry.Add2(GeometryPath.FromLine(tip, points[1]));
        ArcGeometry arc = new ArcGeometry(circleBounds, 0.0, 360.0);
        circlePath.AppendCurves(arc);
        geometry.Add2(circlePath);
        return 0.15f * size;
    }

    /// <summary>
    /// A stem line runs from the tip along the axis, a bar crosses it 0.04·size back, and a circle
    /// 0.07·size across sits beyond the stem. For a start arrow the stem reaches 0.07·size and the
    /// circle spans 0.07 to 0.14·size. For an end arrow the stem reaches 0.075·size and the circle
    /// spans 0.09 to 0.16·size. Returns 0.145·size in both cases.
    /// </summary>
    private static float DrawBarWithCircle(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath circlePath = new GeometryPath();
        RectangleF circleBounds;
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(tip, new PointF(tip.X + 0.07f * size, tip.Y)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.04f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.04f * size, tip.Y - 0.04f * size)));
            circleBounds = new RectangleF(new PointF(tip.X + 0.07f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(tip, new PointF(tip.X - 0.075f * size, tip.Y)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.04f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.04f * size, tip.Y - 0.04f * size)));
            circleBounds = new RectangleF(new PointF(tip.X - 0.16f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        }
        ArcGeometry arc = new ArcGeometry(circleBounds, 0.0, 360.0);
        circlePath.AppendCurves(arc);
        geometry.Add2(circlePath);
        return 0.145f * size;
    }

    /// <summary>
    /// An outlined circle of radius 0.035·size centred on the tip, then one bar 0.07·size back from
    /// the tip. That puts the bar 0.035·size beyond the circle's edge. Returns 0.05·size.
    /// </summary>
    private static float DrawCircleWithBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath path = new GeometryPath();
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.035f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        ArcGeometry arc = new ArcGeometry(bounds, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.Add2(path);
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.07f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.07f * size, tip.Y - 0.04f * size)));
        }
        return 0.05f * size;
    }

    /// <summary>
    /// Same circle as DrawCircleWithBar, with bars at 0.07 and 0.105·size back. Returns 0.05·size,
    /// the same as the single-bar version.
    /// </summary>
    private static float DrawCircleWithDoubleBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath path = new GeometryPath();
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.035f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        ArcGeometry arc = new ArcGeometry(bounds, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.Add2(path);
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.105f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.105f * size, tip.Y - 0.04f * size)));
        }
        return 0.05f * size;
    }

    /// <summary>
    /// Same circle, with bars at 0.07, 0.105 and 0.14·size back. Returns 0.05·size regardless of
    /// bar count.
    /// </summary>
    private static float DrawCircleWithTripleBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath path = new GeometryPath();
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.035f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        ArcGeometry arc = new ArcGeometry(bounds, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.Add2(path);
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.105f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.14f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.14f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.105f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.14f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.14f * size, tip.Y - 0.04f * size)));
        }
        return 0.05f * size;
    }

    /// <summary>
    /// The circle of radius 0.035·size centred on the tip is added first. A five-point diamond
    /// follows, passed with true, with its near vertex at 0.05·size, side corners at 0.15·size
    /// (±0.05 across) and far vertex at 0.25·size. That leaves a 0.015·size gap after the circle.
    /// Returns 0.25·size.
    /// </summary>
    private static float DrawCircleWithDiamond(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] forwardPoints;
        PointF[] diamondPoints;
        GeometryPath circlePath = new GeometryPath();
        RectangleF circleBounds = new RectangleF(new PointF(tip.X - 0.035f * size, tip.Y - 0.035f * size), new SizeF(0.07f * size, 0.07f * size));
        ArcGeometry arc = new ArcGeometry(circleBounds, 0.0, 360.0);
        circlePath.AppendCurves(arc);
        geometry.Add2(circlePath);
        if (atStart)
        {
            // The start diamond is built in a temporary array and then assigned; the end branch
            // fills diamondPoints directly. Only the signs of the X offsets differ.
            forwardPoints = new PointF[5];
            forwardPoints[0] = new PointF(tip.X + 0.15f * size, tip.Y - 0.05f * size);
            forwardPoints[1] = new PointF(tip.X + 0.05f * size, tip.Y);
            forwardPoints[2] = new PointF(tip.X + 0.15f * size, tip.Y + 0.05f * size);
            forwardPoints[3] = new PointF(tip.X + 0.25f * size, tip.Y);
            forwardPoints[4] = new PointF(tip.X + 0.15f * size, tip.Y - 0.05f * size);
            diamondPoints = forwardPoints;
        }
        else
        {
            diamondPoints = new PointF[5];
            diamondPoints[0] = new PointF(tip.X - 0.15f * size, tip.Y - 0.05f * size);
            diamondPoints[1] = new PointF(tip.X - 0.05f * size, tip.Y);
            diamondPoints[2] = new PointF(tip.X - 0.15f * size, tip.Y + 0.05f * size);
            diamondPoints[3] = new PointF(tip.X - 0.25f * size, tip.Y);
            diamondPoints[4] = new PointF(tip.X - 0.15f * size, tip.Y - 0.05f * size);
        }
        geometry.Add2(GeometryPath.FromPoints(diamondPoints, true));
        return 0.25f * size;
    }

    /// <summary>
    /// A circle of radius 0.03·size centred on the tip and one bar 0.07·size back, then the owner's
    /// brush. Returns 0.
    /// </summary>
    private static float DrawFilledCircleWithBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath path = new GeometryPath();
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.03f * size, tip.Y - 0.03f * size), new SizeF(0.06f * size, 0.06f * size));
        ArcGeometry arc = new ArcGeometry(bounds, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.Add2(path);
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.07f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.07f * size, tip.Y - 0.04f * size)));
        }
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Same filled circle as DrawFilledCircleWithBar, with bars at 0.07 and 0.105·size back, then
    /// the brush. Returns 0.
    /// </summary>
    private static float DrawFilledCircleWithDoubleBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath path = new GeometryPath();
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.03f * size, tip.Y - 0.03f * size), new SizeF(0.06f * size, 0.06f * size));
        ArcGeometry arc = new ArcGeometry(bounds, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.Add2(path);
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.105f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.105f * size, tip.Y - 0.04f * size)));
        }
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// Same filled circle with three bars at 0.07, 0.105 and 0.14·size back, then the brush.
    /// Returns 0.
    /// </summary>
    private static float DrawFilledCircleWithTripleBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath path = new GeometryPath();
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.03f * size, tip.Y - 0.03f * size), new SizeF(0.06f * size, 0.06f * size));
        ArcGeometry arc = new ArcGeometry(bounds, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.Add2(path);
        if (atStart)
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.105f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.14f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.14f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.07f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.07f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.105f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.105f * size, tip.Y - 0.04f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.14f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.14f * size, tip.Y - 0.04f * size)));
        }
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0f;
    }

    /// <summary>
    /// A circle of radius 0.03·size, then a diamond built from four separate FromLine segments. Its
    /// near vertex is at 0.04·size, 0.01·size past the circle's edge; side corners are at 0.14·size
    /// (±0.05 across) and the far vertex at 0.24·size. The brush is set last and the result is
    /// 0.24·size.
    /// </summary>
    private static float DrawFilledCircleWithDiamond(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        GeometryPath path = new GeometryPath();
        RectangleF bounds = new RectangleF(new PointF(tip.X - 0.03f * size, tip.Y - 0.03f * size), new SizeF(0.06f * size, 0.06f * size));
        ArcGeometry arc = new ArcGeometry(bounds, 0.0, 360.0);
        path.AppendCurves(arc);
        geometry.Add2(path);
        if (atStart)
        {
            // The four segments run from the upper corner to the near vertex, to the lower corner,
            // to the far vertex and back to the upper corner. Each shares its end point with the
            // next one's start.
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.14f * size, tip.Y - 0.05f * size), new PointF(tip.X + 0.04f * size, tip.Y)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.04f * size, tip.Y), new PointF(tip.X + 0.14f * size, tip.Y + 0.05f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.14f * size, tip.Y + 0.05f * size), new PointF(tip.X + 0.24f * size, tip.Y)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.24f * size, tip.Y), new PointF(tip.X + 0.14f * size, tip.Y - 0.05f * size)));
        }
        else
        {
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.14f * size, tip.Y - 0.05f * size), new PointF(tip.X - 0.04f * size, tip.Y)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.04f * size, tip.Y), new PointF(tip.X - 0.14f * size, tip.Y + 0.05f * size)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.14f * size, tip.Y + 0.05f * size), new PointF(tip.X - 0.24f * size, tip.Y)));
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.24f * size, tip.Y), new PointF(tip.X - 0.14f * size, tip.Y - 0.05f * size)));
        }
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0.24f * size;
    }

    /// <summary>
    /// A near triangle with its point on the tip and corners 0.1·size back, plus a far triangle
    /// with its point at 0.12·size and corners at 0.22·size. That leaves a 0.02·size gap between
    /// them. Both are passed with true, then the brush is set. Returns 0.22·size, the far corners'
    /// depth.
    /// </summary>
    private static float DrawDoubleFilledArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] nearStart;
        PointF[] farStart;
        PointF[] nearEnd;
        PointF[] farEnd;
        PointF[] farArrow;
        PointF[] nearArrow;
        if (atStart)
        {
            nearStart = new PointF[3];
            nearStart[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            nearStart[1] = tip;
            nearStart[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            farStart = new PointF[3];
            farStart[0] = new PointF(tip.X + 0.22f * size, tip.Y - 0.05f * size);
            farStart[1] = new PointF(tip.X + 0.12f * size, tip.Y);
            farStart[2] = new PointF(tip.X + 0.22f * size, tip.Y + 0.05f * size);
            farArrow = farStart;
            nearArrow = nearStart;
        }
        else
        {
            nearEnd = new PointF[3];
            nearEnd[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            nearEnd[1] = tip;
            nearEnd[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            nearArrow = nearEnd;
            farEnd = new PointF[3];
            farEnd[0] = new PointF(tip.X - 0.22f * size, tip.Y - 0.05f * size);
            farEnd[1] = new PointF(tip.X - 0.12f * size, tip.Y);
            farEnd[2] = new PointF(tip.X - 0.22f * size, tip.Y + 0.05f * size);
            farArrow = farEnd;
        }
        // The near arrow is added before the far one in both branches, even though the start
        // branch assigns farArrow first.
        geometry.Add2(GeometryPath.FromPoints(nearArrow, true));
        geometry.Add2(GeometryPath.FromPoints(farArrow, true));
        geometry.SetGeometryTarget(geometry.GetOwner3().GetBrush());
        return 0.22f * size;
    }

    /// <summary>
    /// Same two triangles as DrawDoubleFilledArrow, passed with true but with no brush call.
    /// Returns 0.22·size.
    /// </summary>
    private static float DrawDoubleClosedArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] nearStart;
        PointF[] farStart;
        PointF[] nearEnd;
        PointF[] farEnd;
        PointF[] farArrow;
        PointF[] nearArrow;
        if (atStart)
        {
            nearStart = new PointF[3];
            nearStart[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            nearStart[1] = tip;
            nearStart[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            farStart = new PointF[3];
            farStart[0] = new PointF(tip.X + 0.22f * size, tip.Y - 0.05f * size);
            farStart[1] = new PointF(tip.X + 0.12f * size, tip.Y);
            farStart[2] = new PointF(tip.X + 0.22f * size, tip.Y + 0.05f * size);
            farArrow = farStart;
            nearArrow = nearStart;
        }
        else
        {
            nearEnd = new PointF[3];
            nearEnd[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            nearEnd[1] = tip;
            nearEnd[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            nearArrow = nearEnd;
            farEnd = new PointF[3];
            farEnd[0] = new PointF(tip.X - 0.22f * size, tip.Y - 0.05f * size);
            farEnd[1] = new PointF(tip.X - 0.12f * size, tip.Y);
            farEnd[2] = new PointF(tip.X - 0.22f * size, tip.Y + 0.05f * size);
            farArrow = farEnd;
        }
        geometry.Add2(GeometryPath.FromPoints(nearArrow, true));
        geometry.Add2(GeometryPath.FromPoints(farArrow, true));
        return 0.22f * size;
    }

    /// <summary>
    /// Two open triangles. The far one's point sits at 0.1·size, the same X as the near one's back
    /// corners, and its corners are at 0.2·size, so the two touch on the axis line. Returns 0.
    /// </summary>
    private static float DrawDoubleOpenArrow(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] nearStart;
        PointF[] farStart;
        PointF[] nearEnd;
        PointF[] farEnd;
        PointF[] farArrow;
        PointF[] nearArrow;
        if (atStart)
        {
            nearStart = new PointF[3];
            nearStart[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            nearStart[1] = tip;
            nearStart[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            farStart = new PointF[3];
            farStart[0] = new PointF(tip.X + 0.2f * size, tip.Y - 0.05f * size);
            farStart[1] = new PointF(tip.X + 0.1f * size, tip.Y);
            farStart[2] = new PointF(tip.X + 0.2f * size, tip.Y + 0.05f * size);
            farArrow = farStart;
            nearArrow = nearStart;
        }
        else
        {
            nearEnd = new PointF[3];
            nearEnd[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            nearEnd[1] = tip;
            nearEnd[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            nearArrow = nearEnd;
            farEnd = new PointF[3];
            farEnd[0] = new PointF(tip.X - 0.2f * size, tip.Y - 0.05f * size);
            farEnd[1] = new PointF(tip.X - 0.1f * size, tip.Y);
            farEnd[2] = new PointF(tip.X - 0.2f * size, tip.Y + 0.05f * size);
            farArrow = farEnd;
        }
        geometry.Add2(GeometryPath.FromPoints(nearArrow, false));
        geometry.Add2(GeometryPath.FromPoints(farArrow, false));
        return 0f;
    }

    /// <summary>
    /// An open triangle with corners 0.1·size back, and a bar 0.14·size back, 0.04·size beyond
    /// those corners. The bar is added before the arrow. Returns 0.
    /// </summary>
    private static float DrawOpenArrowWithBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] points;
        if (atStart)
        {
            PointF[] arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            points = arrowPoints;
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.14f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.14f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            PointF[] arrowPoints = new PointF[3];
            arrowPoints[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            arrowPoints[1] = tip;
            arrowPoints[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            points = arrowPoints;
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.14f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.14f * size, tip.Y - 0.04f * size)));
        }
        geometry.Add2(GeometryPath.FromPoints(points, false));
        return 0f;
    }

    /// <summary>
    /// The two open triangles of DrawDoubleOpenArrow plus a bar 0.24·size back, 0.04·size beyond
    /// the far corners at 0.2·size. The bar is added first, then the near and far arrows. Returns
    /// 0.
    /// </summary>
    private static float DrawDoubleOpenArrowWithBar(ShapeGeometry geometry, PointF tip, float size, bool atStart)
    {
        PointF[] nearStart;
        PointF[] farStart;
        PointF[] nearEnd;
        PointF[] farEnd;
        PointF[] farArrow;
        PointF[] nearArrow;
        if (atStart)
        {
            nearStart = new PointF[3];
            nearStart[0] = new PointF(tip.X + 0.1f * size, tip.Y - 0.05f * size);
            nearStart[1] = tip;
            nearStart[2] = new PointF(tip.X + 0.1f * size, tip.Y + 0.05f * size);
            farStart = new PointF[3];
            farStart[0] = new PointF(tip.X + 0.2f * size, tip.Y - 0.05f * size);
            farStart[1] = new PointF(tip.X + 0.1f * size, tip.Y);
            farStart[2] = new PointF(tip.X + 0.2f * size, tip.Y + 0.05f * size);
            farArrow = farStart;
            nearArrow = nearStart;
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X + 0.24f * size, tip.Y + 0.04f * size), new PointF(tip.X + 0.24f * size, tip.Y - 0.04f * size)));
        }
        else
        {
            nearEnd = new PointF[3];
            nearEnd[0] = new PointF(tip.X - 0.1f * size, tip.Y - 0.05f * size);
            nearEnd[1] = tip;
            nearEnd[2] = new PointF(tip.X - 0.1f * size, tip.Y + 0.05f * size);
            nearArrow = nearEnd;
            farEnd = new PointF[3];
            farEnd[0] = new PointF(tip.X - 0.2f * size, tip.Y - 0.05f * size);
            farEnd[1] = new PointF(tip.X - 0.1f * size, tip.Y);
            farEnd[2] = new PointF(tip.X - 0.2f * size, tip.Y + 0.05f * size);
            farArrow = farEnd;
            geometry.Add2(GeometryPath.FromLine(new PointF(tip.X - 0.24f * size, tip.Y + 0.04f * size), new PointF(tip.X - 0.24f * size, tip.Y - 0.04f * size)));
        }
        geometry.Add2(GeometryPath.FromPoints(nearArrow, false));
        geometry.Add2(GeometryPath.FromPoints(farArrow, false));
        return 0f;
    }

    /// <summary>
    /// Maps the arrow size setting to a base factor: 0.43, 0.58, 1.2, 1.3, 2.3 or 4.3 for the named
    /// values, and 0.8 for any other value. It then divides by lineWidthScale. For example, Small
    /// with lineScale 2 gives 0.58 / 2 = 0.29, so DrawOpenArrow's corners land 0.05 × 0.29 = 0.0145
    /// from the tip.
    /// </summary>
    private static float GetSizeFactor(ArrowSizeValue arrowSize)
    {
        float factor;
        switch (arrowSize)
        {
            case ArrowSizeValue.VerySmall:
                factor = 0.43f;
                break;
            case ArrowSizeValue.Small:
                factor = 0.58f;
                break;
            case ArrowSizeValue.Large:
                factor = 1.2f;
                break;
            case ArrowSizeValue.ExtraLarge:
                factor = 1.3f;
                break;
            case ArrowSizeValue.Jumbo:
                factor = 2.3f;
                break;
            case ArrowSizeValue.Colossal:
                factor = 4.3f;
                break;
            default:
                factor = 0.8f;
                break;
        }
        // Reads the static field, so it depends on DrawArrowHead having stored lineScale first. A
        // larger lineScale makes every decoration smaller: Jumbo gives 2.3 with lineScale 1, but
        // 1.15 with lineScale 2.
        return factor / lineWidthScale;
    }
}
