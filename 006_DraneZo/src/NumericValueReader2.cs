/// <summary>
/// Config node that reads two typed values from its named children and reports its tag and two
/// child names; ParentNode builds a new instance.
/// </summary>
internal sealed class NumericValueReader2 : ContainerNode2
{
    public EnumNameParser.BorderCorner GetColorValue()
    {
        return (EnumNameParser.BorderCorner)FindItem(StringDecoder2.GetString(1580916795)).GetValue();
    }

    public float GetFloatValue()
    {
        // This is an unboxing cast, so it throws unless the stored value is exactly a float.
        return (float)FindItem(StringDecoder2.GetString(1580453932)).GetValue();
    }

    internal override ConfigNode ParentNode()
    {
        return new NumericValueReader2();
    }

    internal static string GetTag()
    {
        return StringDecoder2.GetString(1580916956);
    }

    internal override string GetTagName()
    {
        return GetTag();
    }

    internal override string[] GetChildNames()
    {
        return new string[2]
        {
            VersionSetting.DefaultName(),
            CharacterTable.DefaultName()
        };
    }
}
