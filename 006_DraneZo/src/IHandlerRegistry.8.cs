/// <summary>
/// Registers and unregisters Handler instances.
/// </summary>
internal interface IHandlerRegistry {
	void Register(Handler handler);
	void Unregister(Handler handler);
}
