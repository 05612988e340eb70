/// <summary>
/// Predicate delegate returning true when an item of type T matches.
/// </summary>
internal delegate bool ItemMatcher<T>(T item);
