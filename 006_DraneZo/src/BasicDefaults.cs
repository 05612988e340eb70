/// <summary>
/// Container config node whose tag name is a decoded string table entry; it lists exactly one child
/// name, from CharacterTable, and ParentNode builds a new instance.
/// </summary>
internal sealed class BasicDefaults : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new BasicDefaults();
    }

    internal static string GetSingleDisplayName() {
        return StringDecoder2.GetString(1580916864);
    }

    internal override string HandledTagName()
    {
        return GetSingleDisplayName();
    }

    internal override string[] GetChildNames()
    {
        string[] tagvArray = new string[1];
        tagvArray[0] = CharacterTable.byvy();
        return tagvArray;
    }
}
