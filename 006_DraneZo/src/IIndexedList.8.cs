/// <summary>
/// Read-only indexed, enumerable list of T built on ICountable2&lt;T&gt;.
/// </summary>
internal interface IIndexedList<T> : ICountable2<T>, System.Collections.Generic.IEnumerable<T> {
  [System.Runtime.CompilerServices.IndexerName("Item")]
  T this[int index] {
    get;
  }

}
