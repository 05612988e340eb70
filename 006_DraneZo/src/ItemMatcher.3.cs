/// <summary>
/// Generic predicate that returns true when an item matches.
/// </summary>
delegate bool ItemMatcher<T>(T item);
