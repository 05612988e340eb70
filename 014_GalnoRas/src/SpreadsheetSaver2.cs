/// <summary>
/// Saves documents loaded through WebLoader into spreadsheet formats. The static CanSaveTo is built
/// from WebLoader.CanLoad sources and ten spreadsheet targets: Xls, Xlsx, Xlsm, Xlsb, Csv, Ods,
/// Xltx, Xltm, Tsv and Xlam. Only page-wise writing is overridden here, and it always refuses.
/// Whole-document output therefore comes from the base class ConverterBase.
/// </summary>
internal sealed class SpreadsheetSaver2 : ConverterBase<WebDocumentLoader2, GalnoRas.Conversion.Options.Convert.SpreadsheetConvertOptions>
{
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo;

    static SpreadsheetSaver2()
    {
        // Computed once in the static constructor and shared by all instances.
        CanSaveTo = ConverterBase<WebDocumentLoader2, GalnoRas.Conversion.Options.Convert.SpreadsheetConvertOptions>.CreateSourceTargetPairs(WebLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[10]
        {
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xls,
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlsx,
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlsm,
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlsb,
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Csv,
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Ods,
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xltx,
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xltm,
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Tsv,
            GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlam
        });
    }

    public SpreadsheetSaver2(ConversionRequest request)
        : base(request)
    {
    }

    protected override void WritePage(WebDocumentLoader2 source, System.IO.Stream output, int pageNumber, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        // A request for a single page always ends in NotSupportedException, whatever the page
        // number.
        throw new System.NotSupportedException(ResourceStrings.GetString(1061106401));
    }
}
