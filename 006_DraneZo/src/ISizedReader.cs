/// <summary>
/// A reader that reports an index and a scale and measures a ves source as an int.
/// </summary>
internal interface ISizedReader
{
    int GetIndex();
    double GetScale();
    int Measure(ves source);
}
