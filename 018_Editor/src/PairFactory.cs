/// <summary>
/// Builds ListAccumulator values with the generic types inferred from the arguments.
/// </summary>
internal static class PairFactory
{
    /// <summary>
    /// Creates a <see cref="ListAccumulator{T1, T2}"/> from two items.
    /// </summary>
    public static ListAccumulator<T1, T2> CreatePair<T1, T2>(T1 item1, T2 item2)
    {
        // Both items are passed in order, the first becoming T1.
        return new ListAccumulator<T1, T2>(item1, item2);
    }
}
