/*
 * Visits rendered sheet content and writes it to PDF through a PdfWriter built over the output
 * stream. Entering a sheet adds a page with that sheet's size and visibility, leaving it ends the
 * page, and EnterScope finishes the writer, so sheets are visited between construction and that
 * call. Drawing elements are forwarded to the writer's current page, and containers such as
 * groups, filled shapes and drawings also get a Leave call. Raster images may be resampled down to
 * the options' resolution limit before they are written.
 */
using System.Drawing;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

internal sealed class FontFormatting : ShapeVisitor
{
    private PdfWriter writer;

    public FontFormatting(AbstractTextRenderer renderer, Stream outputStream, PdfOptions printingPageType)
        : base(renderer)
    {
        this.writer = new PdfWriter(outputStream, printingPageType);
        // Expanded mode is switched on in the base visitor before any element is visited.
        this.SetExpanded(true);
    }

    public override void Enter(IDrawable2 cell)
    {
        // Dispatch is left to the cell, which receives this visitor.
        cell.WriteTo(this);
    }

    public override void EnterScope()
    {
        this.writer.Finish();
    }

    public override void Enter(SizedElement sheet)
    {
        this.writer.AddPage(sheet.GetSize(), sheet.IsVisible());
    }

    public override void Leave(SizedElement sheet)
    {
        this.writer.EndPage();
    }

    public override void Enter(DrawingElement drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Leave(DrawingElement drawing)
    {
        this.writer.GetCurrentPage().bsxx(drawing);
    }

    public override void Enter(TextDecoration drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Enter(FilledShape drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Leave(FilledShape drawing)
    {
        this.writer.GetCurrentPage().bsxx(drawing);
    }

    public override void Enter(ShapePath2 group)
    {
        this.writer.GetCurrentPage().bsxw(group);
    }

    public override void Leave(ShapePath2 group)
    {
        this.writer.GetCurrentPage().bsxx(group);
    }

    public override void Enter(BoundsGeometry drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Enter(BezierSegment2 drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Enter(ArcData drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Enter(TextElement drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Enter(PictureData drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Enter(RenderRequest drawing)
    {
        // A non-null azqn is visited first, through the Enter overload that matches its static
        // type, before the image itself.
        if (drawing.azqn() != null)
        {
            this.Enter(drawing.azqn());
        }

        switch (drawing.azql())
        {
            case ImageType.Unknown:
            case ImageType.Jpeg:
            case ImageType.Png:
            case ImageType.Bmp:
            case ImageType.Gif:
            case ImageType.Tiff:
                {
                    // A limit of zero or less turns resampling off, and the image bytes are
                    // written unchanged.
                    int maxResolution = this.writer.GetOptions().asee();
                    if (maxResolution > 0)
                    {
                        // Any failure while decoding or resampling is swallowed, and the bytes
                        // already held by the request are written.
                        try
                        {
                            using (Bitmap bitmap = new Bitmap(new MemoryStream(drawing.azqk())))
                            {
                                double widthInches = UnitConverter2.PointsToInches(drawing.azqj().Width);
                                double heightInches = UnitConverter2.PointsToInches(drawing.azqj().Height);
                                // Resolution is pixels per inch of the placed size. A
                                // 2000-pixel-wide bitmap placed 4 inches wide is 500 per inch;
                                // with a limit of 300, and the height also over the limit, it is
                                // redrawn 1200 pixels wide.
                                double horizontalResolution = (double)bitmap.Width / widthInches;
                                double verticalResolution = (double)bitmap.Height / heightInches;
                                // The JPEG filter is set on the options whenever the bitmap
                                // decodes, whether or not it is then resampled.
                                this.writer.GetOptions().asdp(FilterParams.Jpeg);
                                // Resampling happens only when both axes exceed the limit; if just
                                // one axis is over, the image is left alone.
                                if (horizontalResolution > (double)maxResolution && verticalResolution > (double)maxResolution)
                                {
                                    int newWidth = (int)(widthInches * (double)maxResolution);
                                    int newHeight = (int)(heightInches * (double)maxResolution);
                                    using (Bitmap image = new Bitmap(bitmap, newWidth, newHeight))
                                    {
                                        using (MemoryStream memoryStream = new MemoryStream())
                                        {
                                            // The smaller bitmap is saved in the source's own
                                            // format and replaces the request's bytes through
                                            // azqh.
                                            image.Save(memoryStream, bitmap.RawFormat);
                                            drawing.azqh(memoryStream.ToArray());
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Raster images are written with the visitor's context and suppression state.
                    this.writer.GetCurrentPage().bsxw(drawing, this.GetContext(), this.IsSuppressed());
                    break;
                }
            // Metafiles skip resampling. Image types outside both case groups write nothing.
            case ImageType.Emf:
            case ImageType.Wmf:
                this.writer.GetCurrentPage().bsxw(drawing, this.GetContext(), this.IsSuppressed());
                break;
        }
    }

    public override void Enter(TextAtPoint drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Enter(PositionedLabel drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Enter(LineShape2 drawing)
    {
        this.writer.GetCurrentPage().bsxw(drawing);
    }

    public override void Enter(ShapeFormat3 shape)
    {
        // Unlike the other plain shape overloads, this one also hands the visitor's context to the
        // page.
        this.writer.GetCurrentPage().bsxw(shape, this.GetContext());
    }

    public PdfWriter GetWriter()
    {
        return this.writer;
    }
}
