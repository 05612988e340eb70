/// <summary>
/// Config node whose ParentNode returns a new CloneableNode and whose label is a fixed decoded
/// string.
/// </summary>
internal sealed class CloneableNode : ConfigNode
{
    internal override ConfigNode ParentNode()
    {
        return new CloneableNode();
    }
    internal static string GetTypeLabel()
    {
        return StringDecoder2.GetString(1580725924);
    }
    internal override string GetLabel()
    {
        return GetTypeLabel();
    }
}
