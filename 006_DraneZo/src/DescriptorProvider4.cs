/// <summary>
/// A ContainerNode2 whose type name comes from StringDecoder2 and whose two child names are the
/// VersionSetting default name and CharacterTable.byvy().
/// </summary>
internal sealed class DescriptorProvider4 : ContainerNode2 {
    internal override ConfigNode ParentNode() {
        return new DescriptorProvider4();
    }
    internal static string GetTypeName() {
        return StringDecoder2.GetString(1580922010);
    }
    internal override string __nb54bbfe4de0a2a37b40b0702() {
        return GetTypeName();
    }
    internal override string[] GetChildNames() {
        return new string[]{VersionSetting.DefaultName(), CharacterTable.byvy()};
    }
}
