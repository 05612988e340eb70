using System;
using System.IO;

/// <summary>
/// Equality ignores case in the name but compares the value exactly, while the hash uses only the
/// name with case ignored.
/// </summary>
internal sealed class CssDeclaration3 : IEquatable<CssDeclaration3>, INamedValue, IStringSerializable, IEquatable<INamedValue>
{
    private readonly string name;
    private string value;

    public CssDeclaration3(string name, string value)
    {
        // A blank name throws. A null or empty value is allowed.
        if (StringHelpers.IsBlank(name))
        {
            throw new ArgumentException(StringResolver.bsm(-1069102624), StringResolver.bsm(-1069102781));
        }

        this.name = name;
        SetValue(value);
    }

    public string GetKey()
    {
        return name;
    }

    public string GetValue()
    {
        return value;
    }

    public void SetValue(string value)
    {
        this.value = value;
    }

    public bool Equals(CssDeclaration3 other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        if (other == null)
        {
            return false;
        }
        // A null value equals only another null value.
        return GetKey().Equals(other.GetKey(), StringComparison.OrdinalIgnoreCase) && string.Equals(GetValue(), other.GetValue(), StringComparison.Ordinal);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj == null)
        {
            return false;
        }
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((CssDeclaration3)obj);
    }

    bool IEquatable<INamedValue>.Equals(INamedValue other)
    {
        return other is CssDeclaration3 && Equals((CssDeclaration3)other);
    }

    /// <summary>
    /// Names that differ only in case compare equal and hash the same.
    /// </summary>
    public override int GetHashCode()
    {
        return StringComparer.OrdinalIgnoreCase.GetHashCode(name);
    }

    public string Serialize(ISerializationOptions options)
    {
        return string.Format(StringResolver.bsm(-1069097843), GetKey(), (char)options.GetCommonIdentifierSeparator(), GetValue());
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        writer.Write(StringResolver.bsm(-1069097843), GetKey(), (char)options.GetCommonIdentifierSeparator(), GetValue());
    }
}
