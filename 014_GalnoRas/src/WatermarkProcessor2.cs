/*
 * Adds a text or image watermark to Words-backed documents when the convert options implement
 * IWatermarkedConvertOptions; any other document or options type passes through unchanged. Both
 * paths build one floating Shape, size and place it either from explicit options or diagonally
 * centred on the first page's size, wrap it in a Paragraph and append a deep clone of that
 * paragraph to the primary, first and even headers of every section, creating headers that are
 * missing. The page layout is then rebuilt and the same wrapper returned.
 */
using ZenbeMex;
using ZenbeMex.Drawing;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Drawing;
using System.Threading;
using Font = GalnoRas.Conversion.Options.Convert.Font;

internal sealed class WatermarkProcessor2 : ConversionHandler, IDocumentProcessor, ConversionStep, ContentSegment
{
    public WatermarkProcessor2()
    {
    }

    private static IDocument AddTextWatermark(WordsDocumentWrapper document, WatermarkTextOptions options)
    {
        Font font = GetFont(options);
        Document wordsDocument = document.GetDocument();
        Shape shape = new Shape(document.GetDocument(), ShapeType.TextPlainText);
        shape.TextPath.Text = options.Text;
        shape.TextPath.FontFamily = font.FamilyName;
        shape.TextPath.Bold = font.Bold;
        shape.TextPath.Italic = font.Italic;
        shape.TextPath.Underline = font.Underline;
        shape.Fill.Color = options.Color;
        shape.Stroked = false;
        // A GUID suffix gives each watermark shape a distinct name.
        shape.Name = $"Watermark_{Guid.NewGuid()}";
        shape.WrapType = WrapType.None;
        // Transparency 0.3 gives opacity 0.7.
        shape.Fill.Opacity = 1.0 - options.Transparency;
        if (options.AutoAlign)
        {
            // Only page 0's size is measured, and the result is used for every section.
            SizeF pageSizeWatermark = new SizeF((float)wordsDocument.GetPageInfo(0).SizeInPoints.Width, (float)wordsDocument.GetPageInfo(0).SizeInPoints.Height);
            AutoAlignText(shape, pageSizeWatermark, options);
        }
        else
        {
            shape.TextPath.Size = font.Size;
            shape.Width = options.Width;
            shape.Height = options.Height;
            shape.Top = options.Top;
            shape.Left = options.Left;
            shape.Rotation = options.RotationAngle;
        }
        InsertWatermark(document, options, shape);
        document.GetDocument().UpdatePageLayout();
        return document;
    }

    /// <summary>
    /// The paragraph is never inserted itself; each header receives its own clone. ZOrder 0 is set
    /// only when Background is requested.
    /// </summary>
    private static void InsertWatermark(WordsDocumentWrapper document, WatermarkOptions options, Shape shape)
    {
        if (options.Background)
        {
            shape.ZOrder = 0;
        }
        Paragraph paragraph = new Paragraph(document.GetDocument());
        paragraph.AppendChild(shape);
        foreach (Section section in document.GetDocument().Sections)
        {
            AppendToHeader(paragraph, section, HeaderFooterType.HeaderPrimary);
            AppendToHeader(paragraph, section, HeaderFooterType.HeaderFirst);
            AppendToHeader(paragraph, section, HeaderFooterType.HeaderEven);
        }
        document.SetShapesConverted(true);
    }

    private static IDocument AddImageWatermark(WordsDocumentWrapper document, WatermarkImageOptions options)
    {
        Document wordsDocument = document.GetDocument();
        Shape shape = new Shape(document.GetDocument(), ShapeType.Image);
        byte[] array = options.Image;
        // For images the transparency is applied to the image bytes themselves, whereas the text
        // path sets Fill.Opacity.
        array = TextImageHelper.ApplyOpacity(array, (float)options.Transparency);
        shape.ImageData.ImageBytes = array;
        shape.Name = $"Watermark_{Guid.NewGuid()}";
        if (options.AutoAlign)
        {
            SizeF pageSizeWatermark = new SizeF((float)wordsDocument.GetPageInfo(0).SizeInPoints.Width, (float)wordsDocument.GetPageInfo(0).SizeInPoints.Height);
            AutoAlignImage(shape, pageSizeWatermark);
        }
        else
        {
            shape.Width = options.Width;
            shape.Height = options.Height;
            shape.Top = options.Top;
            shape.Left = options.Left;
            shape.Rotation = options.RotationAngle;
        }
        InsertWatermark(document, options, shape);
        document.GetDocument().UpdatePageLayout();
        return document;
    }

    /// <summary>
    /// Creates a header of the requested type when the section has none, then appends a deep copy
    /// of the paragraph so the headers do not share nodes.
    /// </summary>
    private static void AppendToHeader(Paragraph paragraph, Section section, HeaderFooterType headerFooterType)
    {
        HeaderFooter orCreateHeaderFooter = section.HeadersFooters[headerFooterType];
        if (orCreateHeaderFooter == null)
        {
            orCreateHeaderFooter = new HeaderFooter(section.Document, headerFooterType);
            section.HeadersFooters.Add(orCreateHeaderFooter);
        }
        orCreateHeaderFooter.AppendChild(paragraph.Clone(isCloneChildren: true));
    }

