/// <summary>
/// Reports active and visible flags plus a float opacity.
/// </summary>
internal interface IStateFlags
{
    bool IsActive();

    bool IsVisible();

    float GetOpacity();
}
