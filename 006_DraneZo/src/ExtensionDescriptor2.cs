/// <summary>
/// Describes a container configuration element whose name is a decoded string and whose only
/// allowed child is SimpleTagType's element; ParentNode returns a new instance.
/// </summary>
internal sealed class ExtensionDescriptor2 : ContainerNode2 {
    internal override ConfigNode ParentNode() {
        return new ExtensionDescriptor2();
    }

    internal static string GetTypeName() {
        return StringDecoder2.GetString(1580919608);
    }

    internal override string GetElementName() {
        return GetTypeName();
    }

    internal override string[] GetChildNames() {
        return new string[] { SimpleTagType.GetTypeName() };
    }
}
