/*
 * Renders a worksheet to SVG, gzipped when the target is SVGZ. WriteOutput accepts only
 * single-page documents and delegates to WritePage for page 1. WritePage picks the worksheet by
 * 1-based index, renders its first image page into the output stream, and for an SVGZ target
 * compresses that stream afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class SpreadsheetPdlConverter : ConverterBase<WorksheetTransformerBase, PageDescriptionLanguageConvertOptions>
{
    public SpreadsheetPdlConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Pairs every SpreadsheetFileType with Svg and Svgz.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(FileType.GetAll<SpreadsheetFileType>(), new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz });

    protected override void WriteOutput(WorksheetTransformerBase document, Stream outputStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        // The cast throws InvalidCastException if document is not a LoadedDocument<Workbook>. More
        // than one page raises NotSupportedException with a resource message.
        if (((LoadedDocument<Aspose.Cells.Workbook>)document).GetPageCount2() > 1)
        {
            throw new NotSupportedException(ResourceStrings.GetString(1061108834));
        }
        this.WritePage(document, outputStream, 1, cancellationToken);
    }

    // save page with provided index 
    protected override void WritePage(WorksheetTransformerBase document, Stream outputStream, int pageIndex, CancellationToken cancellationToken = default(CancellationToken))
    {
        // pageIndex 1 selects Worksheets[0].
        var sheet = document.GetDocument().Worksheets[pageIndex - 1];
        var imageOrPrintOptions = GetPrintImageOptions(document.GetDocument());
        var renderer = new Aspose.Cells.Rendering.SheetRender(sheet, imageOrPrintOptions);
        // save stream
        renderer.ToImage(0, outputStream);

        if (this.GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
            GzipExtensions.CompressGzip(outputStream);
        }
    }
}
