/// <summary>
/// Reports a single float measurement.
/// </summary>
internal interface IMeasurable2
{
    float Measure();
}
