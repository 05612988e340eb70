/// <summary>
/// Reads the four edges of a rectangle as double values.
/// </summary>
internal interface IBounds2
{
    double GetLeft();
    double GetTop();
    double GetRight();
    double GetBottom();
}
