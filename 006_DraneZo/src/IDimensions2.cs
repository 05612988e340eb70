/// <summary>
/// Exposes four integer edges: left, top, right and bottom.
/// </summary>
internal interface IDimensions2 {
    int GetLeft();
    int GetTop();
    int GetRight();
    int GetBottom();
}
