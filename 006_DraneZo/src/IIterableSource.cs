/// <summary>
/// State provider whose GetEnumerator hides the inherited one and returns an
/// IValueProvider&lt;T&gt;.
/// </summary>
internal interface IIterableSource<T> : IStateProvider
{
	new IValueProvider<T> GetEnumerator();
}
