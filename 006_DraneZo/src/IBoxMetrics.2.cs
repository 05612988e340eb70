/// <summary>
/// Reports the four integer edges of a box: left, top, right and bottom.
/// </summary>
internal interface IBoxMetrics
{
    int GetLeft();

    int GetTop();

    int GetRight();

    int GetBottom();
}
