/// <summary>
/// Decides whether two strings match and returns true or false.
/// </summary>
internal delegate bool StringMatchHandler(string first, string second);
