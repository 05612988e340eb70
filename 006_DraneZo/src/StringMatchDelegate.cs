/// <summary>
/// Matches a string against a pattern, returning true on a match.
/// </summary>
internal delegate bool StringMatchDelegate(string value, string pattern);
