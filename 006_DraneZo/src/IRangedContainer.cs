/// <summary>
/// Node tree exposing an IMutableDictionary range and a list of child node trees.
/// </summary>
internal interface IRangedContainer : INodeTree
{
    IMutableDictionary GetRange();
    System.Collections.Generic.List<INodeTree> GetChildren2();
}
