/*
 * Represents a box-shadow value as either a keyword or an ordered, non-empty list of shadows, and
 * _kind says which. The public constructors set kind 1 together with a list. The private
 * constructor backs the static None, Inherit, Initial and Unset instances, which leave _shadows
 * unset. SerializeDefault turns either form into CSS text, and Serialize and SerializeTo wrap that
 * text as a "box-shadow" attribute through MarkupWriter. Equality and both operators go through
 * EqualShadow, so keyword values compare by kind alone and list values compare item by item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class BoxShadow : IEquatable<BoxShadow>, IOptionalValue, IStringSerializable,
    IEquatable<IOptionalValue>
{
    public const string Name = "box-shadow";
    /// <summary>
    /// 0 is None, 1 is a shadow list, 2 is inherit, 3 is initial and 4 is unset, matching the
    /// static instances and SerializeDefault.
    /// </summary>
    private readonly byte _kind;
    private readonly NonEmptyList<LengthBox> _shadows;

    private BoxShadow(byte kind)
    {
        _kind = kind;
    }

    public BoxShadow(LengthBox shadow)
    {
        _kind = 1;
        _shadows = new NonEmptyList<LengthBox>(shadow);
    }

    public BoxShadow(IList<LengthBox> shadows)
    {
        _kind = 1;
        _shadows = new NonEmptyList<LengthBox>((IEnumerable<LengthBox>) shadows);
    }

    public static readonly BoxShadow None = new BoxShadow(0);
    public static readonly BoxShadow Inherit = new BoxShadow(2);
    public static readonly BoxShadow Initial = new BoxShadow(3);
    public static readonly BoxShadow Unset = new BoxShadow(4);

    public string GetName()
    {
        return "box-shadow";
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind GetPropertyId()
    {
        return (ValueKind) 512;
    }

    /// <summary>
    /// True only for None, which is kind 0.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            return _kind == 0;
        }
    }

    /// <summary>
    /// True for Inherit, Initial and Unset. None and list values give false.
    /// </summary>
    public bool IsCssWideKeyword()
    {
        if (_kind != 2 && _kind != 3)
        {
            return _kind == 4;
        }
        return true;
    }

    /// <summary>
    /// Keyword instances have no list, so this throws instead of returning an unset field.
    /// </summary>
    public NonEmptyList<LengthBox> GetShadows()
    {
        if (_kind != 1)
        {
            throw new InvalidOperationException("This object does not have its Shadows set.");
        }

        return _shadows;
    }

    public string SerializeDefault()
    {
        byte kind = _kind;
        switch (kind)
        {
            case 0:
                return "none";
            case 2:
                return "inherit";
            case 3:
                return "initial";
            case 4:
                return "unset";
            case 1:
            {
                // The builder comes from a shared pool. Release hands back the finished text, so
                // this Acquire is paired with Release on the return path.
                StringBuilder stringBuilder = StringBuilderPool.Acquire();
                stringBuilder.Append(_shadows.GetFirst().SerializeDefault());
                // A separator goes before each item after the first, so three shadows a, b and c
                // give "a, b, c" with no trailing comma.
                for (int index = 1; index < _shadows.GetCount(); ++index)
                {
                    stringBuilder.Append(", ");
                    LengthBox boxShadow = _shadows[index];
                    stringBuilder.Append(boxShadow.SerializeDefault());
                }

                return StringBuilderPool.Release(stringBuilder);
            }
            default:
                throw new InvalidOperationException(string.Format("Unexpected kind {0}.", _kind));
        }
    }

    public string Serialize(ISerializationOptions formattingOptions)
    {
        return MarkupWriter.SerializeAttribute("box-shadow", SerializeDefault(), formattingOptions);
    }

    public void SerializeTo(ISerializationOptions formattingOptions, TextWriter writer)
    {
        MarkupWriter.WriteAttribute("box-shadow", SerializeDefault(), formattingOptions, writer);
    }

    private static bool EqualShadow(BoxShadow a, BoxShadow b)
    {
        // The reference check comes first, so two nulls compare equal and null == null is true
        // through the operators.
        if (object.ReferenceEquals(a, b))
        {
            return true;
        }

        if (object.ReferenceEquals(b, null) || object.ReferenceEquals(a, null))
        {
            return false;
        }

        if (a._kind != b._kind)
        {
            return false;
        }

        // Keyword kinds carry no list, so matching kinds is enough for equality.
        if (a._kind == 0 || a._kind == 2 || a._kind == 3 || a._kind == 4)
        {
            return true;
        }

        if (a._kind != 1)
        {
            throw new InvalidOperationException(string.Format("Unexpected kind {0}.", a._kind));
        }

        if (a._shadows.GetCount() != b._shadows.GetCount())
        {
            return false;
        }

        // Order matters: the lists [a, b] and [b, a] have the same count but differ at index 0, so
        // they are not equal.
        for (int index = 0; index < a._shadows.GetCount(); ++index)
        {
            LengthBox boxShadow1 = a._shadows[index];
            LengthBox boxShadow2 = b._shadows[index];
            if (boxShadow1 != boxShadow2)
            {
                return false;
            }
        }

        return true;
    }

    public bool Equals(BoxShadow other)
    {
        return EqualShadow(this, other);
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // This goes through Equals(object), so any IOptionalValue that is not a BoxShadow becomes
        // null in the as cast and compares false.
        return Equals((object) other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        BoxShadow b = obj as BoxShadow;
        return EqualShadow(this, b);
    }

    public override int GetHashCode()
    {
        if (_kind != 1)
        {
            return _kind;
        }

        // Only the count is mixed in, which keeps the hash consistent with EqualShadow. For two
        // shadows the result is 397 ^ 2 = 399.
        return (_kind * 397) ^ _shadows.GetCount();
    }

    public static bool operator ==(BoxShadow left, BoxShadow right)
    {
        return EqualShadow(left, right);
    }

    public static bool operator !=(BoxShadow left, BoxShadow right)
    {
        return !EqualShadow(left, right);
    }
}
