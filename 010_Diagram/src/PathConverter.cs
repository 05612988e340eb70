/*
 * Turns a GDI+ GraphicsPath into a ShapeGeometry by walking its subpaths with a
 * GraphicsPathIterator. Each subpath becomes one GeometryPath. Within it, a run of line points
 * becomes a single point-list segment, and a run of Bezier points becomes one segment per cubic
 * curve, all converted from pixels. A null or empty path yields an empty geometry, and unknown
 * point types throw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathConverter
{
    public PathConverter()
    {
    }

    internal static ShapeGeometry Convert(GraphicsPath graphicsPath)
    {
        if (graphicsPath == null || graphicsPath.PointCount == 0)
        {
            return new ShapeGeometry();
        }

        // Points are read once and then indexed by the ranges the iterator reports.
        PointF[] points = graphicsPath.PathPoints;
        ShapeGeometry geometry = new ShapeGeometry();
        using (GraphicsPathIterator iterator = new GraphicsPathIterator(graphicsPath))
        {
        int subpathStart, subpathEnd;
        bool isClosed;
        while (iterator.NextSubpath(out subpathStart, out subpathEnd, out isClosed) > 0)
        {
            GeometryPath path = new GeometryPath();
            // Starts open and is marked closed as each type run is processed, whenever the
            // subpath's closed flag is set.
            path.Closed(false);
            geometry.Add2(path);

            byte pathType;
            int typeStart, typeEnd;
            // Type values follow GDI+ PathPointType: 0 is start, 1 is line, 3 is Bezier. A start
            // run adds no segment.
            while (iterator.NextPathType(out pathType, out typeStart, out typeEnd) > 0)
            {
                if (pathType == 1)
                {
                    // Two floats per point over the inclusive range, so points 4 to 7 give 8
                    // coordinates.
                    float[] coordinates = new float[((typeEnd - typeStart) + 1) * 2];
                    int coordinateIndex = 0;
                    for (int pointIndex = typeStart; pointIndex <= typeEnd; pointIndex++)
                    {
                        coordinates[coordinateIndex++] = (float)UnitConverter2.PixelsToPoints((double)points[pointIndex].X);
                        coordinates[coordinateIndex++] = (float)UnitConverter2.PixelsToPoints((double)points[pointIndex].Y);
                    }

                    PointPath polyline = new PointPath(coordinates);
                    path.Add2(polyline);
                }
                else if (pathType == 3)
                {
                    // Cubic curves span 3n+1 points, so end minus start must be a multiple of 3.
                    // For example, points 0 to 6 give two curves, starting at 0 and at 3.
                    if ((typeEnd - typeStart) % 3 != 0)
                    {
                        throw new Exception(StringTable.GetString2(-231399333));
                    }

                    // Each curve starts on the previous curve's end point. Bezier coordinates are
                    // converted from pixels and then divided by 72.
                    for (int index = typeStart; index < typeEnd; index += 3)
                    {
                        BezierSegment bezier = new BezierSegment();
                        bezier.SetStartPoint(new PointF((float)UnitConverter2.PixelsToPoints((double)points[index].X) / 72f, (float)UnitConverter2.PixelsToPoints((double)points[index].Y) / 72f));
                        bezier.SetControl1(new PointF((float)UnitConverter2.PixelsToPoints((double)points[index + 1].X) / 72f, (float)UnitConverter2.PixelsToPoints((double)points[index + 1].Y) / 72f));
                        bezier.SetControl2(new PointF((float)UnitConverter2.PixelsToPoints((double)points[index + 2].X) / 72f, (float)UnitConverter2.PixelsToPoints((double)points[index + 2].Y) / 72f));
                        bezier.SetEndPoint(new PointF((float)UnitConverter2.PixelsToPoints((double)points[index + 3].X) / 72f, (float)UnitConverter2.PixelsToPoints((double)points[index + 3].Y) / 72f));
                        path.Add2(new BezierSegment2(bezier));
                    }
                }
                else if (pathType != 0)
                {
                    // Any other type value throws, with the number appended to the message.
                    throw new NotImplementedException(StringTable.GetString2(-231399386) + pathType.ToString());
                }

                if (isClosed)
                {
                    path.Closed(true);
                }
            }
        }
        }

        return geometry;
    }
}
