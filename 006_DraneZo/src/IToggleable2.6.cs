/// <summary>
/// Boolean on/off state with a getter and a setter.
/// </summary>
internal interface IToggleable2
{
    bool IsOn();
    void SetOn(bool on);
}
