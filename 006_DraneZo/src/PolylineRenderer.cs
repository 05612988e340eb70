/*
 * Splits the source's point array into consecutive pairs and builds one line segment per pair,
 * passing each segment through gmwq().
 */
using System.Drawing;

internal sealed class PolylineRenderer : RendererBase
{
    protected override void RenderSegments()
    {
        PointSource source = gmwp() as PointSource;

        PointF[] points = source.cpgk();
        // Pairs don't overlap, so five points give two segments and the odd last point is dropped.
        int segmentCount = points.Length / 2;

        for (int index = 0; index < segmentCount; index++)
        {
            //add line
            var segmentPoints = new PointF[] { points[index * 2],
                points[index * 2 + 1]
            };

            var segment = LineSegment.anud(segmentPoints, false);
            segment.__n043d88b6757be692cc75442b(gmwq().deze());
            gmwq().__nc0d084f8c1d8760315fa183c(segment);
        }
    }
}
