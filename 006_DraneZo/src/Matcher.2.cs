/// <summary>
/// Predicate delegate that returns a bool for one item of type T.
/// </summary>
internal delegate bool Matcher<T>(T item);
