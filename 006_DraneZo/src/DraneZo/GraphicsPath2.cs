/*
 * Builds and holds a path node whose children are ClosedPath segments or nested GraphicsPath2
 * instances, together with fill paint, stroke paint, fill rule, clip key, an optional transform
 * matrix and a linked node. Static factories make paths from points, rectangles, lines, a single
 * point, text blocks, strings or glyph IDs. The glyph and string factories add one nested path per
 * glyph, each scaled by font size / 20480 and shifted right by a running advance. Accept passes
 * visitors through the tree, and ApplyMatrix, DeepCopy and AdjustPoints handle both kinds of
 * child, recursing into nested paths.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DraneZo;

[Serializable]
internal sealed class GraphicsPath2 : TransformableNode
{
    private StrokeStyle5 fillPaint;
    private ScaledSource strokePaint;
    private FillMode fillRule;
    private ElementKey clipPath;

    /// <summary>
    /// Only the fill paint can be given here; stroke paint, clip key and matrix start null and the
    /// fill rule starts at FillMode.Alternate, the enum's zero value.
    /// </summary>
    public GraphicsPath2(StrokeStyle5 brush = null)
    {
        fillPaint = brush;
    }

    public StrokeStyle5 GetFillPaint()
    {
        return fillPaint;
    }

    public void SetFillPaint(StrokeStyle5 value)
    {
        fillPaint = value;
    }

    public ScaledSource GetStrokePaint()
    {
        return strokePaint;
    }

    public void SetStrokePaint(ScaledSource value)
    {
        strokePaint = value;
    }

    public FillMode GetFillRule()
    {
        return fillRule;
    }

    public void SetFillRule(FillMode value)
    {
        fillRule = value;
    }

    /// <summary>
    /// Only the last child decides: a ClosedPath reports its own state, a nested path recurses, and
    /// an empty path or any other child type gives false.
    /// </summary>
    public bool IsClosed()
    {
        if (GetChildCount() == 0)
        {
            return false;
        }

        var last = this[GetChildCount() - 1];
        return last is ClosedPath closedPath
            ? closedPath.IsClosed()
            : last is GraphicsPath2 path && path.IsClosed();
    }

    public ElementKey GetClipPath()
    {
        return clipPath;
    }

    public void SetClipPath(ElementKey value)
    {
        clipPath = value;
    }

    public override GraphicsPath2 GetNode()
    {
        return node;
    }

    public override void SetNode(GraphicsPath2 value)
    {
        node = value;
    }

    /// <summary>
    /// The matrix may be null until set; ApplyMatrix and the glyph factories depend on that.
    /// </summary>
    public override TransformMatrix4 GetTree()
    {
        return matrix2;
    }

    public override void SetMatrix(TransformMatrix4 value)
    {
        matrix2 = value;
    }

    /// <summary>
    /// An invisible path skips both callbacks and its children; otherwise the base walk over the
    /// children runs between EnterPath and LeaveAajf.
    /// </summary>
    public override void Accept(NodeVisitor8 contexts)
    {
        if (GetVisible())
        {
            contexts.EnterPath(this);
            base.Accept(contexts);
            contexts.LeaveAajf(this);
        }
    }

    public override void Accept(ElementRenderer4 symbolGraphics)
    {
        if (GetVisible())
        {
            symbolGraphics.EnterPath(this);
            base.Accept(symbolGraphics);
            symbolGraphics.LeaveAajf(this);
        }
    }

    /// <summary>
    /// The result holds one ClosedPath child and no paints.
    /// </summary>
    public static GraphicsPath2 FromPoints(PointF[] p, bool closed)
    {
        var path = new GraphicsPath2();
        var path2 = path;
        var pts = p;
        var closed2 = closed;
        path2.AddChild(ClosedPath.FromPoints(pts, closed2));
        return path;
    }

    public static GraphicsPath2 FromRectangle(RectangleF value)
    {
        var path = new GraphicsPath2();
        var path2 = path;
        var rectF = value;
        path2.AddChild(ClosedPath.FromRectangle(rectF));
        return path;
    }

    public static GraphicsPath2 FromRectangle(RectangleF value, StrokeStyle5 brush)
    {
        var rectF = value;
        var path = FromRectangle(rectF);
        var path2 = path;
        var style = brush;
        path2.SetFillPaint(style);
        return path;
    }

    public static GraphicsPath2 FromLine(PointF p1, PointF p2)
    {
        var path = new GraphicsPath2();
        var path2 = path;
        var pt = p1;
        var pt2 = p2;
        path2.AddChild(ClosedPath.FromLine(pt, pt2));
        return path;
    }

    /// <summary>
    /// The point becomes a 2 by 2 rectangle centred on it, so (10, 5) gives corners (9, 4) and (11,
    /// 6).
    /// </summary>
    public static GraphicsPath2 FromPoint(PointF p, StrokeStyle5 brush)
    {
        var path = FromRectangle(new RectangleF(p.X - 1f, p.Y - 1f, 2f, 2f));
        var path2 = path;
        var style = brush;
        path2.SetFillPaint(style);
        return path;
    }

    /// <summary>
    /// No paints are passed, so the returned path has null stroke and fill paint.
    /// </summary>
    public static GraphicsPath2 FromText(TextBlock2 glyph)
    {
        var block = glyph;
        var text = block.GetText();
        var block2 = glyph;
        return FromString(text, block2.GetFont());
    }

    public static GraphicsPath2 FromGlyphs(int[] glyphIDs, TextFont font, ScaledSource brush, StrokeStyle5 brush2)
    {
        // num is the scale for every glyph; size 12 gives 12 / 20480 = 0.000586.
        var num = font.GetSize() / 20480f;
        if (brush2 is not null)
        {
            if (brush2.Width() != 1f)
            {
                // The width is divided by num so it comes out as requested after the glyph is
                // scaled by num; width 2 at size 12 becomes about 3413. This changes the caller's
                // brush2 object itself, and a width of exactly 1 is left as it is.
                brush2.Width(brush2.Width() / num);
            }
        }

        var charMap = new CharMapBuilder(font.GetFont(), false);
        foreach (var glyphId in glyphIDs)
        {
            charMap.AddIdentityMapping(glyphId);
        }

        var glyphs = charMap.CreateGlyphEntries();
        var path = new GraphicsPath2();
        var num2 = 0f;
        for (var i = 0; i < glyphIDs.Length; i++)
        {
            // For the i-th glyph ID the entry at i + 1 is taken.
            var shapeContainer = glyphs[i + 1].BuildPath();
            shapeContainer.SetStrokePaint(brush);
            shapeContainer.SetFillPaint(brush2);
            shapeContainer.SetMatrix(new TransformMatrix4());
            // Scale is prepended first and the translation after it, so the translation acts
            // first: a glyph point (x, y) ends at ((x + num2) * num, y * num), which keeps num2
            // unscaled.
            shapeContainer.GetTree().Scale(num, num, MatrixOrder.Prepend);
            shapeContainer.GetTree().Translate(num2, 0f, MatrixOrder.Prepend);
            path.AddChild(shapeContainer);
            // The advance is the scaled bounds width of the glyph just added, converted back to
            // design units. It is skipped after the last glyph because nothing follows it.
            if (i < glyphIDs.Length - 1)
            {
                num2 += new BoundsCalculator2().MeasureBounds(shapeContainer).Width / num;
            }
        }

        path.SetStrokePaint(brush);
        path.SetFillPaint(brush2);
        return path;
    }

    public static GraphicsPath2 FromString(string text, TextFont font, ScaledSource brush, StrokeStyle5 brush2)
    {
        var num = font.GetSize() / 20480f;
        if (brush2 is not null)
        {
            if (brush2.Width() != 1f)
            {
                brush2.Width(brush2.Width() / num);
            }
        }

        var settings = font.GetFont();
        var charMap = new CharMapBuilder(settings, false);
        foreach (var c in text)
        {
            // The indices are discarded here; this pass runs every character through charMap
            // before CreateGlyphEntries, and the second pass asks for the same indices again.
            charMap.GetGlyphIndex(c);
        }

        var glyphs = charMap.CreateGlyphEntries();
        var path = new GraphicsPath2();
        var num2 = 0f;
        foreach (var c in text)
        {
            // Spaces and no-break spaces get no path, but still add their advance below.
            if (c != ' ' && c != '\u00A0')
            {
                var glyphId = charMap.GetGlyphIndex(c);
                if (glyphs.TryGetValue(glyphId, out var builder))
                {
                    var shapeContainer = builder.BuildPath();
                    // A missing glyph entry or a null path adds nothing, yet the advance below
                    // still moves on.
                    if (shapeContainer is not null)
                    {
                        shapeContainer.SetStrokePaint(brush);
                        shapeContainer.SetFillPaint(brush2);
                        shapeContainer.SetMatrix(new TransformMatrix4());
                        shapeContainer.GetTree().Scale(num, num, MatrixOrder.Prepend);
                        // The vertical 20480 shift becomes 20480 * num, which equals the font size
                        // after scaling, so size 12 moves every glyph down by 12.
                        shapeContainer.GetTree().Translate(num2, 20480f, MatrixOrder.Prepend);
                        path.AddChild(shapeContainer);
                    }
                }
            }

            num2 += UnitConversion.PointsToRoundedTwips(settings.GetGlyphs().GetGlyph(c).GetAdvanceWidth() * 1024 / settings.GetSize());
        }

        path.SetStrokePaint(brush);
        path.SetFillPaint(brush2);
        return path;
    }

    public static GraphicsPath2 FromString(string text, TextFont font)
    {
        // With both brushes null, the stroke width step is skipped.
        return FromString(text, font, null, null);
    }

    /// <summary>
    /// Only the children change; this path's own matrix is left as it is. Any child that is not a
    /// nested path must be a ClosedPath, or the cast throws.
    /// </summary>
    public void ApplyMatrix(TransformMatrix4 matrix)
    {
        for (var i = 0; i < GetChildCount(); i++)
        {
            if (this[i] is GraphicsPath2 nested)
            {
                // A nested path keeps its own matrix, so the transform is appended to it.
                if (nested.GetTree() == null)
                {
                    // Cloned so the nested path does not share the caller's matrix, which a later
                    // Multiply on it would change.
                    nested.SetMatrix(matrix.Clone());
                }
                else
                {
                    nested.GetTree().Multiply(matrix, MatrixOrder.Append);
                }
            }
            else
            {
                ((ClosedPath)this[i]).ApplyTransform(matrix);
            }
        }
    }

    /// <summary>
    /// Paints, node and matrix are reference fields assigned as they are, so the copy shares those
    /// objects; children are copied one by one, and the clip key is not copied, so the copy has
    /// none.
    /// </summary>
    public GraphicsPath2 DeepCopy()
    {
        var copy = new GraphicsPath2();
        copy.fillPaint = fillPaint;
        copy.strokePaint = strokePaint;
        copy.node = node;
        copy.matrix2 = matrix2;
        copy.SetFillRule(fillRule);
        for (var i = 0; i < GetChildCount(); i++)
        {
            copy.AddChild(CopyChild(this[i]));
        }

        return copy;
    }

    /// <summary>
    /// p1 ends with the largest X and Y reported by any child and p2 with the smallest. For
    /// example, children giving (5, 3)/(1, 1) and (4, 6)/(2, 0) produce p1 = (5, 6) and p2 = (1,
    /// 0). With no children, p1 and p2 keep their incoming values.
    /// </summary>
    public override void AdjustPoints(ref PointF p1, ref PointF p2, TransformMatrix4 mtrx)
    {
        var point = new PointF(0f, 0f);
        var point2 = new PointF(0f, 0f);
        for (var i = 0; i < GetChildCount(); i++)
        {
            // point and point2 are not reset, so each child starts from the values the previous
            // child left.
            this[i].AdjustPoints(ref point, ref point2, mtrx);
            if (i == 0)
            {
                p1.X = point.X;
                p1.Y = point.Y;
                p2.X = point2.X;
                p2.Y = point2.Y;
                continue;
            }

            if (p1.X < point.X)
            {
                p1.X = point.X;
            }

            if (p1.Y < point.Y)
            {
                p1.Y = point.Y;
            }

            if (p2.X > point2.X)
            {
                p2.X = point2.X;
            }

            if (p2.Y > point2.Y)
            {
                p2.Y = point2.Y;
            }
        }
    }

    public override string ToString()
    {
        return string.Format(StringDecoder2.DecodeString(1580859992), GetFillPaint(), GetStrokePaint(), GetFillRule());
    }

    /// <summary>
    /// Any child that is not a ClosedPath is cast to GraphicsPath2 and deep-copied in turn.
    /// </summary>
    private static Node5 CopyChild(Node5 old)
    {
        return old is ClosedPath closedPath ? closedPath.Clone() : ((GraphicsPath2)old).DeepCopy();
    }

    public void Release()
    {
        ReleaseResources();
    }

    internal override void ReleaseResources()
    {
        // Once disposed is set, later calls do nothing.
        if (disposed)
        {
            return;
        }

        fillPaint = null;
        strokePaint = null;
        clipPath = null;
        matrix2 = null;
        if (node != null)
        {
            // The linked node is released before the reference is dropped, and the base cleanup
            // runs last.
            node.ReleaseResources();
        }

        node = null;
        base.ReleaseResources();
    }
}
