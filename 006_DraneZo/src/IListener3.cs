/// <summary>
/// Listener that receives a ListenerEvent when an item is added and when one is removed.
/// </summary>
internal interface IListener3
{
    void OnAdded(ListenerEvent e);
    void OnRemoved(ListenerEvent e);
}
