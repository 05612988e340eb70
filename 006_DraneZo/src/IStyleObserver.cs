/// <summary>
/// Subscribes and unsubscribes MessageCallback delegates.
/// </summary>
internal interface IStyleObserver
{
	void Subscribe(MessageCallback callback);

	void Unsubscribe(MessageCallback callback);
}
