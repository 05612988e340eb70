/// <summary>
/// Extends INodeWalker with one method, CloneNode, which returns dkf.
/// </summary>
internal interface ICloneableWalker : INodeWalker
{
    dkf CloneNode();
}
