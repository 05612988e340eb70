/// <summary>
/// Delegate that compares two strings and returns whether they count as equal.
/// </summary>
internal delegate bool EqualityPredicate(string a, string b);
