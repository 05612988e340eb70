/*
 * Records drawing commands as a tree of DrawingElement nodes instead of painting them. Each shape,
 * text run or image takes its pen, brush, fill rule and transform from the base class's current
 * state and is appended to currentContainer. Clip, PushState and the path-operation methods
 * replace that container with a new child, and PopState restores the one saved on SavedStates. In
 * path mode, which BeginPolyline starts, segment calls add to currentPath, CloseCurrentPath moves
 * it into currentShape, and a FinishFill, FinishStroke or FinishStrokeAndFill call commits the
 * shape. PlaceRoot hangs currentContainer under rootContainer with a frame-to-target transform,
 * and GetTransformedOutput returns that root.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using Aspose.Cells;

internal sealed class GraphicsRecorder : DrawingCommandBase
{
    /// <summary>
    /// Converts text before it is drawn and can name a substitute font when the current font lacks
    /// glyphs; GetResolver hands it out.
    /// </summary>
    private AbstractTextRenderer textRenderer;
    /// <summary>
    /// Shape being built in path mode, or the last shape some non-path calls recorded, kept so
    /// RecordPathOperation can turn it into a clip; it is set to null once it is committed or used.
    /// </summary>
    private FilledShape currentShape;
    /// <summary>
    /// Segment collector for path mode, created on demand by EnsurePath and moved into currentShape
    /// by CloseCurrentPath.
    /// </summary>
    private ShapePath2 currentPath;
    /// <summary>
    /// True between BeginPolyline and EndPolyline; while it is set, the point-based Fill, Stroke
    /// and Outline overloads add segments to currentPath instead of recording shapes.
    /// </summary>
    private bool isPathMode;
    private RectangleF bounds;
    /// <summary>
    /// Set by AddShape when a fill uses a state brush whose mode is Pattern; this class only ever
    /// sets it to true.
    /// </summary>
    internal bool HasPatternBrush;

    /// <summary>
    /// Containers saved by PushState; each PopState takes back the most recent one, and popping an
    /// empty Stack throws InvalidOperationException.
    /// </summary>
    internal readonly Stack SavedStates = new Stack();

    /// <summary>
    /// Receives every newly recorded item; clip, push and path-operation calls replace it with a
    /// new child element.
    /// </summary>
    private DrawingElement currentContainer = new DrawingElement();
    /// <summary>
    /// Output root, which gets its transform and its child in PlaceRoot; the default path-operation
    /// case also adds clip elements to it directly.
    /// </summary>
    private readonly DrawingElement rootContainer = new DrawingElement();
    internal GraphicsRecorder(ImageReader config, AbstractTextRenderer renderer) : base(config)
    {
        this.RecordsShapes = true;

        textRenderer = renderer;
    }


    internal AbstractTextRenderer GetResolver()
    {
        return textRenderer;
    }

    internal override void Fill(PointF location, SizeF s)
    {
        this.PlaceRoot(location, s);
    }

    internal override void Fill(PointF location, string text)
    {
        this.DrawTextAt(location, text);
    }

    internal override void Stroke(PointF location, string text)
    {
        this.DrawTextAt(location, text);
    }

    private void DrawTextAt(PointF location, string text)
    {
        this.AddText(location, text);
        AlignmentFlags align = this.GetState().GetTextAlign();
        // When the alignment includes UpdateCurrentPosition, the current position moves to the
        // text's start point after the text is recorded.
        if ((align & AlignmentFlags.UpdateCurrentPosition) == AlignmentFlags.UpdateCurrentPosition)
        {
            this.MoveTo(location);
        }
    }

    internal override void Fill(PointF location, Color c)
    {
        // Both ends of the line are the same point, so the shape is a single dot stroked in color
        // c; the pen is set here and AddShape is asked to set neither pen nor brush, so the
        // state's pen and brush do not apply.
        FilledShape rs = FilledShape.FromLine(location, location);
        rs.SetPen(new StrokePen(c));

        this.AddShape(rs, false, false);
    }

    internal override void Fill(PointF start)
    {
        PointF[] pts;
        // In path mode the segment from the current position to start joins currentPath as a
        // two-point polygon; otherwise it is recorded as a stroked, unfilled line shape.
        if (this.isPathMode)
        {
            this.EnsurePath();

            pts = new PointF[2];

            pts[0] = this.GetPosition();
            pts[1] = start;
            currentPath.AddPolygonPoints(pts);
        }
        else
        {
            FilledShape rs = FilledShape.FromLine(this.GetPosition(), start);
            this.AddShape(rs, true, false);
        }
    }

    internal override void Fill(RectangleF r)
    {
        FilledShape rs = FilledShape.FromRectangle(r);
        this.AddShape(rs, true, true);
    }

    internal void RecordRectangleOutline(RectangleF r)
    {
        FilledShape rs = FilledShape.FromRectangle(r);
        this.AddShape(rs, true, false);
    }

    internal override void Stroke(RectangleF r)
    {
        FilledShape rs = FilledShape.FromRectangle(r);
        this.AddShape(rs, false, true);
    }

    internal void RecordFilledRectangle(RectangleF r, Brush brush)
    {
        FilledShape rs = FilledShape.FromRectangle(r);
        rs.SetBrush(brush);
        // The given brush replaces the state's brush and no pen is set, so a null brush leaves
        // nothing to draw and nothing is recorded.
        if (rs.GetBrush() == null)
        {
            return;
        }
        rs.SetFillMode(ToFillMode(this.GetState().GetFillRule()));
        rs.SetTransform(this.GetState().GetTransform());

        currentContainer.Add(rs);
    }

    internal override void Fill(PointF[] points)
    {
        if (this.isPathMode)
        {
            this.EnsurePath();
            currentPath.AddPolygonPoints(points);
        }
        else
        {
            FilledShape rs = PathFactory.FromPoints(points, false);
            this.AddShape(rs, true, false);
        }
    }

    internal override void Stroke(PointF[] points)
    {
        if (this.isPathMode)
        {
            // The first point becomes the current position before the points are appended as
            // Bézier segments; an empty array skips this move.
            if (points.Length > 0)
            {
                this.MoveTo(points[0]);

            }
            this.EnsurePath();
            currentPath.AddBeziers(points);

        }
        else
        {

            FilledShape rs = PathFactory.FromPolyline(points);

            this.AddShape(rs, true, false);

            // Kept as currentShape so that a following path operation can take it out of the
            // container and use it as a clip.
            currentShape = rs;
        }

    }

    internal override void Fill(PointF[][] points)
    {
        if (this.isPathMode)
        {
            this.EnsurePath();

            // Each inner array is added to the same path as its own polygon.
            for (int i = 0; i < points.GetLength(0); i++)
                currentPath.AddPolygonPoints(points[i]);

        }
        else
        {
            FilledShape rs = PathFactory.FromPointGroups(points, false);
            this.AddShape(rs, true, false);
            currentShape = rs;
        }
    }

    internal override void Outline(PointF[] points)
    {
        if (this.isPathMode)
        {
            this.EnsurePath();
            currentPath.AddPolygonPoints(points);
        }
        else
        {
            FilledShape rs = PathFactory.FromPoints(points, true);
            this.AddShape(rs, true, true);
            currentShape = rs;
        }
    }

    internal void RecordCurve(PointF[] points)
    {
        FilledShape rs = PathFactory.FromPoints(points, true);
        this.AddShape(rs, false, true);
        currentShape = rs;
    }

    internal void RecordPolygon(PointF[] points)
    {
        FilledShape rs = PathFactory.FromPoints(points, true);
        this.AddShape(rs, true, false);
    }

    internal override void Stroke(PointF[][] points)
    {
        FilledShape rs = PathFactory.FromPointGroups(points, true);
        this.AddShape(rs, true, true);
        currentShape = rs;
    }

    internal override void Fill(RectangleF r, PointF startPoint, PointF endPoint)
    {
        FilledShape rs = PathFactory.FromArc(r, startPoint, endPoint);

        this.AddShape(rs, true, false);

        currentShape = rs;
    }

    internal void RecordRectangleArc(RectangleF r, float startAngle, float sweepAngle)
    {
        FilledShape rs = PathFactory.FromArcAngles(r, startAngle, sweepAngle);
        this.AddShape(rs, true, false);
    }


    internal override void Outline(RectangleF r)
    {
        FilledShape rs = PathFactory.FromEllipse(r);
        this.AddShape(rs, true, true);
        currentShape = rs;
    }

    internal void RecordRectangleStroke(RectangleF r)
    {
        FilledShape rs = PathFactory.FromEllipse(r);
        this.AddShape(rs, true, false);
    }

    internal void RecordRectangleFilled(RectangleF r)
    {
        FilledShape rs = PathFactory.FromEllipse(r);
        this.AddShape(rs, false, true);
        currentShape = rs;
    }

    internal override void Stroke(RectangleF r, PointF startPoint, PointF endPoint)
    {
        FilledShape rs = PathFactory.FromPie(r, startPoint, endPoint);
        this.AddShape(rs, true, true);
        currentShape = rs;
    }

    internal void RecordRectangleArcStroke(RectangleF r, float startAngle, float sweepAngle)
    {
        FilledShape rs = PathFactory.FromPieAngles(r, startAngle, sweepAngle);
        this.AddShape(rs, true, false);
        currentShape = rs;
    }

    internal void RecordRectangleArcFill(RectangleF r, float startAngle, float sweepAngle)
    {
        FilledShape rs = PathFactory.FromPieAngles(r, startAngle, sweepAngle);
        this.AddShape(rs, false, true);
    }

    internal void RecordScaledPolygon(PointF[] points, float tension)
    {
        // The points are first turned into Bézier points with the given tension; the flag (false
        // here, true in the two related methods) is passed to CreateBezierPoints unchanged.
        PointF[] pts = PathFactory.CreateBezierPoints(points, false, tension);
        this.RecordPolygonOutline(pts);
    }

    internal void RecordScaledStroke(PointF[] points, float tension)
    {
        PointF[] pts = PathFactory.CreateBezierPoints(points, true, tension);
        this.RecordPolygonOutline(pts);
    }

    internal void RecordPolygonOutline(PointF[] points)
    {
        FilledShape rs = PathFactory.FromPolyline(points);
        this.AddShape(rs, true, false);
    }

    internal void RecordScaledPolygonFill(PointF[] points, float tension)
    {
        PointF[] pts = PathFactory.CreateBezierPoints(points, true, tension);
        this.RecordPolygonFill(pts);
    }

    internal void RecordPolygonFill(PointF[] points)
    {
        FilledShape rs = PathFactory.FromPolyline(points);
        this.AddShape(rs, false, true);
    }

    internal void RecordGlyphs(PointF[] points, GlyphInfo[] ptTypes, bool isClosed)
    {
        FilledShape rs = PathFactory.FromSegmentTypes(points, ptTypes, isClosed);
        this.AddShape(rs, true, false);
    }

    internal void RecordGlyphsFill(PointF[] points, GlyphInfo[] ptTypes, bool isClosed)
    {
        FilledShape rs = PathFactory.FromSegmentTypes(points, ptTypes, isClosed);
        this.AddShape(rs, false, true);
    }

    internal override void Outline(RectangleF rect, PointF startPoint, PointF endPoint)
    {
        FilledShape rs = PathFactory.FromChord(rect, startPoint, endPoint);
        this.AddShape(rs, true, true);
    }

    internal override void Fill(RectangleF r, SizeF corner)
    {
        FilledShape rs = PathFactory.FromRoundedRectangle(r, corner);
        this.AddShape(rs, true, true);
    }

    internal override void Fill(RectangleF r, RectangleF rect, byte[] picbytes)
    {
        float scaled;
        DrawingElement gpa = new DrawingElement();

        // The image request stores the rectangle divided by scaled, and the inner element's scale
        // matrix multiplies it back. The drawn size stays the same while the stored coordinates
        // stay small. The outer element then applies the state transform.
        scaled = doScale(rect.Width, rect.Height);

        PointF p = new PointF(rect.Left / scaled, rect.Top / scaled);
        SizeF size = new SizeF(rect.Width / scaled, rect.Height / scaled);

        RenderRequest pg = new RenderRequest(p, size, picbytes);

        DrawingElement gp = new DrawingElement();
        gp.SetTransform(new Matrix(scaled, 0, 0, scaled, 0, 0));
        gp.Add(pg);
        gpa.Add(gp);
        gpa.SetTransform(this.GetState().GetTransform());

        currentContainer.Add(gpa);
    }

    internal void RecordImage(RectangleF r, RectangleF rect, Matrix matrix, Color imagecolor, ImageDestination destRect, byte[] picbytes)
    {
        DrawingElement gpa = new DrawingElement();

        float scale;
        scale = doScale(rect.Width, rect.Height);

        PointF p = new PointF(rect.Left / scale, rect.Top / scale);
        SizeF size = new SizeF(rect.Width / scale, rect.Height / scale);
        RenderRequest pg = new RenderRequest(p, size, picbytes);


        pg.SetDestination(destRect);
        DrawingElement gp = new DrawingElement();
        gp.SetTransform(new Matrix(scale, 0, 0, scale, 0, 0));
        gp.Add(pg);
        gpa.Add(gp);
        // The state transform is cloned so that multiplying by matrix changes only this image's
        // element. With the default prepend order of Multiply, matrix acts on the image before the
        // state transform does.
        gpa.SetTransform(this.GetState().GetTransform().Clone());
        gpa.GetTransform().Multiply(matrix);
        currentContainer.Add(gpa);
    }

    /// <summary>
    /// Returns the power of two that a large image is divided by. Nothing changes unless the width
    /// or height exceeds 10000; then both are halved until each is at most 5000. For 12000 by 3000
    /// the loop gives 6000 by 1500, then 3000 by 750, so the result is 4; for 9000 by 9000 it is 1.
    /// </summary>
    private static float doScale(float width, float height)
    {
        float temp1, temp2, scale;
        float lmt = 10000;
        float lmt2 = 5000;
        scale = 1;
        temp1 = width;
        temp2 = height;
        if (temp1 > lmt || temp2 > lmt)
        {
            while (temp1 > lmt2 || temp2 > lmt2)
            {
                temp1 = (temp1 / 2);
                temp2 = (temp2 / 2);
                scale = scale * 2;
            }
        }
        return scale;
    }

    internal override void Clip(RectangleF rect)
    {
        FilledShape rs = new FilledShape(rect);
        DrawingElement clip = new DrawingElement();
        clip.SetClip(rs);
        currentContainer.Add(clip);
        // Every later item goes inside the clip element until the container changes again, for
        // example through PopState or SetContainer.
        currentContainer = clip;
    }

    /// <summary>
    /// Gives rs the state's pen when drawStroke is set and the state's brush when drawFill is set,
    /// so (true, false) records an outline only and (false, true) a fill only. A shape left with
    /// neither pen nor brush is dropped. Otherwise it gets the state's fill rule and transform and
    /// is appended to currentContainer.
    /// </summary>
    private void AddShape(FilledShape rs, bool drawStroke, bool drawFill)
    {

        if (drawStroke)
        {
            rs.SetPen(StrokePen.Create(this.GetState().GetPenInfo()));
        }
        if (drawFill)
        {
            rs.SetBrush(this.GetState().GetBrush());
            if (this.GetState().GetBrushMode() == PolyFillMode.Pattern)
            {
                this.HasPatternBrush = true;
            }
        }

        if (rs.GetPen() == null && rs.GetBrush() == null)
        {
            return;
        }
        rs.SetFillMode(ToFillMode(this.GetState().GetFillRule()));
        rs.SetTransform(this.GetState().GetTransform());

        currentContainer.Add(rs);
    }

    [BoolFlag(true)]
    internal static FillMode ToFillMode(FillRule rule)
    {
        // Only Alternate and Winding map; any other rule value throws an invalid-data exception
        // that names the rule.
        switch (rule)
        {
            case FillRule.Alternate:
                return FillMode.Alternate;
            case FillRule.Winding:
                return FillMode.Winding;
            default:
                throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.Get(-301250355) + rule.ToString() + StringTable.Get(-301250520));
        }
    }

    /// <summary>
    /// Maps the pen's frame onto the target area. The scale is target size over frame size, e.g. a
    /// frame of 1000 by 500 into 200 by 100 gives 0.2 on both axes. When both target sizes are
    /// negative no scaling is applied, and when the frame or target area is zero or negative the
    /// scale is forced to 0.0001.
    /// </summary>
    private void PlaceRoot(PointF location, SizeF s)
    {
        SizeF frame = this.GetPen().GetFrameSize();
        float scaleX, scaleY;
        if (s.Width < 0f && s.Height < 0f)
        {
            scaleX = 1f;
            scaleY = 1f;
        }
        else
        {
            scaleX = s.Width / frame.Width;
            scaleY = s.Height / frame.Height;
            if (frame.Width * frame.Height <= 0f || s.Width * s.Height <= 0f)
            {
                scaleX = 0.0001f;
                scaleY = 0.0001f;
            }
        }
        rootContainer.SetTransform(new Matrix(scaleX, 0f, 0f, scaleY, location.X, location.Y));
        // Translate prepends by default, so the frame origin is subtracted before scaling and a
        // point at the origin lands on location.
        rootContainer.GetTransform().Translate(-this.GetPen().GetFrameOrigin().X, -this.GetPen().GetFrameOrigin().Y);
        // The root holds the container object itself, so items added to that container later still
        // appear in the output.
        rootContainer.Add(currentContainer);
    }

    private void AddText(PointF location, string text)
    {
        MeasuredFont font = this.GetState().GetFont();
        text = textRenderer.Render(text);
        TextDecoration decoration;
        DrawingElement element;
        string symbolText;
        string fontName = this.GetState().GetFontFamily().GetName();
        float signX, signY, x;

        // When the font lacks glyphs for the text, a symbol font first tries each character's low
        // byte raised by 61440 (65 becomes 61505). If that still fails, the renderer may name a
        // substitute font, which is used at the same size and style.
        if (!FontCatalog.GetInstance().HasGlyphs(fontName, font.GetStyle(), text))
        {
            symbolText = null;
            if (font.GetMetrics().IsSymbolFont())
            {
                StringBuilder sb = new StringBuilder(text.Length);
                for (int i = 0; i < text.Length; i++)
                {
                    int ch = text[i];
                    sb.Append((char)((ch & 255) + 61440));
                }
                symbolText = sb.ToString();
            }
            if (symbolText != null && FontCatalog.GetInstance().HasGlyphs(fontName, font.GetStyle(), symbolText))
            {
                text = symbolText;
            }
            else
            {
                string substitute = textRenderer.RenderFormatted(fontName, font.GetStyle(), text);
                if (substitute != null)
                {
                    font = MeasuredFont.Create(substitute, font.GetSize(), font.GetStyle());
                }
            }
        }

        decoration = new TextDecoration(font, this.GetState().GetTextColor(), location, (float)this.GetState().GetTextAngle(), text);
        if (font.IsUnderline())
        {
            decoration.SetUnderlineType(FontUnderlineType.Single);
        }
        element = new DrawingElement();
        // Cloned so that the text matrix and the sign scaling below change only this element and
        // not the state transform; location is passed by ref, so GetTextMatrix can change it
        // before the code below uses it.
        element.SetTransform(this.GetState().GetTransform().Clone());
        element.GetTransform().Multiply(this.GetState().GetTextMatrix(ref location, decoration.MeasureSize(), decoration.GetFont()));
        // Scaling by each axis's sign while dividing the location by the same sign flips the axes
        // and keeps the anchor in place. For example, signY -1 turns y 30 into -30, which the
        // flipped axis maps back to 30.
        signX = Math.Sign(this.GetState().GetScaleX());
        signY = Math.Sign(this.GetState().GetScaleY());
        element.GetTransform().Scale(signX, signY);
        font = MeasuredFont.Create(font.GetText(), font.GetSize(), font.GetStyle());
        decoration.SetLocation(new PointF(location.X / signX, location.Y / signY));

        // With per-character widths, each character is drawn as its own decoration at a running x,
        // and x grows by one width per UTF-16 unit, so a surrogate pair uses two entries. Widths
        // 10 and 12 starting at x 5 place the pieces at 5 and 15. The width array needs an entry
        // for every unit of the text.
        if (this.GetState().GetCharacterWidths() != null)
        {
            x = location.X;
            CharInfo[] chars = CharUtility.GetInstance().SplitCharacters(text);
            int widthIndex = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                PointF position = new PointF(x / signX, location.Y / signY);
                string part = CharUtility.GetInstance().GetCharacterText(chars[i].CodePoint);
                TextDecoration partDecoration = new TextDecoration(font, this.GetState().GetTextColor(), position, (float)this.GetState().GetTextAngle(), part);
                if (font.IsUnderline())
                {
                    partDecoration.SetUnderlineType(FontUnderlineType.Single);
                }
                element.Add(partDecoration);
                for (int j = 0; j < part.Length; j++)
                {
                    x += (float)this.GetState().GetCharacterWidths()[widthIndex++];
                }
            }
        }
        else
        {
            decoration.SetFont(font);
            element.Add(decoration);
        }

        // The background is added before the text element, so it comes first in the container.
        this.AddTextBackground(decoration, element);
        currentContainer.Add(element);
    }

    private void AddTextBackground(TextDecoration fn, DrawingElement element)
    {

        FilledShape rs = FilledShape.FromRectangle(new RectangleF(fn.GetLocation(), fn.MeasureSize()));
        rs.SetBrush(new SolidBrush(this.GetState().GetBackgroundColor()));
        // A transparent background mode skips the rectangle only when the background color is pure
        // white (255, 255, 255); any other color is still drawn.
        if (this.GetState().GetBackgroundMode() == FillKind2.Transparent)
        {
            if (this.GetState().GetBackgroundColor().R == 255)
            {
                if (this.GetState().GetBackgroundColor().G == 255)
                {
                    if (this.GetState().GetBackgroundColor().B == 255)
                    {
                        return;
                    }
                }
            }
        }
        // Uses the text element's transform, shifted up by the font ascent in that space.
        rs.SetTransform(element.GetTransform().Clone());
        rs.GetTransform().Translate(0, -fn.GetFont().GetAscent());


        currentContainer.Add(rs);

    }

    internal DrawingElement GetTransformedOutput()
    {
        return rootContainer;
    }
    private void EnsurePath()
    {
        if (currentPath == null)
        {
            currentPath = new ShapePath2();
        }
    }

    internal void FlushPath()
    {
        this.CloseCurrentPath(false);
    }

    internal void FlushPathFill()
    {
        this.CloseCurrentPath(true);
    }

    /// <summary>
    /// Starts path mode with an empty shape and discards any pending path; segments then build up
    /// until EndPolyline or a Finish call.
    /// </summary>
    internal void BeginPolyline()
    {
        isPathMode = true;
        currentShape = new FilledShape();
        currentPath = null;
    }

    /// <summary>
    /// Moves the last figure into the shape with Closed(false), gives the shape the state transform
    /// if it has none, and leaves path mode; the shape is not added to any container here.
    /// </summary>
    internal void EndPolyline()
    {
        this.CloseCurrentPath(false);
        CommitPolyline();
        isPathMode = false;
    }

    internal void CommitPolyline()
    {
        if (isPathMode)
        {
            // Only the first transform sticks: a shape that already has one keeps it, and the
            // clone is not affected by later state changes.
            if (currentShape.GetTransform() == null)
                currentShape.SetTransform(this.GetState().GetTransform().Clone());
        }
    }

    /// <summary>
    /// Moves the pending path into currentShape, passing isFlag to Closed, and clears the path so
    /// the next segment starts a new figure; it does nothing when no path is pending. currentShape
    /// must not be null whenever a path is pending.
    /// </summary>
    private void CloseCurrentPath(bool isFlag)
    {
        if (currentPath == null)
        {
            return;
        }
        currentPath.Closed(isFlag);
        currentShape.SetFillMode(ToFillMode(this.GetState().GetFillRule()));
        currentShape.Add(currentPath);
        currentPath = null;
    }

    internal void FinishFill()
    {
        // Without a shape or a state brush nothing happens and the shape stays pending; otherwise
        // the last figure is closed with Closed(true) before the brush is set.
        if (currentShape == null || this.GetState().GetBrush() == null)
        {
            return;
        }

        this.CloseCurrentPath(true);

        currentShape.SetBrush(this.GetState().GetBrush());

        this.CommitCurrentShape();
    }

    internal void FinishStroke()
    {
        if (currentShape == null || this.GetState().GetPenInfo() == null)
        {
            // Needs a shape and pen info; the last figure is moved in with Closed(false), unlike
            // FinishFill.
            return;
        }

        this.CloseCurrentPath(false);

        currentShape.SetPen(StrokePen.Create(this.GetState().GetPenInfo()));

        this.CommitCurrentShape();
    }

    internal void FinishStrokeAndFill()
    {
        // Proceeds when either a brush or pen info exists and then sets both, so one of them may
        // be null on the committed shape.
        if (currentShape == null || (this.GetState().GetBrush() == null && this.GetState().GetPenInfo() == null))
        {
            return;
        }

        this.CloseCurrentPath(false);

        currentShape.SetBrush(this.GetState().GetBrush());
        currentShape.SetPen(StrokePen.Create(this.GetState().GetPenInfo()));
        this.CommitCurrentShape();
    }


    /// <summary>
    /// Adds a fresh child to the current container, saves the current container and makes the child
    /// current, so items recorded until PopState nest inside it.
    /// </summary>
    internal void PushState()
    {
        DrawingElement hd = new DrawingElement();
        currentContainer.Add(hd);
        SavedStates.Push(currentContainer);
        currentContainer = hd;
    }

    /// <summary>
    /// Restores the container saved by the matching PushState and drops any unfinished shape and
    /// path.
    /// </summary>
    internal void PopState()
    {
        currentContainer = (DrawingElement)SavedStates.Pop();
        currentShape = null;
        currentPath = null;
    }

    private void CommitCurrentShape()
    {
        currentShape.SetFillMode(ToFillMode(this.GetState().GetFillRule()));
        currentContainer.Add(currentShape);
        currentShape = null;
    }

    /// <summary>
    /// Turns currentShape into a clip after the pending path is closed with Closed(true).
    /// FillAndDraw nests the clip element in the current container and removes the shape from it if
    /// it was recorded there. OnlyDraw adds the clip element beside the current container under its
    /// parent, and with no parent it only clears currentShape. Any other mode adds the element
    /// straight to the root. Whenever an element is added, it becomes the current container.
    /// </summary>
    internal void RecordPathOperation(PathOperation drawMode)
    {
        this.CloseCurrentPath(true);

        DrawingElement lgp = new DrawingElement();


        PathOperation mode = drawMode;

        switch (mode)
        {
            case PathOperation.FillAndDraw:
                lgp.SetClip(currentShape);
                currentContainer.Add(lgp);
                currentContainer.GetItems().Remove(currentShape);
                currentContainer = lgp;
                currentShape = null;
                break;

            case PathOperation.OnlyDraw:
                if (currentContainer.GetParent() != null)
                {
                    currentContainer.GetParent().Add(lgp);
                    currentContainer = lgp;
                    currentContainer.SetClip(currentShape);
                }
                currentShape = null;
                break;

            default:
                lgp.SetClip(currentShape);
                rootContainer.Add(lgp);
                currentContainer = lgp;
                currentShape = null;
                break;
        }
    }

    /// <summary>
    /// Works like the OnlyDraw case above but uses the given shape as the clip; other modes only
    /// close the pending path.
    /// </summary>
    internal void RecordPathOperationWithPath(PathOperation drawMode, FilledShape shape)
    {
        this.CloseCurrentPath(true);
        DrawingElement lgp = new DrawingElement();
        if (drawMode == PathOperation.OnlyDraw)
        {
            if (currentContainer.GetParent() != null)
            {
                currentContainer.GetParent().Add(lgp);
                currentContainer = lgp;
                currentContainer.SetClip(shape);

            }
            currentShape = null;
        }
    }

    internal void AddContainer(DrawingElement gp)
    {
        currentContainer.Add(gp);
    }

    internal DrawingElement GetContainer()
    {
        return currentContainer;
    }

    /// <summary>
    /// Replacing the current container bypasses SavedStates, so a later PopState still returns the
    /// most recently pushed container.
    /// </summary>
    internal void SetContainer(DrawingElement gpa)
    {
        currentContainer = gpa;
    }

    internal RectangleF GetBounds()
    {
        return bounds;
    }

    internal void SetBounds(RectangleF rect)
    {
        bounds = rect;
    }
}
