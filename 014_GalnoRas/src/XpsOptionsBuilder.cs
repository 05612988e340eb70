/*
 * Builds Aspose.Cells XPS save options for a workbook; the only setting carried over is
 * OnePagePerSheet, copied when the load options are spreadsheet load options, with defaults kept
 * otherwise.
 */
using Aspose.Cells;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class XpsOptionsBuilder : ImageConverterBase<Workbook, XpsSaveOptions>
{
    public XpsOptionsBuilder(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions) { }

    public override XpsSaveOptions BuildSaveOptions(Workbook document, ConvertOptions convertOptions)
    {
        var result = new XpsSaveOptions();
        if (LoadOptions is SpreadsheetLoadOptions sheetLoadOptions)
        {
            result.OnePagePerSheet = sheetLoadOptions.OnePagePerSheet;
        }
        return result;
    }
}
