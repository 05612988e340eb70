/// <summary>
/// Adds and removes listener handles.
/// </summary>
internal interface IListenerRegistry
{
	void AddListener(ListenerHandle listener);
	void RemoveListener(ListenerHandle listener);
}
