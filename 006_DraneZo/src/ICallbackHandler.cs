/// <summary>
/// Receives a notification made of the sending object and a text message.
/// </summary>
interface ICallbackHandler
{
    void Notify(object sender, string message);
}
