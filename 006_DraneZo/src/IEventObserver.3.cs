/// <summary>
/// Receives events from a source, and receives faults through a separate callback.
/// </summary>
internal interface IEventObserver
{
	void OnEvent(IHasSource source);

	void OnFault(IPatchApplier fault);
}
