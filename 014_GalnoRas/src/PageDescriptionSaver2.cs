/*
 * Saves a diagram as SVG, or as SVGZ by passing the same output to GzipExtensions.CompressGzip
 * afterwards. WriteOutput saves the whole document and WritePage saves one page, both with options
 * from CreateSvgSaveOptions. Both check the requested format only after the SVG has been written
 * to the stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class PageDescriptionSaver2 : ConverterBase<DiagramDocument2, PageDescriptionLanguageConvertOptions>
{
    public PageDescriptionSaver2(ConversionRequest request) : base(request) { }

    /// <summary>
    /// Sources are the types VisioConverterFactory can load; targets are only Svg and Svgz.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(VisioConverterFactory.CanLoad,
                                                                                                            new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz });

    protected override void WriteOutput(DiagramDocument2 document, Stream stream, CancellationToken cancellationToken = default)
    {
        document.GetDocument().Save(stream, CreateSvgSaveOptions(document.GetDocument()));
        if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
            GzipExtensions.CompressGzip(stream);
        }
    }

    protected override void WritePage(DiagramDocument2 document, Stream stream, int pageNumber, CancellationToken cancellationToken = default)
    {
        var saveOptions = CreateSvgSaveOptions(document.GetDocument());
        // Page numbers arrive 1-based while PageIndex is 0-based, so page 1 renders index 0.
        saveOptions.PageIndex = pageNumber - 1;
        document.GetDocument().Save(stream, saveOptions);
        if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
            GzipExtensions.CompressGzip(stream);
        }
    }
}
