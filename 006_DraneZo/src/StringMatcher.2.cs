/// <summary>
/// Two-string bool predicate. It is not assignable to StringPairPredicate despite the identical
/// signature.
/// </summary>
internal delegate bool StringMatcher(string first, string second);
