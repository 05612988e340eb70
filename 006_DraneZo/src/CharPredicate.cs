/// <summary>
/// Delegate type for tests that take a string and a character and return a bool.
/// </summary>
internal delegate bool CharPredicate(string text, char character);
