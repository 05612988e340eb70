/// <summary>
/// Delegate that tests two strings and returns a bool.
/// </summary>
internal delegate bool StringPredicate(string left, string right);
