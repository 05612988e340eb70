/// <summary>
/// Boolean enabled state with a getter and a setter.
/// </summary>
internal interface IEnabledFlag2
{
    bool IsEnabled();

    void SetEnabled(bool enabled);
}
