/// <summary>
/// Dictionary-item surface exposing brush and start and end edges as INumericValue, palette,
/// batches, resources, font set, transform, rasterizer, and five IAttributeTable layers: canvas,
/// overlay, underlay, mask and backdrop.
/// </summary>
internal interface IRenderSurface : IPdfNodeList, IDictionaryItem
{
    INumericValue GetBrush();

    IBoxSpacing GetPalette();

    IBatchCollection GetBatches();

    IVariantCollection GetResources();

    IAttributeTable GetCanvas();

    IAttributeTable GetOverlay();

    IKeyedSequence GetTransform();

    IAttributeTable GetUnderlay();

    IDateTimeSource GetFontSet();

    INumericValue GetStartEdge();

    INumericValue GetEndEdge();

    IAttributeTable GetMask();

    IAttributeTable GetBackdrop();

    IDescriptor GetRasterizer();
}
