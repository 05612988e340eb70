/// <summary>
/// Decides whether a name matches a pattern.
/// </summary>
internal delegate bool NameMatcher(string name, string pattern);
