/// <summary>
/// Binds to a result provider and unbinds from a handler binder.
/// </summary>
internal interface IEventBinder {
	void Bind(IResultProvider provider);
	void Unbind(IHandlerBinder binder);
}
