/*
 * Worksheet transformer for CSV input. One constructor uses a new ConverterRegistry and the other
 * uses the given LoadSettings. CreateCsvLoadOptions copies the CSV load settings onto an
 * Aspose.Cells TxtLoadOptions in CSV format.
 */
using GalnoRas.Conversion.Options.Load;

internal sealed class CsvWorkbookConverter : WorksheetTransformerBase
{
    internal CsvWorkbookConverter(ConvertRequestBuilder request) : base(request, new ConverterRegistry())
    {
    }

    internal CsvWorkbookConverter(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings)
    {
    }

    private static Aspose.Cells.LoadOptions CreateCsvLoadOptions(CsvLoadOptions csvLoadOptions)
    {
        var loadOptions = new Aspose.Cells.TxtLoadOptions(Aspose.Cells.LoadFormat.Csv);
        // A '\0' separator stands for none chosen, so the TxtLoadOptions separator is left at its
        // own default. Every other property is copied unconditionally.
        if (csvLoadOptions.Separator != '\0')
        {
            loadOptions.Separator = csvLoadOptions.Separator;
        }
        loadOptions.IsMultiEncoded = csvLoadOptions.IsMultiEncoded;
        loadOptions.HasFormula = csvLoadOptions.HasFormula;
        loadOptions.ConvertDateTimeData = csvLoadOptions.ConvertDateTimeData;
        loadOptions.ConvertNumericData = csvLoadOptions.ConvertNumericData;
        loadOptions.Encoding = csvLoadOptions.Encoding;
        loadOptions.CheckExcelRestriction = csvLoadOptions.CheckExcelRestriction;
        return loadOptions;
    }
}
