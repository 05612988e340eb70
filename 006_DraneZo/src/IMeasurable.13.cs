/// <summary>
/// Returns a double measurement computed with a supplied measure provider.
/// </summary>
internal interface IMeasurable
{
    double Measure(IMeasureProvider provider);
}
