/// <summary>
/// Reports the four edges of an area as doubles, one getter per edge.
/// </summary>
internal interface IBoundsMeasure
{
    double GetLeft();
    double GetTop();
    double GetRight();
    double GetBottom();
}
