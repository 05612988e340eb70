/// <summary>
/// Defines a config node whose parent is a fresh ItemDescriptor and whose name is the decoded
/// display string that GetDisplayName also returns.
/// </summary>
internal sealed class ItemDescriptor : ConfigNode
{
    internal override ConfigNode ParentNode()
    {
        return new ItemDescriptor();
    }

    internal static string GetDisplayName()
    {
        return StringDecoder2.GetString(1580440570);
    }

    internal override string GetName()
    {
        return GetDisplayName();
    }
}
