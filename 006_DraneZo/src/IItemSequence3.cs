/// <summary>
/// Sequence of T that also provides metadata; GetEnumerator returns an IValueGetter&lt;T&gt;, so
/// foreach works only if that type has MoveNext and Current.
/// </summary>
internal interface IItemSequence3<T> : IMetadataProvider
{
    IValueGetter<T> GetEnumerator();
}
