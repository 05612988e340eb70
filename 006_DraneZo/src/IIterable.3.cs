/// <summary>
/// IPageSource that hands out an fyz enumerator over its T items.
/// </summary>
internal interface IIterable<T> : IPageSource
{
	fyz<T> GetEnumerator();
}
