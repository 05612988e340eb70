/// <summary>
/// Handles an event given its sender object and HandlerEventArgs arguments.
/// </summary>
internal interface IEventHandler
{
  void Handle(
    object sender,
    HandlerEventArgs e);
}
