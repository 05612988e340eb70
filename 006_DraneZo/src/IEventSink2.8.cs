/// <summary>
/// Raises an event from a sender with jji arguments.
/// </summary>
internal interface IEventSink2 {
  void Raise(object sender, jji args);
}
