/*
 * Converts a presentation into a workbook in which each slide becomes its own worksheet holding a
 * picture of that slide rendered as SVG. WriteOutput does this for every slide and WritePage for a
 * single slide. Both start from a workbook emptied of its default sheets and save it with options
 * derived from that workbook. The supported pairs map every loadable presentation type to the
 * listed spreadsheet formats.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.IO;
using System.Threading;

using Aspose.Slides;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class SlidesToSpreadsheetConverter : ConverterBase<ProtectedPresentationLoader, SpreadsheetConvertOptions>
{
    public SlidesToSpreadsheetConverter(ConversionRequest request)
        : base(request)
    {
    }

    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        PresentationFileSet.CanLoad,
        new FileType[]
        {
            SpreadsheetFileType.Xls,
            SpreadsheetFileType.Xlsx,
            SpreadsheetFileType.Xlsm,
            SpreadsheetFileType.Xlsb,
            SpreadsheetFileType.Csv,
            SpreadsheetFileType.Ods,
            SpreadsheetFileType.Xltx,
            SpreadsheetFileType.Xltm,
            SpreadsheetFileType.Tsv,
            SpreadsheetFileType.Xlam,
            SpreadsheetFileType.Fods,
            SpreadsheetFileType.Dif,
            SpreadsheetFileType.Sxc,
            SpreadsheetFileType.Xlt
        });

    protected override void WriteOutput(ProtectedPresentationLoader document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        ProtectedPresentationLoader presentation = document;

        using (Aspose.Cells.Workbook outputWorkbook = DocumentLoader2.CreateSpreadsheet())
        {
            // Clearing first means the saved workbook holds only the slide sheets, one per slide
            // in slide order.
            outputWorkbook.Worksheets.Clear();

            foreach (ISlide slide in presentation.GetDocument().Slides)
            {
                AddPageCore(outputWorkbook, slide);
            }

            outputWorkbook.Save(outputStream, ConvertOptions(outputWorkbook));
        }
    }

    protected override void WritePage(ProtectedPresentationLoader document, Stream outputStream, int pageNumber, CancellationToken cancellationToken = default)
    {
        ProtectedPresentationLoader presentation = document;

        using (Aspose.Cells.Workbook outputWorkbook = DocumentLoader2.CreateSpreadsheet())
        {
            outputWorkbook.Worksheets.Clear();

            // pageNumber is 1-based, so page 1 maps to slide index 0.
            AddPageCore(outputWorkbook, presentation.GetDocument().Slides[pageNumber - 1]);

            outputWorkbook.Save(outputStream, ConvertOptions(outputWorkbook));
        }
    }

    private static void AddPageCore(Aspose.Cells.Workbook outputWorkbook, ISlide slide)
    {
        using (var imageStream = new MemoryStream())
        {
            slide.WriteAsSvg(imageStream);
            // Rewound so the picture is read from the start of the SVG that was just written.
            imageStream.Position = 0;

            int sheetIndex = outputWorkbook.Worksheets.Add();
            // The picture is anchored at the sheet's first row and first column.
            outputWorkbook.Worksheets[sheetIndex].Pictures.Add(0, 0, imageStream);
        }
    }
}
