/// <summary>
/// Delegate that takes two long values and a string name and returns a bool.
/// </summary>
delegate bool ComparisonCallback(long first, long second, string name);
