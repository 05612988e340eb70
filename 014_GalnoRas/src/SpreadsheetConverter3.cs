/*
 * Turns each type SvgLoader can load into an XLSX workbook that shows the source as a picture
 * anchored at the top-left cell of the first worksheet. Page-by-page writing is refused.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Cells;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class SpreadsheetConverter3 : ConverterBase<SvgDocumentLoader, SpreadsheetConvertOptions>
{
    public SpreadsheetConverter3(ConversionRequest settings)
        : base(settings)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<SvgDocumentLoader, SpreadsheetConvertOptions>.CreateSourceTargetPairs(
        SvgLoader.CanLoad, new FileType[] { SpreadsheetFileType.Xlsx });

    protected override void WriteOutput(SvgDocumentLoader document, Stream stream, CancellationToken cancellationToken = default)
    {
        var converter = document;
        using (var workbook = DocumentLoader2.CreateSpreadsheet())
        {
            // The source stream may already have been read, so it is rewound before Pictures.Add
            // consumes it.
            converter.GetObject().Position = 0;
            // Row 0 and column 0 anchor the picture at cell A1.
            workbook.Worksheets[0].Pictures.Add(0, 0, converter.GetObject());
            workbook.Save(stream, SaveFormat.Xlsx);
        }
    }

    protected override void WritePage(SvgDocumentLoader document, Stream stream, int pageNumber, CancellationToken cancellationToken = default)
    {
        // Thrown for every page number.
        throw new System.NotSupportedException("To save in image of given format, SaveToImage method should be used instead");
    }
}
