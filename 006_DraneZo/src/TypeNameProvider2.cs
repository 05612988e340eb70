/// <summary>
/// Config node type named by a fixed decoded string. ParentNode returns a new instance, and
/// GetChildNames lists only CatalogEntry's type name.
/// </summary>
internal sealed class TypeNameProvider2 : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new TypeNameProvider2();
    }

    internal static string GetTypeName()
    {
        return StringDecoder2.GetString(1580918443);
    }

    internal override string TypeName()
    {
        return GetTypeName();
    }

    internal override string[] GetChildNames()
    {
        return new string[] { CatalogEntry.GetStaticTypeName() };
    }
}
