/// <summary>
/// Matches any resource element in the document; its parent is another instance of the same node.
/// </summary>
internal sealed class DefaultNode2 : ConfigNode
{
    internal override ConfigNode ParentNode()
    {
        return new DefaultNode2();
    }
    internal static string GetNodeName()
    {
        return "//resource";
    }
    internal override string GetPath()
    {
        return GetNodeName();
    }
}
