/// <summary>
/// Binds the receiver to an IEventBinder so that it can get input.
/// </summary>
internal interface IInputReceiver
{
  void Bind(IEventBinder binder);
}
