/*
 * Builds path shapes (rectangles, ellipses, regular polygons, arcs and pies) plus an image-filled
 * rectangle, all tied to one resource registry. Each shape is a PathElement2 holding a ShapeGroup
 * created at its start point. Segments are then added in drawing order: ExpressionNode carries
 * point lists, and RotatedStamp carries an end point with radii. BuildCircle,
 * BuildCircumscribedPolygon and BuildPie reuse the other builders instead of assembling paths
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
internal sealed class ShapeBuilder4
{
    private readonly ResourceRegistry4 registry;
    internal ShapeBuilder4(ResourceRegistry4 registry)
    {
        this.registry = registry;
    }
    /// <summary>
    /// Starts at the top-left corner and lists the other corners in the order top-right,
    /// bottom-right, bottom-left; the return to the start is not listed as a point.
    /// </summary>
    public PathElement2 BuildRectangle(RectangleF rect)
    {
        PathElement2 path = new PathElement2(registry);
        ShapeGroup item = path.AddItem(new ShapeGroup(registry, new PointF(rect.Left, rect.Top), true));
        item.AddItem(new ExpressionNode(registry, new PointF[3]
        {
            new PointF(rect.Right, rect.Top),
            new PointF(rect.Right, rect.Bottom),
            new PointF(rect.Left, rect.Bottom)
        }, true));
        return path;
    }
    /// <summary>
    /// Starts at the left extreme and adds two arcs with radii (rx, ry), first to the right extreme
    /// and then back to the start. With center (10, 10) and rx 5, the points are (5, 10), (15, 10),
    /// (5, 10).
    /// </summary>
    public PathElement2 BuildEllipse(PointF center, float radiusX, float radiusY)
    {
        PathElement2 path = new PathElement2(registry);
        ShapeGroup item = path.AddItem(new ShapeGroup(registry, new PointF(center.X - radiusX, center.Y), true));
        item.AddItem(new RotatedStamp(registry, new PointF(center.X + radiusX, center.Y), new SizeF(radiusX, radiusY), 0f, true, TextDirection.Clockwise, true));
        item.AddItem(new RotatedStamp(registry, new PointF(center.X - radiusX, center.Y), new SizeF(radiusX, radiusY), 0f, true, TextDirection.Clockwise, true));
        return path;
    }
    public PathElement2 BuildCircle(PointF center, float radius)
    {
        return BuildEllipse(center, radius, radius);
    }
    /// <summary>
    /// Vertices lie on the given radius, spaced 2π/sides apart from angle -π/2, which is the start
    /// point (cx, cy - r); the loop adds the remaining sides - 1 vertices. With 4 sides, radius 10
    /// and center at the origin, the vertices are (0, -10), (10, 0), (0, 10), (-10, 0).
    /// </summary>
    public PathElement2 BuildRegularPolygon(int sides, PointF center, float radius)
    {
        if (sides < 2)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581225497));
        }
        List<PointF> list = new List<PointF>();
        double num = 6.2831853071795862 / (double)sides;
        for (int i = 1; i < sides; i++)
        {
            double num2 = -1.5707963267948966 + num * (double)i;
            list.Add(new PointF(center.X + (float)((double)radius * Math.Cos(num2)), center.Y + (float)((double)radius * Math.Sin(num2))));
        }
        PathElement2 path = new PathElement2(registry);
        ShapeGroup item = path.AddItem(new ShapeGroup(registry, new PointF(center.X, center.Y - radius), true));
        item.AddItem(new ExpressionNode(registry, list.ToArray(), true));
        return path;
    }
    /// <summary>
    /// Dividing the radius by cos(π/sides) puts the edge midpoints, not the vertices, at the given
    /// radius; 4 sides with radius 10 places the vertices at about 14.14. Fewer than three sides is
    /// rejected before the division.
    /// </summary>
    public PathElement2 BuildCircumscribedPolygon(int sides, PointF center, float radius)
    {
        if (sides < 3)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581225675));
        }
        return BuildRegularPolygon(sides, center, (float)((double)radius / Math.Cos(Math.PI / (double)sides)));
    }
    /// <summary>
    /// Relies on BuildArc placing its only ShapeGroup first in the path list; the center is
    /// appended after the arc's end point.
    /// </summary>
    public PathElement2 BuildPie(PointF center, float radius, float startAngle, float endAngle)
    {
        PathElement2 path = BuildArc(center, radius, startAngle, endAngle);
        path.GetPathList()[0].AddItem(new ExpressionNode(registry, new PointF[1] { center }, true));
        return path;
    }
    /// <summary>
    /// Angles are in degrees: π*angle is negated and divided by 180 to give radians, so a start of
    /// 90 with radius 10 at the origin begins at (0, -10). The arc flag is true when the sweep
    /// exceeds 180 degrees, and the direction is Clockwise when endAngle is greater than
    /// startAngle.
    /// </summary>
    public PathElement2 BuildArc(PointF center, float radius, float startAngle, float endAngle)
    {
        PathElement2 path = new PathElement2(registry);
        double num = Math.PI * (double)startAngle;
        ShapeGroup group = path.AddItem(new ShapeGroup(registry, new PointF(center.X + (float)((double)radius * Math.Cos((0.0 - num) / 180.0)), center.Y + (float)((double)radius * Math.Sin((0.0 - num) / 180.0))), true));
        num = Math.PI * (double)endAngle;
        group.AddItem(new RotatedStamp(registry, new PointF(center.X + (float)((double)radius * Math.Cos((0.0 - num) / 180.0)), center.Y + (float)((double)radius * Math.Sin((0.0 - num) / 180.0))), new SizeF(radius, radius), 0f, (Math.Abs(endAngle - startAngle) > 180f) ? true : false, (endAngle > startAngle) ? TextDirection.Clockwise : TextDirection.CounterClockwise, true));
        return path;
    }
    public ShapeLayer2 BuildImageShape(string fileName, RectangleF imageRect, ImageSizing sizing)
    {
        // Rejects the rectangle only when both its width and its height are zero or negative.
        if (imageRect.Width <= 0f && imageRect.Height <= 0f)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581225717));
        }
        ResourceFile resource = ResourceFile.fpka(registry, fileName);
        float num = 72f;
        float num2 = 72f;
        SizeF sizeF = SizeF.Empty;
        // The image is opened only to read its pixel size and, when the System.Drawing HasRealDpi
        // flag is set, its resolution; otherwise 72 DPI stays. The image is disposed before the
        // shape is built.
        using (System.Drawing.Image image = System.Drawing.Image.FromStream(resource.GetStream()))
        {
            if ((image.Flags & 0x1000) == 4096)
            {
                num = image.HorizontalResolution;
                num2 = image.VerticalResolution;
            }
            sizeF = image.Size;
        }
        if (sizeF == SizeF.Empty)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581225653), fileName));
        }
        // A set flag keeps that side of imageRect, and a clear flag derives the side from the
        // image's aspect ratio and the other side. A 200x100 image in a 50x40 rect with no flags
        // gives 80 by 25.
        float num3 = (((sizing & ImageSizing.KeepWidthRatioFixed) == ImageSizing.KeepWidthRatioFixed) ? imageRect.Width : (sizeF.Width * imageRect.Height / sizeF.Height));
        float num4 = (((sizing & ImageSizing.KeepHeightRatioFixed) == ImageSizing.KeepHeightRatioFixed) ? imageRect.Height : (sizeF.Height * imageRect.Width / sizeF.Width));
        ShapeLayer2 layer = new ShapeLayer2(registry, BuildRectangle(imageRect));
        // The source size converts pixels to 96-DPI units, so 200 px at 72 DPI becomes about
        // 266.7. The destination begins at the rect's top-left corner with the size computed
        // above.
        ImageFileElement element = new ImageFileElement(registry, resource, new RectangleF(0f, 0f, sizeF.Width * 96f / num, sizeF.Height * 96f / num2), new RectangleF(imageRect.Left, imageRect.Top, num3, num4));
        element.SetOwner(CapMode.Tile);
        layer.SetStrokeStyle(element);
        return layer;
    }
}
