/// <summary>
/// Delegate that tests one character against a string and returns a boolean result.
/// </summary>
internal delegate bool CharPredicate(string text, char value);
