/// <summary>
/// Predicate delegate that returns a bool for a single T item.
/// </summary>
internal delegate bool Matcher<T>(T item);
