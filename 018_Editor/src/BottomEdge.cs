/*
 * Holds a bottom attribute value as one of five kinds in a byte: default (0), an explicit length
 * (1), or the keywords center, middle and far (2 to 4). Value turns the kind into text, and both
 * serialize methods write it as a name/value attribute through MarkupWriter.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct BottomEdge : ICssValue, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BottomEdge>
{
    public const string Name = "bottom";

    private readonly byte _kind;
    private readonly Length _length;

    private BottomEdge(byte kind)
    {
        _kind = kind;
        // Default and keyword kinds carry unitless zero, so equality, which also compares the
        // length, gives a fixed result for them.
        _length = Length.UnitlessZero;
    }

    private BottomEdge(Length length)
    {
        // Kind 1 marks a length; only FromLength reaches this constructor.
        _kind = 1;
        _length = length;
    }

    public static readonly BottomEdge Default = new BottomEdge((byte)0);
    public static readonly BottomEdge CenterKeyword = new BottomEdge((byte)2);
    public static readonly BottomEdge MiddleKeyword = new BottomEdge((byte)3);
    public static readonly BottomEdge FarKeyword = new BottomEdge((byte)4);

    public string PropertyName => Name;

    public bool IsSerializable => false;

    public ValueKind Type => ValueKind.Bottom;

    public bool IsDefault
    {
        get { return _kind == 0; }
    }

    public bool IsKeyword => _kind >= 2 && _kind <= 4;

    public bool IsLength => _kind == 1;

    public Length LengthValue
    {
        get
        {
            if (IsLength)
                return _length;

            // Reading the length of a default or keyword value throws instead of returning the
            // placeholder zero.
            throw new InvalidOperationException("The value is not a length.");
        }
    }

    public string Value
    {
        get
        {
            // Any kind outside 0 to 4 throws instead of producing text.
            switch (_kind)
            {
                case 0:
                    return "default";
                case 1:
                    return _length.SerializeDefault();
                case 2:
                    return "center";
                case 3:
                    return "middle";
                case 4:
                    return "far";
                default:
                    throw new InvalidOperationException($"Unexpected value kind {_kind}.");
            }
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(Name, Value, options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(Name, Value, options, writer);
    }

    public bool Equals(BottomEdge other)
    {
        return _kind == other._kind && _length == other._length;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Goes through the object overload, so null or a non-BottomEdge argument gives false.
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        return obj is BottomEdge && Equals((BottomEdge)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // unchecked lets the multiplication wrap instead of throwing.
            return (_kind.GetHashCode() * 397) ^ _length.GetHashCode();
        }
    }

    public static bool operator ==(BottomEdge left, BottomEdge right) => left.Equals(right);
    public static bool operator !=(BottomEdge left, BottomEdge right) => !left.Equals(right);

    public static BottomEdge FromLength(Length length)
    {
        // Lengths whose unit is None are rejected with an out-of-range exception.
        if (length.UnitType == Length.Unit.None)
            throw new ArgumentOutOfRangeException(nameof(length));

        return new BottomEdge(length);
    }
}
