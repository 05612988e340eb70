/// <summary>
/// Holds an active flag, a StyleKind state and an owner object.
/// </summary>
internal interface IStateHolder2
{
    bool IsActive();
    void SetActive(bool value);
    StyleKind GetState();
    void SetState(StyleKind state);
    object GetOwner();
}
