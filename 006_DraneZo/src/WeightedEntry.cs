/// <summary>
/// Value type pairing a TextState3 target with a float weight and an int rank.
/// </summary>
internal struct WeightedEntry
{
    internal TextState3 Target;
    internal float Weight;
    internal int Rank;
}
