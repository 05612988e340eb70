/// <summary>
/// Measures the width of a text run, and maps one point to another through Normalize.
/// </summary>
internal interface IMeasurer
{
    double MeasureWidth(TextRun p0);
    IPoint Normalize(IPoint p0);
}
