/// <summary>
/// Flushable holder for a reference type with three switchable states: active, visible and locked.
/// </summary>
internal interface IFlagHolder<T> : IFlushable<T> where T : class
{
    bool GetIsActive();
    void SetIsActive(bool value);
    bool GetIsVisible();
    void SetIsVisible(bool value);
    bool GetIsLocked();
    void SetIsLocked(bool value);
}
