/// <summary>
/// Delegate that takes two strings and returns a boolean match result.
/// </summary>
delegate bool StringMatchCallback(string first, string second);
