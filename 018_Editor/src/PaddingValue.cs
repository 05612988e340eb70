/*
 * Stores a padding shorthand as four NonNegativeLength fields plus a type code that marks the
 * three global keywords. Instances come from the private constructors (through the shared
 * Unspecified and keyword fields and the FromLength and FromUniform factories) or from the public
 * constructor that unwraps four per-side wrappers. CssText writes a single length when the sides
 * are uniform and a four-length template otherwise. Serialize and SerializeTo both wrap that text
 * as an attribute under the property's resolved name. Equality compares the type code and the four
 * lengths.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal sealed class PaddingValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<PaddingValue>
{
    public const string Name = "padding";

    /// <summary>
    /// Holds a TypeCodes value. It is readonly, so an instance never switches between explicit
    /// lengths and a global keyword.
    /// </summary>
    private readonly byte type;
    private NonNegativeLength bottom;
    private NonNegativeLength left;
    private NonNegativeLength right;
    private NonNegativeLength top;

    /// <summary>
    /// Every side is zero and the type is compulsory. Unspecified is built this way, so it
    /// satisfies IsDefault.
    /// </summary>
    private PaddingValue()
    {
        this.type = TypeCodes.Compulsory;
        this.top = NonNegativeLength.Zero;
        this.right = NonNegativeLength.Zero;
        this.bottom = NonNegativeLength.Zero;
        this.left = NonNegativeLength.Zero;
    }

    /// <summary>
    /// Used only for the shared keyword instances, whose lengths stay at their type default.
    /// </summary>
    private PaddingValue(byte type)
    {
        this.type = type;
    }

    /// <summary>
    /// Stores the four lengths without any check. The factories below use this constructor.
    /// </summary>
    private PaddingValue(NonNegativeLength top,
        NonNegativeLength right,
        NonNegativeLength bottom,
        NonNegativeLength left)
    {
        this.type = TypeCodes.Compulsory;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        this.left = left;
    }

    public PaddingValue(
        PaddingTop top,
        PaddingRight right,
        BottomPaddingValue bottom,
        PaddingLeft left)
    {
        this.type = TypeCodes.Compulsory;
        // Throws ArgumentException when IsValid is true on any of the four wrappers, before any
        // length is stored.
        if (top.IsValid || right.IsValid ||
            left.IsValid || bottom.IsValid)
        {
            throw new ArgumentException(StringResolver.Resolve(-1069111274));
        }

        this.top = top.GetValue();
        this.right = right.GetValue();
        this.bottom = bottom.GetValue();
        this.left = left.GetValue();
    }

    public static readonly PaddingValue Unspecified = new PaddingValue();

    #region Well-known values
    public static readonly PaddingValue Inherit = new PaddingValue(TypeCodes.Inherit);
    public static readonly PaddingValue Initial = new PaddingValue(TypeCodes.Initial);
    public static readonly PaddingValue Unset = new PaddingValue(TypeCodes.Unset);
    #endregion Well-known values

    #region ISerializable
    public string PropertyName => StringResolver.Resolve(-1069136624);
    public bool IsSerializable => false;
    public ValueKind Kind => ValueKind.Padding;

    /// <summary>
    /// True only for a compulsory instance with all four lengths zero, such as Unspecified or
    /// FromUniform(NonNegativeLength.Zero).
    /// </summary>
    public bool IsDefault =>
        this.type == TypeCodes.Compulsory &&
        top.IsZero() &&
        right.IsZero() &&
        bottom.IsZero() &&
        left.IsZero();

    /// <summary>
    /// Depends on Inherit, Initial and Unset being the consecutive codes 1 to 3.
    /// </summary>
    public bool IsGlobalKeyword => this.type >= TypeCodes.Inherit && this.type <= TypeCodes.Unset;

    /// <summary>
    /// Each getter wraps the stored length anew. Each setter throws ArgumentException, with a
    /// message formatted from that side's resolved name, when IsValid is true on the incoming
    /// value; otherwise it stores the unwrapped length.
    /// </summary>
    public PaddingTop GetTopPadding() => PaddingTop.FromValue(this.top);
    public void SetTopPadding(PaddingTop value)
    {
        if (value.IsValid)
        {
            throw new ArgumentException(
                String.Format(StringResolver.Resolve(-1069118874), StringResolver.Resolve(-1069138862)),
                StringResolver.Resolve(-1069110314));
        }
        this.top = value.GetValue();
    }

    public PaddingRight GetRightPadding() => PaddingRight.FromValue(this.right);
    public void SetRightPadding(PaddingRight value)
    {
        if (value.IsValid)
        {
            throw new ArgumentException(
                String.Format(StringResolver.Resolve(-1069118874), StringResolver.Resolve(-1069138848)),
                StringResolver.Resolve(-1069110301));
        }
        this.right = value.GetValue();
    }

    public BottomPaddingValue GetBottomPadding() => BottomPaddingValue.FromValue(this.bottom);
    public void SetBottomPadding(BottomPaddingValue value)
    {
        if (value.IsValid)
        {
            throw new ArgumentException(
                String.Format(StringResolver.Resolve(-1069118874), StringResolver.Resolve(-1069138828)),
                StringResolver.Resolve(-1069110280));
        }
        this.bottom = value.GetValue();
    }

    public PaddingLeft GetLeftPadding() => PaddingLeft.FromValue(this.left);
    public void SetLeftPadding(PaddingLeft value)
    {
        if (value.IsValid)
        {
            throw new ArgumentException(
                String.Format(StringResolver.Resolve(-1069118874), StringResolver.Resolve(-1069138913)),
                StringResolver.Resolve(-1069110283));
        }
        this.left = value.GetValue();
    }

    public bool HasUniformPadding()
    {
        // The IsDefault test returns before the four lengths are passed to
        // ValueValidator2.AllEqual.
        if (IsDefault) return true;
        return ValueValidator2.AllEqual(new[] { this.top, this.right, this.bottom, this.left });
    }
    #endregion ISerializable

    #region IToken
    public string CssText
    {
        get
        {
            // When the sides are uniform, the top length stands for all four; for example,
            // FromUniform(x) prints x once. Otherwise all four lengths are formatted in top,
            // right, bottom, left order.
            if (HasUniformPadding())
                return this.top.GetLength().SerializeDefault();
            return String.Format(
                StringResolver.Resolve(-1069049854),
                this.top.GetLength().SerializeDefault(),
                this.right.GetLength().SerializeDefault(),
                this.bottom.GetLength().SerializeDefault(),
                this.left.GetLength().SerializeDefault());
        }
    }

    /// <summary>
    /// Serialize returns the attribute text, while SerializeTo writes it to writer. Both use
    /// CssText under the same resolved name that PropertyName returns.
    /// </summary>
    public string Serialize(ISerializationOptions options) =>
        MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136624), this.CssText, options);

    public void SerializeTo(ISerializationOptions options, TextWriter writer) =>
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136624), this.CssText, options, writer);
    #endregion IToken

    #region Equality members
    /// <summary>
    /// Equality compares the type code and the four lengths.
    /// </summary>
    private static bool EqualsCore(PaddingValue left, PaddingValue right)
    {
        // The same instance, including two nulls, is equal, and a single null is unequal. The ==
        // and != operators therefore accept null operands.
        if (ReferenceEquals(left, right)) return true;
        if (ReferenceEquals(right, null)) return false;
        if (ReferenceEquals(left, null)) return false;
        return
            left.type == right.type &&
            left.top == right.top &&
            left.right == right.right &&
            left.bottom == right.bottom &&
            left.left == right.left;
    }

    public bool Equals(PaddingValue other) => EqualsCore(this, other);
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => this.Equals((object)other);

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        // The type test makes any object that is not a PaddingValue compare unequal before the
        // cast.
        return obj is PaddingValue && EqualsCore(this, (PaddingValue)obj);
    }

    public static bool operator ==(PaddingValue left, PaddingValue right) => EqualsCore(left, right);
    public static bool operator !=(PaddingValue left, PaddingValue right) => !EqualsCore(left, right);
    #endregion Equality members

    #region CreateXXX methods
    /// <summary>
    /// Converts the length once through NonNegativeLength.FromLength and shares the result across
    /// all four sides. What a negative input does is decided by FromLength.
    /// </summary>
    public static PaddingValue FromLength(Length width)
    {
        NonNegativeLength value = NonNegativeLength.FromLength(width);
        return new PaddingValue(value, value, value, value);
    }

    /// <summary>
    /// Stores the same length on all four sides, so HasUniformPadding is true and CssText prints
    /// one length.
    /// </summary>
    public static PaddingValue FromUniform(NonNegativeLength width) => new PaddingValue(width, width, width, width);
    #endregion CreateXXX methods

    #region Constants
    /// <summary>
    /// Compulsory (0) marks explicit lengths. Codes 1 to 3 form the contiguous range that
    /// IsGlobalKeyword checks.
    /// </summary>
    private static class TypeCodes
    {
        public const byte Compulsory = 0;
        public const byte Inherit = 1;
        public const byte Initial = 2;
        public const byte Unset = 3;
    }
    #endregion Constants
}
