/// <summary>
/// Contract returning four bounding edges, top, left, right and bottom, as doubles.
/// </summary>
internal interface IBoundsProvider2
{
    double GetTop();

    double GetLeft();

    double GetRight();

    double GetBottom();
}
