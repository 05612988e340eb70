/// <summary>
/// Reports active and visible states and enables or disables entries by name.
/// </summary>
internal interface IFlagState2
{
    bool IsActive();
    bool IsVisible();
    void Enable(string name);
    void Disable(string name);
}
