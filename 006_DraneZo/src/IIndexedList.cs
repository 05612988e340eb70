/// <summary>
/// Enumerable sequence of T that also reports its element count through GetCount.
/// </summary>
internal interface IIndexedList<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
	int GetCount();
}
