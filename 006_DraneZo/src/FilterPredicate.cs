/// <summary>
/// Delegate that decides whether a string value spanning a long start and end position passes.
/// </summary>
internal delegate bool FilterPredicate(long start, long end, string value);
