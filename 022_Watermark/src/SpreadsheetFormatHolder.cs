/// <summary>
/// Fallback spreadsheet loader that holds one spreadsheet-library FileFormatInfo value.
/// </summary>
internal sealed class SpreadsheetFormatHolder : FallbackContentLoader<GalnoRas.Watermark.Contents.Spreadsheet.SpreadsheetContent>
{
    private Aspose.Cells.FileFormatInfo formatInfo;
}
