/// <summary>
/// Produces a double measurement using a supplied IUnitConverter.
/// </summary>
internal interface IMeasurer
{
    double Measure(IUnitConverter converter);
}
