/// <summary>
/// Single Accept entry point that takes an INodeBuilder.
/// </summary>
internal interface IVisitable
{
    void Accept(INodeBuilder builder);
}
