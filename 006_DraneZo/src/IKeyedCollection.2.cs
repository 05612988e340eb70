/// <summary>
/// Returns entries, selected by generic key and value types, and a count, both as object.
/// </summary>
internal interface IKeyedCollection : akc, yvv {
    object GetEntries<TKey, TValue>();
    object GetCount();
}
