/// <summary>
/// Bool state holder that can be cloned or copied from another instance.
/// </summary>
internal interface IToggleState3
{
    void SetState(bool state);
    bool GetState();
    IToggleState3 Clone();
    void CopyFrom(IToggleState3 other);
}
