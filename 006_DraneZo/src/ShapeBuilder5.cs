/*
 * Builds vector drawing elements for three small controls: a square with an optional check mark, a
 * one-line field showing a selected line beside a small triangle, and a round dot with an optional
 * inner disc. Each Create method fills a new StyledElement3 with child paths in drawing order,
 * background first and marks last. Backgrounds, borders and the dot's outer disc are skipped when
 * the TrackState history reports not visible; marks, text and the clip do not depend on that
 * check.
 */
using System;
using System.Drawing;

internal sealed class ShapeBuilder5
{
    public ShapeBuilder5(TrackState a)
    {
        this.state = a;
    }

    /// <summary>
    /// Wraps a closed rectangle path in its own GraphicsPath2; borders, backgrounds and the clip
    /// all use it.
    /// </summary>
    private GraphicsPath2 CreateRectanglePath(RectangleF a)
    {
        GraphicsPath2 graphicsPath = new GraphicsPath2();
        ClosedPath path = new ClosedPath();
        path.AddRectangle(a);
        path.SetClosed(true);
        graphicsPath.AddChild(path);
        return graphicsPath;
    }

    private void AddBorder(StyledElement3 a, RectangleF b)
    {
        if (!this.state.GetHistory().IsVisible())
        {
            return;
        }
        GraphicsPath2 graphicsPath = this.CreateRectanglePath(b);
        graphicsPath.SetFillPaint(new StrokeStyle5(ShapeBuilder5.BorderColor, ShapeBuilder5.BorderWidth));
        a.AddChild(graphicsPath);
    }

    private void AddBackground(StyledElement3 a, RectangleF b, ColorValue9 c)
    {
        if (!this.state.GetHistory().IsVisible())
        {
            return;
        }
        GraphicsPath2 graphicsPath = this.CreateRectanglePath(b);
        graphicsPath.SetStrokePaint(new SolidFillBrush(c));
        a.AddChild(graphicsPath);
    }

