/// <summary>
/// Delivers an event from a sender together with its argument object.
/// </summary>
internal interface IEventNotifier
{
	void Notify(object sender, IEventArgs2 args);
}
