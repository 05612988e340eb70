/// <summary>
/// Single method that delivers a ParseNode to the implementer.
/// </summary>
interface IMessageSink
{
    void Deliver(ParseNode node);
}