    private void AddArrow(StyledElement3 a, PointF b)
    {
        // The triangle spans 0 to 4 on both axes, so translating by the point minus 2 centres it
        // on the point.
        GraphicsPath2 graphicsPath = new GraphicsPath2(new StrokeStyle5(ShapeBuilder5.MarkColor));
        graphicsPath.SetStrokePaint(new SolidFillBrush(ShapeBuilder5.MarkColor));
        ClosedPath path = new ClosedPath();
        path.AddPointArray(new PointF[]
        {
            new PointF(0f, 0f),
            new PointF(4f, 0f),
            new PointF(2f, 4f)
        });
        path.SetClosed(true);
        graphicsPath.AddChild(path);
        graphicsPath.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, b.X - 2f, b.Y - 2f));
        a.AddChild(graphicsPath);
    }

    private void AddCheckMark(StyledElement3 a, PointF b, float c)
    {
        // An open three-point line scaled by c, with a line width of 0.2 c. For c = 10 the points
        // are (2,5), (4,8) and (8,2), and the width is 2.
        GraphicsPath2 graphicsPath = new GraphicsPath2(new StrokeStyle5(ShapeBuilder5.MarkColor, c * 0.2f));
        ClosedPath path = new ClosedPath();
        path.AddPointArray(new PointF[]
        {
            new PointF(c * 0.2f, c * 0.5f),
            new PointF(c * 0.4f, c * 0.8f),
            new PointF(c * 0.8f, c * 0.2f)
        });
        graphicsPath.AddChild(path);
        graphicsPath.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, b.X, b.Y));
        a.AddChild(graphicsPath);
    }

    private void SetClip(StyledElement3 a, RectangleF b)
    {
        // RectangleF is a struct, so inflating changes only this copy. The clip gains one unit on
        // every side, which holds a 1-unit border drawn on the rectangle's edge.
        b.Inflate(1f, 1f);
        a.SetNode(this.CreateRectanglePath(b));
    }

    private static void AddCircle(float a, float b, float c, StyledElement3 d, ScaledSource e)
    {
        GraphicsPath2 graphicsPath = new GraphicsPath2(new StrokeStyle5(ShapeBuilder5.BorderColor, 0.7f));
        graphicsPath.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, a, b));
        ClosedPath path = new ClosedPath();
        path.SetClosed(true);
        graphicsPath.AddChild(path);
        // Four cubic Bézier quarter arcs approximate the circle, with control points 0.55228 of
        // the radius from the ends, the usual constant for a quarter circle. The path runs from
        // (0,c) through (c,0), (0,-c) and (-c,0) back to (0,c), and the matrix moves its centre to
        // (a,b).
        float kappa = 0.55228f;
        float startX = 0f;
        float endX = c;
        float endY = 0f;
        float startY = c;
        PathShape3 segment = new PathShape3(new PointF(startX, startY), new PointF(startX + c * kappa, startY), new PointF(endX, endY + c * kappa), new PointF(endX, endY));
        path.AddChild(segment);
        float x1 = endX;
        float y1 = endY;
        endX = 0f;
        endY = 0f - c;
        segment = new PathShape3(new PointF(x1, y1), new PointF(x1, y1 - c * kappa), new PointF(endX + c * kappa, endY), new PointF(endX, endY));
        path.AddChild(segment);
        float x2 = endX;
        float y2 = endY;
        endX = 0f - c;
        endY = 0f;
        segment = new PathShape3(new PointF(x2, y2), new PointF(x2 - c * kappa, y2), new PointF(endX, endY - c * kappa), new PointF(endX, endY));
        path.AddChild(segment);
        float x3 = endX;
        float y3 = endY;
        endX = 0f;
        endY = c;
        segment = new PathShape3(new PointF(x3, y3), new PointF(x3, y3 + c * kappa), new PointF(endX - c * kappa, endY), new PointF(endX, endY));
        path.AddChild(segment);
        graphicsPath.SetStrokePaint(e);
        d.AddChild(graphicsPath);
    }

    internal StyledElement3 CreateCircleShape(TextLabel a)
    {
        StyledElement3 element = new StyledElement3();
        // The square's side and the check mark's size both come from GetScale2, and the mark is
        // placed at the corner of GetBounds.
        RectangleF rectangleF = new RectangleF(a.GetPosition(), new SizeF(a.GetScale2(), a.GetScale2()));
        this.AddBackground(element, rectangleF, ShapeBuilder5.ButtonBackground);
        this.AddBorder(element, rectangleF);
        if (a.GetVisible3())
        {
            RectangleF rectangleF2 = a.GetBounds();
            this.AddCheckMark(element, new PointF(rectangleF2.X, rectangleF2.Y), a.GetScale2());
        }
        return element;
    }

    internal StyledElement3 CreateRowShape(MultiLineLabel a)
    {
        StyledElement3 element = new StyledElement3();
        RectangleF rectangleF = a.GetBounds();
        // The rectangle gains 2 units above and below, and the border, arrow and clip added later
        // all use this enlarged rectangle.
        rectangleF.Inflate(0f, 2f);
        this.AddBackground(element, rectangleF, ShapeBuilder5.FieldBackground);
        // GetAlignment is used as an index into GetLines. With three lines only 0, 1 and 2 draw
        // text; -1 or 3 draw none.
        if (a.GetAlignment() >= 0 && a.GetAlignment() < a.GetLines().Count)
        {
            TextBlock2 textBlock = new TextBlock2(a.GetFont(), ShapeBuilder5.MarkColor, ShapeBuilder5.MarkColor, new PointF(0f, 0f), a.GetLines()[a.GetAlignment()], rectangleF.Size, 0f);
            // The text sits 1 unit in from the left edge and is lowered by half the text height
            // plus the mean of the font's ascent and descent.
            textBlock.SetAnnotation(new TransformMatrix4(1f, 0f, 0f, 1f, rectangleF.Location.X + 1f, rectangleF.Location.Y + a.GetTextSize().Height / 2f + (a.GetFont().GetAscent() + a.GetFont().GetDescent()) / 2f));
            element.AddChild(textBlock);
        }
        this.AddBorder(element, rectangleF);
        // The arrow is centred 8 units left of the right edge at mid-height, and the clip is set
        // last from the same rectangle.
        this.AddArrow(element, new PointF(rectangleF.Right - 8f, rectangleF.Y + rectangleF.Height / 2f));
        this.SetClip(element, rectangleF);
        return element;
    }

    internal StyledElement3 CreateDotShape(VisitorAcceptor2 a)
    {
        StyledElement3 element = new StyledElement3();
        // Both circles are centred on the position plus the radius. With GetScale2 at 10, the
        // outer radius is 5 and the inner radius 2.14.
        float radius = a.GetScale2() / 2f;
        if (this.state.GetHistory().IsVisible())
        {
            ShapeBuilder5.AddCircle(a.GetPosition().X + radius, a.GetPosition().Y + radius, radius, element, new SolidFillBrush(ShapeBuilder5.ButtonBackground));
        }
        if (a.GetVisible3())
        {
            float innerRadius = radius * 0.428f;
            ShapeBuilder5.AddCircle(a.GetPosition().X + radius, a.GetPosition().Y + radius, innerRadius, element, new SolidFillBrush(ShapeBuilder5.MarkColor));
        }
        return element;
    }

    private TrackState state;

    private static readonly ColorValue9 FieldBackground = ColorValue9.White;

    private static readonly ColorValue9 ButtonBackground = ColorValue9.WhiteSmoke;

    private static readonly ColorValue9 BorderColor = ColorValue9.DarkGray;

    private static readonly ColorValue9 MarkColor = ColorValue9.Black;

    private static readonly float BorderWidth = 1f;
}
