/*
 * Wraps one spreadsheet worksheet as a page item, fixed at construction.
 */
using GalnoRas.Watermark.Contents.Spreadsheet;

internal sealed class SpreadsheetPageItem : PageItemBase
{
    private readonly SpreadsheetWorksheet worksheet;

    public SpreadsheetPageItem(SpreadsheetWorksheet worksheet)
    {
        this.worksheet = worksheet;
    }
}
