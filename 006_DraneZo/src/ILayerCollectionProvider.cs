/// <summary>
/// Supplies an array of LayerInfo entries and an array of PageRef entries.
/// </summary>
internal interface ILayerCollectionProvider
{
    LayerInfo[] GetLayers();
    PageRef[] GetPages();
}
