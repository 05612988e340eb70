/// <summary>
/// Predicate that decides whether a single item of type T passes.
/// </summary>
internal delegate bool ItemFilter<T>(T item);
