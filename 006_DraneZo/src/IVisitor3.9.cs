/// <summary>
/// Accepts a tbd target and visits an event sink.
/// </summary>
interface IVisitor3
{
    void Accept(tbd target);
    void Visit(IEventSink sink);
}
