/// <summary>
/// Resolves a key to an operator collector, and reads nodes, parent nodes and entries by index.
/// </summary>
internal interface IResolver
{
    IOperatorCollector Resolve(ResolveKey key);
    Node GetNode(int index);
    Node GetParentNode(int index);
    ResolvedEntry GetEntry(int index);
}
