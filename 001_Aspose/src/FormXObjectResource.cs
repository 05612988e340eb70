/*
 * Collects drawing callbacks into a PDF form XObject. Paths, fills, strokes, text and images are
 * written as content-stream operators, and every graphics-state, shading and image resource they
 * use is gathered in one ResourceRegistry. Calls come in pairs: ApplyStyle/RemoveStyle,
 * ApplyFormat/ClearFormat and ApplyData/ClearData bracket the content they affect, and PushState
 * and PopState save and restore the graphics state around each element that needs it. ApplyFormat
 * records the shape whose brush and stroke were set, and ClearFormat appends the painting operator
 * for it once the path data has been written. WriteContent then emits the dictionary entries:
 * bounds, an optional caption group and the collected resources.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

internal sealed class FormXObjectResource : XObjectNode
{
    float width;
    float height;
    /// <summary>
    /// Bounds are not derived from width and height; they are only set through SetBounds and are
    /// written as a dictionary entry in WriteContent.
    /// </summary>
    RectangleF bounds;
    /// <summary>
    /// When set, the caption adds a nested entry in WriteContent and writes its own style ahead of
    /// this object in Write.
    /// </summary>
    ShadowEffect2 caption;
    /// <summary>
    /// Shape recorded by the latest ApplyFormat; PaintDescription reads it, so ClearFormat needs an
    /// ApplyFormat before it.
    /// </summary>
    [FieldFlag]
    FilledShape currentShape;

    FillRenderer textWriter;

    PathPainter painter;

    PathWriter pathWriter;

    PdfGraphicsWriter graphicsWriter;

    /// <summary>
    /// Shared by the graphics writer, text writer and painter, and added to by SetUniformScale and
    /// PaintDescription, so one resources dictionary covers everything drawn here.
    /// </summary>
    ResourceRegistry resources;

    internal FormXObjectResource(BlockStore store, float width, float height, bool grayscale)
        : base(store)
    {
        this.width = width;
        this.height = height;
        this.pathWriter = new PathWriter((AbstractTextRenderer)null, this);
        this.resources = new ResourceRegistry();
        this.graphicsWriter = new PdfGraphicsWriter(store, this.resources);
        store.SetOwner(this.graphicsWriter);
        // The text writer and painter are built over the same store service, registry and graphics
        // writer, so their output and resources land in this object.
        this.textWriter = new FillRenderer(
            this.byzq, this.byzq.GetCipherService(), this.resources, this.graphicsWriter, this);
        this.painter = new PathPainter(
            this.byzq, this.byzq.GetCipherService(), this.resources, this.graphicsWriter, this);
        this.painter.SetGrayscale(grayscale);
    }

    internal SizeF GetSize()
    {
        return new SizeF(this.width, this.height);
    }

    internal RectangleF GetBounds()
    {
        return this.bounds;
    }

    internal void SetBounds(RectangleF value)
    {
        this.bounds = value;
    }

    internal ShadowEffect2 GetCaption()
    {
        return this.caption;
    }

    internal void SetCaption(ShadowEffect2 value)
    {
        this.caption = value;
    }

    public void SetUniformScale(float value)
    {
        // A fresh ExtGState is fetched, registered in this object's resources and given the same
        // value through both arfg and arfh; only then is the operator naming it written, so the
        // name is found in the resource dictionary.
        ExtGStateResource state = this.byzq.GetCipherService().bybo();
        this.resources.AddExtGState(state);
        state.arfg(value);
        state.arfh(value);
        this.WriteOperator(StringTable.xjd(-301357307) + state.byzy() + StringTable.xjd(-301290878));
    }

    public void ApplyStyle(DrawingElement element)
    {
        this.PushState(element);
    }

    public void RemoveStyle(DrawingElement element)
    {
        this.PopState(element);
    }

    public void ApplyText(TextDecoration text)
    {
        // Text gets its own push and pop, so nothing it sets outlives the call.
        this.PushState(text);
        this.textWriter.WriteTextCell(text);
        this.PopState(text);
    }

    public void ApplyFormat(FilledShape shape)
    {
        // The state pushed here stays open until ClearFormat pops it, so the brush and stroke
        // written below cover the path data sent in between.
        this.PushState(shape);
        if (this.HasFill(shape))
        {
            this.painter.WriteBrush(shape.GetFillBrush(), false);
        }
        if (shape.GetPaintSource() != null)
        {
            this.painter.WriteStroke(shape.GetPaintSource());
        }
        this.currentShape = shape;
    }

    public void ClearFormat(FilledShape shape)
    {
        // The painting operator has to follow the path data, so it is appended here rather than in
        // ApplyFormat.
        this.WriteOperator(this.PaintDescription());
        this.PopState(shape);
    }

    public void ApplyData(ShapePath2 path)
    {
        this.pathWriter.BeginFigure(path);
    }

    public void ClearData(ShapePath2 path)
    {
        this.pathWriter.EndFigure(path);
    }

    public void ApplyPoints(BoundsGeometry points)
    {
        this.pathWriter.WritePolyline(points);
    }

    public void ApplyValue(BezierSegment2 segment)
    {
        this.pathWriter.WriteBezierSegment(segment);
    }

    public void ApplyLabel(ArcData arc)
    {
        this.pathWriter.WriteBezierPath(arc);
    }

    public void ApplyPicture(RenderRequest request)
    {
        // Requests whose azql() is zero draw nothing; any exception while drawing is reported and
        // swallowed, so a bad image is skipped without stopping the page.
        if ((int)request.azql() != 0)
        {
            try
            {
                // An XObject already cached under this cjpr key is reused instead of encoding the
                // image again.
                XObjectNode cached = this.byzq.GetCipherService().bybo(request.cjpr);
                if (cached != null)
                {
                    this.painter.WriteResource(cached, request.azqi(), request.azqj());
                    return;
                }
                // JPEG bytes are passed on as they are; other formats are decoded into a Bitmap
                // first.
                if (request.azql() == Aspose.Cells.Drawing.ImageType.Jpeg)
                {
                    this.painter.WriteImageBytes(request.azqk(), request.azqi(), request.azqj(), request.cjpr);
                }
                else
                {
                    using (MemoryStream stream = new MemoryStream(request.azqk()))
                    {
                        Bitmap bitmap = (Bitmap)Image.FromStream(stream);
                        if (bitmap.PixelFormat == PixelFormat.Format32bppArgb
                            || bitmap.PixelFormat == PixelFormat.Format32bppRgb)
                        {
                            this.painter.WriteBitmap(bitmap, request.azqi(), request.azqj(), request.cjpr);
                        }
                        else
                        {
                            // Bitmaps that are not 32-bit RGB or ARGB are copied with CloneBitmap
                            // before being written.
                            Bitmap converted = ImageFormatHelper.CloneBitmap(bitmap);
                            bitmap.Dispose();
                            bitmap = null;
                            this.painter.WriteBitmap(converted, request.azqi(), request.azqj(), request.cjpr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionFormatter.ReportException(ex);
            }
        }
    }

    void PushState(Transformable element)
    {
        // Only elements passing nbd get a save, and PopState uses the same test, so each save
        // meets exactly one restore.
        if (TransformRules.nbd(element))
        {
            this.graphicsWriter.SaveState(this);
            if (TransformRules.nbf(element))
                this.graphicsWriter.ApplyMatrix(element.qkn(), this);
            if (TransformRules.nbg(element))
            {
                // qko()'s path is written under its own transform, and the inverse is applied
                // afterwards so content drawn next is back in the element's coordinate space.
                if (TransformRules.nbf(element.qko()))
                    this.graphicsWriter.ApplyMatrix(element.qko().GetTransformMatrix(), this);
                this.graphicsWriter.WritePath(element.qko(), this);
                if (TransformRules.nbf(element.qko()))
                {
                    // The matrix is cloned because Invert changes it in place, which would
                    // otherwise alter the element's own transform.
                    Matrix m = element.qko().GetTransformMatrix().Clone();
                    m.Invert();
                    this.graphicsWriter.ApplyMatrix(m, this);
                }
            }
        }
    }

    void PopState(Transformable element)
    {
        if (TransformRules.nbd(element))
            this.graphicsWriter.RestoreState(this);
    }

    /// <summary>
    /// Chooses the painting operator for currentShape. Fill plus stroke gives one of two strings
    /// chosen by IsClosed, and a two-point gradient fill registers a shading and names it. A plain
    /// fill gives f, stroke alone gives one of two strings chosen by IsClosed, and neither gives an
    /// empty string. Alternate fill mode appends '*', so an alternate plain fill yields f*.
    /// </summary>
    string PaintDescription()
    {
        StringBuilder s = new StringBuilder();
        bool hasFill = this.HasFill(this.currentShape);

        if (hasFill && this.currentShape.GetPaintSource() != null)
        {
            s.Append(this.currentShape.IsClosed() ? StringTable.xjd(-301371544) : StringTable.xjd(-301290760));
            if (this.currentShape.GetFillMode() == FillMode.Alternate)
            {
                s.Append('*');
            }
        }
        else if (hasFill)
        {
            if (this.currentShape.GetFillBrush() is TwoPointGradientBrush)
            {
                s.Append(StringTable.xjd(-301290768));
                ShadingShape o = this.byzq.GetCipherService().bybo(this.currentShape.GetFillBrush());
                this.resources.AddShading(o);
                s.Append(StringTable.xjd(-301357307) + o.byzy() + StringTable.xjd(-301290781));
            }
            else
            {
                s.Append('f');
                if (this.currentShape.GetFillMode() == FillMode.Alternate)
                {
                    s.Append('*');
                }
            }
        }
        else if (this.currentShape.GetPaintSource() != null)
        {
            s.Append(this.currentShape.IsClosed() ? StringTable.xjd(-301457276) : StringTable.xjd(-301452729));
        }

        return s.ToString();
    }

    /// <summary>
    /// A missing brush means no fill; when the key store's asep() is true, a SolidBrush with alpha
    /// 0 also counts as no fill, while other brush types always count.
    /// </summary>
    private bool HasFill(FilledShape shape)
    {
        if (shape.GetFillBrush() == null)
            return false;
        if (this.byzq.GetKeyStore().asep() && shape.GetFillBrush() is SolidBrush)
        {
            if (((SolidBrush)shape.GetFillBrush()).Color.A == 0)
            {
                return false;
            }
        }
        return true;
    }

    internal override void WriteContent(PdfWriter2 writer)
    {
        // Two fixed entries and the bounds are always written; the caption group and the resources
        // each open nested content with tgl and close it with a matching tgm.
        writer.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301247858));
        writer.tgi(StringTable.xjd(-301245176), StringTable.xjd(-301247745));
        writer.tgi(StringTable.xjd(-301247765), this.bounds);
        if (this.caption != null)
        {
            writer.tgj(StringTable.xjd(-301290792));
            writer.tgl();
            writer.tgj(StringTable.xjd(-301290801));
            writer.tgl();
            writer.tgi(StringTable.xjd(-301290954), this.caption.byzw());
            writer.tgi(StringTable.xjd(-301290981), StringTable.xjd(-301290988));
            writer.tgm();
            writer.tgm();
        }
        writer.tgi(StringTable.xjd(-301290885));
        writer.tgl();
        this.resources.WriteAll(writer);
        writer.tgm();
    }

    public override void Write(PdfWriter2 writer)
    {
        // The caption's style is written before this object's own body.
        if (this.caption != null)
        {
            this.caption.WriteStyle(writer);
        }
        base.Write(writer);
    }

    internal BlockStore GetContainer()
    {
        return this.byzq;
    }
}
