/// <summary>
/// Visitor with one Visit overload for each of the begin, data, marker and end event types, chosen
/// by the argument's static type.
/// </summary>
interface IEventVisitor
{
    void Visit(BeginEvent item);
    void Visit(DataEvent item);
    void Visit(MarkerEvent item);
    void Visit(EndEvent item);
}
