/// <summary>
/// Indexed, enumerable sequence of Marker2 values. It has parameterless first, last, next and
/// previous accessors and a HasMore check.
/// </summary>
internal interface IItemSequence : IIndexedCollection4<Marker2>, System.Collections.Generic.IEnumerable<Marker2>, System.Collections.IEnumerable {
    Marker2 GetFirst2();
    Marker2 GetLast2();
    Marker2 GetNext2();
    Marker2 GetPrevious2();
    bool HasMore();
}
