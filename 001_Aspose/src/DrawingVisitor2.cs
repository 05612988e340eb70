/*
 * Renders a drawing tree into a package. Page start and end go to packageWriter. Each node, line,
 * decorated text and picture is handed to the writer's renderer through bqux on entry and bquy on
 * exit. Connectors and strikeouts are rebuilt as line shapes and sent back through this same
 * visitor with WriteTo(this), like any other drawable. EMF and WMF pictures are first rasterized
 * to PNG, and text goes to packageWriter as a resource. Comments, groups, raw data and formulas
 * produce no output.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells.Drawing;

internal sealed class DrawingVisitor2 : ShapeVisitor
{
    private readonly PackageWriter packageWriter;

    private readonly ColorNameResolver colorResolver;

    /// <summary>
    /// The color resolver is created once and shared with the package writer, which writes to the
    /// given stream.
    /// </summary>
    public DrawingVisitor2(AbstractTextRenderer renderer, Stream stream, HolderContainer holders) : base(renderer)
    {
        colorResolver = new ColorNameResolver(9);
        packageWriter = new PackageWriter(stream, colorResolver, holders);
        bsni(true);
    }

    public override void Visit(IDrawable2 drawable)
    {
        drawable.WriteTo(this);
    }

    public override void BeginDocument()
    {
        packageWriter.Save();
    }

    public override void BeginPage(SizedElement page)
    {
        packageWriter.StartPage(page.GetWidth(), page.GetHeight());
    }

    public override void EndPage(SizedElement page)
    {
        packageWriter.EndPage();
    }

    public override void BeginNode(DrawingElement element)
    {
        packageWriter.GetRenderer().bqux(element);
    }

    public override void EndNode(DrawingElement element)
    {
        packageWriter.GetRenderer().bquy(element);
    }

    public override void VisitShape(TextDecoration decoration)
    {
        MeasuredFont font = decoration.GetFont();
        if (font.IsStrikeout())
        {
            PointF location = decoration.GetLocation();
            // The strike line sits the font's midpoint above the decoration's location and runs
            // the width of the measured text.
            float y = location.Y - decoration.GetFont().GetMidpoint();
            FilledShape strikeLine = FilledShape.CreateLine(new PointF(decoration.GetLeft(), y), new PointF(decoration.GetLeft() + decoration.GetTextSize().Width, y));
            // Pen width scales with font size; a 12-unit font gives 12 / 25.4, about 0.47.
            strikeLine.SetPaintSource(new StrokePen(decoration.GetColor(), font.GetFont().Size / 25.4f));
            strikeLine.WriteTo(this);
        }
        // The strike line is written before the decoration itself is handed to the renderer.
        packageWriter.GetRenderer().bqux(decoration);
    }

    public override void VisitLine(FilledShape shape)
    {
        packageWriter.GetRenderer().bqux(shape);
    }

    public override void EndLine(FilledShape shape)
    {
        packageWriter.GetRenderer().bquy(shape);
    }

    public override void VisitConnector(LineShape2 connector)
    {
        FilledShape line = FilledShape.CreateLine(connector.StartPoint(), connector.EndPoint());
        line.SetPaintSource(connector.Style());
        line.WriteTo(this);
    }

    public override void VisitPicture(RenderRequest picture)
    {
        if (picture.azql() == ImageType.Emf || picture.azql() == ImageType.Wmf)
        {
            // Metafiles are rendered at twice their stated size, and the PNG replaces the
            // picture's content before rendering. The int cast happens before doubling, so a 100.6
            // x 50 picture becomes 200 x 100.
            int width = (int)picture.azqj().Width * 2;
            int height = (int)picture.azqj().Height * 2;
            picture.azqh(ImageFormatHelper.RenderToImageFormat(picture.azqk(), width, height, ImageFormat.Png));
        }
        packageWriter.GetRenderer().bqux(picture);
    }

    public override void VisitText(TextAtPoint text)
    {
        packageWriter.AddResource(text);
    }

    /// <summary>
    /// These visits deliberately write nothing to the package.
    /// </summary>
    public override void VisitComment(PositionedLabel label)
    {
    }

    public override void VisitGroup(TextElement element)
    {
    }

    public override void VisitRawData(PictureData data)
    {
    }

    public override void VisitFormula(ShapeFormat3 format)
    {
    }
}
