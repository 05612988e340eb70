/// <summary>
/// Collection and property accessor that returns its map as an object, either through a generic
/// key/value method or in raw form.
/// </summary>
internal interface IMapping : ICollectionBase, IPropertyAccessor
{
    object GetMap<TKey, TValue>();

    object GetRawMap();
}
