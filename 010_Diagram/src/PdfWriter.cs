/*
 * Turns a visited drawing tree into PDF output by forwarding each node to the current page of a
 * PdfDocument. Accept starts the walk by handing this visitor to the root segment, and PageSetup
 * nodes open and close pages. Most other nodes go to the page's vsp on entry and vsq on exit,
 * while text labels and circles go through the document's signature store. A rendering flag set at
 * each ShapeGeometry gates the figures, point paths and Bezier segments that follow it, and Flush
 * saves the document after the walk.
 */
using System.Drawing;
using System.IO;

internal sealed class PdfWriter : NodeVisitor
{
    private readonly PdfDocument document;

    public PdfWriter(Stream outer)
        : this(outer, new SaveContext())
    {
    }

    public PdfWriter(Stream outer, SaveContext yacStart)
        : this(new PdfDocument(outer, yacStart))
    {
    }

    private readonly RenderSettings renderSettings = new RenderSettings();

    /// <summary>
    /// Starts true, so figures visited before any ShapeGeometry are drawn.
    /// </summary>
    private bool rendering = true;

    public PdfWriter(PdfDocument exporter)
    {
        document = exporter;
    }

    public void Accept(GeometrySegment top)
    {
        top.Apply(this);
    }

    public void Flush()
    {
        document.Save();
    }

    public override void Visit(PageSetup topMargin)
    {
        document.BeginPageSize(topMargin.GetSize());
    }

    public override void Leave(PageSetup topMargin)
    {
        document.EndPage();
    }

    public override void Visit(Drawing2 stylings)
    {
        document.GetCurrentPage().vsp(stylings);
    }

    public override void Leave(Drawing2 stylings)
    {
        document.GetCurrentPage().vsq(stylings);
    }

    public override void Visit(TextShape leave)
    {
        document.GetCurrentPage().vsp(leave);
    }

    public override void Visit(ShapeGeometry fill)
    {
        // The decision holds until the next ShapeGeometry, and Leave checks the same flag, so vsq
        // is called only when vsp was.
        rendering = ShouldRender(fill);
        if (rendering)
        {
            document.GetCurrentPage().vsp(fill);
        }
    }

    public override void Leave(ShapeGeometry fill)
    {
        if (rendering)
        {
            document.GetCurrentPage().vsq(fill);
        }
    }

    public override void OnBeginFigure(GeometryPath fillProperties)
    {
        if (rendering)
        {
            document.GetCurrentPage().vsp(fillProperties);
        }
    }

    public override void OnEndFigure(GeometryPath idToLocMap)
    {
        if (rendering)
        {
            document.GetCurrentPage().vsq(idToLocMap);
        }
    }

    public override void Visit(PointPath fillStyleUniversal)
    {
        if (rendering)
        {
            document.GetCurrentPage().vsp(fillStyleUniversal);
        }
    }

    public override void Visit(BezierSegment2 shape)
    {
        if (rendering)
        {
            document.GetCurrentPage().vsp(shape);
        }
    }

    public override void Visit(ShapeHyperlink header)
    {
        document.GetCurrentPage().vsp(header);
    }

    public override void Visit(EmbeddedImage pImg)
    {
        // Transparent images are first rendered to JPEG only when the context's sxu() is true.
        if (document.GetContext().sxu())
        {
            if (HasTransparency(pImg))
            {
                pImg = new SkipAfterMarkerVisitor().RenderToJpeg(pImg);
            }
        }
        // Conversion uses this writer's render settings and the strict, tagged and
        // warning-callback options; a null result leaves the image out.
        pImg = pImg.ConvertImage(this, renderSettings, true, GetWriter().GetContext().sxj().Strict(), GetWriter().GetContext().sxj().Tagged(), GetWriter().GetContext().sxj().WarningCallback());
        if (pImg != null)
        {
            document.GetCurrentPage().vsp(pImg);
        }
    }

    private bool HasTransparency(EmbeddedImage value)
    {
        PixelImage image = new PixelImage(value.GetImageData());
        try
        {
            // A bitmap without an alpha pixel format is reported as opaque without looking at its
            // pixels.
            if (!System.Drawing.Image.IsAlphaPixelFormat(image.GetBitmap().PixelFormat))
            {
                return false;
            }
            // Otherwise the answer is the pixel buffer's skm(); the finally block disposes the
            // image on both paths.
            return image.ToPixelBuffer(false, false).skm();
        }
        finally
        {
            ((System.IDisposable)image).Dispose();
        }
    }

    public override void Enter(PointLabel pDate)
    {
        document.GetCurrentPage().vsp(pDate);
    }

    public override void Enter(ControlPoint2 pExtend)
    {
        document.GetCurrentPage().vsp(pExtend);
    }

    public override void Visit(TextLabel ext)
    {
        document.GetSignatureStore().zqe(ext, document.GetCurrentPage());
    }

    public override void Visit(MultiLineLabel wav)
    {
        document.GetSignatureStore().zqe(wav, document.GetCurrentPage());
    }

    public override void Visit(CircleShape wavRef)
    {
        document.GetSignatureStore().zqe(wavRef, document.GetCurrentPage());
    }

    private bool ShouldRender(ShapeGeometry fill)
    {
        // Filtering applies only when sxu() is true, option fmq() is Enabled, the geometry has an
        // owner style and the geometry target is null; in every other case the geometry renders.
        if (document.GetContext().sxu()
            && document.GetContext().sxj().Options().fmq() == FlagSet.Enabled
            && fill.GetOwner3() != null && fill.GetGeometryTarget() == null)
        {
            LineStyle2 fg = fill.GetOwner3();
            // A zero line width skips the geometry.
            if (fg.GetWidth() == 0f)
            {
                return false;
            }
            FillKind kind = fg.GetBrush().qsc();
            if (kind == FillKind.Solid)
            {
                // A solid brush whose shape's jkg() is 0 also skips it; within this branch, other
                // brush kinds render.
                if (((SolidFillShape)fg.GetBrush()).GetShape().jkg() == 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public PdfDocument GetWriter()
    {
        return document;
    }
}
