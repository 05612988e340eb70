/*
 * Saves a loaded spreadsheet to PDF, either as the whole workbook or as a single page. Each path
 * branches on whether the convert options ask for PdfUA_1. For the accessible branch it builds
 * DocxSaveOptions and passes them with the workbook to ConvertWorkbook. For the standard branch it
 * saves through Aspose.Cells PdfSaveOptions. Both branches recalculate formulas before saving,
 * except the standard single-page path.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Options.Convert;
using System.IO;
using System.Threading;
using Aspose.Cells;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;
using PdfFileType = GalnoRas.Conversion.FileTypes.PdfFileType;
using SpreadsheetFileType = GalnoRas.Conversion.FileTypes.SpreadsheetFileType;

internal sealed partial class SpreadsheetPdfSaver : ConverterBase<WorksheetTransformerBase, PdfConvertOptions>
{
    public SpreadsheetPdfSaver(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Every spreadsheet type is paired with PDF as its only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(
            FileType.GetAll<SpreadsheetFileType>(),
            new PdfFileType[] { PdfFileType.Pdf }
        );

    private static WorksheetTransformerBase AsSpreadsheetDocument(IDocument value)
    {
        return (WorksheetTransformerBase)value;
    }

    /// <summary>
    /// Only PdfUA_1 picks the accessible path; every other format uses the standard save.
    /// </summary>
    private bool IsPdfUaRequired()
    {
        var conversionOptions = GetConvertOptions();

        if (conversionOptions.PdfOptions.PdfFormat == PdfFormats.PdfUA_1)
        {
            return true;
        }
        return false;
    }

    protected override void WriteOutput(WorksheetTransformerBase value,
        System.IO.Stream stream, CancellationToken token = default)
    {
        WorksheetTransformerBase convertXlsFile = AsSpreadsheetDocument(value);

        if (this.IsPdfUaRequired())
        {
            this.SaveAccessible(convertXlsFile, stream, token);
        }
        else
        {
            this.SaveStandard(convertXlsFile, stream);
        }
    }

    /// <summary>
    /// pageNumber is 1-based here. In the standard path it selects a rendered PDF page, and in the
    /// accessible path it selects a worksheet.
    /// </summary>
    protected override void WritePage(WorksheetTransformerBase value,
        System.IO.Stream stream, int pageNumber, CancellationToken token = default)
    {
        WorksheetTransformerBase convertXlsFile = AsSpreadsheetDocument(value);

        if (this.IsPdfUaRequired())
        {
            this.SaveAccessible(convertXlsFile, pageNumber, stream, token);
        }
        else
        {
            this.SaveStandard(convertXlsFile, pageNumber, stream);
        }
    }

    private void SaveAccessible(WorksheetTransformerBase xlsFile, Stream stream, CancellationToken token)
    {
        DocxSaveOptions docxSaveOption = this.CreateDocxSaveOptions(xlsFile);
        this.ConvertWorkbook(xlsFile.GetDocument(), docxSaveOption, stream, token);
    }

    /// <summary>
    /// Formulas are recalculated before saving. A load options object that is not
    /// SpreadsheetLoadOptions means errors are not ignored.
    /// </summary>
    private void SaveStandard(WorksheetTransformerBase xlsFile, Stream stream)
    {
        var loadOptions = xlsFile.GetLoadOptions() as SpreadsheetLoadOptions;
        PdfSaveOptions saveOption = this.CreatePdfSaveOptions(xlsFile.GetDocument());
        var calculateFormula = loadOptions?.IgnoreFormulaCalculationErrors ?? false;
        xlsFile.GetDocument().CalculateFormula(calculateFormula);
        xlsFile.GetDocument().Save(stream, saveOption);
    }

    private void SaveAccessible(WorksheetTransformerBase xlsFile, int pageNumber, Stream stream, CancellationToken token)
    {
        DocxSaveOptions docxSaveOption = this.CreateDocxSaveOptions(xlsFile);

        // Create an empty workbook and get rid of default sheets
        Workbook wbAllWorksheets = DocumentLoader2.CreateSpreadsheet();
        // The new workbook's default sheets are removed so the output holds only the copied sheet.
        wbAllWorksheets.Worksheets.Clear();

        // Copy the required worksheet at specified position to the new workbook
        wbAllWorksheets.Worksheets[wbAllWorksheets.Worksheets.Add()]
            .Copy(xlsFile.GetDocument().Worksheets[pageNumber - 1]);
        // Formulas were already recalculated on the source workbook inside CreateDocxSaveOptions,
        // before the sheet was copied.
        this.ConvertWorkbook(wbAllWorksheets, docxSaveOption, stream, token);
    }

    private void SaveStandard(WorksheetTransformerBase xlsFile, int pageNumber, Stream stream)
    {
        PdfSaveOptions saveOption = this.CreatePdfSaveOptions(xlsFile.GetDocument());
        // Converts to the 0-based index and renders one page. For example, pageNumber 3 gives
        // PageIndex 2 and PageCount 1; unlike the whole-document path, no formula recalculation
        // happens first.
        saveOption.PageIndex = pageNumber - 1;
        saveOption.PageCount = 1;
        xlsFile.GetDocument().Save(stream, saveOption);
    }

    /// <summary>
    /// Recalculates formulas on the source workbook as a side effect, so both accessible paths get
    /// calculated values.
    /// </summary>
    private DocxSaveOptions CreateDocxSaveOptions(WorksheetTransformerBase xlsFile)
    {
        var conversionOptions = xlsFile.GetLoadOptions() as SpreadsheetLoadOptions;
        // Without SpreadsheetLoadOptions this defaults to true, so each sheet's columns go on one
        // page.
        var onePagePerSheet = conversionOptions?.AllColumnsInOnePagePerSheet ?? true;

        var calculateFormula = conversionOptions?.IgnoreFormulaCalculationErrors ?? false;
        xlsFile.GetDocument().CalculateFormula(calculateFormula);

        var docxSaveOption = new DocxSaveOptions()
        {
            AllColumnsInOnePagePerSheet = onePagePerSheet
        };

        return docxSaveOption;
    }
}
