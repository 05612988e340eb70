/*
 * Multiplies positions, sizes, bezier points, transforms, stroke widths and brush geometry
 * throughout a node tree by one ratio, and font sizes too when enabled. ApplyScale stores the
 * ratio and starts the traversal. Each Visit method rescales its own node's values through setters
 * and passes child content back to the visitor with Accept. Fonts are remembered, so a font shared
 * by several blocks is rescaled only once.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Scales the geometry, fonts, strokes and brushes of a node tree by a ratio.
/// </summary>
internal sealed class ScaleVisitor : NodeVisitor8
{
    private float _scale;
    private bool _scaleLineWidths;
    /// <summary>
    /// Keyed by font instance and never cleared, so a font seen in one ApplyScale call is also
    /// skipped in every later call on the same visitor.
    /// </summary>
    private Dictionary<TextFont, TextFont> _visitedFonts = new Dictionary<TextFont, TextFont>();
    public ScaleVisitor()
    {
    }
    public override void EnterEos(SizedItem obj)
    {
    }

    public override void EnterDwp(ClosedPath obj)
    {
    }

    public void ApplyScale(Node5 node, ScaleUnit from, ScaleUnit to)
    {
        // The ratio is the integer value of to divided by that of from, in double arithmetic: from
        // 4 and to 2 give 2 / 4 = 0.5; a from value of 0 gives infinity or NaN rather than an
        // exception.
        ApplyScale(node, (double)(int)to / (int)from);
    }

    public void ApplyScale(Node5 node, double ratio)
    {
        Scale = (float)ratio;
        node.Accept(this);
    }

    /// <summary>
    /// Uses the ratio from the last ApplyScale call; before any call Scale is 0, so every rectangle
    /// shrinks to zero.
    /// </summary>
    public RectangleF ScaleRectangle(RectangleF rectangle)
    {
        return new RectangleF(rectangle.X * Scale, rectangle.Y * Scale, rectangle.Width * Scale, rectangle.Height * Scale);
    }

    public override void VisitZkg(TextBlock2 block)
    {
        if (block.GetContent() != null)
        {
            block.GetContent().Accept(this);
        }

        if (block.GetTree() != null)
        {
            ScaleTransform(block.GetTree());
        }

        if (block.GetFont() != null)
        {
            ScaleFont(block.GetFont());
        }

        block.SetLocation(ScalePoint(block.GetLocation()));
        block.SetSize(ScaleSize(block.GetSize()));
    }

    public override void VisitPath(GraphicsPath2 path)
    {
        if (path.GetTree() != null)
        {
            ScaleTransform(path.GetTree());
        }

        if (path.GetStroke() != null)
        {
            ScaleStroke(path.GetStroke());
        }

        if (path.GetStrokePaint() != null)
        {
            ScaleBrush(path.GetStrokePaint());
        }

        if (path.GetContent() != null)
        {
            path.GetContent().Accept(this);
        }
    }

    public override void VisitUby(PointPath path)
    {
        for (int i = 0; i < path.GetPoints().Count; i++)
        {
            // PointF is a value type, so each scaled point is written back into the list by index.
            path.GetPoints()[i] = ScalePoint(path.GetPoints()[i]);
        }
    }

    public override void VisitWzo(PathShape3 shape)
    {
        // A new bezier gets all four scaled points and is then stored back with SetGeometry.
        CubicBezier scaled = default(CubicBezier);
        scaled.SetControlPoint1(ScalePoint(shape.GetGeometry().GetControlPoint1()));
        scaled.SetControlPoint2(ScalePoint(shape.GetGeometry().GetControlPoint2()));
        scaled.SetEndPoint(ScalePoint(shape.GetGeometry().GetEndPoint()));
        scaled.SetStartPoint(ScalePoint(shape.GetGeometry().GetStartPoint()));
        shape.SetGeometry(scaled);
    }

    public override void VisitHk(EditableImage image)
    {
        if (image.GetAttributes() != null)
        {
            image.SetAttributes(ScaleKey(image.GetAttributes()));
        }

        image.SetLocation(ScalePoint(image.GetLocation()));
        image.SetSize(ScaleSize(image.GetSize()));
    }

    public override void VisitPty(LabeledPoint point)
    {
        point.SetPosition(ScalePoint(point.GetPosition()));
    }

    public override void VisitVqw(PositionedLabel label)
    {
        label.SetLocation(ScalePoint(label.GetLocation()));
    }

    public override void VisitMzu(TextBlock block)
    {
        block.SetPosition(ScalePoint(block.GetPosition()));
        block.SetSize(ScaleSize(block.GetSize()));
    }

    public override void VisitWfc(TextLabel label)
    {
        label.SetPosition(ScalePoint(label.GetPosition()));
        // This label keeps a scale factor, which is multiplied by the ratio instead of resizing
        // the label.
        label.SetScale2(label.GetScale2() * Scale);
    }

    public override void VisitXhb(MultiLineLabel label)
    {
        label.SetPosition(ScalePoint(label.GetPosition()));
    }

    public override bool ShouldVisitUrh(ElementNode6 node)
    {
        return true;
    }

    private ElementKey ScaleKey(ElementKey key)
    {
        return new ElementKey(ScaleRectangle(key.GetBounds()), key.GetDestinationName());
    }

    private void ScaleTransform(TransformMatrix4 matrix)
    {
        // The forward scale is appended and its inverse prepended, wrapping the existing transform
        // so it maps scaled coordinates to scaled coordinates. With Scale 2, a translation by (10,
        // 0) becomes (20, 0), while rotation and scale parts stay the same.
        matrix.Scale(Scale, Scale, MatrixOrder.Append);
        matrix.Scale((float)(1d / Scale), (float)(1d / Scale), MatrixOrder.Prepend);
    }

    private void ScaleFont(TextFont font)
    {
        // Returning early stops a font shared by several text blocks from being scaled more than
        // once.
        if (_visitedFonts.ContainsKey(font))
        {
            return;
        }

        _visitedFonts.Add(font, font);
        // Font sizes change only after SetScaleLineWidths(true); block positions and sizes are
        // scaled either way.
        if (_scaleLineWidths)
        {
            font.SetSize(font.GetSize() * Scale);
        }
    }

    private void ScaleBrush(ScaledSource brush)
    {
        WrappedBrush wrapped = brush as WrappedBrush;
        // Only WrappedBrush instances carry a transform to adjust; any other brush is left as it
        // is.
        if (wrapped == null)
        {
            return;
        }

        ScaleTransform(wrapped.GetTransform());
        // The brush is cast according to the kind it reports, so each gradient kind must come from
        // the matching source type.
        BrushKind kind = brush.GetSource();
        if (kind == BrushKind.LinearGradient)
        {
            LinearGradientSource linear = (LinearGradientSource)brush;
            linear.SetRectangle(ScaleRectangle(linear.GetRectangle()));
        }
        else if (kind == BrushKind.PathGradient)
        {
            PathGradientSource gradient = (PathGradientSource)brush;
            gradient.SetCenterPoint(ScalePoint(gradient.GetCenterPoint()));
            gradient.GetPath().Accept(this);
        }
    }

    private void ScaleStroke(StrokeStyle5 stroke)
    {
        stroke.Width(stroke.Width() * Scale);
    }

    private PointF ScalePoint(PointF point)
    {
        return new PointF(point.X * Scale, point.Y * Scale);
    }

    private SizeF ScaleSize(SizeF size)
    {
        return new SizeF(size.Width * Scale, size.Height * Scale);
    }

    public bool GetScaleLineWidths()
    {
        return _scaleLineWidths;
    }

    public void SetScaleLineWidths(bool value)
    {
        _scaleLineWidths = value;
    }

    private float Scale
    {
        get
        {
            return _scale;
        }
        set
        {
            _scale = value;
        }
    }
}
