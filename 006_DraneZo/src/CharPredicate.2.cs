/// <summary>
/// Tests a character in the context of a string and returns true or false.
/// </summary>
internal delegate bool CharPredicate(string text, char character);
