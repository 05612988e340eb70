/*
 * Turns a tree of Node5 objects into the matching objects built by one shared ElementFactory.
 * ConvertElement dispatches on the runtime type: leaf kinds are converted directly, and composite
 * kinds first convert all their children depth-first through ConvertChildren, which calls back
 * into ConvertElement, and are then wrapped around that array. Colors, pens and brushes pass
 * through small helpers that return null when the source is null, so the missing value reaches the
 * factory or setter unchanged. Unsupported node or brush kinds raise ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ShapeConverter2
{
    /// <summary>
    /// A single factory instance, fetched once, serves every conversion.
    /// </summary>
    private static readonly ElementFactory factory = ShapeFactory5.GetInstance();

    public static ParseResult ConvertElement(Node5 a)
    {
        // The checks run in order, and the first matching type wins, so a node that is an instance
        // of several listed types takes the earliest branch.
        if (a is PathShape3) return ConvertPathShape((PathShape3)a);
        if (a is TextBlock2) return ConvertText((TextBlock2)a);
        if (a is EditableImage)  return ConvertImage((EditableImage)a);
        if (a is PointPath) return ConvertPolyline((PointPath)a);
        if (a is LabeledPoint) return ConvertLabel((LabeledPoint)a);
        // Anything that is neither a handled leaf nor a CompositeNode4 is rejected before any
        // children are read.
        if (!(a is CompositeNode4)) throw new System.ArgumentException(StringDecoder2.GetString(1579550283) + a);

        // Children are converted before the container kind is known, so a composite of an unlisted
        // kind still converts its whole subtree before the exception below.
        ParseResult[] children = ConvertChildren((CompositeNode4)a);
        if (a  is ElementNode6)  return   ConvertContainer((ElementNode6)a, children);
        if (a  is SizedItem)  return   ConvertSizedItem((SizedItem)a, children);
        if (a  is StyledElement3)  return   ConvertStyledElement((StyledElement3)a, children);
        if (a  is GraphicsPath2) return    ConvertGraphicsPath((GraphicsPath2)a, children);
        if (a  is ClosedPath)  return    ConvertClosedPath((ClosedPath)a, children);

        throw new System.ArgumentException(StringDecoder2.GetString(1579550283) + a);
    }
    private static TargetBinding ConvertLabel(LabeledPoint a)
    {
        PointF p = Point.Empty;
        // The assignments copy the position into p and pass the same values, so p only mirrors
        // what the factory receives.
        return factory.CreateLabel(a.GetPrefix(), p.X=a.GetPosition().X, p.Y=a.GetPosition().Y);
    }
    private static ContainerElement ConvertContainer(ElementNode6 a, ParseResult[] b) { return factory.CreateContainer(b); }
    private static LayoutBlock ConvertImage(EditableImage a)
    {
        PointF p1 = a.GetLocation();
        try
        {
            SizeF size;
            return factory.CreateImageFromBytes(p1.X, p1.Y, (size=a.GetSize()).Width, size.Height, a.GetBytes());
        }
        catch (System.IO.IOException e)
        {
            // I/O failures from reading the image bytes surface as ParseException3, keeping the
            // original as the inner exception.
            throw new ParseException3(StringDecoder2.GetString(1579550324), e); 
        }
    }
    private static BoxLayout ConvertText(TextBlock2 a)
    {
        TextFont font = a.GetFont();
        // The font size is truncated to int only for resolving the name; the factory still
        // receives the float size.
        string ax = FontFactory3.ResolveFontName(font.GetFontName(), (int)font.GetSize(), font.GetStyle());
        RgbaColor color = ToRgbaColor( a.GetTransform() );
        PointF p1 = a.GetLocation();
        // Alignment is always the enum default.
        return factory.CreateFormattedText(a.GetText(), color, p1.X, p1.Y, ax, font.GetStyle(), font.GetSize(), default(TextAlignment2));
    }
    private static PolylineShape ConvertPolyline(PointPath a)
    {
        System.Collections.Generic.IList<System.Drawing.PointF> pts = a.GetPoints();
        FloatPoint2[] arr = new FloatPoint2[pts.Count];
        // Each point is converted through the factory, keeping the source order and count.
        for (int i = 0; i < pts.Count; i++) arr[i] = ToPoint(pts[i]);
        return factory.CreatePolylineFromPoints(ToRgbaColor(a.GetLineStyle()), arr);
    }
    private static RgbaColor ToRgbaColor(ColorValue9 a)
    {
        if (a == null) return null;
        return factory.CreateColorArgb(a.GetAlpha(), a.GetRed(), a.GetGreen(), a.GetBlue());
    }
    private static VisitableNode4 ConvertPathShape(PathShape3 a)
    {
        CubicBezier pcs = a.GetGeometry();
        PointF p1 = pcs.GetStartPoint();
        PointF p2 = pcs.GetControlPoint1();
        PointF p3 = pcs.GetControlPoint2();
        PointF p4 = pcs.GetEndPoint();

        FloatPoint2[] vertices = new FloatPoint2[] { ToPoint(p1), ToPoint(p2), ToPoint(p3), ToPoint(p4) };
        // The four Bézier points, start, both controls and end, are passed in that order as the
        // vertex array.
        return factory.CreateRectangle(vertices, ToRgbaColor(a.GetStyle()));
    }
    private static EnabledFlag2 ConvertClosedPath(ClosedPath a, ParseResult[] b)
    {
        EnabledFlag2 flag = factory.CreateElementList(b);
        // The enabled state of the resulting list mirrors whether the source path is closed.
        flag.SetEnabled(a.IsClosed());
        return flag;
    }
    private static ItemListener ConvertGraphicsPath(GraphicsPath2 a, ParseResult[] b)
    {
        // Black is only the initial color; pen, brush and fill rule from the source replace the
        // styling right after creation, and a null pen or brush is passed on as null.
        ItemListener path = factory.CreateStyledPath(RgbaColor.Black, b);
        path.SetPen(ConvertStroke(a.GetStrokeStyle()));
        path.SetBrush(ConvertPaint(a.GetStrokePaint()));
        path.SetFillRule(a.GetFillRule());
        return path;
    }
    private static PenStyle2 ConvertStroke(StrokeStyle5 a)
    {
        if (a == null) return null;
        ResourceHolderBase2 b = ConvertPaint(a.Brush());
        // Without a convertible brush no pen is built, so a stroke whose color resolves to null
        // yields a null pen.
        if (b == null) return null;
        PenStyle2 pen = factory.CreatePen(b, a.Width());
        pen.SetDashKind(a.DashStyle()); // DashStyle
        if (a.DashStyle() == System.Drawing.Drawing2D.DashStyle.Custom)
            pen.SetDashArray(a.DashPattern());
        pen.SetOffset(a.DashOffset());
        pen.SetCapStyle(a.EndCap());
        pen.SetJoinStyle(a.LineJoin());
        pen.SetMiterLimit(a.MiterLimit());
        return pen;
    }
    private static ResourceHolderBase2 ConvertPaint(ScaledSource a)
    {
        if (a == null) return null;
        // Done before the switch, so unsupported kinds fail in ConvertBrushKind before the
        // Solid-only switch is reached.
        FillStyle2 enum1 = ConvertBrushKind(a.GetSource());
        ColorValue9 transformData = null;
        switch (a.GetSource())
        {
            case BrushKind.Solid: transformData = ((SolidFillBrush)a).GetSource3(); break;
            // Only solid brushes get a color; any other kind is rejected even though
            // ConvertBrushKind maps it.
            default: throw new System.ArgumentException(StringDecoder2.GetString(1579550256) + a.GetSource());
        }
        RgbaColor m = ToRgbaColor(transformData);
        if (m == null) return null;
        return factory.CreateFilter(enum1, m);
    }
    private static FillStyle2 ConvertBrushKind(BrushKind a)
    {
        switch (a)
        {
            case BrushKind.Solid:            return FillStyle2.Solid;
            case BrushKind.Hatch:            return FillStyle2.Hatch;
            case BrushKind.Texture:          return FillStyle2.Texture;
            case BrushKind.LinearGradient:   return FillStyle2.LinearGradient;
            case BrushKind.PathGradient:     return FillStyle2.PathGradient;
            // RadialGradient has no FillStyle2 counterpart and falls through to the exception.
            case BrushKind.RadialGradient:
            default:                         throw new System.ArgumentException(StringDecoder2.GetString(1579550426) + a);
        }
    }
    private static Color ToColor(RgbaColor m) { return factory.CreateDrawingColor(m.GetGreen(), m.GetBlue(), m.GetAlpha()); }
    private static LayoutBox ConvertStyledElement(StyledElement3 a, ParseResult[] b) 
    {
        LayoutBox box = factory.CreateFigure(b);
        if (a.GetClipPath() == null) return box;
        
        // The clip path's children are converted separately from the element's own children and
        // turned into a styled path.
        ParseResult[] objs = ConvertChildren(a.GetClipPath());
        box.SetStyle(ConvertGraphicsPath(a.GetClipPath(), objs));
        // Links the clip path back to the box, and it is read back through GetClipPath after
        // SetStyle stored it.
        box.GetClipPath().SetOwner(box);
        return box;
    }
    private static Offset2 ConvertSizedItem(SizedItem a, ParseResult[] b) { return factory.CreateCanvas(a.GetWidth(), a.GetHeight(), b); }
    private static FloatPoint2 ToPoint(PointF a) { return factory.CreatePoint(a.X, a.Y); }
    private static ParseResult[] ConvertChildren(CompositeNode4 a)
    {
        ParseResult[] l = new ParseResult[a.GetChildCount()];
        // Conversion is recursive through ConvertElement and keeps child order by index.
        for (int i = 0; i < l.Length; i++) l[i] = ConvertElement(a[i]);
        return l;
    }
}
