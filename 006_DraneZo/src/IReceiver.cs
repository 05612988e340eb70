/// <summary>
/// Accepts a set of path segments through one Receive call.
/// </summary>
internal interface IReceiver
{
    void Receive(IPathSegments segments);
}
