/// <summary>
/// A value reader that adds typed retrieval, an enabled check and an items object.
/// </summary>
internal interface IValueProvider2 : rao, IValueReader
{
	object GetAs<T>();

	bool IsEnabled();

	object GetItems();
}
