/// <summary>
/// Reports ascent, descent, line gap and width, each as a double.
/// </summary>
internal interface IMetricsProvider
{
    double GetAscent();
    double GetDescent();
    double GetLineGap();
    double GetWidth();
}
