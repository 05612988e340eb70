/// <summary>
/// Config node descriptor that reports a fixed name, four child names whose last equals its own
/// name string, a new instance as its parent, and true for its flag.
/// </summary>
internal sealed class PropertyKindDescriptor : ContainerNode2
{
    /// <summary>
    /// Each call builds a new instance rather than returning a shared one.
    /// </summary>
    internal override ConfigNode ParentNode() =>
        new PropertyKindDescriptor();

    internal override string __nb54bbfe4de0a2a37b40b0702() => StringDecoder2.GetString(1580922360);

    internal override string[] GetChildNames() => new string[] { CharacterTable.byvy(), SettingsStore4.GetName13(), StringDecoder2.GetString(1580917295), StringDecoder2.GetString(1580922360) };


    internal override bool __naddd2620ef723f227848bb32() => true;
}
