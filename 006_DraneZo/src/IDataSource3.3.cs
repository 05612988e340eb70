/// <summary>
/// Joins IValueReader and IItemAccessor and adds a generic GetItem that still returns object, plus
/// a HasItem check.
/// </summary>
internal interface IDataSource3 : IValueReader, IItemAccessor
{
	object GetItem<TItem>();
	bool HasItem();
}
