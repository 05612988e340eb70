/// <summary>
/// Value key that identifies a font resource by family name, style name, file name and an embedded
/// flag, with no unit. Clone copies all four fields. Equals matches all four, comparing nullable
/// style and file names with string.Equals, and it casts after the unit check, so it treats any
/// other key with the same unit as a FontResourceKey. ComputeHash folds the fields in with a seed
/// of 391 and a multiplier of 23, hashing null style or file names as 0; the family name is hashed
/// directly, so it must not be null.
/// </summary>
internal sealed class FontResourceKey : DimensionBase
{
    private readonly string familyName;

    private readonly string styleName;

    private readonly bool embedded;

    private readonly string fileName;

    public FontResourceKey(string familyName, string styleName, string fileName, bool embedded) : base(DimensionBase.UnitKind.None)
    {
        this.fileName = fileName;
        this.embedded = embedded;
        this.familyName = familyName;
        this.styleName = styleName;
    }

    internal string GetFileName()
    {
        return fileName;
    }

    internal bool IsEmbedded()
    {
        return embedded;
    }

    internal string GetFamilyName()
    {
        return familyName;
    }

    internal string GetStyleName()
    {
        return styleName;
    }

    public override DimensionBase Clone()
    {
        return new FontResourceKey(familyName, styleName, fileName, embedded);
    }

    public override int ComputeHash()
    {
        int hash = (((391 + familyName.GetHashCode()) * 23 + ((styleName != null) ? styleName.GetHashCode() : 0)) * 23 + ((fileName != null) ? fileName.GetHashCode() : 0)) * 23;
        return hash + embedded.GetHashCode();
    }

    public override bool Equals(DimensionBase other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)this == other)
        {
            return true;
        }
        if (GetUnit() != other.GetUnit())
        {
            return false;
        }
        FontResourceKey key = (FontResourceKey)other;
        if (familyName != key.familyName)
        {
            return false;
        }
        if (!string.Equals(styleName, key.styleName))
        {
            return false;
        }
        if (!string.Equals(fileName, key.fileName))
        {
            return false;
        }
        return embedded == key.embedded;
    }
}
