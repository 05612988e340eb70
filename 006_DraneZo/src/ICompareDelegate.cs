/// <summary>
/// Defines a predicate over two long values plus a name that returns a bool.
/// </summary>
internal delegate bool ICompareDelegate(long first, long second, string name);
