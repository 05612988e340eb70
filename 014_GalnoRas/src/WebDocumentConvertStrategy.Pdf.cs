/*
 * Renders an SVG document to PDF. The page is sized from the document's width and height, the
 * background is transparent, and the renderer draws into a PdfDevice whose output goes to streams
 * from a MemoryStreamProvider. The first of those streams is copied to the output. Single-page
 * export is not supported and throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using Aspose.Svg.Rendering.Pdf;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

sealed class PdfConverter7 : ConverterBase<SvgDocumentLoader, PdfConvertOptions>
{
    public PdfConverter7(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(SvgLoader.CanLoad, new FileType[] { PdfFileType.Pdf });

    protected override void WriteOutput(SvgDocumentLoader document, Stream stream,
        CancellationToken cancellationToken = default)
    {
        var doc = document;
        // Width and height are cast to int, so 595.9 becomes 595.
        var renderingOptions = new PdfRenderingOptions
        {
            PageSetup = { AnyPage = new Aspose.Svg.Drawing.Page(new Aspose.Svg.Drawing.Size((int)doc.GetWidth(), (int)doc.GetHeight())) },
            BackgroundColor = Color.Transparent
        };

        using (var provider = new MemoryStreamProvider())
        {
            using (var renderer = DocumentLoader2.CreateSvgRenderer())
            using (var device = new PdfDevice(renderingOptions, provider))
            {
                renderer.Render(device, cancellationToken, doc.GetDocument());
            }

            // The renderer and device are disposed before this read. The stream is rewound because
            // writing leaves its position at the end.
            var outputStream = provider.GetMemoryStreams()[0];
            outputStream.Position = 0;
            outputStream.CopyTo(stream, StreamUtilities.GetBufferSize(outputStream));
        }
    }

    protected override void WritePage(SvgDocumentLoader document, Stream stream, int pageNumber,
        CancellationToken cancellationToken = default) =>
        throw new NotSupportedException(Resources.NotSupportedPageConversion);
}
