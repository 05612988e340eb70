/// <summary>
/// Callback registry that registers, unregisters or notifies one CallbackEntry per call.
/// </summary>
internal interface ICallbackRegistry
{
    void Register(CallbackEntry callback);
    void Unregister(CallbackEntry callback);
    void Notify(CallbackEntry callback);
}
