/// <summary>
/// Two-string bool predicate, a separate delegate type from StringMatcher despite the same shape.
/// </summary>
internal delegate bool StringPairPredicate(string first, string second);
