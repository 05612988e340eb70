/// <summary>
/// Delegate that compares two strings and returns whether they match.
/// </summary>
internal delegate bool StringMatch(string first, string second);
