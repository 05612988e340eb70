/// <summary>
/// Reports an integer length and a double ratio, and measures a given value to an integer.
/// </summary>
internal interface IMeasurable
{
    int GetLength();
    double GetRatio();
    int Measure(nvn value);
}
