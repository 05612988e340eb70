/// <summary>
/// Resettable holder of locked, hidden and selected flags for a reference type.
/// </summary>
internal interface IFlagHolder<T> : IResettable<T> where T : class
{
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsHidden();
    void SetHidden(bool hidden);
    bool IsSelected();
    void SetSelected(bool selected);
}
