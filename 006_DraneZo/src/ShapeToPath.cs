/*
 * Turns SVG shape elements into lists of path segments. ConvertToPath picks an overload by the
 * element's runtime type and reads the element's animated values, or base values for lines. It
 * builds the segments itself or through the circle and rounded-rectangle helpers, while path
 * elements hand back their own segment list. Each shape is traced from a move segment with arcs or
 * lines, and only rectangles and polygons with at least two points are closed.
 */
using System;
using System.Collections.Generic;

internal static class ShapeToPath
{
    /// <summary>
    /// Traces the circle as four quarter arcs of radius r with the small-arc and sweep flags. It
    /// starts at the rightmost point, passes the bottom, left and top points in turn and returns to
    /// the start; no close segment is added.
    /// </summary>
    public static PathData CreateCirclePath(Single x, Single y, Single radius)
    {
        var parsedPoints = new List<PathSegment>();

        var pathCommand = new MoveSegment(x + radius, y);
        parsedPoints.Add(pathCommand);
        parsedPoints.Add(new ArcSegment(x, y + radius, radius, radius, 0f, false, true));
        parsedPoints.Add(new ArcSegment(x - radius, y, radius, radius, 0f, false, true));
        parsedPoints.Add(new ArcSegment(x, y - radius, radius, radius, 0f, false, true));
        parsedPoints.Add(new ArcSegment(x + radius, y, radius, radius, 0f, false, true));

        var rawPath = new PathData(parsedPoints);
        return rawPath;
    }

    public static PathData CreateRoundedRectPath(Single x, Single y, Single normalWidth, Single normalHeight,
        Single arcX, Single arcY)
    {
        // Corner radii are clamped to half the side, so width 10, height 4, rx 8 and ry 3 yield
        // arcX 5 and arcY 2.
        arcX = Math.Min(arcX, normalWidth / 2f);
        arcY = Math.Min(arcY, normalHeight / 2f);
        // If either radius is zero or negative, both become zero and the four corner arcs are
        // skipped, leaving a plain rectangle.
        var hasPerimeterRadius = arcX > 0 && arcY > 0;
        if (!hasPerimeterRadius)
        {
            arcX = 0f;
            arcY = 0f;
        }

        var parsedPoints = new List<PathSegment>();

        // Starts just right of the top-left corner and runs along the top, right, bottom and left
        // edges, each followed by its corner arc when radii are present. The horizontal and
        // vertical segments carry only the coordinate that changes.
        var pathCommand = new MoveSegment(x + arcX, y);
        parsedPoints.Add(pathCommand);
        parsedPoints.Add(new HorizontalLineSegment(x + normalWidth - arcX));
        if (hasPerimeterRadius)
        {
            parsedPoints.Add(new ArcSegment(x + normalWidth, y + arcY, arcX, arcY, 0f, false, true));
        }
        parsedPoints.Add(new VerticalLineSegment(y + normalHeight - arcY));
        if (hasPerimeterRadius)
        {
            parsedPoints.Add(new ArcSegment(x + normalWidth - arcX, y + normalHeight, arcX, arcY, 0f, false, true));
        }
        parsedPoints.Add(new HorizontalLineSegment(x + arcX));
        if (hasPerimeterRadius)
        {
            parsedPoints.Add(new ArcSegment(x, y + normalHeight - arcY, arcX, arcY, 0f, false, true));
        }
        parsedPoints.Add(new VerticalLineSegment(y + arcY));
        if (hasPerimeterRadius)
        {
            parsedPoints.Add(new ArcSegment(x + arcX, y, arcX, arcY, 0f, false, true));
        }
        parsedPoints.Add(new ClosePathSegment());

        var rawPath = new PathData(parsedPoints);
        return rawPath;
    }

    public static PathData ConvertToPath(ShapeNode item)
    {
        // The element is tested against each type in turn; a type not listed falls through to an
        // empty path.
        if (item is RectElement svgRectElement)
        {
            return ConvertToPath(svgRectElement);
        }
        if (item is PolylineElement svgPolylineElement)
        {
            return ConvertToPath(svgPolylineElement);
        }
        if (item is CircleElement svgCircleElement)
        {
            return ConvertToPath(svgCircleElement);
        }
        if (item is EllipseElement svgEllipseElement)
        {
            return ConvertToPath(svgEllipseElement);
        }
        if (item is PolygonElement svgPolygonElement)
        {
            return ConvertToPath(svgPolygonElement);
        }
        if (item is PathElement svgPathElement)
        {
            return ConvertToPath(svgPathElement);
        }
        if (item is LineElement svgLineElement)
        {
            return ConvertToPath(svgLineElement);
        }
        return new PathData(new List<PathSegment>());
    }

