/// <summary>
/// Boolean enabled flag with a getter and a setter.
/// </summary>
internal interface IToggleable
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
