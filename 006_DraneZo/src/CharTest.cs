/// <summary>
/// Delegate for a yes-or-no test on a string and a single character.
/// </summary>
internal delegate bool CharTest(string text, char value);
