/// <summary>
/// Value source whose GetEnumerator is declared new so that it returns a typed IReadableSource.
/// </summary>
interface ITypedEnumerable<T> : IValueSource
{
    new IReadableSource<T> GetEnumerator();
}
