/// <summary>
/// A non-generic source whose GetEnumerator2 hands out an IIterator cursor.
/// </summary>
internal interface IEnumerableSource
{
	IIterator GetEnumerator2();
}
