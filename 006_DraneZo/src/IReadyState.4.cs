/// <summary>
/// Reports whether it is ready, returns a state object, and can be reset.
/// </summary>
internal interface IReadyState
{
    bool IsReady();

    object GetState();

    void Reset();
}
