/// <summary>
/// Enabled state is written by SetEnabled, read by IsEnabled and inverted by Toggle.
/// </summary>
internal interface IToggleState : IStateSource
{
    void SetEnabled(bool enabled);
    bool IsEnabled();
    void Toggle();
}
