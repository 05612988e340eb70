/// <summary>
/// Reports visibility, enabled state and a float opacity, all read-only.
/// </summary>
internal interface IOpacityState
{
    bool IsVisible();
    bool IsEnabled();
    float GetOpacity();
}
