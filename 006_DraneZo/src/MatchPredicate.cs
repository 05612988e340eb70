/// <summary>
/// Tests a string value against a pattern string; the matching rule is up to the target method.
/// </summary>
internal delegate bool MatchPredicate(string value, string pattern);
