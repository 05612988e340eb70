/// <summary>
/// Predicate over two strings that returns a boolean match.
/// </summary>
internal delegate bool StringMatcher(string p0, string p1);
