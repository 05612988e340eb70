/*
 * Typed applier that narrows the watermark and content part types while still being a plain
 * IWatermarkApplier.
 */
using GalnoRas.Watermark.Contents;

internal interface IWatermarkApplier2<T0, T1> : IWatermarkApplier
    where T0 : GalnoRas.Watermark.Watermark
    where T1 : ContentPart
{
    void ApplyTo(T0 p0, T1 p1, WatermarkItemList p2);
}
