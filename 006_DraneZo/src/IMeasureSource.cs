/// <summary>
/// Produces a double measurement for a given MeasureTarget.
/// </summary>
internal interface IMeasureSource
{
    double Measure(MeasureTarget target);
}
