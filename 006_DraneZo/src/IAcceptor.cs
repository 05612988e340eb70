/// <summary>
/// Lets a NodeVisitor be passed to an object through one Accept call.
/// </summary>
internal interface IAcceptor
{
    void Accept(NodeVisitor visitor);
}
