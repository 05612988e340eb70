/// <summary>
/// Predicate that matches a string value against a pattern.
/// </summary>
internal     delegate bool StringMatchPredicate(string value, string pattern);
