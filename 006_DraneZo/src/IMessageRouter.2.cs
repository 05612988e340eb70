/// <summary>
/// Routes a twn message, or routes toward an nnx target.
/// </summary>
interface IMessageRouter
{
    void Route(twn message);

    void RouteTo(nnx target);
}
