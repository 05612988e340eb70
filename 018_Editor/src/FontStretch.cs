/*
 * Holds one value of the font-stretch style property as a one-byte code, with twelve predefined
 * instances numbered 0 to 11. GetStringKeyword maps each code to its keyword text, and Serialize
 * and SerializeTo write that keyword as an attribute under the property's name. TryFromKeyword
 * goes the other way and turns text back into one of the predefined instances. Equality and
 * hashing depend only on the code, so two instances with the same code are interchangeable.
 */
using System;
using System.IO;

internal struct FontStretch : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<FontStretch>
{
    public const string Name = "font-stretch";
    /// <summary>
    /// Selects the keyword. Because the constructor is private, only the codes 0 to 11 given to the
    /// static instances are ever created.
    /// </summary>
    private readonly byte value;

    private FontStretch(byte value)
    {
        this.value = value;
    }

    public static readonly FontStretch Normal = new FontStretch(0);
    public static readonly FontStretch UltraCondensed = new FontStretch(1);
    public static readonly FontStretch ExtraCondensed = new FontStretch(2);
    public static readonly FontStretch Condensed = new FontStretch(3);
    public static readonly FontStretch SemiCondensed = new FontStretch(4);
    public static readonly FontStretch SemiExpanded = new FontStretch(5);
    public static readonly FontStretch Expanded = new FontStretch(6);
    public static readonly FontStretch ExtraExpanded = new FontStretch(7);
    public static readonly FontStretch UltraExpanded = new FontStretch(8);
    public static readonly FontStretch Wider = new FontStretch(9);
    public static readonly FontStretch Narrower = new FontStretch(10);
    public static readonly FontStretch Inherit = new FontStretch(11);

    public string GetName()
    {
        return StringResolver.bsm(-1069149629);
    }

    public bool IsSerializable()
    {
        return true;
    }

    public ValueKind GetInheritance()
    {
        return ValueKind.Inherited;
    }

    /// <summary>
    /// Code 0 is Normal, so Normal and a default-initialized FontStretch, whose byte is 0, both
    /// report IsDefault and compare equal.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            return value == 0;
        }
    }

    /// <summary>
    /// Returns true only for codes 9, 10 and 11 (Wider, Narrower and Inherit). Normal and the eight
    /// width steps return false, even though GetStringKeyword still has text for them.
    /// </summary>
    public bool DefinesStringKeyword()
    {
        return value >= 9 && value <= 11;
    }

    /// <summary>
    /// Each case uses the same resolved string as the matching branch in TryFromKeyword, so
    /// serializing a value and parsing the result gives back the same instance. The default branch
    /// reports the unknown code and is never reached from the predefined instances.
    /// </summary>
    public string GetStringKeyword()
    {
        switch (value)
        {
            case 0:
                return StringResolver.bsm(-1069146214);
            case 1:
                return StringResolver.bsm(-1069108963);
            case 2:
                return StringResolver.bsm(-1069108953);
            case 3:
                return StringResolver.bsm(-1069109047);
            case 4:
                return StringResolver.bsm(-1069109031);
            case 5:
                return StringResolver.bsm(-1069109012);
            case 6:
                return StringResolver.bsm(-1069109008);
            case 7:
                return StringResolver.bsm(-1069109119);
            case 8:
                return StringResolver.bsm(-1069109100);
            case 9:
                return StringResolver.bsm(-1069031508);
            case 10:
                return StringResolver.bsm(-1069031580);
            case 11:
                return StringResolver.bsm(-1069031620);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), value));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        // The attribute name is the same resolved string that GetName returns, and the value is
        // this instance's keyword.
        return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069149629), GetStringKeyword(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.bsm(-1069149629), GetStringKeyword(), options, writer);
    }

    public bool Equals(FontStretch other)
    {
        return value == other.value;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Boxes the other value and goes through Equals(object). A null argument, or any
        // IOptionalValue that is not a FontStretch, therefore compares unequal.
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }

        return obj is FontStretch && Equals((FontStretch)obj);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }

    public static bool operator ==(FontStretch a, FontStretch b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(FontStretch a, FontStretch b)
    {
        return !a.Equals(b);
    }

    /// <summary>
    /// Never throws. It returns null for blank input and for any text that matches no keyword. The
    /// input is lowercased with the invariant culture and trimmed, so upper-case letters and
    /// surrounding spaces do not stop a match.
    /// </summary>
    public static FontStretch? TryFromKeyword(string keyword)
    {
        if (StringHelpers.IsBlank(keyword))
        {
            return null;
        }
        string keywordLowerCase = keyword.ToLowerInvariant().Trim();

        // The switch first buckets the text by its FNV hash and then compares the full string. Two
        // texts that share a hash therefore cannot return the wrong instance, and a hash with no
        // case falls through to the null return.
        switch (FnvHashing.ComputeFnvHash(keywordLowerCase))
        {
            case 3867909202u:
                if (keywordLowerCase == StringResolver.bsm(-1069146214))
                {
                    return Normal;
                }
                break;
            case 549294105u:
                if (keywordLowerCase == StringResolver.bsm(-1069108963))
                {
                    return UltraCondensed;
                }
                break;
            case 1168561805u:
                if (keywordLowerCase == StringResolver.bsm(-1069108953))
                {
                    return ExtraCondensed;
                }
                break;
            case 1282510514u:
                if (keywordLowerCase == StringResolver.bsm(-1069109047))
                {
                    return Condensed;
                }
                break;
            case 1800360643u:
                if (keywordLowerCase == StringResolver.bsm(-1069109031))
                {
                    return SemiCondensed;
                }
                break;
            case 1106858399u:
                if (keywordLowerCase == StringResolver.bsm(-1069109012))
                {
                    return SemiExpanded;
                }
                break;
            case 4261692280u:
                if (keywordLowerCase == StringResolver.bsm(-1069109008))
                {
                    return Expanded;
                }
                break;
            case 1000892829u:
                if (keywordLowerCase == StringResolver.bsm(-1069109119))
                {
                    return ExtraExpanded;
                }
                break;
            case 3825218433u:
                if (keywordLowerCase == StringResolver.bsm(-1069109100))
                {
                    return UltraExpanded;
                }
                break;
            case 3389321184u:
                if (keywordLowerCase == StringResolver.bsm(-1069031508))
                {
                    return Wider;
                }
                break;
            case 723852771u:
                if (keywordLowerCase == StringResolver.bsm(-1069031580))
                {
                    return Narrower;
                }
                break;
            case 2519227770u:
                if (keywordLowerCase == StringResolver.bsm(-1069031620))
                {
                    return Inherit;
                }
                break;
        }

        return null;
    }
}
