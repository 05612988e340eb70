/// <summary>
/// Toggle that can be enabled, disabled, queried and reset.
/// </summary>
internal interface IToggle : gow
{
    void SetEnabled(bool enabled);
    bool IsEnabled();
    void Reset();
}
