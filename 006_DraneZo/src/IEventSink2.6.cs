/// <summary>
/// Receives events as a sender object plus iqi arguments.
/// </summary>
internal interface IEventSink2
{
	void HandleEvent(object sender, iqi args);
}
