/// <summary>
/// Registers element descriptors with an enabled flag, unregisters or detaches them, or clears them
/// all.
/// </summary>
internal interface IListenerRegistry
{
	void Register(IElementDescriptor descriptor, bool enabled);

	void Unregister(IElementDescriptor descriptor);

	void Detach(IElementDescriptor descriptor);

	void Clear();
}
