/// <summary>
/// A predicate that tells whether a single item of type T1 matches.
/// </summary>
internal delegate bool Matcher<T1>(T1 item);
