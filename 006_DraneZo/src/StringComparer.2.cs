/// <summary>
/// Decides whether two strings match, returning true or false.
/// </summary>
internal delegate bool StringComparer(string left, string right);