    private static Font GetFont(WatermarkTextOptions options)
    {
        return options.WatermarkFont ?? Font.CreateDefault();
    }

    /// <summary>
    /// Page size is converted to pixels, a font size is fitted to the text lines within it, and the
    /// shape is centred on the margins. The rotation is minus the page diagonal's angle in degrees
    /// (the constant converts radians to degrees); an A4 page of 595 by 842 points gives about
    /// -54.8. The fitted font measures the lines, and that size is converted back to points for the
    /// shape.
    /// </summary>
    private static void AutoAlignText(Shape shape, SizeF pageSize, WatermarkTextOptions options)
    {
        string[] array = options.Text.Split(new string[1] { Environment.NewLine }, StringSplitOptions.None);
        SizeF pageSizePx = new SizeF((float)ConvertUtil.PointToPixel(pageSize.Width), (float)ConvertUtil.PointToPixel(pageSize.Height));
        float num = TextImageHelper.FitFontSize(pageSizePx, array, GetFont(options));
        shape.RelativeHorizontalPosition = RelativeHorizontalPosition.Margin;
        shape.RelativeVerticalPosition = RelativeVerticalPosition.Margin;
        shape.VerticalAlignment = VerticalAlignment.Center;
        shape.HorizontalAlignment = HorizontalAlignment.Center;
        double num2 = Math.Atan2(pageSizePx.Height, pageSizePx.Width) * 57.29577951308232;
        shape.Rotation = num2 * -1.0;
        Font font = GetFont(options).WithSize(num);
        SizeF sizeF = TextImageHelper.MeasureLines(array, font);
        SizeF sizeF2 = new SizeF((float)ConvertUtil.PixelToPoint(sizeF.Width), (float)ConvertUtil.PixelToPoint(sizeF.Height));
        shape.Width = sizeF2.Width;
        shape.Height = sizeF2.Height;
    }

    /// <summary>
    /// Rotates the image to minus the diagonal angle and limits its width to the diagonal length
    /// minus imageHeight / tan(angle), with the height scaled by the image's aspect ratio. For a
    /// page of 800 by 600 pixels (diagonal 1000, tan 0.75) and an image of 400 by 300, the limit is
    /// 1000 - 400 = 600 by 450, so the image keeps its own size; a larger image is shrunk to the
    /// limit.
    /// </summary>
    private static void AutoAlignImage(Shape shape, SizeF pageSize)
    {
        SizeF pageSizePx = new SizeF((float)ConvertUtil.PointToPixel(pageSize.Width), (float)ConvertUtil.PointToPixel(pageSize.Height));
        double num = Math.Atan2(pageSizePx.Height, pageSizePx.Width) * 57.29577951308232;
        // The angle is converted back to radians because Math.Tan takes radians.
        double value = Math.PI * num / 180.0;
        shape.Rotation = num * -1.0;
        SizeF sizeF = new SizeF((float)shape.ImageData.ImageSize.WidthPixels, (float)shape.ImageData.ImageSize.HeightPixels);
        float num2 = sizeF.Width / sizeF.Height;
        double num3 = Math.Sqrt((double)(pageSizePx.Width * pageSizePx.Width + pageSizePx.Height * pageSizePx.Height)) - (double)sizeF.Height / 2.0 / Math.Tan(value) * 2.0;
        double num4 = num3 / (double)num2;
        if ((double)sizeF.Width > num3 || (double)sizeF.Height > num4)
        {
            shape.Width = ConvertUtil.PixelToPoint((float)num3);
            shape.Height = ConvertUtil.PixelToPoint((float)num4);
        }
        else
        {
            shape.Width = ConvertUtil.PixelToPoint(sizeF.Width);
            shape.Height = ConvertUtil.PixelToPoint(sizeF.Height);
        }
        shape.RelativeHorizontalPosition = RelativeHorizontalPosition.Margin;
        shape.RelativeVerticalPosition = RelativeVerticalPosition.Margin;
        shape.VerticalAlignment = VerticalAlignment.Center;
        shape.HorizontalAlignment = HorizontalAlignment.Center;
    }

    /// <summary>
    /// Text options are checked before image options; a document that is not a WordsDocumentWrapper
    /// is returned untouched even when a watermark is set.
    /// </summary>
    public IDocument ApplyWatermark(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default(CancellationToken))
    {
        if (!(options is IWatermarkedConvertOptions watermarkedConvertOptions))
        {
            return document;
        }
        if (document is WordsDocumentWrapper)
        {
            if (watermarkedConvertOptions.Watermark is WatermarkTextOptions watermarkTextOptions)
            {
                return AddTextWatermark((WordsDocumentWrapper)document, watermarkTextOptions);
            }
            if (watermarkedConvertOptions.Watermark is WatermarkImageOptions watermarkImageOptions)
            {
                return AddImageWatermark((WordsDocumentWrapper)document, watermarkImageOptions);
            }
        }
        return document;
    }
}
