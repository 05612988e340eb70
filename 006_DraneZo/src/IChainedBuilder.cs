/// <summary>
/// Turns an IGlyphSource and an ITreeNode4 into a BuildResult, exposes the next builder through
/// GetNext, and holds a replaceable list of child nodes.
/// </summary>
internal interface IChainedBuilder : IVisitor6
{
    BuildResult Build(IGlyphSource source, ITreeNode4 node);
    IChainedBuilder GetNext();
    System.Collections.Generic.List<ITreeNode4> GetChildren();
    void SetChildren(System.Collections.Generic.List<ITreeNode4> children);
}
