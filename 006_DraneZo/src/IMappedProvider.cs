/// <summary>
/// Generic contract, built on IMapAccessor, that maps a TKey to a yvb of TValue.
/// </summary>
internal interface IMappedProvider<TKey, TValue> : IMapAccessor, rao, IValueReader
{
	yvb<TValue> MapValue(TKey key);
}
