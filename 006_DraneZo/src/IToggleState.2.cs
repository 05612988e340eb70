/// <summary>
/// On-off state with an attached object and a Toggle call.
/// </summary>
internal interface IToggleState
{
    bool IsOn();
    object GetState();
    void Toggle();
}
