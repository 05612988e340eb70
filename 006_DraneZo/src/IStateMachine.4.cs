/// <summary>
/// Identified state object with active and locked flags, a current layer and indexed layers, and
/// operations to reset, duplicate and copy from another instance.
/// </summary>
internal interface IStateMachine
{
    int GetId();
    bool IsActive();
    void SetActive(bool active);
    bool IsLocked();
    void SetLocked(bool locked);
    void SetLayer(IPageLayer layer);
    IPageLayer GetLayer();
    IPageLayer GetLayerAt(int index);
    void Reset();
    IStateMachine Duplicate();
    void CopyFrom(IStateMachine source);
}
