/// <summary>
/// Extends a script host with the operations a content handler receives: enabling and attaching
/// elements, visitor traversal, writing and emitting values, queue handling, loading, insertion and
/// replacement, bindings, scopes, closing and mounting. Begin/End and Mount/Unmount come in pairs
/// that take the same parameter type, and Apply differs from Bind only by its force flag.
/// </summary>
internal interface IContentHandler : IScriptHost
{
    void SetEnabled(IElement element, bool enabled);
    void Attach(IElement element);
    void Visit(IVisitor2 visitor);
    void VisitNode(INode3 node);
    void Emit(object value);
    void Handle(IHandlerArgs args);
    void Write(object value);
    void Enqueue(object value, IQueue<object> queue);
    void Dequeue(IQueue<object> queue);
    void Flush(IFlushable4 target);
    void Load(ILoadable loadable);
    void Insert(IInsertion insertion);
    void Replace(IReplacement replacement);
    void Apply(IBinding binding, object value, bool force);
    void Reset();
    void Fill(IQueue<object> queue);
    void Set(string name, object value);
    void Begin(IScope scope);
    void End(IScope scope);
    void Close(IClosable closable);
    void Mount(IMountable mountable);
    void Unmount(IMountable mountable);
    void Bind(IBinding binding, object value);
    void Finish();
}
