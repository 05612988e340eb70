/// <summary>
/// Delegate that takes a string and a character and returns a boolean verdict.
/// </summary>
internal delegate bool CharMatcher(string text, char character);
