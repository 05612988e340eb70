/// <summary>
/// Boolean enabled state with a getter and a setter.
/// </summary>
interface IToggleFlag2
{
    bool IsEnabled();

    void SetEnabled(bool enabled);
}
