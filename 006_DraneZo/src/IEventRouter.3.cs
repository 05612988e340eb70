/// <summary>
/// IGraphicsState extension that attaches to a wat target. It receives open, close, save, failure
/// and reset notifications and registers or unregisters nyw listeners.
/// </summary>
internal interface IEventRouter : IGraphicsState
{
    void Attach(wat target);
    void OnOpen(flq args);
    void OnClose(flq args);
    void OnSave(flq args);
    void OnFailure(flq args);
    void OnReset(flq args);
    void Register(nyw listener);
    void Unregister(nyw listener);
}
