/// <summary>
/// Registers and unregisters event listeners one at a time.
/// </summary>
internal interface IEventSource
{
	void AddListener(IEventListener listener);

	void RemoveListener(IEventListener listener);
}
