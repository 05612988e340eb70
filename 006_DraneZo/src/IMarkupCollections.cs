/// <summary>
/// Returns the section filters and the layer items as arrays.
/// </summary>
internal interface IMarkupCollections
{
ItemFilter[] GetSections();
LayerItem[] GetLayers();
} // END interface
