/*
 * Sends a drawing tree to a PrintJobWriter by visiting its nodes. Entering a sized element writes
 * page setup, leaving it writes copies, and the parameterless visit writes the trailer. Most
 * drawing nodes go to the page writer, with paired Write and EndWrite calls where the node has an
 * end visit. Strikeout text gets an extra line, sent through this visitor before the text itself
 * is written. Some node kinds write nothing.
 */
using System.Drawing;
using System.IO;
using Aspose.Cells.Drawing;

internal sealed class MetafileRenderer2 : ShapeVisitor
{
    /// <summary>
    /// Created once in the constructor and used by every visit. All page content goes through its
    /// page writer, so output follows visit order.
    /// </summary>
    private PrintJobWriter writer;

    public MetafileRenderer2(AbstractTextRenderer renderer, Stream output, PropertyBag3 properties)
        : base(renderer)
    {
        this.writer = new PrintJobWriter(output, properties);
        SetInitialized(true);
    }

    public override void Visit(IDrawable2 drawable)
    {
        // Double dispatch: the drawable calls back the Visit overload that matches its own type on
        // this visitor.
        drawable.Accept(this);
    }

    public override void Visit()
    {
        // Closes the job with the trailer, so anything written after this call follows the
        // trailer.
        this.writer.WriteTrailer();
    }

    public override void Visit(SizedElement element)
    {
        // Page setup takes the element's own width and height.
        this.writer.WritePageSetup(element.GetWidth(), element.GetHeight());
    }

    public override void EndVisit(SizedElement element)
    {
        this.writer.WriteCopies();
    }

    public override void Visit(DrawingElement element)
    {
        this.writer.GetPageWriter().Write(element);
    }

    public override void EndVisit(DrawingElement element)
    {
        this.writer.GetPageWriter().EndWrite(element);
    }

    public override void Visit(TextDecoration decoration)
    {
        MeasuredFont font = decoration.GetFont();

        if (font.IsStrikeout())
        {
            PointF location = decoration.GetLocation();

            // The strike line sits the font's midpoint above the text location. For example,
            // location Y 100 and midpoint 4 put the line at Y 96.
            float lineY = location.Y - decoration.GetFont().GetMidpoint();

            PointF start = new PointF(decoration.GetLeft(), lineY);

            // The line runs from the left edge across the measured text width.
            PointF end = new PointF(decoration.GetLeft() + decoration.GetTextSize().Width, lineY);

            FilledShape line = FilledShape.CreateLine(start, end);

            // Pen width is the font size divided by 25.4, so a font size of 12 gives about 0.47.
            line.SetStroke(new StrokePen(decoration.GetColor(), font.GetFont().Size / 25.4f));
            // The line is dispatched through this visitor, so Visit(FilledShape) writes it before
            // the decoration is written at the next step.
            line.Accept(this);
        }

        // Written for every decoration, whether or not a strike line was added.
        this.writer.GetPageWriter().Write(decoration);
    }

    public override void Visit(FilledShape shape)
    {
        this.writer.GetPageWriter().Write(shape);
    }

    public override void EndVisit(FilledShape shape)
    {
        this.writer.GetPageWriter().EndWrite(shape);
    }

    public override void Visit(ShapePath2 path)
    {
        this.writer.GetPageWriter().Write(path);
    }

    public override void EndVisit(ShapePath2 path)
    {
        this.writer.GetPageWriter().EndWrite(path);
    }

    public override void Visit(BoundsGeometry geometry)
    {
        this.writer.GetPageWriter().Write(geometry);
    }

    public override void Visit(BezierSegment2 segment)
    {
        this.writer.GetPageWriter().Write(segment);
    }

    public override void Visit(ArcData arc)
    {
        this.writer.GetPageWriter().Write(arc);
    }

    public override void Visit(TextElement text)
    {
    }

    public override void Visit(PictureData picture)
    {
    }

    public override void Visit(RenderRequest request)
    {
        ImageType imageType = request.GetImageType();

        // Listed types always reach the writer. Any other value passes only when its integer is 66
        // or 67, and every other value returns without writing.
        switch (imageType)
        {
            case ImageType.Unknown:
            case ImageType.Emf:
            case ImageType.Wmf:
            case ImageType.Jpeg:
            case ImageType.Png:
            case ImageType.Bmp:
                {
                    break;
                }
            default:
                {
                    if ((int)imageType < 66 || (int)imageType > 67)
                    {
                        return;
                    }

                    break;
                }
        }

        // The base visitor's page size is passed along with the request.
        this.writer.GetPageWriter().Write(request, GetPageWidth(), GetPageHeight());
    }

    public override void Visit(TextAtPoint text)
    {
    }

    public override void Visit(PositionedLabel label)
    {
    }

    public override void Visit(LineShape2 line)
    {
        this.writer.GetPageWriter().Write(line);
    }

    public override void Visit(ShapeFormat3 format)
    {
    }
}
