/// <summary>
/// Overloads handle three input kinds: dispatch items, list sinks and scope entries.
/// </summary>
internal interface IDispatcher2
{
    void Handle(DispatchItem item);
    void Handle(ListSink sink);
    void Handle(Scope2.ScopeEntry entry);
}
