/// <summary>
/// Predicate over a long start and end range together with a name.
/// </summary>
internal delegate bool IRangeComparer(long start, long end, string name);
