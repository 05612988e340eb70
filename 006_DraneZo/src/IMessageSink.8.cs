/// <summary>
/// Accepts any object through Receive and returns nothing.
/// </summary>
internal interface IMessageSink
{
    void Receive(object message);
}
