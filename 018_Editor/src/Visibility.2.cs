/*
 * Optional visibility attribute value with six codes, 0 (Unset) through 5 (ProtectedInternal),
 * held as a byte. GetSpelling maps each code to its keyword. Serialize and SerializeTo hand that
 * keyword to MarkupWriter under the same resolved attribute name that GetName returns. Equality
 * and hashing use the code only, and TryFromKeyword maps text back for the Unset, Public and
 * Private spellings.
 */
using System;
using System.IO;

internal struct Visibility : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<Visibility>
{
    public const string Name = "visibility";
    private readonly byte code;

    private Visibility(byte value)
    {
        code = value;
    }

    /// <summary>
    /// Code 0 is also what default(Visibility) holds, so an uninitialized field reads as Unset and
    /// IsDefault is true.
    /// </summary>
    public static readonly Visibility Unset = new Visibility(0);
    public static readonly Visibility Public = new Visibility(1);
    public static readonly Visibility Private = new Visibility(2);
    public static readonly Visibility Protected = new Visibility(3);
    public static readonly Visibility Internal = new Visibility(4);
    public static readonly Visibility ProtectedInternal = new Visibility(5);

    [System.Runtime.CompilerServices.SpecialName]
    public string GetName()
    {
        return StringResolver.Resolve(-1069137396);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSerializable()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ValueKind GetEmpty()
    {
        return default(ValueKind);
    }

    public bool IsDefault
    {
        get { return code == 0; }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsExtendedValue()
    {
        // True for codes 3, 4 and 5 (Protected, Internal and ProtectedInternal); Unset, Public and
        // Private give false.
        return code >= 3 && !(code > 5);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetSpelling()
    {
        switch (code)
        {
            case 0:
                return StringResolver.Resolve(-1069105167);
            case 1:
                return StringResolver.Resolve(-1069105277);
            case 2:
                return StringResolver.Resolve(-1069120979);
            case 3:
                return StringResolver.Resolve(-1069031508);
            case 4:
                return StringResolver.Resolve(-1069031580);
            case 5:
                return StringResolver.Resolve(-1069031620);
            default:
                // Reachable only with a code outside 0 to 5; the code is formatted into the
                // exception message.
                throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), code));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        // Both writers pass the same resolved name and the same spelling, so string output and
        // stream output start from identical inputs.
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069137396), GetSpelling(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069137396), GetSpelling(), options, writer);
    }

    public bool Equals(Visibility other)
    {
        return code == other.code;
    }

    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Boxes other and defers to Equals(object), so null or any non-Visibility implementer
        // compares unequal.
        return Equals((object)other);
    }

    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }

        return other is Visibility && Equals((Visibility)other);
    }

    public override int GetHashCode()
    {
        return code.GetHashCode();
    }

    public static bool operator ==(Visibility left, Visibility right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Visibility left, Visibility right)
    {
        return !left.Equals(right);
    }

    public static System.Nullable<Visibility> TryFromKeyword(string keyword)
    {
        // Each check compares ordinal-ignore-case against the spelling GetSpelling gives for that
        // code, tried in the order Unset, Public, Private; any other text returns null.
        if (string.Equals(StringResolver.Resolve(-1069105167), keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Unset;
        }

        if (string.Equals(StringResolver.Resolve(-1069105277), keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Public;
        }

        if (string.Equals(StringResolver.Resolve(-1069120979), keyword, System.StringComparison.OrdinalIgnoreCase))
        {
            return Private;
        }

        return default(System.Nullable<Visibility>);
    }
}
