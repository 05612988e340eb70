/*
 * Groups several independent internal helpers: a singleton holder, a radial gradient fill, a
 * ColorFilterBase subclass, a name provider, a grouper that clusters positioned elements, a YAML
 * document-end event and a mutable byte-buffer record. The radial gradient is the largest piece.
 * Its setters validate radii and colors, BuildShape turns it into an ellipse-based
 * LinearGradient2, and RenderToImage paints it with a GDI+ PathGradientBrush into a PNG
 * ImageAsset. For Reflect and Repeat spread it draws nested, scaled ellipses from the outermost
 * inward. SubPathGrouper runs hierarchical clustering and picks one level either from a ratio or
 * by a three-way vote among cluster-quality scores; the types share no state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using GradientSpreadMethod = Aspose.Foundation.Drawing.GradientSpreadMethod;

/// <summary>
/// Holds a single instance, created once by the static constructor, and hands it out through
/// GetInstance2.
/// </summary>
internal sealed class SharedProvider : SingletonBase<rly>
{
    private static readonly SharedProvider instance;

    static SharedProvider()
    {
        instance = new SharedProvider();
    }

    internal static SharedProvider GetInstance2()
    {
        return instance;
    }
}

/// <summary>
/// Radial gradient defined by an ellipse (center plus two radii), a focal point from which colors
/// spread, start and end colors and a spread method; it can be turned into a path gradient or drawn
/// to a bitmap.
/// </summary>
internal sealed class RadialGradientBrush : FillResult
{
    private PointF center;

    /// <summary>
    /// The point where the gradient's color origin sits; it may differ from center, and
    /// RenderToImage uses it both as the PathGradientBrush center point and as the origin of the
    /// corner rays.
    /// </summary>
    private PointF focalPoint;

    private GradientSpreadMethod spreadMethod;

    private float radiusX;

    private float radiusY;

    private ColorValue6 startColor;

    private ColorValue6 endColor;

    /// <summary>
    /// All values pass through the validating setters, so a zero radius or a null color makes
    /// construction throw; spread defaults to Pad until SetSpreadMethod is called.
    /// </summary>
    internal RadialGradientBrush(PointF center, PointF focalPoint, float radiusX, float radiusY, ColorValue6 startColor, ColorValue6 endColor)
        : base(BrushType.RadialGradient)
    {
        SetCenter(center);
        SetFocalPoint(focalPoint);
        SetRadiusX(radiusX);
        SetRadiusY(radiusY);
        SetStartColor(startColor);
        SetEndColor(endColor);
        SetSpreadMethod(GradientSpreadMethod.Pad);
    }

    internal PointF GetCenter()
    {
        return center;
    }

    internal void SetCenter(PointF value)
    {
        center = value;
    }

    internal PointF GetFocalPoint()
    {
        return focalPoint;
    }

    internal void SetFocalPoint(PointF value)
    {
        focalPoint = value;
    }

    internal float GetRadiusX()
    {
        return radiusX;
    }

    internal void SetRadiusX(float value)
    {
        // Only an exact zero is rejected; negative values and NaN are stored as given.
        if (value.Equals(0f))
        {
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844221326));
        }

        radiusX = value;
    }

    internal float GetRadiusY()
    {
        return radiusY;
    }

    internal void SetRadiusY(float value)
    {
        if (value.Equals(0f))
        {
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844221433));
        }

        radiusY = value;
    }

    internal ColorValue6 GetStartColor()
    {
        return startColor;
    }

    internal void SetStartColor(ColorValue6 value)
    {
        // Both colors must be non-null; SetEndColor below applies the same rule.
        if (value == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844221428));
        }

        startColor = value;
    }

    internal ColorValue6 GetEndColor()
    {
        return endColor;
    }

    internal void SetEndColor(ColorValue6 value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844221423));
        }

        endColor = value;
    }

    internal GradientSpreadMethod GetSpreadMethod()
    {
        return spreadMethod;
    }

    internal void SetSpreadMethod(GradientSpreadMethod value)
    {
        spreadMethod = value;
    }

    /// <summary>
    /// Builds the bounding ellipse of the gradient and wraps it, with the focal point, in a
    /// LinearGradient2, copying this brush's stops and other settings across and multiplying the
    /// evpm() value by opacityScale.
    /// </summary>
    internal LinearGradient2 BuildShape(float opacityScale)
    {
        PointF currentCenter = GetCenter();
        // The ellipse's bounding box is centered on center, e.g. center (50,40) with radii 20 and
        // 10 gives the rectangle (30,30) sized 40×20.
        PathElement shape = CreateEllipse(new RectangleF(currentCenter.X - radiusX, currentCenter.Y - radiusY, 2f * radiusX, 2f * radiusY));
        PointF focal = GetFocalPoint();

        LinearGradient2 gradient = new LinearGradient2(shape, new PointF(focal.X, focal.Y));
        gradient.ccze(cczd());
        gradient.cczg(cczf());
        gradient.cczi(cczh());
        gradient.asns(asnr());
        gradient.asnu(asnt());
        gradient.evpn(evpm() * opacityScale);
        return gradient;
    }

    internal ImageAsset RenderToImage(PathSource source)
    {
        // Measures the source's bounds with BoundsCalculator4 and rasterizes the gradient over
        // exactly that rectangle.
        return RenderToImage(new BoundsCalculator4().gpga(source.goru()));
    }

    /// <summary>
    /// Produces a bitmap of the gradient covering bounds. First it builds a list of ellipses with
    /// matching stop sets, then paints them in list order, each clipped so it only covers what the
    /// next, smaller ellipse leaves uncovered.
    /// </summary>
    internal ImageAsset RenderToImage(RectangleF bounds)
    {
        ImageAsset result = null;
        IList<PathElement> shapes = new List<PathElement>();
        IList<FontSpec[]> stopSets = new List<FontSpec[]>();
        // Reflect and Repeat cannot be expressed by one PathGradientBrush, so the gradient is
        // continued outward with concentric rings whose size is a whole multiple of the base
        // ellipse.
        if (GetSpreadMethod() != GradientSpreadMethod.Pad)
        {
            int lastStop = cczd().Length - 1;
            // The farthest point of the rectangle from the focal point is one of its corners, so
            // measuring the four corners is enough to know how far the rings must reach.
            PointF[] corners = new PointF[4]
            {
                new PointF(bounds.Left, bounds.Top),
                new PointF(bounds.Left, bounds.Bottom),
                new PointF(bounds.Right, bounds.Top),
                new PointF(bounds.Right, bounds.Bottom)
            };
            double maxRatio = 0d;
            PointF focal = GetFocalPoint();
            PointF currentCenter = GetCenter();
            foreach (PointF corner in corners)
            {
                PointF intersection = new PointF(float.NaN, float.NaN);
                // Intersects the line through the focal point and the corner with the ellipse: x
                // is written in terms of y along that line and substituted into ry²(x−cx)² +
                // rx²(y−cy)² = rx²ry², giving quadA·y² + quadB·y + quadC = 0.
                double slopeSquared = radiusY * radiusY * (corner.X - focal.X) * (corner.X - focal.X) / (corner.Y - focal.Y) / (corner.Y - focal.Y);
                double slope = radiusY * radiusY * (corner.X - focal.X) / (corner.Y - focal.Y);
                double quadA = slopeSquared + radiusX * radiusX;
                double quadB = -2d * slopeSquared * focal.Y + 2d * slope * (focal.X - currentCenter.X) - 2f * radiusX * radiusX * currentCenter.Y;
                double quadC = slopeSquared * focal.Y * focal.Y + 2d * slope * focal.Y * (currentCenter.X - focal.X) + radiusY * radiusY * (focal.X - currentCenter.X) * (focal.X - currentCenter.X) + radiusX * radiusX * currentCenter.Y * currentCenter.Y - radiusX * radiusX * radiusY * radiusY;
                // A negative discriminant, or a NaN from a corner on the focal point's horizontal
                // line, leaves intersection as NaN, so that corner adds nothing to maxRatio.
                double discriminant = quadB * quadB - 4d * quadA * quadC;
                if (discriminant >= 0d)
                {
                    double y1 = (-quadB + Math.Sqrt(discriminant)) / 2d / quadA;
                    double x1 = (corner.X - focal.X) * (y1 - focal.Y) / (corner.Y - focal.Y) + focal.X;
                    if (discriminant > 0d)
                    {
                        double y2 = (-quadB - Math.Sqrt(discriminant)) / 2d / quadA;
                        double x2 = (corner.X - focal.X) * (y2 - focal.Y) / (corner.Y - focal.Y) + focal.X;
                        // Of the two crossings, the one nearer the corner is kept, which is the
                        // crossing on the corner's side of the focal point.
                        if (Math.Sqrt((x1 - corner.X) * (x1 - corner.X) + (y1 - corner.Y) * (y1 - corner.Y)) < Math.Sqrt((x2 - corner.X) * (x2 - corner.X) + (y2 - corner.Y) * (y2 - corner.Y)))
                        {
                            intersection = new PointF((float)x1, (float)y1);
                        }
                        else
                        {
                            intersection = new PointF((float)x2, (float)y2);
                        }
                    }
                    else
                    {
                        intersection = new PointF((float)x1, (float)y1);
                    }
                }

                if (!float.IsNaN(intersection.X))
                {
                    double edgeDistance = Math.Sqrt((focal.X - intersection.X) * (focal.X - intersection.X) + (focal.Y - intersection.Y) * (focal.Y - intersection.Y));
                    // The zero check avoids dividing by zero when the crossing lands on the focal
                    // point itself.
                    if (edgeDistance > 0d)
                    {
                        // Ratio of focal-to-corner distance to focal-to-edge distance along the
                        // same ray; the largest over all corners says how many multiples of the
                        // ellipse are needed to reach every corner.
                        maxRatio = Math.Max(Math.Sqrt((focal.X - corner.X) * (focal.X - corner.X) + (focal.Y - corner.Y) * (focal.Y - corner.Y)) / edgeDistance, maxRatio);
                    }
                }
            }

            // For example, a largest ratio of 2.3 gives 3 rings, and a rectangle lying inside the
            // ellipse (ratio below 1) still gives one ring.
            int repeatCount = Math.Max(1, (int)Math.Ceiling(maxRatio));
            if (repeatCount >= 1)
            {
                // Rings are added largest first, so the drawing loop paints outer rings before
                // inner ones and the base ellipse (ring 1) last.
                for (int ring = repeatCount; ring >= 1; ring--)
                {
                    // Each ring's center moves away from the focal point by (ring−1) times the
                    // focal offset. For example, center (0,0), focal (10,0) and ring 3 give a
                    // center of (−20,0) and radii three times the base radii.
                    PointF ringCenter = new PointF(currentCenter.X - (focal.X - currentCenter.X) * (ring - 1), currentCenter.Y - (focal.Y - currentCenter.Y) * (ring - 1));
                    PathElement shape = CreateEllipse(new RectangleF(ringCenter.X - radiusX * ring, ringCenter.Y - radiusY * ring, 2f * radiusX * ring, 2f * radiusY * ring));
                    // Outer rings carry one more entry than the original stops: an extra entry at
                    // position 1/ring joins the copied stops to the transparent last entry.
                    int extra = (ring == 1) ? 0 : 1;
                    FontSpec[] stops = new FontSpec[lastStop + 1 + extra];
                    // Copies every stop but the last, dividing its position by ring so the stops
                    // of ring n fall inside the part of the ring that lies beyond the next smaller
                    // ellipse.
                    for (int j = 0; j < lastStop; j++)
                    {
                        // Repeat, and every odd ring under Reflect, keeps the color order; even
                        // rings under Reflect take colors in reverse order while keeping the
                        // original positions.
                        if (GetSpreadMethod() == GradientSpreadMethod.Repeat || ring % 2 == 1)
                        {
                            stops[j] = new FontSpec(cczd()[j].GetStyle(), cczd()[j].GetSize() / ring);
                        }
                        else
                        {
                            stops[j] = new FontSpec(cczd()[lastStop - j].GetStyle(), cczd()[j].GetSize() / ring);
                        }
                    }

                    if (ring > 1)
                    {
                        if (GetSpreadMethod() == GradientSpreadMethod.Repeat || ring % 2 == 1)
                        {
                            stops[stops.Length - 2] = new FontSpec(cczd()[lastStop].GetStyle(), 1f / ring);
                        }
                        else
                        {
                            stops[stops.Length - 2] = new FontSpec(cczd()[0].GetStyle(), 1f / ring);
                        }
                    }

                    if (ring > 1)
                    {
                        // Outer rings put a fully transparent color at the last stop's position;
                        // ring 1 keeps the original last stop unchanged.
                        stops[stops.Length - 1] = new FontSpec(ColorValue6.gpeh(0, 0, 0, 0), cczd()[lastStop].GetSize());
                    }
                    else
                    {
                        stops[stops.Length - 1] = new FontSpec(cczd()[lastStop].GetStyle(), cczd()[lastStop].GetSize());
                    }

                    shapes.Add(shape);
                    stopSets.Add(stops);
                }
            }
        }
        else
        {
            // Pad needs only the base ellipse and the original stop array.
            PointF currentCenter = GetCenter();
            PathElement shape = CreateEllipse(new RectangleF(currentCenter.X - radiusX, currentCenter.Y - radiusY, 2f * radiusX, 2f * radiusY));
            shapes.Add(shape);
            stopSets.Add(cczd());
        }

        // The canvas is the bounds size rounded up to whole pixels; drawing is shifted by
        // −bounds.X, −bounds.Y so the rectangle's corner maps to pixel (0,0).
        RasterCanvas canvas = new RasterCanvas((int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height));
        using (GraphicsScope scope = new GraphicsScope(canvas))
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // For Pad, everything outside the ellipse is filled with the color of the first
                // stop, by clipping the ellipse out before filling the whole canvas.
                if (GetSpreadMethod() == GradientSpreadMethod.Pad)
                {
                    BoundsCalculator3 outer = new BoundsCalculator3();
                    shapes[0].__n8d45fdb1f73ef778fcb18512(outer);
                    outer.gmjo().Transform(new Matrix(1f, 0f, 0f, 1f, -bounds.X, -bounds.Y));
                    scope.GetGraphics().SetClip(outer.gmjo(), CombineMode.Exclude);
                    using (SolidBrush padBrush = new SolidBrush(cczd()[0].GetStyle().gpef()))
                    {
                        scope.GetGraphics().FillRectangle(padBrush, 0f, 0f, bounds.Width, bounds.Height);
                    }
                }

                for (int index = 0; index < shapes.Count; index++)
                {
                    BoundsCalculator3 current = new BoundsCalculator3();
                    shapes[index].__n8d45fdb1f73ef778fcb18512(current);
                    using (PathGradientBrush brush = new PathGradientBrush(current.gmjo()))
                    {
                        brush.CenterPoint = GetFocalPoint();
                        // Each stop's GetStyle color and GetSize position become one entry of the
                        // brush's interpolation blend, in stop order.
                        ColorBlend blend = new ColorBlend(stopSets[index].Length);
                        for (int k = 0; k < stopSets[index].Length; k++)
                        {
                            blend.Colors[k] = stopSets[index][k].GetStyle().gpef();
                            blend.Positions[k] = stopSets[index][k].GetSize();
                        }

                        brush.InterpolationColors = blend;
                        // The clip is cleared and, unless this is the innermost shape, set to
                        // exclude the next shape. Without this, each outer ring would paint over
                        // the inner rings drawn after it.
                        scope.GetGraphics().ResetClip();
                        if (index < shapes.Count - 1)
                        {
                            BoundsCalculator3 next = new BoundsCalculator3();
                            shapes[index + 1].__n8d45fdb1f73ef778fcb18512(next);
                            next.gmjo().Transform(new Matrix(1f, 0f, 0f, 1f, -bounds.X, -bounds.Y));
                            scope.GetGraphics().SetClip(next.gmjo(), CombineMode.Exclude);
                        }

                        // The brush is translated by the same offset as the clip paths so its
                        // gradient lines up with the shifted canvas.
                        brush.Transform = new Matrix(1f, 0f, 0f, 1f, -bounds.X, -bounds.Y);
                        scope.GetGraphics().FillRectangle(brush, 0f, 0f, bounds.Width, bounds.Height);
                    }
                }

                // The bitmap is stored as PNG, with a matrix that moves it back by bounds.X,
                // bounds.Y, clamp wrapping and this brush's evpm() value unscaled.
                result = new ImageAsset(canvas.fvpl());
                result.elst(ImageFormat.Png);
                result.asns(new TransformMatrix2(1f, 0f, 0f, 1f, bounds.X, bounds.Y));
                result.asnu(WrapMode.Clamp);
                result.evpn(evpm());
            }
        }

        return result;
    }

    /// <summary>
    /// Creates a path with one figure holding the 13 ellipse points produced by FillCirclePoints.
    /// </summary>
    private PathElement CreateEllipse(RectangleF bounds)
    {
        PathElement path = new PathElement();
        PathBuilder7 figure = new PathBuilder7();
        path.__n0e5adb02bc38ca699b6bf8d1(figure);
        PointF[] points = new PointF[13];
        FillCirclePoints(bounds, points);
        figure.ggqi(points);
        return path;
    }

    /// <summary>
    /// Fills points with a closed ellipse inscribed in bounds, starting and ending at the left
    /// middle and passing through top, right and bottom middles. After the start point, each
    /// quarter is a group of two control points and an end point, so the array must hold at least
    /// 13 entries.
    /// </summary>
    internal static void FillCirclePoints(RectangleF bounds, PointF[] points)
    {
        // 0.2761424 times the full width equals 0.5522847 times the half-width, the usual
        // control-point distance for approximating a quarter circle with a cubic Bézier curve.
        SizeF offset = new SizeF(bounds.Width * 0.2761424f, bounds.Height * 0.2761424f);
        PointF middle = new PointF((bounds.Left + bounds.Right) / 2f, (bounds.Top + bounds.Bottom) / 2f);
        points[0].X = bounds.Left;
        points[1].X = bounds.Left;
        points[11].X = bounds.Left;
        points[12].X = bounds.Left;
        points[5].X = bounds.Right;
        points[6].X = bounds.Right;
        points[7].X = bounds.Right;
        points[2].X = middle.X - offset.Width;
        points[10].X = middle.X - offset.Width;
        points[4].X = middle.X + offset.Width;
        points[8].X = middle.X + offset.Width;
        points[3].X = middle.X;
        points[9].X = middle.X;
        points[2].Y = bounds.Top;
        points[3].Y = bounds.Top;
        points[4].Y = bounds.Top;
        points[8].Y = bounds.Bottom;
        points[9].Y = bounds.Bottom;
        points[10].Y = bounds.Bottom;
        points[7].Y = middle.Y + offset.Height;
        points[11].Y = middle.Y + offset.Height;
        points[1].Y = middle.Y - offset.Height;
        points[5].Y = middle.Y - offset.Height;
        points[0].Y = middle.Y;
        points[12].Y = middle.Y;
        points[6].Y = middle.Y;
    }
}

/// <summary>
/// Color filter that builds a TransformState from a color, multiplies its cgph() value by
/// ftzl().fhmc() and returns a new color made from the original gpej() value and the adjusted
/// state.
/// </summary>
internal sealed class LineWidthScaler : ColorFilterBase
{
    public override ColorValue6 ApplyScale(ColorValue6 color)
    {
        TransformState state = new TransformState(color);
        state.cgpi(state.cgph() * ftzl().fhmc());
        return new ColorValue6(color.gpej(), state.cgpb());
    }

    /// <summary>
    /// Clones produced through CreateNew are fresh, unconfigured instances.
    /// </summary>
    protected override ColorFilterBase CreateNew()
    {
        return new LineWidthScaler();
    }
}

/// <summary>
/// Supplies a fixed name string taken from StringTable5.
/// </summary>
internal sealed class ContentNameProvider : Alignment6
{
    public override string __n47adfeac4d6adc477d076756()
    {
        return StringTable5.Lookup(-844463205);
    }
}

/// <summary>
/// Groups positioned elements into sub-path groups by hierarchical clustering, either at a level
/// chosen by ratio or at a level chosen by vote among three cluster-quality measures.
/// </summary>
internal sealed class SubPathGrouper
{
    private readonly IDistanceMetric2<PositionedElement> distanceMetric;
    private readonly rnp<PositionedElement> densityIndex;
    private readonly SeparationRatio<PositionedElement> separationRatio;
    private readonly ClusterIndex<PositionedElement> clusterIndex;

    public SubPathGrouper()
    {
        // One PositionedElement serves as the shared distance measure for the clusterer's metric
        // and for all three scoring measures.
        IDistanceMetric<PositionedElement> metric = new PositionedElement();
        distanceMetric = new xen<PositionedElement>(metric);
        densityIndex = new rnp<PositionedElement>(metric);
        separationRatio = new SeparationRatio<PositionedElement>(metric);
        // The cluster index measure uses GetRepresentative to stand in for each cluster.
        clusterIndex = new ClusterIndex<PositionedElement>(metric, new CentroidSelector<PositionedElement>(GetRepresentative));
    }

    /// <summary>
    /// Maps ratio onto the list of clustering levels, where 0 picks the first level and 1 the last,
    /// and returns one group per cluster at that level.
    /// </summary>
    public List<DraneZo.Vector.SubPathGroup> GetSubPathsAtRatio(ICollection<PositionedElement> elements, double ratio)
    {
        HierarchicalClusterer<PositionedElement> clusterer = new HierarchicalClusterer<PositionedElement>(distanceMetric);
        SampleCollection<PositionedElement> levels = clusterer.Cluster(elements);
        int index = GetLevelIndex(ratio, levels.GetCount());
        ClusterLevel<PositionedElement> level = levels[index];
        return ToGroups(level);
    }

    public List<DraneZo.Vector.SubPathGroup> GetSubPaths(ICollection<PositionedElement> elements)
    {
        // An empty input returns an empty list before any clustering is attempted.
        if (elements.Count == 0)
        {
            return new List<DraneZo.Vector.SubPathGroup>(0);
        }

        HierarchicalClusterer<PositionedElement> clusterer = new HierarchicalClusterer<PositionedElement>(distanceMetric);
        SampleCollection<PositionedElement> levels = clusterer.Cluster(elements);
        int index;
        // When the last level's ekmb() value counts as close to zero under AreDoublesClose, the
        // last level is used directly; otherwise the three measures vote.
        if (PdfUtilities.AreDoublesClose(levels[levels.GetCount() - 1].ekmb(), 0d, 1d))
        {
            index = levels.GetCount() - 1;
        }
        else
        {
            index = SelectLevelIndex(levels);
        }

        ClusterLevel<PositionedElement> level = levels[index];
        return ToGroups(level);
    }

    /// <summary>
    /// Clamps ratio to [0,1] and scales it to a level index, e.g. 5 levels and ratio 0.6 give
    /// Math.Round(2.4) = 2. Math.Round rounds halves to even, so 4 levels and ratio 0.5 give 2.
    /// </summary>
    private int GetLevelIndex(double ratio, int count)
    {
        if (ratio > 1d)
        {
            return count - 1;
        }

        if (ratio < 0d)
        {
            return 0;
        }

        return (int)Math.Round((count - 1) * ratio);
    }

    /// <summary>
    /// Each cluster becomes one SubPathGroup holding the cluster's overall bounding box and its
    /// fsfu() value.
    /// </summary>
    private List<DraneZo.Vector.SubPathGroup> ToGroups(ClusterLevel<PositionedElement> level)
    {
        List<DraneZo.Vector.SubPathGroup> groups = new List<DraneZo.Vector.SubPathGroup>();
        foreach (Cluster<PositionedElement> cluster in level)
        {
            DraneZo.Vector.SubPathGroup group = new DraneZo.Vector.SubPathGroup(GetBounds(cluster), cluster.fsfu());
            groups.Add(group);
        }

        return groups;
    }

    /// <summary>
    /// A one-member cluster is represented by that member; a larger one by a new 1×1 element at the
    /// center of its bounding box, e.g. bounds (0,0)–(10,4) give (4.5,1.5)–(5.5,2.5).
    /// </summary>
    private static PositionedElement GetRepresentative(Cluster<PositionedElement> cluster)
    {
        if (cluster.fsfo() == 1)
        {
            return cluster[0];
        }

        DraneZo.Rectangle bounds = GetBounds(cluster);
        double centerX = bounds.LowerLeftX + (bounds.UpperRightX - bounds.LowerLeftX) / 2d;
        double centerY = bounds.LowerLeftY + (bounds.UpperRightY - bounds.LowerLeftY) / 2d;
        return new PositionedElement(new DraneZo.Rectangle(centerX - 0.5, centerY - 0.5, centerX + 0.5, centerY + 0.5, true));
    }

    /// <summary>
    /// Returns the smallest rectangle enclosing every element's bounds; with no elements the
    /// lower-left stays at double.MaxValue and the upper-right at double.MinValue.
    /// </summary>
    internal static DraneZo.Rectangle GetBounds(IEnumerable<PositionedElement> elements)
    {
        double minX = double.MaxValue;
        double minY = double.MaxValue;
        double maxX = double.MinValue;
        double maxY = double.MinValue;
        foreach (PositionedElement item in elements)
        {
            if (item.GetBounds().LowerLeftX < minX)
            {
                minX = item.GetBounds().LowerLeftX;
            }

            if (item.GetBounds().LowerLeftY < minY)
            {
                minY = item.GetBounds().LowerLeftY;
            }

            if (item.GetBounds().UpperRightX > maxX)
            {
                maxX = item.GetBounds().UpperRightX;
            }

            if (item.GetBounds().UpperRightY > maxY)
            {
                maxY = item.GetBounds().UpperRightY;
            }
        }

        return new DraneZo.Rectangle(minX, minY, maxX, maxY, true);
    }

    /// <summary>
    /// Scores every level with the separation, density and cluster-index measures, takes the best
    /// of each, and returns the position in levels of the level ChooseMedian picks.
    /// </summary>
    private int SelectLevelIndex(SampleCollection<PositionedElement> levels)
    {
        IList<Neighbor<PositionedElement>> bySeparation = levels.FindNearest(separationRatio, (uint)levels.GetCount());
        IList<Neighbor<PositionedElement>> byDensity = levels.FindNearest(densityIndex, (uint)levels.GetCount());
        IList<Neighbor<PositionedElement>> byIndex = levels.FindNearest(clusterIndex, (uint)levels.GetCount());
        int separationBest;
        GetMaxIndex(bySeparation, out separationBest);
        int densityBest;
        GetMaxIndex(byDensity, out densityBest);
        int indexBest;
        // The cluster-index measure is best when its absolute value is smallest; the other two are
        // best when largest.
        GetMinIndex(byIndex, new Func<double, double>(AbsoluteValue), out indexBest);
        Candidate first = new Candidate(separationBest, bySeparation[separationBest].bxra());
        Candidate second = new Candidate(indexBest, byIndex[indexBest].bxra());
        Candidate chosen = ChooseMedian(first, second, new Candidate(densityBest, byDensity[densityBest].bxra()));
        // A Candidate's Index is a position in one measure's result list, so the chosen level is
        // found in levels by reference; the result stays −1 if no level matches.
        int result = -1;
        for (int i = 0; i < levels.GetCount(); i++)
        {
            if (ReferenceEquals(levels[i], chosen.Group))
            {
                result = i;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// If two candidates share an index, that candidate wins, with a preferred over b. Otherwise
    /// the one with the middle index wins, e.g. indices 2, 7 and 4 give max 7, min 2, median 4, so
    /// c.
    /// </summary>
    private Candidate ChooseMedian(Candidate a, Candidate b, Candidate c)
    {
        if (a.Index == b.Index || a.Index == c.Index)
        {
            return a;
        }

        if (b.Index == c.Index)
        {
            return b;
        }

        int max = Math.Max(Math.Max(a.Index, b.Index), c.Index);
        int min = Math.Min(Math.Min(a.Index, b.Index), c.Index);
        int median = a.Index + b.Index + c.Index - max - min;
        if (a.Index == median)
        {
            return a;
        }

        if (b.Index == median)
        {
            return b;
        }

        if (c.Index == median)
        {
            return c;
        }

        return a;
    }

    /// <summary>
    /// Returns the position of the largest bxrb() value; ties keep the earliest, and an empty list
    /// yields 0.
    /// </summary>
    private void GetMaxIndex(IList<Neighbor<PositionedElement>> neighbors, out int index)
    {
        index = 0;
        double best = double.MinValue;
        for (int i = 0; i < neighbors.Count; i++)
        {
            Neighbor<PositionedElement> neighbor = neighbors[i];
            if (neighbor.bxrb() > best)
            {
                best = neighbor.bxrb();
                index = i;
            }
        }
    }

    /// <summary>
    /// Same as GetMaxIndex but looks for the smallest value after passing each bxrb() through
    /// measure.
    /// </summary>
    private void GetMinIndex(IList<Neighbor<PositionedElement>> neighbors, Func<double, double> measure, out int index)
    {
        index = 0;
        double best = double.MaxValue;
        for (int i = 0; i < neighbors.Count; i++)
        {
            Neighbor<PositionedElement> neighbor = neighbors[i];
            double value = measure.Invoke(neighbor.bxrb());
            if (value < best)
            {
                best = value;
                index = i;
            }
        }
    }

    private static double AbsoluteValue(double value)
    {
        return Math.Abs(value);
    }

    /// <summary>
    /// Pairs a position in a measure's result list with the clustering level found at that
    /// position.
    /// </summary>
    private sealed class Candidate
    {
        public int Index;

        public ClusterLevel<PositionedElement> Group;

        public Candidate(int index, ClusterLevel<PositionedElement> group)
        {
            Index = index;
            Group = group;
        }
    }
}

/// <summary>
/// YAML document-end event holding whether the end was implicit, plus the start and end positions
/// passed to the base class.
/// </summary>
internal sealed class DocumentEndEvent : ChainItem
{
    private bool isImplicit;

    public DocumentEndEvent(bool isImplicit, Triplet start, Triplet end)
        : base(start, end)
    {
        SetIsImplicit(isImplicit);
    }

    /// <summary>
    /// Always returns −1 because this event has no tag.
    /// </summary>
    public override int GetTagIndex()
    {
        return -1;
    }

    internal override YamlEventType GetEventType()
    {
        return YamlEventType.DocumentEnd;
    }

    internal bool GetIsImplicit()
    {
        return isImplicit;
    }

    private void SetIsImplicit(bool value)
    {
        isImplicit = value;
    }

    /// <summary>
    /// Text form is the implicit flag, written with bool.ToString, between two fixed table strings.
    /// </summary>
    public override string ToString()
    {
        return StringTable5.Lookup(-843756636) + GetIsImplicit().ToString() + StringTable5.Lookup(-844753667);
    }

    /// <summary>
    /// Double dispatch: the visitor's overload for DocumentEndEvent handles this event.
    /// </summary>
    public override void Accept(IVisitor4 visitor)
    {
        visitor.Visit(this);
    }
}

/// <summary>
/// Mutable record of a byte array, an offset and length into it, the RasterEncoding it belongs to
/// and a block size; callers read and change it through its getters and setters.
/// </summary>
internal sealed class ByteBufferState
{
    private byte[] buffer;

    private int offset;

    private RasterEncoding source;

    private int length;

    private int blockSize;

    public ByteBufferState(byte[] buffer, int offset, RasterEncoding source, int length)
    {
        // The block size starts at 4 and changes only through SetBlockSize.
        blockSize = 4;
        this.buffer = buffer;
        this.offset = offset;
        this.source = source;
        this.length = length;
    }

    public byte[] GetBuffer()
    {
        return buffer;
    }

    public void SetBuffer(byte[] value)
    {
        buffer = value;
    }

    public int GetOffset()
    {
        return offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public RasterEncoding GetSource()
    {
        return source;
    }

    public void SetSource(RasterEncoding value)
    {
        source = value;
    }

    public int GetLength()
    {
        return length;
    }

    public void SetLength(int value)
    {
        length = value;
    }

    public int GetBlockSize()
    {
        return blockSize;
    }

    public void SetBlockSize(int value)
    {
        blockSize = value;
    }
}
