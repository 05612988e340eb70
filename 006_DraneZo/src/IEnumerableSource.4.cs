/// <summary>
/// Content source that hands out a typed IValueSource2 enumerator.
/// </summary>
internal interface IEnumerableSource<T> : IContentSource2 {
    IValueSource2<T> GetEnumerator();
}
