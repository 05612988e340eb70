/// <summary>
/// Walks a page's element tree as a visitor and forwards each element to the writer's current
/// context, numbering pages from 1 as they begin. A drawing flag set per shape by ShouldDraw
/// suppresses that shape's path and content calls until EndShape resets it. Text with no visible
/// fill or stroke that is not outlined is written directly. For that text, its position is folded
/// into its transform, and the element is restored afterwards through SavedState. Other text is
/// turned into a path drawn through this visitor, followed by a transparent-fill copy of the text.
/// When transparency flattening is enabled, invisible pens are dropped and transparent bitmaps are
/// rasterised first.
/// </summary>
internal sealed class DrawingVisitor : ElementVisitor
{
    private readonly ContentRenderer renderer = new ContentRenderer();
    private int pageNumber;
    private readonly ArchiveWriter3 writer;
    /// <summary>
    /// Starts true and is reset to true by every EndShape, so a rejected shape only suppresses
    /// output up to its own end.
    /// </summary>
    private bool drawing = true;

    public DrawingVisitor(ArchiveWriter3 exporter)
    {
        writer = exporter;
    }

    public void Accept(Element4 page)
    {
        // A RenderException ends the page walk at the failing element without propagating, and
        // output written before it stays in the writer.
        try
        {
            page.Accept(this);
        }
        catch (RenderException)
        {
            // ignored
        }
    }

    public void Flush()
    {
        this.writer.Flush();
    }

    public override void BeginPage(ResizableBox box)
    {
        // Pre-increment makes the first page number 1.
        this.writer.BeginPage(box.GetSize(), ++this.pageNumber);
    }

    public override void EndPage(ResizableBox box)
    {
        this.writer.EndPage();
    }

    public override void StrokePath(GroupElement2 group)
    {
        // StrokePath opens a group in the context and FillPath closes it, so the two must come in
        // matching pairs.
        this.writer.GetContext().BeginGroup(group);
    }

    public override void FillPath(GroupElement2 group)
    {
        this.writer.GetContext().EndGroup(group);
    }

