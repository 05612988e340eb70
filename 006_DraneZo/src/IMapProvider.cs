/// <summary>
/// Accessor that creates an untyped map for given key and value types and exposes its entries.
/// </summary>
internal interface IMapProvider : IPropertyAccessor, IAccessor
{
	object CreateMap<TKey, TValue>();
	object GetEntries();
}
