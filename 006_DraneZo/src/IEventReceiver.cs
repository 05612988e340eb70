/// <summary>
/// Declares a receiver handed one StreamHeader per Receive call.
/// </summary>
internal interface IEventReceiver
{
    void Receive(StreamHeader header);
}
