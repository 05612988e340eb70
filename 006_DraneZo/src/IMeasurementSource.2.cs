/// <summary>
/// Exposes width, height, depth and length as double values.
/// </summary>
internal interface IMeasurementSource
{
    double GetWidth();

    double GetHeight();

    double GetDepth();

    double GetLength();
}
