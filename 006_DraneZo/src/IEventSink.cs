/// <summary>
/// Single callback taking a sender and DataEventArgs, in event-handler shape.
/// </summary>
internal interface IEventSink
{
  void OnEvent(object sender, DataEventArgs args);
}
