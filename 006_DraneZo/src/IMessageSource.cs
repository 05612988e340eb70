/// <summary>
/// Takes any object as a message and returns a pui result.
/// </summary>
internal interface IMessageSource
{
    pui Receive(object message);
}
