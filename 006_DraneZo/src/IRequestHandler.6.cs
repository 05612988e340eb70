/// <summary>
/// Accepts a NodeVisitedHandler and registers it with the implementer.
/// </summary>
internal interface IRequestHandler
{
    void AddHandler(NodeVisitedHandler handler);
}
