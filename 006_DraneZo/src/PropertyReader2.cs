/// <summary>
/// Reads typed values out of a configuration element's named properties by casting whatever
/// GetProperty returns for each name, with every name fetched from StringTable5. The element
/// reports its type name through the static GetLabel and lists two sections as dependencies, one
/// from KeyProvider2 and one from ShapeRenderer2.
/// </summary>
internal sealed class PropertyReader2 : BaseElement2
{
    internal override ConfigNode2 CreateNew()
    {
        return new PropertyReader2();
    }

    internal static string GetLabel()
    {
        return StringTable5.Lookup(-844748956);
    }

    #region Properties

    internal float ReadFloat()
    {
        // This is an unboxing cast, so the stored value must be a boxed float exactly or an
        // InvalidCastException is thrown; nothing is converted.
        return (float)GetProperty(StringTable5.Lookup(-844729154)).GetObjectValue();
    }

    internal int ReadInt()
    {
        return (int)GetProperty(StringTable5.Lookup(-844748523)).GetObjectValue();
    }

    internal int ReadLength()
    {
        return (int)GetProperty(StringTable5.Lookup(-844422796)).GetObjectValue();
    }

    internal string ReadString()
    {
        return (string)GetProperty(StringTable5.Lookup(-844422713)).GetObjectValue();
    }

    internal ValueParser.FontWeight ReadKind()
    {
        return (ValueParser.FontWeight)GetProperty(StringTable5.Lookup(-844988200)).GetObjectValue();
    }

    internal ValueParser.FontStyle2 ReadFormat()
    {
        return (ValueParser.FontStyle2)GetProperty(StringTable5.Lookup(-844422859)).GetObjectValue();
    }

    #endregion

    internal override string GetTypeName()
    {
        return GetLabel();
    }

    internal override string[] GetDependencies()
    {
        return new string[]
            { KeyProvider2.SectionName(), ShapeRenderer2.SectionName() };
    }
}
