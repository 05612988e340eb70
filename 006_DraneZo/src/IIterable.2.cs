/// <summary>
/// Source-carrying iterable whose GetEnumerator returns a read-only holder of T.
/// </summary>
internal interface IIterable<T> : IHasSource {
  IReadOnlyHolder<T> GetEnumerator () ; 
}
