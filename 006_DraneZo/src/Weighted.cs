internal sealed partial class Weighted
{
    private readonly WeightKind kind;

    private readonly float weight;

    /// <summary>
    /// Stores a kind and a float weight in readonly fields, so the pair never changes after
    /// construction.
    /// </summary>
    internal Weighted(WeightKind a, float b)
    {
        kind = a;
        weight = b;
    }

    internal WeightKind GetKind()
    {
        return kind;
    }

    internal float GetWeight()
    {
        return weight;
    }
}
