/// <summary>
/// Selection handler that gives a handle, a target, selected and active flags, and a clear call.
/// </summary>
internal interface ISelectionHandler
{
    Handle GetHandle();
    ObjectBase GetTarget();
    bool IsSelected();
    bool IsActive();
    void Clear();
}
