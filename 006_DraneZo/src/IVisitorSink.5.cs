/// <summary>
/// Visitor with overloads for IReadyState and IRegistrar, chosen by argument type.
/// </summary>
internal interface IVisitorSink
{
    void Visit(IReadyState obj);
    void Visit(IRegistrar obj);
}
