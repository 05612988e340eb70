/// <summary>
/// Switch contract extending zvz that sets, queries and toggles an enabled state.
/// </summary>
internal interface IToggleable : zvz
{
    void SetEnabled(bool enabled);
    bool IsEnabled();
    void Toggle();
}
