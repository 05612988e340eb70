/// <summary>
/// Yields a single double value through GetValue.
/// </summary>
internal interface IMeasurable2
{
    double GetValue();
}
