/// <summary>
/// Holds a listener registry and a current handle that can be replaced.
/// </summary>
internal interface IHandleHolder
{
    ListenerRegistry GetHandler();

    HandleRef GetCurrent();

    void SetCurrent(HandleRef handle);
}
