/// <summary>
/// A delegate that decides whether a string value matches a pattern string.
/// </summary>
internal delegate bool StringMatcher(string value, string pattern);
