/// <summary>
/// Adds and removes coq listeners through a matching Subscribe and Unsubscribe pair.
/// </summary>
internal interface IEventSubscriber
{
	void Subscribe(coq listener);

	void Unsubscribe(coq listener);
}
