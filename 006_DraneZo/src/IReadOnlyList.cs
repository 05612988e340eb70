/// <summary>
/// Enumerable read-only list that adds an integer indexer to IReadOnlyList2.
/// </summary>
internal interface IReadOnlyList<T0> : IReadOnlyList2<T0>, System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
{
    T0 this[int index] { get; }
}
