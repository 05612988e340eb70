/*
 * Turns a 1bpp bitmap into polygon outlines. TraceOutline copies the pixels into a bool grid, and
 * BuildOutlines walks the unit-length boundary edges of set pixels into closed loops. Each loop's
 * corner points are offset, shifted and scaled into both a GraphicsPath and the point list reached
 * through metrics. The built path is kept in a field, so GetPath returns the last traced result,
 * or null before any trace.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

internal sealed class ShapeOutliner
{
    private GraphicsPath path;
    private GlyphMetrics metrics;
    private double scaleX;
    private double scaleY;

    internal ShapeOutliner(GlyphMetrics metrics, double scaleX, double scaleY)
    {
        this.metrics = metrics;
        this.scaleX = scaleX;
        this.scaleY = scaleY;
    }

    public GraphicsPath GetPath() { return path; }

    public GraphicsPath TraceOutline(Bitmap srcBitmap, short shiftX, short shiftY)
    {
        if (srcBitmap == null) throw new ArgumentNullException(StringTable5.Lookup(-844228737));
        if (srcBitmap.PixelFormat != PixelFormat.Format1bppIndexed) throw new ArgumentException(StringTable5.Lookup(-844228860), StringTable5.Lookup(-844228830));
        var width = (short)srcBitmap.Width;
        var height = (short)srcBitmap.Height;
        var pixels = new bool[width, height];
        var bitmapData = srcBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
        try
        {
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    pixels[x, y] = IsPixelSet(bitmapData, x, y);
                }
            }
        }
        finally
        {
            srcBitmap.UnlockBits(bitmapData);
        }
        var outlines = BuildOutlines(pixels);
        path = new GraphicsPath();
        // Alternate (even-odd) filling makes a loop nested inside another, such as the loop around
        // a hole, cut that area out.
        path.FillMode = FillMode.Alternate;

        foreach (List<Point> outline in outlines)
        {
            if (outline.Count <= 2)
            {
                continue;
            }

            PointF[] points = outline.Select((Point p) => new PointF(p.X, p.Y)).ToArray();
            // Each corner gets half a pixel added, then shiftX is added to X but shiftY is
            // subtracted from Y, before scaling. For example, corner (2, 3) with shift (1, 1) and
            // both scales 2 gives (7, 5).
            float offset = 0.5f;
            if (points.Length <= 2)
            {
                continue;
            }

            PointF[] scaled = new PointF[points.Length];
            // The metrics list receives a FieldMember for the first point, a Point2D for each
            // following point and a closing Point2D3 that repeats the first. So n corners yield n
            // + 1 entries, while the path polygon closes itself from n.
            metrics.__n0a7a477d63b636832ec8d7dd().ecvq().Add(new FieldMember((points[0].X + offset + shiftX) * scaleX, (points[0].Y + offset - shiftY) * scaleY));
            scaled[0] = new PointF((float)((points[0].X + offset + shiftX) * scaleX), (float)((points[0].Y + offset - shiftY) * scaleY));
            for (int i = 1; i < points.Length; i++)
            {
                metrics.__n0a7a477d63b636832ec8d7dd().ecvq().Add(new Point2D((points[i].X + offset + shiftX) * scaleX, (points[i].Y + offset - shiftY) * scaleY));
                scaled[i] = new PointF((float)((points[i].X + offset + shiftX) * scaleX), (float)((points[i].Y + offset - shiftY) * scaleY));
            }
            metrics.__n0a7a477d63b636832ec8d7dd().ecvq().Add(new Point2D3((points[0].X + offset + shiftX) * scaleX, (points[0].Y + offset - shiftY) * scaleY));
            path.AddPolygon(scaled);
        }
        return path;
    }

    /// <summary>
    /// Every set pixel contributes one edge for each side whose neighbour is empty or off the grid.
    /// Edges are directed so that, with y pointing down, each pixel is traversed clockwise; a lone
    /// pixel at (0, 0) yields (0,0) to (1,0) to (1,1) to (0,1) and back. Sides shared by two set
    /// pixels emit nothing.
    /// </summary>
    private List<List<Point>> BuildOutlines(bool[,] shapePixels)
    {
        int width = shapePixels.GetLength(0);
        int height = shapePixels.GetLength(1);
        var edges = new List<Edge>();
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (shapePixels[x, y])
                {
                    if (!IsFilled(x, y - 1))
                    {
                        edges.Add(new Edge(new Point(x, y), new Point(x + 1, y)));
                    }

                    if (!IsFilled(x + 1, y))
                    {
                        edges.Add(new Edge(new Point(x + 1, y), new Point(x + 1, y + 1)));
                    }

                    if (!IsFilled(x, y + 1))
                    {
                        edges.Add(new Edge(new Point(x + 1, y + 1), new Point(x, y + 1)));
                    }

                    if (!IsFilled(x - 1, y))
                    {
                        edges.Add(new Edge(new Point(x, y + 1), new Point(x, y)));
                    }
                }
            }
        }
        // Edges are indexed by start corner. A corner where two pixels touch only diagonally has
        // two outgoing edges.
        var edgesByStart = new Dictionary<Point, List<Edge>>();
        foreach (Edge item in edges)
        {
            if (!edgesByStart.ContainsKey(item.start))
            {
                edgesByStart[item.start] = new List<Edge>();
            }

            edgesByStart[item.start].Add(item);
        }
        var visited = new HashSet<Edge>(new EdgeComparer());
        var outlines = new List<List<Point>>();
        // Each unvisited edge starts a walk. The walk follows an unvisited edge leaving the
        // current end until it returns to the origin or finds none, so every edge joins at most
        // one loop. Only start corners are recorded, so the first point is not repeated at the
        // end.
        foreach (var first in edges)
        {
            if (visited.Contains(first))
            {
                continue;
            }

            var outline = new List<Point>();
            var edge = first;
            var origin = edge.start;
            do
            {
                visited.Add(edge);
                outline.Add(edge.start);
                var endPoint = edge.end;
                if (!edgesByStart.ContainsKey(endPoint))
                {
                    break;
                }

                var candidates = edgesByStart[endPoint];
                // The first unvisited candidate in scan order wins, which decides how loops split
                // at diagonal touch points.
                Edge? next = null;
                foreach (var candidate in candidates)
                {
                    if (!visited.Contains(candidate))
                    {
                        next = candidate;
                        break;
                    }
                }
                if (!next.HasValue)
                {
                    break;
                }

                edge = next.Value;
            }
            while (edge.start != origin);
            if (outline.Count > 2)
            {
                outlines.Add(outline);
            }
        }
        return outlines;

        // Positions outside the grid count as empty, so pixels on the bitmap border still get
        // boundary edges.
        bool IsFilled(int px, int py)
        {
            if (px < 0 || py < 0 || px >= width || py >= height)
            {
                return false;
            }
            return shapePixels[px, py];
        }
    }

    private bool IsPixelSet(BitmapData data, int x, int y)
    {
        int stride = data.Stride;
        // 1bpp rows pack eight pixels per byte, most significant bit first, and rows are Stride
        // bytes apart; x = 10 reads byte 1 of the row with mask 1 << 5. A clear bit, which is
        // palette index 0, counts as a set pixel.
        int offset = y * stride + x / 8;
        int bit = 7 - x % 8;
        return (Marshal.ReadByte(data.Scan0, offset) & (1 << bit)) == 0;
    }

    private byte ReadByteAt(BitmapData pixelData, int column)
    {
        var buffer = new byte[1];
        Marshal.Copy(new IntPtr((long)pixelData.Scan0 + (long)column), buffer, 0, 1);
        return buffer[0];
    }

    private struct Edge
    {
        public Point start;
        public Point end;

        public Edge(Point start, Point end)
        {
            this.start = start;
            this.end = end;
        }
    }

    private sealed class EdgeComparer : IEqualityComparer<Edge>
    {
        public bool Equals(Edge x, Edge y) { return x.start == y.start && x.end == y.end; }
        /// <summary>
        /// XOR of the corner hashes gives an edge and its reverse the same hash, but Equals still
        /// tells them apart by direction.
        /// </summary>
        public int GetHashCode(Edge edge) { return edge.start.GetHashCode() ^ edge.end.GetHashCode(); }
    }
}
