using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class PdfExcelOptionsBuilder : ImageConverterBase<DraneZo.Document, DraneZo.ExcelSaveOptions>
{
    public PdfExcelOptionsBuilder(LoadOptions loadOptions) : base(loadOptions) { }

    /// <summary>
    /// No blank first column is inserted and the output is always XLSX. For a Csv target the number
    /// of worksheets is minimised, so the content lands on as few sheets as possible.
    /// </summary>
    public override DraneZo.ExcelSaveOptions CreateSaveOptions(DraneZo.Document document, ConvertOptions options)
    {
        var saveOptions = new DraneZo.ExcelSaveOptions();
        saveOptions.InsertBlankColumnAtFirst = false;
        saveOptions.Format = DraneZo.ExcelSaveOptions.ExcelFormat.XLSX;
        if (options.Format == SpreadsheetFileType.Csv)
            saveOptions.MinimizeTheNumberOfWorksheets = true;
        return saveOptions;
    }
}
