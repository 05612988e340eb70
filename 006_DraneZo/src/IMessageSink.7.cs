/// <summary>
/// Receives messages through a single Accept call.
/// </summary>
interface IMessageSink
{
    void Accept(Message message);
}
