/// <summary>
/// Enabled flag that callers can both query and set.
/// </summary>
internal interface IToggleable
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
