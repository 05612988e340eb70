/// <summary>
/// Plain config node, not a container, that supplies only a decoded tag name and a new instance of
/// itself from ParentNode.
/// </summary>
internal sealed class NotSupportedEntry : ConfigNode
{
    internal override ConfigNode ParentNode()
    {
        return new NotSupportedEntry();
    }

    internal static string GetDefaultDisplayName() {
        return StringDecoder2.GetString(1580697098);
    }

    internal override string HandledTagName()
    {
        return GetDefaultDisplayName();
    }
}
