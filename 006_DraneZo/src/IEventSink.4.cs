/// <summary>
/// Dispatches vbt arguments to a target chosen either by int id or by name.
/// </summary>
internal interface IEventSink
{
  void Dispatch(int id, vbt args);

  void Dispatch(string name, vbt args);
}
