/// <summary>
/// Delegate comparing two long values with a context string and returning a boolean.
/// </summary>
internal delegate bool ValueComparer5(long left, long right, string context);
