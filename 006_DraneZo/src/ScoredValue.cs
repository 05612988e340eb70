/// <summary>
/// Pairs a weighted list with a weight; both fields are readonly, so a value never changes after
/// construction.
/// </summary>
internal struct ScoredValue<T0>
{
    private readonly WeightedList<T0> item;

    private readonly double weightValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="ScoredValue{T0}" /> struct.
    /// </summary>
    /// <param name="points">The points.</param>
    /// <param name="weight">The weight.</param>
    public ScoredValue(WeightedList<T0> points, double weight)
    {
        item = points;
        weightValue = weight;
    }

    /// <summary>
    /// Gets the points.
    /// </summary>
    /// <returns>The points.</returns>
    public readonly WeightedList<T0> GetItem()
    {
        return this.item;
    }

    /// <summary>
    /// Gets the weight.
    /// </summary>
    /// <returns>The weight.</returns>
    public readonly double GetWeight()
    {
        return weightValue;
    }

    public override string ToString()
    {
        // Formats the list and its weight through a decoded format string.
        return string.Format(StringDecoder2.GetString(1580899985), GetItem(), GetWeight());
    }
}
