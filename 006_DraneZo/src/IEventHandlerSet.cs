/// <summary>
/// Broad event contract on top of a property accessor. Handler entries are added with Append or
/// Prepend, and callbacks with Subscribe or Unsubscribe. Frames and scopes go through the pairs
/// Push/Pop and Open/Close. Events go out through Emit, Raise, Fire, Dispatch, and Trigger, which
/// takes a bubble flag. Clear and Reset take no arguments.
/// </summary>
internal interface IEventHandlerSet : IPropertyAccessor
{
    void Append(HandlerEntry entry);
    void Prepend(HandlerEntry entry);
    void Register(HandlerRegistration registration);
    void Bind(HandlerBinding binding);
    void OnChanged(object value);
    void Emit(EmittedEvent e);
    void OnRemoved(object value);
    void Dispatch(object sender, EventCallback<object> callback);
    void Subscribe(EventCallback<object> callback);
    void Handle(HandledEvent e);
    void Process(ProcessedEvent e);
    void Filter(EventFilter filter);
    void Validate(EventValidator validator);
    void Trigger(EventSource source, object value, bool bubble);
    void Clear();
    void Unsubscribe(EventCallback<object> callback);
    void SetProperty(string name, object value);
    void Push(HandlerFrame frame);
    void Pop(HandlerFrame frame);
    void Raise(RaisedEvent e);
    void Open(HandlerScope scope);
    void Close(HandlerScope scope);
    void Fire(EventSource source, object value);
    void Reset();
}
