/// <summary>
/// Receives one untyped message.
/// </summary>
internal interface IMessageSink2 {
  void Receive(object message);
}
