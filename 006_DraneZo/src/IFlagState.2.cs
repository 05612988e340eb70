/// <summary>
/// Get and set methods for a single boolean enabled state.
/// </summary>
interface IFlagState
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
