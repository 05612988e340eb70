/// <summary>
/// Container config node with a decoded tag name and no children: GetChildNames returns an empty
/// array, not null, and ParentNode returns a new instance.
/// </summary>
internal sealed class NoDefaults : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new NoDefaults();
    }

    internal static string GetEmptyDisplayName() {
        return StringDecoder2.GetString(1580918414);
    }

    internal override string HandledTagName()
    {
        return GetEmptyDisplayName();
    }

    internal override string[] GetChildNames()
    {
        return new string[0];
    }
}
