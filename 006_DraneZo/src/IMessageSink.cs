/// <summary>
/// Receives a text message together with the object that sent it.
/// </summary>
internal interface IMessageSink
{
    void Send(object sender, string message);
}
