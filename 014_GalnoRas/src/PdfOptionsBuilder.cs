/*
 * Builds Aspose.Cells PDF save options for a workbook from the spreadsheet load options: one page
 * per sheet, column fitting, document structure export and size optimization.
 */
using Aspose.Cells;
using Aspose.Cells.Rendering;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class PdfOptionsBuilder : ImageConverterBase<Workbook, PdfSaveOptions>
{
    public PdfOptionsBuilder(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions)
    {
    }

    public override PdfSaveOptions BuildPdfOptions(Workbook document, ConvertOptions options)
    {
        var options1 = new PdfSaveOptions();
        // When LoadOptions is null or not SpreadsheetLoadOptions, a default set from
        // LoadOptionsConverter is used instead.
        var loadOptions = this.LoadOptions as SpreadsheetLoadOptions ?? LoadOptionsConverter.CreateSpreadsheetOptions();
        options1.OnePagePerSheet = loadOptions.OnePagePerSheet;
        options1.OptimizationType = loadOptions.OptimizePdfSize ? PdfOptimizationType.MinimumSize : PdfOptimizationType.Standard;
        options1.AllColumnsInOnePagePerSheet = loadOptions.AllColumnsInOnePagePerSheet;
        options1.ExportDocumentStructure = loadOptions.PreserveDocumentStructure;
        return options1;
    }
}
