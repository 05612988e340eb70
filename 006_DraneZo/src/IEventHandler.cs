/// <summary>
/// Callback pair called with two strings and an IDrawContext when an event is added or removed.
/// </summary>
internal interface IEventHandler
{
    void OnEventAdded(string p0, string p1, IDrawContext p2);
    void OnEventRemoved(string p0, string p1, IDrawContext p2);
}