    public override void DrawText(TextElement text)
    {
        // The direct text path is taken only when the brush is missing or empty, the pen or its
        // source is missing or empty, and the text is not outlined.
        if (text.GetBrush() == null || text.GetBrush().GetBrushType() == BrushType.Empty)
        {
            if (text.GetPen() == null || text.GetPen().GetSource() == null || text.GetPen().GetSource().GetBrushType() == BrushType.Empty)
            {
                if (!text.IsOutlined())
                {
                    // SavedState is captured before any change because the element is mutated in
                    // place and must be restored after writing.
                    var state = new SavedState(text);
                    text.SetTransform(text.GetTransform() ?? new TransformMatrix2());
                    // The position is prepended as a translation. For example, a position of
                    // (10,20) moves into the transform and the position becomes (0,0).
                    text.GetTransform().Translate(text.GetPosition().X, text.GetPosition().Y,
                        System.Drawing.Drawing2D.MatrixOrder.Prepend);

                    if (text.GetClip() != null)
                    {
                        text.GetClip().SetTransform(text.GetClip()
                            .GetTransform() ?? new TransformMatrix2());
                        // The clip gets the opposite translation, (-10,-20) in that example, so it
                        // ends up where it was relative to the page.
                        text.GetClip().GetTransform().Translate(-text.GetPosition().X,
                            -text.GetPosition().Y, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    }

                    if (text.GetAction() != null)
                    {
                        var rectangle = text.GetAction();
                        // The action rectangle is shifted by minus the position: a rectangle at
                        // (15,25) becomes (5,5) with the same size.
                        text.SetAction(new ActionReader(rectangle,
                            new System.Drawing.RectangleF(rectangle.GetRectangle().Left - text.GetPosition().X,
                                rectangle.GetRectangle().Top - text.GetPosition().Y, rectangle.GetRectangle().Width, rectangle.GetRectangle().Height)));
                    }

                    text.SetPosition(System.Drawing.PointF.Empty);
                    this.writer.GetContext().WriteText(text);
                    state.Restore();
                    return;
                }
            }
        }

        bool isItalic;
        // The flag is true when the font requests italic or bold but its face does not provide
        // that style. It is passed to ToPath.
        if ((text.GetFont().GetStyle() & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic &&
            (text.GetFont().GetFace().GetStyle() & System.Drawing.FontStyle.Italic) !=
            System.Drawing.FontStyle.Italic || (text.GetFont().GetStyle() & System.Drawing.FontStyle.Bold) ==
            System.Drawing.FontStyle.Bold && (text.GetFont().GetFace().GetStyle() & System.Drawing.FontStyle.Bold) !=
            System.Drawing.FontStyle.Bold)
        {
            isItalic = true;
        }
        else
        {
            isItalic = false;
        }

        var path = text.ToPath(isItalic);
        path.SetClip(text.GetClip() == null
            ? (PathElement)null
            : text.GetClip().Clone());
        // A non-identity transform is baked into the path geometry. The clip gets the same
        // transform appended, applied to its geometry and then cleared.
        if ((text.GetTransform() != (TransformMatrix2)null) && (text.GetTransform().IsIdentity() == false))
        {
            path.ApplyTransform(text.GetTransform());
            if (path.GetClip() != null)
            {
                path.GetClip().SetTransform(path.GetClip()
                    .GetTransform() ?? new TransformMatrix2());
                path.GetClip().GetTransform()
                    .Multiply(text.GetTransform(), System.Drawing.Drawing2D.MatrixOrder.Append);
                path.GetClip().ApplyTransform(path.GetClip().GetTransform());
                path.GetClip().SetTransform(null);
            }

            if (text.GetBrush() is GradientWrapper brush)
            {
                // Gradient brushes and gradient pen sources get the text transform appended, so
                // their fill follows the transformed glyphs.
                brush.SetHandler(brush.Handler() ?? new TransformMatrix2());
                brush.Handler().Multiply(text.GetTransform(), System.Drawing.Drawing2D.MatrixOrder.Append);
            }

            if ((text.GetPen() != null) && (text.GetPen().GetSource() is GradientWrapper penBrush))
            {
                penBrush.SetHandler(penBrush.Handler() ?? new TransformMatrix2());
                penBrush.Handler().Multiply(text.GetTransform(), System.Drawing.Drawing2D.MatrixOrder.Append);
            }
        }

        path.SetAction(text.GetAction());
        path.SetTag(text.GetTag());
        // The outline path goes back through this visitor, so VisitShape and ShouldDraw apply to
        // it.
        path.Accept(this);
        // After the path, the same text is written with a transparent brush and the same font,
        // position, spacing, clip, action, label and tag.
        var hiddenText = new TextElement(text.GetFont(), new ContextBinding(ColorValue6.Transparent), null, text.GetPosition(), text.GetText(),
            text.GetFontSize(), text.GetDirection());
        hiddenText.SetSpacing(text.GetSpacing());
        hiddenText.SetClip(text.GetClip() == null
            ? (PathElement)null
            : text.GetClip().Clone());
        hiddenText.SetAction(text.GetAction());
        hiddenText.SetLabel(text.GetLabel());
        hiddenText.SetTag(text.GetTag());
        // When the text has no transform, this fixed matrix is used.
        hiddenText.SetTransform(text.GetTransform() == (TransformMatrix2)null
            ? new TransformMatrix2(1f, 0f, 0f, 1f, 0f, 0.1f)
            : text.GetTransform().Clone());
        this.writer.GetContext().WriteText(hiddenText);
    }

    public override void VisitShape(PathElement path)
    {
        // A shape that starts while drawing is already false produces no output and does not
        // change the flag.
        if (!(this.drawing))
        {
            return;
        }

        this.drawing = this.ShouldDraw(path);
        if (this.drawing)
        {
            if (this.writer.GetOptions().FlattenTransparency())
            {
                var pen = path.GetPen();
                if (pen != null)
                {
                    // Only applies with flattening on: a zero-width pen, or a solid pen whose
                    // color has alpha 0, is removed from the path before the flattening fill pass.
                    if (pen.GetWidth() == 0f)
                    {
                        path.SetPen(null);
                    }

                    var brushType = pen.GetSource()?.GetBrushType();
                    if (brushType == BrushType.Solid)
                    {
                        var binding = (ContextBinding)pen.GetSource();
                        if (binding.GetSource().GetAlpha() == 0)
                        {
                            path.SetPen(null);
                        }
                    }
                }

                new FlatteningVisitor().RenderFill(path);
            }

            this.writer.GetContext().BeginShape(path);
        }
    }

    public override void EndShape(PathElement path)
    {
        if (this.drawing)
        {
            this.writer.GetContext().EndShape(path);
        }

        // Runs whether or not the shape was drawn, so the next shape is evaluated on its own.
        this.drawing = true;
    }

    public override void DrawLine(PathBuilder7 builder)
    {
        // DrawLine begins a path and DrawEllipse ends it, and both are skipped while the drawing
        // flag is false.
        if (this.drawing)
        {
            this.writer.GetContext().BeginPath(builder);
        }
    }

    public override void DrawEllipse(PathBuilder7 builder)
    {
        if (this.drawing)
        {
            this.writer.GetContext().EndPath(builder);
        }
    }

    public override void DrawImage(BitmapElement bitmap)
    {
        if (this.drawing)
        {
            this.writer.GetContext().WriteBitmap(bitmap);
        }
    }

    public override void DrawGlyph(QuadShape quad)
    {
        if (this.drawing)
        {
            this.writer.GetContext().WriteQuad(quad);
        }
    }

    public override void DrawBitmap(ImageElement5 image)
    {
        // Unlike the path calls, bitmaps here ignore the drawing flag. Transparent images are
        // rasterised only when flattening is on.
        if ((this.writer.GetOptions().FlattenTransparency()) && (HasTransparentPixels(image)))
        {
            image = new FlatteningVisitor().Rasterize(image);
        }

        // ResolveForRender may return null, in which case nothing is written.
        image = image.ResolveForRender(this, this.renderer, true, this.GetCanvas().GetOptions().GetSettings().KeepOriginalImages());
        if (image != null)
        {
            this.writer.GetContext().WriteImage(image);
        }
    }

    private static bool HasTransparentPixels(ImageElement5 image)
    {
        using (var canvas = new RasterCanvas(image.GetBytes()))
        {
            // Images whose pixel format has no alpha channel return false without a pixel
            // analysis.
            if (!(System.Drawing.Image.IsAlphaPixelFormat(canvas.GetImage().PixelFormat)))
            {
                return false;
            }

            return canvas.Analyze(false, false).HasTransparency();
        }
    }

    public override void DrawGroupItem(AttributeElement attribute)
    {
        this.writer.GetContext().WriteAttribute(attribute);
    }

    public override void DrawClip(BlendMode3 blend)
    {
        this.writer.GetContext().WriteBlend(blend);
    }

    public override void DrawEffect(AnnotationElement annotation)
    {
        this.writer.GetAnnotationWriter().Write(annotation, this.writer.GetContext());
    }

    public override void DrawMarker(LabelShape label)
    {
        this.writer.GetAnnotationWriter().Write(label, this.writer.GetContext());
    }

    public override void DrawCheckbox(CheckboxState checkbox)
    {
        this.writer.GetAnnotationWriter().Write(checkbox, this.writer.GetContext());
    }

    private bool ShouldDraw(PathElement path)
    {
        // Rejects a shape only when flattening is on, the target kind is Body, and the shape has a
        // pen but no brush. Then a zero-width pen or a solid pen with alpha 0 returns false. With
        // a brush present the shape is drawn, and VisitShape drops the invisible pen instead.
        if (
            (this.writer.GetOptions().FlattenTransparency()) && (this.writer.GetOptions().GetSettings().GetTarget().GetKind() == ContentKind.Body) &&
            path.GetPen() != null && (path.GetBrush() == null)
        )
        {
            var pen = path.GetPen();
            if (pen.GetWidth() == 0f)
            {
                return false;
            }

            var brushType = pen.GetSource()?.GetBrushType();
            if (brushType == BrushType.Solid)
            {
                var binding = (ContextBinding)pen.GetSource();
                if (binding.GetSource().GetAlpha() == 0)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public ArchiveWriter3 GetCanvas()
    {
        return this.writer;
    }

    private sealed class SavedState
    {
        /// <summary>
        /// Keeps the fields that DrawText changes on a text element, so Restore can put them back
        /// after writing.
        /// </summary>
        private TextElement text;
        private TransformMatrix2 transform;
        private TransformMatrix2 clipTransform;
        private System.Drawing.PointF position;
        private ActionReader action;
        private LabelShape label;

        internal SavedState(TextElement source)
        {
            text = source;
            // A missing transform stays null here, so Restore sets it back to null, replacing the
            // matrix DrawText created.
            if (source.GetTransform() != (TransformMatrix2)null)
            {
                transform = text.GetTransform().Clone();
            }

            if (source.GetClip() != null && text.GetClip().GetTransform() != (TransformMatrix2)null)
            {
                clipTransform = text.GetClip().GetTransform().Clone();
            }

            position = text.GetPosition();
            action = text.GetAction();
            label = text.GetLabel();
        }

        internal void Restore()
        {
            // Restores the saved values, including a null transform if none was saved. The clip's
            // transform is reset only if the element still has a clip.
            text.SetTransform(transform);
            if (text.GetClip() != null)
            {
                text.GetClip().SetTransform(clipTransform);
            }

            text.SetPosition(position);
            text.SetAction(action);
            text.SetLabel(label);
        }
    }
}
