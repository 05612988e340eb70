/*
 * Builds lists of path segments: a full circle from four arcs, a rectangle with optional
 * elliptical corners, and a dispatcher that chooses the builder for a shape element by its runtime
 * type. Coordinates are absolute, and every arc uses rotation 0, large-arc false and sweep true. A
 * private extension reads an attribute through a resolver and falls back to a default text.
 */
using System.Collections.Generic;

internal static partial class GeometryFactory3
{
    public static List<PathSeg> CreateHandles(float centerX, float centerY, float radius)
    {
        // Starts at the rightmost point and visits (cx, cy+r), (cx-r, cy), (cx, cy-r) and then the
        // start again, one quarter arc each; no ClosePathSegment is added.
        List<PathSeg> segments = new List<PathSeg>();
        segments.Add(new MoveToAbsSegment(centerX + radius, centerY));
        segments.Add(new ArcAbsPathSegment(centerX, centerY + radius, radius, radius, 0f, false, true));
        segments.Add(new ArcAbsPathSegment(centerX - radius, centerY, radius, radius, 0f, false, true));
        segments.Add(new ArcAbsPathSegment(centerX, centerY - radius, radius, radius, 0f, false, true));
        segments.Add(new ArcAbsPathSegment(centerX + radius, centerY, radius, radius, 0f, false, true));
        return segments;
    }

    public static List<PathSeg> CreateRoundedRect(float x, float y, float width, float height, float radiusX, float radiusY)
    {
        // Corners are drawn only when both radii are positive, and with zero radii the straight
        // edges meet at the corners. For x=0, y=0, width=10, height=6, radiusX=2, radiusY=1, the
        // path runs (2,0) to (8,0), arcs to (10,1), goes down to (10,5), arcs to (8,6), runs to
        // (2,6), arcs to (0,5), goes up to (0,1), arcs to (2,0), then closes.
        bool rounded = radiusX > 0f && radiusY > 0f;
        List<PathSeg> segments = new List<PathSeg>();
        segments.Add(new MoveToAbsSegment(x + radiusX, y));
        segments.Add(new SVGPathSegLinetoHorizontalAbs(x + width - radiusX));
        if (rounded)
        {
            segments.Add(new ArcAbsPathSegment(x + width, y + radiusY, radiusX, radiusY, 0f, false, true));
        }
        segments.Add(new VerticalLinetoSegment(y + height - radiusY));
        if (rounded)
        {
            segments.Add(new ArcAbsPathSegment(x + width - radiusX, y + height, radiusX, radiusY, 0f, false, true));
        }
        segments.Add(new SVGPathSegLinetoHorizontalAbs(x + radiusX));
        if (rounded)
        {
            segments.Add(new ArcAbsPathSegment(x, y + height - radiusY, radiusX, radiusY, 0f, false, true));
        }
        segments.Add(new VerticalLinetoSegment(y + radiusY));
        if (rounded)
        {
            segments.Add(new ArcAbsPathSegment(x + radiusX, y, radiusX, radiusY, 0f, false, true));
        }
        segments.Add(new ClosePathSegment());
        return segments;
    }

    public static List<PathSeg> CreateGeometry(SvgPathElement2 element)
    {
        // Type checks run in this order and the first match wins; any other element yields an
        // empty list, not null.
        SvgRectElement rect = element as SvgRectElement;
        if (rect != null)
        {
            return CreateGeometry(rect);
        }
        PolylineElement polyline = element as PolylineElement;
        if (polyline != null)
        {
            return CreateGeometry(polyline);
        }
        SvgCircleElement circle = element as SvgCircleElement;
        if (circle != null)
        {
            return CreateGeometry(circle);
        }
        SvgEllipseElement ellipse = element as SvgEllipseElement;
        if (ellipse != null)
        {
            return CreateGeometry(ellipse);
        }
        SvgPolygonElement polygon = element as SvgPolygonElement;
        if (polygon != null)
        {
            return CreateGeometry(polygon);
        }
        SvgPathElement path = element as SvgPathElement;
        if (path != null)
        {
            return CreateGeometry(path);
        }
        SVGLineElement line = element as SVGLineElement;
        if (line != null)
        {
            return CreateGeometry(line);
        }
        return new List<PathSeg>();
    }

    private static T GetAttributeValue<T>(this SvgElement element, string name, DocumentSession2 session, IResolver4<T> resolver, string defaultValue)
    {
        DomAttribute attribute = element.Attributes[name];
        string value = attribute != null && attribute.Value != null ? attribute.Value : defaultValue;
        try
        {
            // A missing attribute or null value has already become defaultValue. These two
            // exception kinds are swallowed and the default is resolved instead, and a failure
            // there propagates to the caller.
            return resolver.Resolve(session, value);
        }
        catch (MessageCarryingException)
        {
        }
        catch (DomException)
        {
        }
        return resolver.Resolve(session, defaultValue);
    }
}
