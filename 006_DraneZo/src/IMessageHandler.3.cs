/// <summary>
/// Handles a message sent by a sender object.
/// </summary>
internal interface IMessageHandler
{
    void Handle(object sender, MessageArgs args);
}
