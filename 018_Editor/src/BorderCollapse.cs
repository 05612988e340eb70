/*
 * Represents the border-collapse property as a single byte id, with five shared instances for its
 * keywords. The id is turned back into keyword text for serialization through MarkupWriter.
 * Equality and hashing use only the id, and TryFromKeyword parses just the two keywords that are
 * not CSS-wide.
 */
using System;
using System.IO;

internal struct BorderCollapse : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderCollapse>
{
    public const string Name = "border-collapse";
    /// <summary>
    /// 0 separate, 1 collapse, 2 inherit, 3 initial, 4 unset; default(BorderCollapse) therefore has
    /// id 0 and equals Separate.
    /// </summary>
    private readonly byte id;
    private BorderCollapse(byte id)
    {
        this.id = id;
    }

    public static readonly BorderCollapse Separate = new BorderCollapse(0);
    public static readonly BorderCollapse Collapse = new BorderCollapse(1);
    public static readonly BorderCollapse Inherit = new BorderCollapse(2);
    public static readonly BorderCollapse Initial = new BorderCollapse(3);
    public static readonly BorderCollapse Unset = new BorderCollapse(4);
    public string GetPropertyName()
    {
        return Name;
    }

    public bool IsSerializable()
    {
        return true;
    }

    public ValueKind GetCategory()
    {
        return ValueKind.None;
    }

    /// <summary>
    /// Maps the id to its keyword; each of the five shared instances hits a case, so the throw is
    /// only reached by an id outside 0 to 4.
    /// </summary>
    public string GetKeyword()
    {
        switch (id)
        {
            case 0:
                return "separate";
            case 1:
                return "collapse";
            case 2:
                return "inherit";
            case 3:
                return "initial";
            case 4:
                return "unset";
            default:
                throw new InvalidOperationException(string.Format("Unknown border collapse kind:{0}", id));
        }
    }

    public bool IsDefault
    {
        get
        {
            return id == 0;
        }
    }

    /// <summary>
    /// Ids 2, 3 and 4 are the CSS-wide keywords inherit, initial and unset.
    /// </summary>
    public bool IsCssWideKeyword()
    {
        return id >= 2 && id <= 4;
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(Name, GetKeyword(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter textWriter)
    {
        MarkupWriter.WriteAttribute(Name, GetKeyword(), options, textWriter);
    }

    public bool Equals(BorderCollapse other)
    {
        return id == other.id;
    }

    /// <summary>
    /// Routes through Equals(object), so any IOptionalValue that is not a BorderCollapse compares
    /// unequal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return this.Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }

        return obj is BorderCollapse && Equals((BorderCollapse)obj);
    }

    public override int GetHashCode()
    {
        return id.GetHashCode();
    }

    public static bool operator ==(BorderCollapse left, BorderCollapse right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(BorderCollapse left, BorderCollapse right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Matches ignoring case and returns null for anything else, including inherit, initial, unset
    /// and a null string, so none of the CSS-wide instances comes out of this method.
    /// </summary>
    public static BorderCollapse? TryFromKeyword(string value)
    {
        if ("separate".Equals(value, StringComparison.OrdinalIgnoreCase))
        {
            return Separate;
        }

        if ("collapse".Equals(value, StringComparison.OrdinalIgnoreCase))
        {
            return Collapse;
        }

        return null;
    }
}
