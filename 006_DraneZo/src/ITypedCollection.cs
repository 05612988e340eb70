/// <summary>
/// Collection base whose generic GetEnumerator returns an IValueSource3 of T.
/// </summary>
internal interface ITypedCollection<T> : ICollectionBase
{
    IValueSource3<T> GetEnumerator();
}
