/*
 * Abstract base whose subclasses apply a watermark to one worksheet, with a WatermarkItemList
 * passed alongside.
 */
using GalnoRas.Watermark.Contents.Spreadsheet;

internal abstract class SpreadsheetPlacementBase
{
    protected abstract void ApplyToWorksheet(GalnoRas.Watermark.Watermark p0, SpreadsheetWorksheet p1, WatermarkItemList p2);
}
