/// <summary>
/// A container config node: ParentNode returns a fresh instance, its identifier is a StringDecoder2
/// name, and its only child name is the simple tag type's.
/// </summary>
internal sealed class DefaultProvider2 : ContainerNode2
{

    internal override ConfigNode ParentNode()
    {
        return new DefaultProvider2();
    }

    internal static string GetDefaultName()
    {
        return StringDecoder2.GetString(1580917551);
    }

    internal override string GetIdentifier()
    {
        return GetDefaultName();
    }

    internal override string[] GetChildNames()
    {
        return new string[] { SimpleTagType.GetTypeName()};
    }
}
