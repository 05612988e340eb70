/// <summary>
/// Container config node whose tag name is a decoded string table entry; ParentNode builds a new
/// instance, and GetChildNames lists two children, the CharacterTable name first, then the
/// TypeNameOperation name.
/// </summary>
internal sealed class CombinedDefaults : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new CombinedDefaults();
    }

    internal static string GetDefaultDisplayName() {
        return StringDecoder2.GetString(1580922784);
    }

    internal override string HandledTagName()
    {
        return GetDefaultDisplayName();
    }

    internal override string[] GetChildNames()
    {
        string[] tagvArray = new string[2];
        tagvArray[0] = CharacterTable.byvy();
        tagvArray[1] = TypeNameOperation.GetTypeName();
        return tagvArray;
    }

}
