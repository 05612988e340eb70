/// <summary>
/// Four float measurements: width, height, ascent and descent.
/// </summary>
internal interface IMetrics
{
    float Width();

    float Height();

    float Ascent();

    float Descent();
}
