/// <summary>
/// Immutable pair. Nothing enforces low &lt;= high; both values are stored exactly as given to the
/// constructor.
/// </summary>
internal sealed class UShortPair
{
    /// <summary>
    /// The low value. First element in the pair
    /// </summary>
    private ushort low;

    /// <summary>
    /// The high value. Second element in the pair
    /// </summary>
    private ushort high;

    /// <summary>
    /// Initializes a new instance of the <see cref="UShortPair"/> class.
    /// </summary>
    /// <param name="low">The low value.</param>
    /// <param name="high">The high value.</param>
    internal UShortPair(ushort low, ushort high)
    {
        this.low = low;
        this.high = high;
    }

    /// <summary>
    /// Gets the first element in the <see cref="UShortPair"/>
    /// </summary>
    /// <returns>The low value.</returns>
    public ushort GetLow()
    {
        return low;
    }

    /// <summary>
    /// Gets the second element in the <see cref="UShortPair"/>
    /// </summary>
    /// <returns>The high value.</returns>
    public ushort GetHigh()
    {
        return high;
    }
}
