/// <summary>
/// Adds and removes MessageHandler instances.
/// </summary>
internal interface IHandlerRegistry
{
	void Register(MessageHandler handler);
	void Unregister(MessageHandler handler);
}
