/// <summary>
/// Handles one ffe message per call and returns nothing.
/// </summary>
internal interface IMessageHandler
{
    void Handle(ffe message);
}
