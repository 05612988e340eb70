/// <summary>
/// A single step that applies itself to a chainable node.
/// </summary>
internal interface IChainStep
{
    void Apply(IChainableNode node);
}
