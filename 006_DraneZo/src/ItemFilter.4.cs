/// <summary>
/// Predicate delegate returning a bool for one item of type T.
/// </summary>
internal delegate bool ItemFilter<T>(T p0);
