/// <summary>
/// A configuration container with a fixed name whose child names are the VersionSetting default
/// followed by the CharacterTable default. ParentNode returns a new instance each call.
/// </summary>
internal sealed class DefaultDescriptor6 : ContainerNode2
{
    internal override string[] GetChildNames() { return new string[] { VersionSetting.DefaultName(), CharacterTable.DefaultName() }; }
    internal override ConfigNode ParentNode() { return new DefaultDescriptor6(); }
    internal static string GetDefaultName() { return StringDecoder2.GetString(1580350168); }
    internal override string GetName() { return GetDefaultName(); }
}
