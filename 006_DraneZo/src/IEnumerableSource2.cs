/// <summary>
/// Declares a handle that yields an IValueSource over items of type T.
/// </summary>
internal interface IEnumerableSource2<T> : IHandle
{
    IValueSource<T> GetEnumerator();
}
