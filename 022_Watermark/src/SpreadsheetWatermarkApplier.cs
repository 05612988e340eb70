internal sealed partial class SpreadsheetWatermarkApplier : ImageWatermarkBase, IWatermarkApplier2<GalnoRas.Watermark.Watermarks.ImageWatermark, GalnoRas.Watermark.Contents.Spreadsheet.SpreadsheetWorksheet>, IWatermarkApplier
{
    /// <summary>
    /// This is per-instance state: one stream holder and one byte array for each applier object.
    /// </summary>
    private StreamHolder stream;
    private byte[] imageData;
}
