/// <summary>
/// Reports an enabled flag, which changes through Toggle rather than a setter.
/// </summary>
internal interface IEnabledState
{
    bool IsEnabled();

    void Toggle();
}
