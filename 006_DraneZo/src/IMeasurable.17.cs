/// <summary>
/// Measures an lqd child as a double and derives bounds from a given IBoundsProvider.
/// </summary>
internal interface IMeasurable
{
    double Measure(lqd child);
    IBoundsProvider GetBounds(IBoundsProvider maxBased);
}
