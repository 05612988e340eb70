/// <summary>
/// Predicate that tests a character against a string.
/// </summary>
internal delegate bool StringCharPredicate(string text, char value);
