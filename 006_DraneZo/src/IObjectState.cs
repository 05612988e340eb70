/// <summary>
/// Read-only state made of a visibility flag, a lock flag and a float opacity.
/// </summary>
internal interface IObjectState
{
    bool IsVisible();

    bool IsLocked();

    float GetOpacity();
}
