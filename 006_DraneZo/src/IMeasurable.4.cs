/// <summary>
/// Gives a measure value and a count, and measures a Region into an integer.
/// </summary>
internal interface IMeasurable
{
    int GetMeasureCount();

    double GetMeasure();

    int Measure(Region region);
}
