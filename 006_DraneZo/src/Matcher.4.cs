/// <summary>
/// Generic delegate returning a bool for an item of type T.
/// </summary>
internal delegate bool Matcher<T>(T item);
