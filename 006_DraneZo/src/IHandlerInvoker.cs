/// <summary>
/// Handles an event-style call that carries a sender object and dcu arguments.
/// </summary>
internal interface IHandlerInvoker
{
	void Handle(object sender, dcu args);
}
