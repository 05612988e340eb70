/// <summary>
/// Adds and removes MessageHandler instances.
/// </summary>
internal interface IMessageSink
{
    void AddHandler(MessageHandler p0);
    void RemoveHandler(MessageHandler p0);
}
