/// <summary>
/// Repository of reference-type items that returns one item and tests whether it contains a given
/// item.
/// </summary>
internal interface IRepository<T> where T : class
{
	T GetItem();

	bool Contains(T item);
}
