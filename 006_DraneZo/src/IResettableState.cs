/// <summary>
/// Reports whether it is ready, exposes the current object, and can be reset.
/// </summary>
internal interface IResettableState
{
    bool IsReady();
    object GetCurrent();
    void Reset();
}
