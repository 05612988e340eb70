using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

/// <summary>
/// Represents a class to convert 1-bit image to graph path
/// </summary>
internal sealed class BitmapOutlineTracer
{
    private GraphicsPath path;
    private ShapeContainer container;
    private double scaleX, scaleY;

    /// <summary>
    /// Initializes a new instance of the <see cref="BitmapOutlineTracer"/> class.
    /// </summary>
    internal BitmapOutlineTracer(ShapeContainer wodImage, double wodMx, double wodMy)
    {
        this.container = wodImage;
        this.scaleX = wodMx;
        this.scaleY = wodMy;
    }
    /// <summary>
    /// Gets the graph path.
    /// </summary>
    /// <returns>The Graph Path object</returns>
    public GraphicsPath GetPath()
    {
        // This is null until BuildOutline has run.
        GraphicsPath wod = this.path;
        return wod;
    }
    /// <summary>
    /// Converts the specified image to graph path.
    /// </summary>
    /// <param name="wodImage">The image.</param>
    /// <param name="wodX">The x coordinate.</param>
    /// <param name="wodY">The y coordinate.</param>
    /// <returns>The Graph Path object</returns>
    /// <exception cref="System.ArgumentNullException">Thrown when image is null.</exception>
    /// <exception cref="System.ArgumentException">Thrown when image is not 1 BPP.</exception>
    public GraphicsPath BuildOutline(Bitmap wodImage, short wodX, short wodY)
    {
        // check for parameters
        if (wodImage == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581235705));
        }

        // check pixel format
        if (wodImage.PixelFormat != PixelFormat.Format1bppIndexed)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581235698), StringDecoder2.GetString(1581235628));
        }
        
        // get image dimension
        short width = (short)wodImage.Width;
        short height = (short)wodImage.Height;

        // create the array with all pixels
        bool[,] field = new bool[width, height];
        // process all pixels
        BitmapData data = wodImage.LockBits(
            new Rectangle(0, 0, width, height), 
            ImageLockMode.ReadOnly,
            PixelFormat.Format1bppIndexed);
        try {
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    field[x, y] = IsBitClear(data, x, y);
        } finally {
            // The bits are unlocked even if reading throws, so the bitmap stays usable.
            wodImage.UnlockBits(data);
        }
        // process the field
        List<List<Point>> points = TraceOutlines(field);
        // process all the found points
        this.path = new GraphicsPath();
        // Alternate fill leaves holes empty when an inner outline sits inside an outer one.
        this.path.FillMode = FillMode.Alternate;
        // Adding 0.5 moves each pixel-corner coordinate by half a pixel before the offset and
        // scale. Example: corner (3, 2) with wodX = 10, wodY = 4 and scale 2 becomes ((3.5 + 10) *
        // 2, (2.5 - 4) * 2) = (27, -3). The X offset is added and the Y offset is subtracted.
        float delta = 0.5f;
        foreach (List<Point> list in points)
        {
            if (list.Count > 2)
            {
                PointF[] basePoints = list.Select(point => new PointF(point.X, point.Y)).ToArray();
                if(basePoints.Length > 2)
                {
                    var targetPoints = new PointF[basePoints.Length];
                    // The first point is added as Point2D3, the middle points as Point2D2, and a
                    // closing copy of the first point as Point2D. Each point gets the same
                    // transform as targetPoints.
                    this.container.GetGeometry().fmga().Add(new Point2D3((basePoints[0].X + delta + wodX) * this.scaleX, (basePoints[0].Y + delta - wodY) * this.scaleY));
                    targetPoints[0] = new PointF((float)((basePoints[0].X + delta + wodX) * this.scaleX), (float)((basePoints[0].Y + delta - wodY) * this.scaleY));
                    for(int idx = 1; idx < basePoints.Length; ++idx)
                    {
                        this.container.GetGeometry().fmga().Add(new Point2D2((basePoints[idx].X + delta + wodX) * this.scaleX, (basePoints[idx].Y + delta - wodY) * this.scaleY));
                        targetPoints[idx] = new PointF((float)((basePoints[idx].X + delta + wodX) * this.scaleX), (float)((basePoints[idx].Y + delta - wodY) * this.scaleY));
                    }
                    this.container.GetGeometry().fmga().Add(new Point2D((basePoints[0].X + delta + wodX) * this.scaleX, (basePoints[0].Y + delta - wodY) * this.scaleY));
                    this.path.AddPolygon(targetPoints);
                }
            }
        }
        return this.path;
    }
    /// <summary>
    /// Traces the outlines of the filled areas of the field.
    /// </summary>
    /// <param name="matrix">The field of pixels.</param>
    /// <returns>The list of points which represent the filled areas.</returns>
    private List<List<Point>> TraceOutlines(bool[,] matrix)
    {
        int width = matrix.GetLength(0);
        int height = matrix.GetLength(1);
        
        List<ContourEdge> allEdges = new List<ContourEdge>();

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (!matrix[x, y])
                    continue;

                // Top edge
                if (!IsFilled(x, y - 1, width, height, matrix))
                    allEdges.Add(new ContourEdge(new Point(x, y), new Point(x + 1, y)));
                // Right edge
                if (!IsFilled(x + 1, y, width, height, matrix))
                    allEdges.Add(new ContourEdge(new Point(x + 1, y), new Point(x + 1, y + 1)));
                // Bottom edge
                if (!IsFilled(x, y + 1, width, height, matrix))
                    allEdges.Add(new ContourEdge(new Point(x + 1, y + 1), new Point(x, y + 1)));
                // Left edge
                if (!IsFilled(x - 1, y, width, height, matrix))
                    allEdges.Add(new ContourEdge(new Point(x, y + 1), new Point(x, y)));
            }
        }

        // Edges are grouped by start point so the walk can find the edge that continues from the
        // end of the current one.
        var edgeStartDict = new Dictionary<Point, List<ContourEdge>>();
        foreach (var edge in allEdges)
        {
            if (!edgeStartDict.ContainsKey(edge.Start))
                edgeStartDict[edge.Start] = new List<ContourEdge>();
            edgeStartDict[edge.Start].Add(edge);
        }

        var usedEdges = new HashSet<ContourEdge>(new EdgeComparer());
        var polygons = new List<List<Point>>();

        foreach (var edge in allEdges)
        {
            if (usedEdges.Contains(edge))
                continue;

            var polygon = new List<Point>();
            var current = edge;
            var startPoint = current.Start;
            while (true)
            {
                usedEdges.Add(current);
                polygon.Add(current.Start);

                var nextStart = current.End;
                if (!edgeStartDict.ContainsKey(nextStart))
                    break;

                var candidates = edgeStartDict[nextStart];
                ContourEdge? next = null;
                // At a corner where two areas touch diagonally, two edges start at one point, and
                // the first unused one in insertion order is taken.
                foreach (var e in candidates)
                {
                    if (!usedEdges.Contains(e))
                    {
                        next = e;
                        break;
                    }
                }

                if (next == null)
                    break;

                current = next.Value;

                // The loop stops when it returns to the start, when no unused edge continues from
                // the end point, or when no edge starts there at all.
                if (current.Start == startPoint)
                    break;
            }

            // if polygon is minimum polygon (3 points).
            if (polygon.Count > 2)
                polygons.Add(polygon);
        }

        return polygons;
    }

    private struct ContourEdge
    {
        public Point Start;
        public Point End;
        public ContourEdge(Point s, Point e)
        {
            Start = s;
            End = e;
        }
    }
    private sealed class EdgeComparer : IEqualityComparer<ContourEdge>
    {
        public bool Equals(ContourEdge a, ContourEdge b)
        {
            bool result = a.Start == b.Start && a.End == b.End;
            return result;
        }
        public int GetHashCode(ContourEdge e)
        {
            // XOR of both end points keeps the hash the same for reversed edges, but Equals still
            // tells them apart by direction.
            int result = e.Start.GetHashCode() ^ e.End.GetHashCode();
            return result;
        }
    }

    /// <summary>
    /// Checks whether the bit of the specified pixel is clear.
    /// </summary>
    /// <param name="bitmapData">The bitmap data.</param>
    /// <param name="x">The x coordinate of a pixel.</param>
    /// <param name="y">The y coordinate of a pixel.</param>
    /// <returns><b>True</b> if the pixel bit is zero; otherwise <b>false</b>.</returns>
    private bool IsBitClear(BitmapData bitmapData, int x, int y)
    {
        int stride = bitmapData.Stride;
        // Rows are addressed through Stride, not width / 8, because each scan line is padded.
        // Example: for x = 13 the byte is 13 / 8 = 1 in the row and the bit is 7 - 5 = 2, with the
        // leftmost pixel in the high bit.
        int scanIdx = y * stride + x / 8;
        int bitIdx = 7 - x % 8;

        byte currByte = Marshal.ReadByte(bitmapData.Scan0, scanIdx);
        // A zero bit counts as filled, so the traced areas are the pixels whose palette index is
        // 0, whatever colour that entry holds.
        bool result = (currByte & (1 << bitIdx)) == 0;

        return result;
    }

    private static bool IsFilled(int x, int y, int width, int height, bool[,] matrix)
    {
        // Coordinates outside the matrix count as empty, so filled pixels on the border still get
        // an outer edge.
        bool result = x < 0 || y < 0 || x >= width || y >= height ? false : matrix[x, y];
        return result;
    }
} // class BitmapOutlineTracer
