/// <summary>
/// Property accessor that also implements aeo. It adds a generic CastMap over key and value types
/// and a GetValue that returns an object.
/// </summary>
internal interface IMapProvider : IPropertyAccessor, aeo
{
    object CastMap<TKey, TValue>();
    object GetValue();
}
