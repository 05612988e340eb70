/// <summary>
/// Tries to match a ContextKey, passing the result in a Holder, and derives a new filter from a key
/// and a value.
/// </summary>
internal interface IQueryFilter {
    bool TryMatch(ContextKey key, Holder<object> result);
    IQueryFilter Filter(ContextKey key, object value);
}
