/// <summary>
/// Receives message envelopes that carry a message of type T.
/// </summary>
internal interface IReceiver<T> where T : IMessage
{
    void Receive(MessageEnvelope<T> message);
}
