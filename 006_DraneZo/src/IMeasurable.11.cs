/// <summary>
/// Reports whether a value is defined and enabled, and returns a float measurement.
/// </summary>
internal interface IMeasurable
{
    bool IsDefined();
    bool IsEnabled();
    float Measure();
}
