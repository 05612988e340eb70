/// <summary>
/// Contract that measures a SourceModel as a double and adjusts an IBoundsProvider.
/// </summary>
internal interface IMeasurer
{
    double Measure(SourceModel model);
    IBoundsProvider Adjust(IBoundsProvider bounds);
}