    public static PathData ConvertToPath(CircleElement circleElement)
    {
        var x = circleElement.Cx.AnimVal.Value;
        var y = circleElement.Cy.AnimVal.Value;
        var r = circleElement.R.AnimVal.Value;

        // Hands the centre and radius straight to the circle helper, so a zero radius still yields
        // four arc segments.
        return CreateCirclePath(x, y, r);
    }

    public static PathData ConvertToPath(RectElement rectElement)
    {
        var x = rectElement.X.AnimVal.Value;
        var y = rectElement.Y.AnimVal.Value;
        var width = rectElement.Width.AnimVal.Value;
        var height = rectElement.Height.AnimVal.Value;
        var rx = rectElement.Rx.AnimVal.Value;
        var ry = rectElement.Ry.AnimVal.Value;

        // Passes rx and ry unchecked; the helper does the clamping.
        return CreateRoundedRectPath(x, y, width, height, rx, ry);
    }

    public static PathData ConvertToPath(EllipseElement svgEllipseElement)
    {
        // Uses the same four-arc trace as a circle but with separate horizontal and vertical
        // radii, and unlike rectangles the radii are neither clamped nor checked.
        var cx = svgEllipseElement.Cx;
        var cy = svgEllipseElement.Cy;
        var rx = svgEllipseElement.Rx;
        var ry = svgEllipseElement.Ry;
        
        var parsedPoints = new List<PathSegment>();

        var pathCommand = new MoveSegment(cx.AnimVal.Value + rx.AnimVal.Value, cy.AnimVal.Value);
        parsedPoints.Add(pathCommand);
        parsedPoints.Add(new ArcSegment(cx.AnimVal.Value, cy.AnimVal.Value + ry.AnimVal.Value, rx.AnimVal.Value, ry.AnimVal.Value, 0f, false, true));
        parsedPoints.Add(new ArcSegment(cx.AnimVal.Value - rx.AnimVal.Value, cy.AnimVal.Value, rx.AnimVal.Value, ry.AnimVal.Value, 0f, false, true));
        parsedPoints.Add(new ArcSegment(cx.AnimVal.Value, cy.AnimVal.Value - ry.AnimVal.Value, rx.AnimVal.Value, ry.AnimVal.Value, 0f, false, true));
        parsedPoints.Add(new ArcSegment(cx.AnimVal.Value + rx.AnimVal.Value, cy.AnimVal.Value, rx.AnimVal.Value, ry.AnimVal.Value, 0f, false, true));

        var rawPath = new PathData(parsedPoints);
        return rawPath;
    }
    
    public static PathData ConvertToPath(PolylineElement parsedPolyline)
    {
        var parsedPoints = new List<PathSegment>();
        var generatedPoints = parsedPolyline.AnimatedPoints;
        // No points gives an empty path; otherwise the first point becomes a move and each later
        // one a straight line, and the path is left open.
        if (generatedPoints.Length == 0)
        {
            return new PathData(parsedPoints);
        }
        else
        {
            parsedPoints.Add(new MoveSegment(generatedPoints[0ul].X, generatedPoints[0ul].Y));
            for (var index = 1ul; index < generatedPoints.Length; index++)
            {
                parsedPoints.Add(new LineSegment(generatedPoints[index].X, generatedPoints[index].Y));
            }
        }
        
        return new PathData(parsedPoints);
    }

    public static PathData ConvertToPath(PathElement svgPathElement)
    {
        // Returns the element's animated segment list as it is, without building segments here.
        return svgPathElement.AnimatedPathSegList;
    }

    public static PathData ConvertToPath(LineElement svgLineElement)
    {
        var parsedPoints = new List<PathSegment>();
        // Reads base values, unlike the other shapes, which read animated values.
        parsedPoints.Add(new MoveSegment(svgLineElement.X1.BaseVal.Value, svgLineElement.Y1.BaseVal.Value));
        parsedPoints.Add(new LineSegment(svgLineElement.X2.BaseVal.Value, svgLineElement.Y2.BaseVal.Value));
        var rawPath = new PathData(parsedPoints);
        return rawPath;
    }

    public static PathData ConvertToPath(PolygonElement parsedPolygon)
    {
        var parsedPoints = new List<PathSegment>();
        var generatedPoints = parsedPolygon.AnimatedPoints;
        if (generatedPoints.Length == 0)
        {
            return new PathData(parsedPoints);
        }
        else
        {
            parsedPoints.Add(new MoveSegment(generatedPoints[0ul].X, generatedPoints[0ul].Y));
            for (var index = 1ul; index < generatedPoints.Length; index++)
            {
                parsedPoints.Add(new LineSegment(generatedPoints[index].X, generatedPoints[index].Y));
            }
        }

        // The close segment is added only when there are at least two points, so a single point
        // yields just a move.
        if (generatedPoints.Length > 1ul)
        {
            parsedPoints.Add(new ClosePathSegment());
        }
        
        return new PathData(parsedPoints);
    }
}
