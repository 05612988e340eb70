/*
 * Contract to apply one watermark to one content part, with a WatermarkItemList passed alongside.
 */
using GalnoRas.Watermark.Contents;

internal interface IWatermarkApplier
{
    void Apply(GalnoRas.Watermark.Watermark p0, ContentPart p1, WatermarkItemList p2);
}
