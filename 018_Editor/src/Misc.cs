/*
 * Defines two selector-related types. ContentValue is a struct that pairs a Resolution with a kind
 * byte, 0, 1 or 2, set only through its three factory methods; both parts affect its text and its
 * equality. IdentifierBase is an abstract selector whose name comes from the subclass, and
 * Identifier2 supplies that name from a stored string.
 */
using System;
using System.Runtime.CompilerServices;

internal struct ContentValue : ICaseSensitiveSelector, ISelectorPart, IEquatable<ISelectorPart>, IEquatable<ContentValue>
{
    private readonly byte type;
    private readonly Resolution value;
    private ContentValue(byte t, Resolution s)
    {
        type = t;
        value = s;
    }
    [SpecialName]
    public bool IsCaseSensitive() => type == 1;
    [SpecialName]
    public bool IsTagged() => type == 2;
    /// <summary>
    /// Kind 1 reads "Direct ", kind 2 "Tagged " and kind 0 "Irrelevant "; GetPrefix adds another
    /// space, so kind 1 with value X gives "Direct  value X".
    /// </summary>
    private string GetLabel()
    {
        if (type == 1)
            return "Direct ";
        if (type == 2)
            return "Tagged ";
        return "Irrelevant ";
    }

    [SpecialName]
    public string GetSuffix() => value.SerializeDefault();
    public string GetPrefix() => GetLabel() + @" value " + GetSuffix();
    public bool Equals(ISelectorPart x)
    {
        if (x is ContentValue key)
            return Equals(key);
        return false;
    }
    public bool Equals(ContentValue other)
    {
        return type == other.type
            && value == other.value;
    }
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        return obj is ContentValue p && Equals(p);
    }
    public override int GetHashCode()
    {
        // Mixes the Resolution hash with the kind, so equal values of different kinds usually hash
        // apart; unchecked allows wraparound.
        unchecked
        {
            int result = value.GetHashCode();
            result = (result * 397) ^ type.GetHashCode();
            return result;
        }
    }
    public static ContentValue CreateKindZero(Resolution resolution)
    {
        return new ContentValue(0, resolution);
    }
    public static ContentValue CreateKindOne(Resolution resolution)
    {
        return new ContentValue(1, resolution);
    }
    public static ContentValue CreateKindTwo(Resolution resolution)
    {
        return new ContentValue(2, resolution);
    }
}

internal abstract class IdentifierBase : IAttributeSelector, ISelector, IEquatable<ISelector>
{
    [SpecialName]
    public abstract string GetName();

    protected IdentifierBase()
    {
    }

    [SpecialName]
    public PackedBytes GetSpecifier()
    {
        return PackedBytes.Byte1Unit;
    }

    public override string ToString()
    {
        return StringResolver.Resolve(-1069070874) + GetName();
    }

    /// <summary>
    /// Equality against any ISelector is delegated to StyleValueComparer, separately from
    /// Identifier2's own Equals overloads.
    /// </summary>
    public bool Equals(ISelector other)
    {
        return StyleValueComparer.AreEqual((ISelector)this, other);
    }
}

internal sealed class Identifier2 : IdentifierBase, IEquatable<Identifier2>
{
    private readonly string name;

    public Identifier2(string name)
    {
        this.name = name;
    }

    [SpecialName]
    public override string GetName()
    {
        return name;
    }

    public bool Equals(Identifier2 other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // string.Equals compares ordinally and case-sensitively and treats two null names as
        // equal; GetHashCode returns 0 for a null name to match.
        return string.Equals(name, other.name);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is Identifier2 other && Equals(other);
    }

    public override int GetHashCode()
    {
        if (name == null)
        {
            return 0;
        }

        return name.GetHashCode();
    }
}
