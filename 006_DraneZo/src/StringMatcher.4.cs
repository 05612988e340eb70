/// <summary>
/// Delegate that tests a source string against a value and returns a bool.
/// </summary>
internal delegate bool StringMatcher(string source, string value);
