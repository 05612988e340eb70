/// <summary>
/// Adds a typed GetEnumerator returning IGenericIterator&lt;T&gt; to IEnumerableSource.
/// </summary>
internal interface IGenericEnumerable<T> : IEnumerableSource
{
	IGenericIterator<T> GetEnumerator();
}
