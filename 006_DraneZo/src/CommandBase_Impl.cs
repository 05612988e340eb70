/// <summary>
/// Config container node with a decoded default name and one child name, taken from LinkNode's
/// static type name; ParentNode returns a fresh instance of this same type.
/// </summary>
internal sealed class CommandBase_Impl : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new CommandBase_Impl();
    }

    internal static string GetDefaultName()
    {
        return StringDecoder2.GetString(1580916925);
    }

    internal override string GetName()
    {
        return GetDefaultName();
    }

    internal override string[] GetChildNames()
    {
        return new string[] { LinkNode.GetStaticTypeName() };
    }
}
