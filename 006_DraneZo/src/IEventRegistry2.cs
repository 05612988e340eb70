/// <summary>
/// Registers an event binding, optionally with extra options through the second overload.
/// </summary>
internal interface IEventRegistry2
{
	void Register(EventBinding binding);
	void Register(EventBinding binding, EventOptions options);
}
