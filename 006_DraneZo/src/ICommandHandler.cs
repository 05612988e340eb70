/// <summary>
/// Defines one method that handles a HandlerComponent.
/// </summary>
internal interface ICommandHandler
{
	void Handle(HandlerComponent component);
}
