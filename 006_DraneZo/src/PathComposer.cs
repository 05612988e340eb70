/*
 * Converts attribute-bearing tree nodes into path objects: circles and ellipses become chains of
 * cubic Bezier shapes, comma-separated coordinate lists become point paths inside a layer, and a
 * box becomes either a plain rectangle or four traced corner outlines. Numbers are read through
 * FontSizeResolver.ToPoints, and a TransformParser is applied to layers that carry a "Function"
 * attribute. GaussianBlur approximates a Gaussian blur of an RGBA buffer's alpha channel with
 * three box-blur passes. RenderContext holds render-target state and resolves named pixel-buffer
 * creators. ApiResponseFilter accepts or rejects HTTP responses by request method and status,
 * throwing ServiceException on failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

/// <summary>
/// Stateless apart from its collaborators, so one instance can build any number of paths; every
/// coordinate goes through the shared size resolver.
/// </summary>
internal sealed class PathComposer
{
    private FontSizeResolver sizeResolver;
    private TransformParser transformParser;
    private PathComposer.ShapeFactory shapeFactory;

    internal PathComposer(FontSizeResolver resolver, TransformParser parser)
    {
        sizeResolver = resolver;
        transformParser = parser;
        shapeFactory = new PathComposer.ShapeFactory();
    }

    /// <summary>
    /// Copies the dictionary into an array by key, so the keys must be exactly 0 to Count-1; a gap
    /// throws KeyNotFoundException.
    /// </summary>
    internal PointPath BuildValues(TreeNode9 node, Dictionary<int, float> values, bool closed)
    {
        var points = new float[values.Count];
        for (var index = 0; index < values.Count; ++index)
        {
            points[index] = values[index];
        }
        return new PointPath(points);
    }

    /// <summary>
    /// Evaluates the cubic whose start, first control, second control and end points are packed as
    /// eight floats in that order.
    /// </summary>
    internal static PointF[] SampleCurve(float[] coords, int count)
    {
        var points = new PointF[count];
        for (var index = 0; index < count; ++index)
        {
            // Spreads t evenly over 0 to 1 with both ends included; count 5 gives t = 0, 0.25,
            // 0.5, 0.75, 1.
            var t = index / (float)(count - 1);
            points[index] = CurveMath.PointOnCubicBezier(new PointF(coords[0], coords[1]), new PointF(coords[2], coords[3]), new PointF(coords[4], coords[5]), new PointF(coords[6], coords[7]), t);
        }
        return points;
    }

    /// <summary>
    /// Reads the same eight-float layout as SampleCurve: start, control 1, control 2, end.
    /// </summary>
    internal CubicBezier MakeCurve(float[] coords)
    {
        var curve = default(CubicBezier);
        curve.SetStartPoint(new PointF(coords[0], coords[1]));
        curve.SetControlPoint1(new PointF(coords[2], coords[3]));
        curve.SetControlPoint2(new PointF(coords[4], coords[5]));
        curve.SetEndPoint(new PointF(coords[6], coords[7]));
        return curve;
    }

    /// <summary>
    /// Mirrors origin through pivot: origin (1,1) and pivot (3,2) give (5,3).
    /// </summary>
    private PointF ReflectPoint(PointF origin, PointF pivot)
    {
        var reflected = new PointF
        {
            X = pivot.X + (pivot.X - origin.X),
            Y = pivot.Y + (pivot.Y - origin.Y)
        };
        return reflected;
    }

    /// <summary>
    /// Any of "Decode", "x" or "r" that is absent stays 0, so a node with no radius yields arcs of
    /// radius 0 at the given centre.
    /// </summary>
    internal ClosedPath BuildCurvePath(TreeNode9 node, bool closed, SizeF size)
    {
        var centerX = 0.0f;
        var centerY = 0.0f;
        var radius = 0.0f;
        // Keys are matched by exact string; attributes with other names are ignored.
        foreach (var attribute in node.Attributes)
        {
            var key = attribute.Key.ToString();
            switch (key)
            {
                case "Decode":
                    centerX = sizeResolver.ToPoints(node.Attributes["Decode"], "Decode", node);
                    break;
                case "x":
                    centerY = sizeResolver.ToPoints(node.Attributes["x"], "x", node);
                    break;
                case "r":
                    radius = sizeResolver.ToPoints(node.Attributes["r"], "r", node);
                    break;
            }
        }

        // Each segment from BuildCircleArcs is eight floats in the start, control, control, end
        // layout, and each becomes one child shape in the order returned.
        var segments = new List<float[]>(CurveMath.BuildCircleArcs(radius, centerX, centerY).ToArray());
        var path = new ClosedPath();
        for (var index = 0; index < segments.Count; ++index)
        {
            var segment = segments[index];
            var curve = default(CubicBezier);
            curve.SetStartPoint(new PointF(segment[0], segment[1]));
            curve.SetControlPoint1(new PointF(segment[2], segment[3]));
            curve.SetControlPoint2(new PointF(segment[4], segment[5]));
            curve.SetEndPoint(new PointF(segment[6], segment[7]));
            path.AddChild(new PathShape3(curve));
        }
        return path;
    }

    /// <summary>
    /// Same pattern as BuildCurvePath, but with separate horizontal ("r0") and vertical ("r1")
    /// radii turned into a bounding box.
    /// </summary>
    internal ClosedPath BuildRoundedPath(TreeNode9 node, SizeF size)
    {
        // Merged first so that the attribute loop below sees the merged set rather than the node's
        // own entries alone.
        node.MergeAttributes();
        var centerX = 0f;
        var centerY = 0.0f;
        var radiusX = 0.0f;
        var radiusY = 0.0f;
        foreach (var attribute in node.Attributes)
        {
            var key = attribute.Key.ToString();
            switch (key)
            {
                case "Decode":
                    centerX = sizeResolver.ToPoints(node.Attributes["Decode"], "Decode", node);
                    break;
                case "r0":
                    radiusX = sizeResolver.ToPoints(node.Attributes["r0"], "r0", node);
                    break;
                case "x":
                    centerY = sizeResolver.ToPoints(node.Attributes["x"], "x", node);
                    break;
                case "r1":
                    radiusY = sizeResolver.ToPoints(node.Attributes["r1"], "r1", node);
                    break;
            }
        }

        // Converts centre and radii to the box EllipseToCubics expects: centre 10 with radius 4
        // gives left 6 and width 8.
        var left = centerX - radiusX;
        float top = centerY - radiusY;
        float width = radiusX * 2.0f;
        float height = radiusY * 2.0f;
        var segments = new List<float[]>(CurveMath.EllipseToCubics(left, top, width, height).ToArray());
        var path = new ClosedPath();
        for (var index = 0; index < segments.Count; ++index)
        {
            var segment = segments[index];
            var curve = default(CubicBezier);
            curve.SetStartPoint(new PointF(segment[0], segment[1]));
            curve.SetControlPoint1(new PointF(segment[2], segment[3]));
            curve.SetControlPoint2(new PointF(segment[4], segment[5]));
            curve.SetEndPoint(new PointF(segment[6], segment[7]));
            path.AddChild(new PathShape3(curve));
        }
        return path;
    }

    /// <summary>
    /// Nests the parsed numbers as PointPath inside ClosedPath inside GraphicsPath2, so a transform
    /// applied to the layer covers the whole outline.
    /// </summary>
    internal GraphicsPath2 BuildLayer(TreeNode9 node, SizeF size, bool closed)
    {
        var values = ParseValues(size, node, closed, true);

        var layer = new GraphicsPath2();
        var path = new ClosedPath();
        path.AddChild(new PointPath(values));
        path.SetClosed(closed);
        layer.AddChild(path);

        // Without a "Function" attribute the layer is returned untransformed.
        if (node.Attributes.ContainsKey("Function"))
        {
            transformParser.ApplyTransform(node, layer, size);
        }
        return layer;
    }

    /// <summary>
    /// Reads the "Coords" attribute as a flat list of numbers; when closed is true the first pair
    /// is appended again to close the outline.
    /// </summary>
    internal float[] ParseValues(SizeF size, TreeNode9 node, bool closed, bool scaled)
    {
        var values = new float[0];
        var index = 0;
        // Splits on ", " or ",", and empty entries are dropped, so "1,,2" gives two numbers.
        var parts = TextLayoutEngine2.StripFontMarkers(node.Attributes["Coords"], false).Split([", ", ","],
            StringSplitOptions.RemoveEmptyEntries);
        // Closed lists get two extra slots; "1,2, 3,4" with closed true ends as [1,2,3,4,1,2].
        // Closing expects at least two numbers.
        values = closed ? new float[parts.Length + 2] : new float[parts.Length];
        index = 0;
        foreach (var part in parts)
        {
            values[index] = scaled ? sizeResolver.ToPoints(part.Trim(), string.Empty, node) : sizeResolver.ToPoints(part.Trim(), string.Empty, node);
            ++index;
        }

        // The copy of values[0] and values[1] goes into the two slots reserved past the parsed
        // numbers.
        if (closed)
        {
            values[index] = values[0];
            values[index + 1] = values[1];
        }

        return values;
    }

    /// <summary>
    /// Builds an outline from position and size attributes, rounding the corners only when "r0" or
    /// "r1" is present.
    /// </summary>
    internal ClosedPath BuildArcPath(TreeNode9 node, SizeF size)
    {
        var path = new ClosedPath();
        node.MergeAttributes();
        // All four keys are required; if any is missing an empty path is returned without
        // SetClosed being called.
        if (!node.Attributes.ContainsKey("BitsPerCoordinate") || !node.Attributes.ContainsKey("BitsPerComponent") ||
            !node.Attributes.ContainsKey("ddr") ||
            !node.Attributes.ContainsKey("eer"))
        {
            return path;
        }

        if (node.Attributes.ContainsKey("bffr"))
        {
            sizeResolver.ToPoints(node.Attributes["bffr"], string.Empty, node);
        }
        if (node.Attributes.ContainsKey("bbbf"))
        {
            sizeResolver.ToPoints(node.Attributes["bbbf"], string.Empty, node);
        }

        var width = sizeResolver.ToPoints(node.Attributes["ddr"], "ddr", node);
        var height = sizeResolver.ToPoints(node.Attributes["eer"], "eer", node);
        var x = sizeResolver.ToPoints(node.Attributes["BitsPerCoordinate"], "BitsPerCoordinate", node);
        var y = sizeResolver.ToPoints(node.Attributes["BitsPerComponent"], "BitsPerComponent", node);
        // Either radius on its own is enough to take the rounded branch; the missing one stays 0.
        if (node.Attributes.ContainsKey("r0") || node.Attributes.ContainsKey("r1"))
        {
            var bounds = new RectangleF(x, y, width, height);
            var radiusX = 0f;
            var radiusY = 0f;
            if (node.Attributes.ContainsKey("r0"))
            {
                radiusX = sizeResolver.ToPoints(node.Attributes["r0"], "r0", node);
            }
            if (node.Attributes.ContainsKey("r1"))
            {
                radiusY = sizeResolver.ToPoints(node.Attributes["r1"], "r1", node);
            }

            // All four corners get the same radius pair for both arguments, and their children are
            // appended in order one, two, three, four to form one outline.
            var corner = shapeFactory.TraceCornerOne(bounds, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
            for (var first = 0; first < corner.GetChildCount(); ++first)
            {
                path.AddChild(corner[first]);
            }

            corner = shapeFactory.TraceCornerTwo(bounds, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
            for (var second = 0; second < corner.GetChildCount(); ++second)
            {
                path.AddChild(corner[second]);
            }

            corner = shapeFactory.TraceCornerThree(bounds, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
            for (var third = 0; third < corner.GetChildCount(); ++third)
            {
                path.AddChild(corner[third]);
            }

            corner = shapeFactory.TraceCornerFour(bounds, new PointF(radiusX, radiusY), new PointF(radiusX, radiusY));
            for (var fourth = 0; fourth < corner.GetChildCount(); ++fourth)
            {
                path.AddChild(corner[fourth]);
            }
        }
        else
        {
            // With no radius keys a plain rectangle of the parsed position and size is added.
            path.AddRectangle(new RectangleF(x, y, width, height));
        }

        // Both branches end closed.
        path.SetClosed(true);
        return path;
    }

    /// <summary>
    /// Traces corner outlines from tables of factors; each table row describes one drawing step and
    /// pairs with an entry in commands at the same index.
    /// </summary>
    internal sealed class ShapeFactory
    {
        private int[] commands;
        private static double controlOffset = 0.5 - 0.6666666666666666 * (Math.Sqrt(2.0) - 1.0);
        private static double[][] cornerOne;
        private static double[][] cornerTwo;
        private static double[][] cornerThree;
        private static double[][] cornerFour;

        internal ClosedPath TraceCornerOne(RectangleF bounds, PointF firstRadius, PointF secondRadius)
        {
            return TraceShape(cornerOne, bounds, firstRadius, secondRadius);
        }

        internal ClosedPath TraceCornerTwo(RectangleF bounds, PointF firstRadius, PointF secondRadius)
        {
            return TraceShape(cornerTwo, bounds, firstRadius, secondRadius);
        }

        internal ClosedPath TraceCornerThree(RectangleF bounds, PointF firstRadius, PointF secondRadius)
        {
            return TraceShape(cornerThree, bounds, firstRadius, secondRadius);
        }

        internal ClosedPath TraceCornerFour(RectangleF bounds, PointF firstRadius, PointF secondRadius)
        {
            return TraceShape(cornerFour, bounds, firstRadius, secondRadius);
        }

        /// <summary>
        /// Walks the rows in order, keeping the pen position in current so that lines and curves
        /// start where the previous step ended.
        /// </summary>
        private ClosedPath TraceShape(double[][] segments, RectangleF bounds, PointF firstRadius, PointF secondRadius)
        {
            var current = PointF.Empty;
            var path = new ClosedPath();
            for (var index = 0; index <= segments.Length; ++index)
            {
                var coords = new float[6];
                if (index == segments.Length)
                {
                    break;
                }

                var count = 0;
                var factors = segments[index];
                // Radii are capped at the box size; rows 0 and 1 use firstRadius, later rows
                // secondRadius.
                var radiusX = Math.Min(bounds.Width, index <= 1 ? firstRadius.X : secondRadius.X);
                var radiusY = Math.Min(bounds.Height, index <= 1 ? firstRadius.Y : secondRadius.Y);
                for (var offset = 0; offset < factors.Length; offset += 4)
                {
                    // Each group of four factors gives one point: x = X + f0*Width + f1*radiusX,
                    // and y likewise with f2 and f3. With bounds (0,0,100,50), radiusX 10 and
                    // factors 1,-1 the x is 90.
                    coords[count++] = (float)(bounds.X + (factors[offset] * bounds.Width) + (factors[offset + 1] * radiusX));
                    coords[count++] = (float)(bounds.Y + (factors[offset + 2] * bounds.Height) + (factors[offset + 3] * radiusY));
                }

                // 0 moves the pen, 1 draws a line to the first point, 3 adds a cubic through three
                // points ending at the third; other codes add nothing.
                var command = commands[index];
                PointF next;
                switch (command)
                {
                    case 0:
                        current = new PointF(coords[0], coords[1]);
                        break;
                    case 1:
                        next = new PointF(coords[0], coords[1]);
                        path.AddLine(current, next);
                        current = next;
                        break;
                    case 3:
                        var end = new PointF(coords[4], coords[5]);
                        var shape = new PathShape3(current, new PointF(coords[0], coords[1]), new PointF(coords[2], coords[3]), end);
                        current = end;
                        path.AddChild(shape);
                        break;
                }
            }

            return path;
        }
    }
}

/// <summary>
/// Keeps only the alpha channel of the source image and returns a buffer whose alpha is blurred and
/// whose other bytes are zero.
/// </summary>
internal sealed class GaussianBlur
{
    /// <summary>
    /// Holds one alpha value per pixel; it also serves as scratch space during blurring, so its
    /// contents change on each Apply call.
    /// </summary>
    private readonly int[] alpha;

    private readonly int width;

    private readonly int height;

    /// <summary>
    /// Item1 and Item2 are width and height; Item3 is read as four bytes per pixel.
    /// </summary>
    public GaussianBlur(Tuple<int, int, Uint8ClampedArray> image)
    {
        width = image.Item1;
        height = image.Item2;
        alpha = new int[width * height];
        var index = 0;
        var offset = 0;
        while (index < alpha.Length)
        {
            // Takes the fourth byte of each four-byte pixel.
            alpha[index] = image.Item3[offset + 3];
            ++index;
            offset += 4;
        }
    }

    /// <summary>
    /// Radius is passed to BoxSizes as the sigma of the target Gaussian.
    /// </summary>
    public Tuple<int, int, Uint8ClampedArray> Apply(int radius)
    {
        var blurred = new int[width * height];
        BlurPasses(alpha, blurred, radius);
        var index = 0;
        var pixels = new byte[width * 4 * height];
        var offset = 0;
        while (index < blurred.Length)
        {
            var value = blurred[index];
            // Clamps to 0 to 255 before writing the fourth byte of each pixel; the first three
            // bytes of every pixel remain 0.
            pixels[offset + 3] = value > 255 ? (byte)255 : value < 0 ? (byte)0 : (byte)value;
            ++index;
            offset += 4;
        }
        return Tuple.Create(width, height, new Uint8ClampedArray(new ArrayBuffer(pixels)));
    }

    /// <summary>
    /// Three box passes ping-pong between the buffers: source to target, target back to source,
    /// then source to target, so the final result lands in target and source is overwritten.
    /// </summary>
    private void BlurPasses(int[] source, int[] target, int radius)
    {
        var sizes = BoxSizes(radius, 3);
        BoxBlur(source, target, width, height, (sizes[0] - 1) / 2);
        BoxBlur(target, source, width, height, (sizes[1] - 1) / 2);
        BoxBlur(source, target, width, height, (sizes[2] - 1) / 2);
    }

    /// <summary>
    /// Picks count odd box widths whose combined variance approximates the Gaussian. For sigma 2
    /// and count 3: 12*4/3+1 = 17 with integer division, sqrt floors to 4, which is even so becomes
    /// 3; upper is 5; split = round(-24/-16) = 2, giving widths 3, 3, 5, so BlurPasses uses radii
    /// 1, 1, 2.
    /// </summary>
    private int[] BoxSizes(int sigma, int count)
    {
        var lower = (int)Math.Floor(Math.Sqrt(12 * sigma * sigma / count + 1));
        if (lower % 2 == 0)
        {
            lower--;
        }

        var upper = lower + 2;
        // Math.Round uses banker's rounding by default, so a split of exactly 1.5 rounds to 2 and
        // 2.5 rounds to 2.
        var split = (int)Math.Round((double)(12 * sigma * sigma - count * lower * lower - 4 * count * lower - 3 * count) / (-4 * lower - 4));
        List<int> sizes = new List<int>();
        for (var index = 0; index < count; ++index)
        {
            sizes.Add(index < split ? lower : upper);
        }
        return sizes.ToArray();
    }

    /// <summary>
    /// Copies source into target first, then blurs rows from target into source and columns from
    /// source back into target; the result is in target and source serves as scratch.
    /// </summary>
    private void BoxBlur(int[] source, int[] target, int columns, int rows, int radius)
    {
        for (var index = 0; index < source.Length; ++index)
        {
            target[index] = source[index];
        }

        HorizontalBlur(target, source, columns, rows, radius);
        VerticalBlur(source, target, columns, rows, radius);
    }

    /// <summary>
    /// Running-sum box filter along each row in time linear in the width; pixels beyond the row
    /// ends are treated as copies of the first and last pixel. Each row needs at least 2*radius+1
    /// columns.
    /// </summary>
    private void HorizontalBlur(int[] source, int[] target, int columns, int rows, int radius)
    {
        var scale = 1.0 / (radius + radius + 1);
        for (var row = 0; row < rows; ++row)
        {
            var writeIndex = row * columns;
            var leftIndex = writeIndex;
            var rightIndex = writeIndex + radius;
            var first = source[writeIndex];
            var last = source[writeIndex + columns - 1];
            // Seeds the window for the first pixel with radius+1 copies of the edge pixel plus the
            // first radius pixels; the first loop below then adds pixel[radius].
            var sum = (radius + 1) * first;
            for (var step = 0; step < radius; ++step)
            {
                sum += source[writeIndex + step];
            }
            for (var step = 0; step <= radius; ++step)
            {
                sum += source[rightIndex++] - first;
                target[writeIndex++] = (int)Math.Round(sum * scale);
            }
            // Middle stretch: the window slides fully inside the row, adding one pixel on the
            // right and dropping one on the left.
            for (var step = radius + 1; step < columns - radius; ++step)
            {
                sum += source[rightIndex++] - source[leftIndex++];
                target[writeIndex++] = (int)Math.Round(sum * scale);
            }
            // Right edge: the incoming pixel is the clamped last value.
            for (var step = columns - radius; step < columns; ++step)
            {
                sum += last - source[leftIndex++];
                target[writeIndex++] = (int)Math.Round(sum * scale);
            }
        }
    }

    /// <summary>
    /// Same running-sum filter as HorizontalBlur, applied down each column by stepping indices by
    /// the row width; each column needs at least 2*radius+1 rows.
    /// </summary>
    private void VerticalBlur(int[] source, int[] target, int columns, int rows, int radius)
    {
        var scale = 1.0 / (radius + radius + 1);
        for (var column = 0; column < columns; ++column)
        {
            var writeIndex = column;
            var topIndex = writeIndex;
            var bottomIndex = writeIndex + (radius * columns);
            var first = source[writeIndex];
            // Bottom pixel of this column, reused as the clamped value once the window passes the
            // last row.
            var last = source[writeIndex + (columns * (rows - 1))];
            var sum = (radius + 1) * first;
            int step;
            for (step = 0; step < radius; ++step)
            {
                sum += source[writeIndex + (step * columns)];
            }

            int leading;
            for (leading = 0; leading <= radius; ++leading)
            {
                sum += source[bottomIndex] - first;
                target[writeIndex] = (int)Math.Round(sum * scale);
                bottomIndex += columns;
                writeIndex += columns;
            }

            int position;
            for (position = radius + 1; position < rows - radius; ++position)
            {
                sum += source[bottomIndex] - source[topIndex];
                target[writeIndex] = (int)Math.Round(sum * scale);
                topIndex += columns;
                bottomIndex += columns;
                writeIndex += columns;
            }

            for (position = rows - radius; position < rows; ++position)
            {
                sum += last - source[topIndex];
                target[writeIndex] = (int)Math.Round(sum * scale);
                topIndex += columns;
                writeIndex += columns;
            }
        }
    }
}

internal sealed partial class RenderContext
{
    /// <summary>
    /// Ordered name and creator pairs; lookups consider only a prefix of this list and prefer later
    /// entries.
    /// </summary>
    private List<Tuple<string, Func<PixelBuffer>>> factories;

    private readonly IResourceSession session;

    private int pixelWidth;

    private int pixelHeight;

    private Canvas canvas;

    private ushort units;

    private Matrix transform;

    /// <summary>
    /// The kind argument is not stored; unitType selects the ScalePoint mode.
    /// </summary>
    public RenderContext(IResourceSession resourceSession, Canvas targetCanvas, int width, int height, ushort kind, ushort unitType, Matrix matrix)
    {
        SetFactories(new List<Tuple<string, Func<PixelBuffer>>>());
        session = resourceSession;
        pixelWidth = width;
        pixelHeight = height;
        canvas = targetCanvas;
        SetUnits(unitType);
        transform = matrix;
    }

    internal List<Tuple<string, Func<PixelBuffer>>> GetFactories()
    {
        return factories;
    }

    internal void SetFactories(List<Tuple<string, Func<PixelBuffer>>> value)
    {
        factories = value;
    }

    internal int GetPixelWidth()
    {
        return pixelWidth;
    }

    internal int GetPixelHeight()
    {
        return pixelHeight;
    }

    internal Canvas GetSurface()
    {
        return canvas;
    }

    internal ushort GetUnits()
    {
        return units;
    }

    private void SetUnits(ushort value)
    {
        units = value;
    }

    internal Matrix GetTransform()
    {
        // Returns a copy so that callers can change the matrix without affecting this context.
        return transform.Clone();
    }

    /// <summary>
    /// Pixel size divided by 96; 192 pixels give 2.
    /// </summary>
    internal float GetScaleX()
    {
        return pixelWidth / 96f;
    }

    internal float GetScaleY()
    {
        return pixelHeight / 96f;
    }

    internal IResourceSession GetDocument()
    {
        return session;
    }

    /// <summary>
    /// Among the first count entries, the last one named name wins; a match runs its creator, and
    /// no match yields false with null.
    /// </summary>
    private Tuple<bool, PixelBuffer> FindFactory(int count, string name)
    {
        var filter = new RenderContext.NameFilter
        {
            targetName = name
        };
        // NameFilter captures the name for the predicate; Reverse makes FirstOrDefault find the
        // latest registration.
        var factory = GetFactories().Take(count).Reverse().FirstOrDefault(filter.NameMatches);
        return factory == null ? Tuple.Create<bool, PixelBuffer>(false, null) : Tuple.Create<bool, PixelBuffer>(true, factory.Item2());
    }

    /// <summary>
    /// Falls back to CreateByName when no registered creator matches.
    /// </summary>
    public PixelBuffer Resolve(int count, Bounds4 bounds, string name, System.Threading.CancellationToken token)
    {
        // An empty name means the most recent entry within the first count entries; with no
        // entries or count 0 the "null" case is used.
        if (name.Length == 0)
        {
            if (GetFactories().Count == 0 || count == 0)
            {
                return CreateByName(bounds, "null", token);
            }
            name = GetFactories().Take(count).Last().Item1;
        }
        var found = FindFactory(count, name);
        if (!found.Item1)
        {
            return CreateByName(bounds, name, token);
        }
        return found.Item2;
    }

    /// <summary>
    /// Matches case-insensitively through ToLower; an unknown name yields an empty PixelBuffer of
    /// the given bounds.
    /// </summary>
    public PixelBuffer CreateByName(Bounds4 bounds, string name, System.Threading.CancellationToken token)
    {
        var key = name.ToLower();
        switch (key)
        {
            case "null":
                return BitmapHelpers.RenderImage(bounds, canvas, session, pixelWidth, pixelHeight, false, GetTransform(), token);
            case "devicegray":
                return BitmapHelpers.RenderImage(bounds, canvas, session, pixelWidth, pixelHeight, true, GetTransform(), token);
            case "devicergb":
                return BitmapHelpers.RenderDeviceColor(bounds, canvas, session, pixelWidth, pixelHeight, false, token);
            case "devicecmyk":
                return BitmapHelpers.RenderDeviceColor(bounds, canvas, session, pixelWidth, pixelHeight, true, token);
            case "indexed":
                // The canvas active flag is managed by a ScopeGuard2 built from its getter, its
                // setter and true, and released when the lambda returns.
                return BitmapHelpers.RenderGradientBitmap(canvas.GetContext(), bounds, () =>
                {
                    using var guard = new ScopeGuard2<bool>(IsCanvasActive, SetCanvasActive, true);
                    return canvas.GetSurface().CreateIndexedPaint(session);
                }, pixelWidth, pixelHeight);
            case "pattern":
                return BitmapHelpers.RenderGradientBitmap(canvas.GetContext(), bounds, CreatePatternPaint, pixelWidth, pixelHeight);
        }
        // Reached for any name outside the listed cases.
        return new PixelBuffer(bounds);
    }

    /// <summary>
    /// The `as` cast passes null when the session source is not a PreviewDocument.
    /// </summary>
    public Tuple<System.IO.MemoryStream, Bounds4> ExportStream(SvgElement element, System.Threading.CancellationToken token)
    {
        return ExportStream(session, element, pixelWidth, pixelHeight, session.Source() as PreviewDocument, canvas.GetSession(), token);
    }

    /// <summary>
    /// Mode 1 scales by the pixel ratios; mode 2 also multiplies by the canvas bounds; any other
    /// mode returns (0,0).
    /// </summary>
    internal PointF ScalePoint(float x, float y)
    {
        switch (GetUnits())
        {
            case 1:
                return new PointF(x * GetScaleX(), y * GetScaleY());
            // With x 0.5, bounds width 200 and pixel width 96 the result x is 0.5*200*1 = 100.
            case 2:
                {
                    var bounds = canvas.GetBounds();
                    return new PointF(x * bounds.Width * GetScaleX(), y * bounds.Height * GetScaleY());
                }

            default:
                return PointF.Empty;
        }
    }

    private bool IsCanvasActive()
    {
        return canvas.GetActive();
    }

    private void SetCanvasActive(bool active)
    {
        canvas.SetActive(active);
    }

    private IPaint CreatePatternPaint()
    {
        using var guard = new ScopeGuard2<bool>(() => canvas.GetActive(), RestoreCanvasActive, true);
        return canvas.GetSurface().CreatePatternPaint(session);
    }

    private void RestoreCanvasActive(bool active)
    {
        canvas.SetActive(active);
    }

    private sealed class NameFilter
    {
        public string targetName;

        internal bool NameMatches(Tuple<string, Func<PixelBuffer>> entry)
        {
            return entry.Item1 == this.targetName;
        }
    }
}

/// <summary>
/// Passes response text through unchanged and checks status codes against the method recorded from
/// the latest request.
/// </summary>
internal sealed class ApiResponseFilter : IHttpTransport
{
    /// <summary>
    /// Set by WriteRequest; ReadResponse depends on it being called first, and while it is null
    /// only status 200 is accepted.
    /// </summary>
    private string requestMethod;

    public string GetResponseText(string text)
    {
        return text;
    }

    public void WriteRequest(System.Net.WebRequest request, System.IO.Stream body)
    {
        requestMethod = request.Method;
    }

    /// <summary>
    /// PUT with 204, and POST or PATCH with 201, are accepted early; every other combination must
    /// be 200 or an error is thrown.
    /// </summary>
    public void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream body)
    {
        if (requestMethod == "PUT" && response.StatusCode == System.Net.HttpStatusCode.NoContent)
        {
            return;
        }

        if (requestMethod == "POST" && response.StatusCode == System.Net.HttpStatusCode.Created)
        {
            return;
        }

        if (requestMethod == "PATCH" && response.StatusCode == System.Net.HttpStatusCode.Created)
        {
            return;
        }

        if (response.StatusCode != System.Net.HttpStatusCode.OK)
        {
            ThrowError(response, body);
        }
    }

    /// <summary>
    /// Always throws ServiceException: from the parsed error body when one exists, otherwise built
    /// from the status description or the raw text.
    /// </summary>
    private void ThrowError(System.Net.HttpWebResponse response, System.IO.Stream body)
    {
        string text;
        ErrorHolder holder;
        try
        {
            // An empty body skips parsing and reports the status description.
            if (body.Length == 0L)
            {
                throw new ServiceException(response.StatusDescription, ErrorDescriptors.RequestFailed.Code,
                    response.StatusCode);
            }

            // Rewinds because the stream may already have been read; the reader's disposal also
            // closes the body.
            body.Position = 0L;
            using (var streamReader = new System.IO.StreamReader(body))
            {
                var content = streamReader.ReadToEnd();
                text = content;
                holder = (ErrorHolder)TextDeserializer.Deserialize(text, typeof(ErrorHolder));
                if (holder == null || holder.Error == null)
                {
                    holder = new ErrorHolder();
                    holder.Error = new ServiceException(text, ErrorDescriptors.RequestFailed.Code, response.StatusCode);
                }

                // A body that does not deserialize to an error is wrapped with its raw text so
                // that the message still reaches the caller.
                throw holder.Error;
            }
        }
        catch (ServiceException)
        {
            // ServiceException from the branches above passes through unchanged.
            throw;
        }
        catch (System.Exception)
        {
            // Any other failure during reading or deserializing is replaced by a generic error
            // built from the status.
            throw new ServiceException(response.StatusDescription, ErrorDescriptors.RequestFailed.Code, response.StatusCode);
        }
    }
}
