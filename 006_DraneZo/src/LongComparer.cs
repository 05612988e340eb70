/// <summary>
/// Predicate over two long values and a name string.
/// </summary>
internal delegate bool LongComparer(long first, long second, string name);
