/// <summary>
/// Config node named by a fixed decoded string; ParentNode returns a fresh TypeNameProvider.
/// </summary>
internal sealed class TypeNameProvider : ConfigNode
{
    internal override ConfigNode ParentNode() { return new TypeNameProvider(); }
    internal static string ResolveTypeName() { return StringDecoder2.GetString(1580918672); }

    internal override string GetName() { return ResolveTypeName(); }
}
