/// <summary>
/// This is a plain bool pair, and SetEnabled returns nothing.
/// </summary>
internal interface IToggle
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
