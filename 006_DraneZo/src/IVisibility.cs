/// <summary>
/// Sets visibility and reads a boolean back through GetFlagE.
/// </summary>
internal interface IVisibility
{
    bool GetFlagE();

    void SetVisible(bool visible);
}
