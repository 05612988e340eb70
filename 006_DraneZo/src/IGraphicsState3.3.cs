/// <summary>
/// Reports fill, clip, dirty and visible state, and can reset it.
/// </summary>
internal interface IGraphicsState3
{
    ixw GetFill();
    tkf GetClip();
    bool IsDirty();
    bool IsVisible();
    void Reset();
}
