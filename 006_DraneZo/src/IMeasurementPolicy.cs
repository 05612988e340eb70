/// <summary>
/// Measures an input as a double and normalizes NormalizeInput values.
/// </summary>
internal interface IMeasurementPolicy
{
    double Measure(MeasureInput input);

    NormalizeInput Normalize(NormalizeInput input);
}
