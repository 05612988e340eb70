/// <summary>
/// Abstract sink for ListenerEvent values; each subclass must implement Submit, which receives a
/// ChangeHandler.
/// </summary>
internal abstract class ChangeListener : IGenericSink<ListenerEvent>
{
    public abstract void Submit(ChangeHandler<ListenerEvent> handler);
}
