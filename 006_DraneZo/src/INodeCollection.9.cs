/// <summary>
/// Enumerable collection of ICssStyleSheet items with add, remove and an emptiness check.
/// </summary>
internal interface INodeCollection : ICollectionBase, System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
	bool IsEmpty();

	void Add(ICssStyleSheet styleSheet);

	void Remove(ICssStyleSheet styleSheet);
}
