/// <summary>
/// Holds layers as a List of IContentProvider2, and Add takes one layer at a time.
/// </summary>
internal interface ILayerSource
{
    System.Collections.Generic.List<IContentProvider2> Layers();
    void Add(IContentProvider2 layer);
}
