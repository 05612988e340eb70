/// <summary>
/// Reports an item's visibility, its lock state and its float opacity.
/// </summary>
internal interface IFlagged
{
    bool IsVisible();
    bool IsLocked();
    float GetOpacity();
}
