/// <summary>
/// Contract that extends rao and IValueReader with a generic map getter and a cache getter.
/// </summary>
internal interface IMapAccessor : rao, IValueReader
{
	object GetMap<TKey, TValue>();

	object GetCache();
}
