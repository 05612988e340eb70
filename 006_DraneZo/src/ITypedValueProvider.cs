/// <summary>
/// Hides the inherited GetEnumerator with one that returns hn&lt;T&gt;.
/// </summary>
internal interface ITypedValueProvider<T> : IValueProvider
{
    new hn<T> GetEnumerator();
}
