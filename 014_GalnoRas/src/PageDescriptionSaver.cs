/*
 * Saves spreadsheet workbooks as XPS through Aspose.Cells, using save options that
 * CreateSaveOptions builds for the wrapped workbook. WriteOutput writes the whole workbook, while
 * WritePage restricts the same options to a single page.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.IO;
using System.Threading;
using System.Collections.Generic;

internal sealed partial class PageDescriptionSaver : ConverterBase<WorksheetTransformerBase, PageDescriptionLanguageConvertOptions>
{
    public PageDescriptionSaver(ConversionRequest request) : base(request) { }

    public static new readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<WorksheetTransformerBase, PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(FileType.GetAll<SpreadsheetFileType>(), new FileType[] { PageDescriptionLanguageFileType.Xps });

    /// <summary>
    /// Saves a document to a stream.
    /// </summary>
    protected override void WriteOutput(WorksheetTransformerBase document, Stream stream, CancellationToken cancel = default)
    {
        var sheets = document;
        Aspose.Cells.XpsSaveOptions options = CreateSaveOptions(sheets.GetDocument());
        sheets.GetDocument().Save(stream, options);
    }

    /// <summary>
    /// Saves a particular page to a stream.
    /// </summary>
    protected override void WritePage(WorksheetTransformerBase document, Stream stream, int pageNumber, CancellationToken cancel = default)
    {
        var sheets = document;
        Aspose.Cells.XpsSaveOptions options = CreateSaveOptions(sheets.GetDocument());
        // pageNumber is 1-based, so page 2 becomes PageIndex 1, and PageCount 1 limits the output
        // to that page.
        options.PageIndex = pageNumber - 1;
        options.PageCount = 1;
        sheets.GetDocument().Save(stream, options);
    }
}
