/// <summary>
/// Rectangle given by four integer edges: left, top, right and bottom.
/// </summary>
internal interface IRectBounds
{
    int GetLeft();
    int GetTop();
    int GetRight();
    int GetBottom();
}
