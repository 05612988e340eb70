/*
 * Holds a border shorthand as twelve per-side fields (a BorderStyle2, a ClipValue and an
 * OptionalValue for each of top, right, bottom and left) plus a type code that marks the three
 * global keywords. The public constructors fill all twelve fields, either with defaults or by
 * unwrapping three four-side group values after rejecting null or keyword groups. Per-side and
 * group getters rebuild wrapper objects from the fields on every call, and the setters unwrap
 * wrappers back into the fields. CssText and SerializeTo choose an output form from the state:
 * keyword text, one formatted line when all three groups are uniform, a single side's declaration
 * when exactly one style is not None, or, in SerializeTo only, each group written in turn.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// A `border` shorthand value of CSS Box Model properties.
/// </summary>
internal sealed class BorderValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderValue>
{
    public const string Name = "border";

    /// <summary>
    /// Holds a TypeCodes value. It is readonly, so an instance never switches between holding
    /// explicit sides and being a global keyword.
    /// </summary>
    private readonly byte type;
    /// <summary>
    /// The style, ClipValue and OptionalValue fields form three groups of four sides. Instances
    /// made through the private type-code constructor leave all of them at their type defaults.
    /// </summary>
    private BorderStyle2 styleTop;
    private BorderStyle2 styleRight;
    private BorderStyle2 styleBottom;
    private BorderStyle2 styleLeft;
    private ClipValue widthTop;
    private ClipValue widthRight;
    private ClipValue widthBottom;
    private ClipValue widthLeft;
    private OptionalValue colorTop;
    private OptionalValue colorRight;
    private OptionalValue colorBottom;
    private OptionalValue colorLeft;

    /// <summary>
    /// Used only for the shared keyword instances, whose side fields are never set.
    /// </summary>
    private BorderValue(byte type)
    {
        this.type = type;
    }

    /// <summary>
    /// Every style is None, every ClipValue is Auto and every OptionalValue is Empty. This is
    /// exactly the state that IsDefault tests for.
    /// </summary>
    public BorderValue()
    {
        this.type = TypeCodes.Compulsory;
        this.styleTop = BorderStyle2.None;
        this.styleRight = BorderStyle2.None;
        this.styleBottom = BorderStyle2.None;
        this.styleLeft = BorderStyle2.None;
        this.widthTop = ClipValue.Auto;
        this.widthRight = ClipValue.Auto;
        this.widthBottom = ClipValue.Auto;
        this.widthLeft = ClipValue.Auto;
        this.colorTop = OptionalValue.Empty;
        this.colorRight = OptionalValue.Empty;
        this.colorBottom = OptionalValue.Empty;
        this.colorLeft = OptionalValue.Empty;
    }

    /// <summary>
    /// All three groups are checked, first for null and then for keyword state, before any field is
    /// written. A failing call therefore throws without assigning anything.
    /// </summary>
    public BorderValue(BorderStyle styles, BorderWidth widths, BorderColor colors)
    {
        if (styles == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069117686));
        if (widths == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069117689));
        if (colors == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069117668));
        if (styles.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117655), StringResolver.Resolve(-1069117733));
        if (widths.IsKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117744), StringResolver.Resolve(-1069117822));
        if (colors.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117793), StringResolver.Resolve(-1069117879));

        // Each side is unwrapped with the conversion method that its own wrapper type exposes.
        this.type = TypeCodes.Compulsory;
        this.styleTop = styles.GetTop().ToStyleKind();
        this.styleRight = styles.GetRight().ToEnumValue();
        this.styleBottom = styles.GetBottom().ToLengthUnit();
        this.styleLeft = styles.GetLeft().GetStyleKind();
        this.widthTop = widths.GetTop().GetKeyword();
        this.widthRight = widths.GetRight().GetPayload();
        this.widthBottom = widths.GetBottom().GetValue();
        this.widthLeft = widths.GetLeft().GetValue();
        this.colorTop = colors.GetTop().GetColorRaw();
        this.colorRight = colors.GetRight().GetKeyword();
        this.colorBottom = colors.GetBottom().GetValue();
        this.colorLeft = colors.GetLeft().GetRawValue();
    }

    #region Well-known values
    /// <summary>
    /// These shared instances are told apart by their type code, which equality compares.
    /// </summary>
    public static readonly BorderValue Inherit = new BorderValue(TypeCodes.Inherit);
    public static readonly BorderValue Initial = new BorderValue(TypeCodes.Initial);
    public static readonly BorderValue Unset = new BorderValue(TypeCodes.Unset);
    #endregion Well-known values

    #region ISerializable
    public string PropertyName => StringResolver.Resolve(-1069137736);
    public bool IsSerializable => false;
    public ValueKind Kind => ValueKind.Border;

    /// <summary>
    /// True only for a compulsory instance whose twelve fields all hold the parameterless
    /// constructor's values. The shared keyword instances are never default, because their type
    /// code is not zero.
    /// </summary>
    public bool IsDefault =>
        this.type == TypeCodes.Compulsory &&
        this.styleTop.IsNone() &&
        this.styleRight.IsNone() &&
        this.styleBottom.IsNone() &&
        this.styleLeft.IsNone() &&
        this.widthTop.IsAuto() &&
        this.widthRight.IsAuto() &&
        this.widthBottom.IsAuto() &&
        this.widthLeft.IsAuto() &&
        this.colorTop.IsEmpty() &&
        this.colorRight.IsEmpty() &&
        this.colorBottom.IsEmpty() &&
        this.colorLeft.IsEmpty();

    /// <summary>
    /// Depends on Inherit, Initial and Unset being the consecutive codes 1 to 3, so Compulsory (0)
    /// falls outside the range.
    /// </summary>
    public bool IsGlobalKeyword => this.type >= TypeCodes.Inherit && this.type <= TypeCodes.Unset;

    /// <summary>
    /// Each getter builds a fresh wrapper from the stored field. Each setter throws
    /// ArgumentException and leaves the field unchanged when the guard property it tests on the
    /// incoming value is true; otherwise it stores the unwrapped value.
    /// </summary>
    public BorderTopStyle GetTopStyle() => BorderTopStyle.FromStyleKind(this.styleTop);
    public void SetTopStyle(BorderTopStyle value)
    {
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069117850));
        this.styleTop = value.ToStyleKind();
    }

    public BorderRightStyle GetRightStyle() => BorderRightStyle.FromKeyword(this.styleRight);
    public void SetRightStyle(BorderRightStyle value)
    {
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069117837));
        this.styleRight = value.ToEnumValue();
    }

    public BorderBottomStyle GetBottomStyle() => BorderBottomStyle.FromLength(this.styleBottom);
    public void SetBottomStyle(BorderBottomStyle value)
    {
        if (value.IsKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069117944));
        this.styleBottom = value.ToLengthUnit();
    }

    public BorderLeftStyle GetLeftStyle() => BorderLeftStyle.FromStyleKind(this.styleLeft);
    public void SetLeftStyle(BorderLeftStyle value)
    {
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069117947));
        this.styleLeft = value.GetStyleKind();
    }

    /// <summary>
    /// From here, the getter and setter pairs work on the ClipValue fields through the four width
    /// wrapper types.
    /// </summary>
    public BorderTopWidth GetTopColor() => BorderTopWidth.FromKeyword(this.widthTop);
    public void SetTopColor(BorderTopWidth value)
    {
        if (value.HasNumericValue)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069117934));
        this.widthTop = value.GetKeyword();
    }

    public BorderRightWidth GetRightColor() => BorderRightWidth.FromValue(this.widthRight);
    public void SetRightColor(BorderRightWidth value)
    {
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069117905));
        this.widthRight = value.GetPayload();
    }

    public BorderBottomWidth GetBottomColor() => BorderBottomWidth.FromValue(this.widthBottom);
    public void SetBottomColor(BorderBottomWidth value)
    {
        if (value.IsExplicit)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069117916));
        this.widthBottom = value.GetValue();
    }

    public BorderLeftWidth GetLeftColor() => BorderLeftWidth.FromValue(this.widthLeft);
    public void SetLeftColor(BorderLeftWidth value)
    {
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069117903));
        this.widthLeft = value.GetValue();
    }

    /// <summary>
    /// From here, the getter and setter pairs work on the OptionalValue fields through the four
    /// color wrapper types.
    /// </summary>
    public BorderTopColorValue GetTopWidth() => BorderTopColorValue.FromColor(this.colorTop);
    public void SetTopWidth(BorderTopColorValue value)
    {
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069121074));
        this.colorTop = value.GetColorRaw();
    }

    public BorderRightColor GetRightWidth() => BorderRightColor.FromKeyword(this.colorRight);
    public void SetRightWidth(BorderRightColor value)
    {
        if (value.IsKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069121061));
        this.colorRight = value.GetKeyword();
    }

    public BorderColor2 GetBottomWidth() => BorderColor2.FromValue(this.colorBottom);
    public void SetBottomWidth(BorderColor2 value)
    {
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069121072));
        this.colorBottom = value.GetValue();
    }

    public BorderLeftColor GetLeftWidth() => BorderLeftColor.FromValue(this.colorLeft);
    public void SetLeftWidth(BorderLeftColor value)
    {
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069121043));
        this.colorLeft = value.GetRawValue();
    }

    /// <summary>
    /// A new group object is built from the current fields on each call. SetStyles is the path that
    /// writes a group back.
    /// </summary>
    public BorderStyle GetStyles() =>
        new BorderStyle(this.styleTop, this.styleRight, this.styleBottom, this.styleLeft);

    /// <summary>
    /// Null and keyword groups are rejected before any of the four fields changes.
    /// </summary>
    public void SetStyles(BorderStyle value)
    {
        if (value == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069121030));
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069121033));
        this.styleTop = value.GetTop().ToStyleKind();
        this.styleRight = value.GetRight().ToEnumValue();
        this.styleBottom = value.GetBottom().ToLengthUnit();
        this.styleLeft = value.GetLeft().GetStyleKind();
    }

    /// <summary>
    /// Builds a BorderWidth from the four ClipValue fields; SetColors unwraps one back into them.
    /// </summary>
    public BorderWidth GetColors() =>
        new BorderWidth(this.widthTop, this.widthRight, this.widthBottom, this.widthLeft);

    public void SetColors(BorderWidth value)
    {
        if (value == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069121140));
        if (value.IsKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069121127));
        this.widthTop = value.GetTop().GetKeyword();
        this.widthRight = value.GetRight().GetPayload();
        this.widthBottom = value.GetBottom().GetValue();
        this.widthLeft = value.GetLeft().GetValue();
    }

    /// <summary>
    /// Builds a BorderColor from the four OptionalValue fields; SetWidths unwraps one back into
    /// them.
    /// </summary>
    public BorderColor GetWidths() =>
        new BorderColor(this.colorTop, this.colorRight, this.colorBottom, this.colorLeft);

    public void SetWidths(BorderColor value)
    {
        if (value == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069121130));
        if (value.IsGlobalKeyword)
            throw new ArgumentException(StringResolver.Resolve(-1069117882), StringResolver.Resolve(-1069121117));
        this.colorTop = value.GetTop().GetColorRaw();
        this.colorRight = value.GetRight().GetKeyword();
        this.colorBottom = value.GetBottom().GetValue();
        this.colorLeft = value.GetLeft().GetRawValue();
    }

    /// <summary>
    /// Each uniformity check passes the four fields of one group to ValueValidator2.AllEqual.
    /// AreStylesUniform covers the styles, AreColorsUniform covers the ClipValue fields and
    /// AreWidthsUniform covers the OptionalValue fields.
    /// </summary>
    public bool AreStylesUniform() =>
        ValueValidator2.AllEqual(new[] { this.styleTop, this.styleRight, this.styleBottom, this.styleLeft });

    public bool AreColorsUniform() =>
        ValueValidator2.AllEqual(new[] { this.widthTop, this.widthRight, this.widthBottom, this.widthLeft });

    public bool AreWidthsUniform() =>
        ValueValidator2.AllEqual(new[] { this.colorTop, this.colorRight, this.colorBottom, this.colorLeft });
    #endregion ISerializable

    #region Side accessors
    /// <summary>
    /// IndexerName gives the indexer the CLR property name BorderItem. The indexer reads and writes
    /// only the style fields and leaves the ClipValue and OptionalValue fields untouched.
    /// </summary>
    [IndexerName("BorderItem")]
    public BorderStyle2 this[Side side]
    {
        get
        {
            switch (side)
            {
                case Side.Top: return this.styleTop;
                case Side.Right: return this.styleRight;
                case Side.Bottom: return this.styleBottom;
                case Side.Left: return this.styleLeft;
                // A Side value outside the four named members throws InvalidEnumArgumentException
                // in both the getter and the setter.
                default: throw new InvalidEnumArgumentException(
                    StringResolver.Resolve(-1069062327), (int)side, side.GetType());
            }
        }
        // The setter takes a BorderStyle2 directly, so it bypasses the guard checks that the typed
        // style setters apply.
        set
        {
            switch (side)
            {
                case Side.Top: this.styleTop = value; break;
                case Side.Right: this.styleRight = value; break;
                case Side.Bottom: this.styleBottom = value; break;
                case Side.Left: this.styleLeft = value; break;
                default: throw new InvalidEnumArgumentException(
                    StringResolver.Resolve(-1069062327), (int)side, side.GetType());
            }
        }
    }

    /// <summary>
    /// A side is counted only when its style is neither None nor Hidden. For example, a top style
    /// of Hidden and a left style of None add no flags.
    /// </summary>
    public SideFlags GetSideFlags()
    {
        SideFlags definedSides = SideFlags.None;
        if (this.styleTop != BorderStyle2.None && this.styleTop != BorderStyle2.Hidden)
            definedSides += SideFlags.Top;
        if (this.styleRight != BorderStyle2.None && this.styleRight != BorderStyle2.Hidden)
            definedSides += SideFlags.Right;
        if (this.styleBottom != BorderStyle2.None && this.styleBottom != BorderStyle2.Hidden)
            definedSides += SideFlags.Bottom;
        if (this.styleLeft != BorderStyle2.None && this.styleLeft != BorderStyle2.Hidden)
            definedSides += SideFlags.Left;
        return definedSides;
    }

    /// <summary>
    /// True when GetSideFlags counted at least one side.
    /// </summary>
    public bool HasAnySide() => GetSideFlags().Count() > 0;

    /// <summary>
    /// These treat only None as unset, so a Hidden side counts as set here even though GetSideFlags
    /// skips it. The one-side tests in CssText and SerializeTo use these methods.
    /// </summary>
    public bool IsTopSet() => this.styleTop != BorderStyle2.None;
    public bool IsRightSet() => this.styleRight != BorderStyle2.None;
    public bool IsBottomSet() => this.styleBottom != BorderStyle2.None;
    public bool IsLeftSet() => this.styleLeft != BorderStyle2.None;
    #endregion Side accessors

    #region Accessors to values for Source Editing
    /// <summary>
    /// Each Build method combines one side's style getter, the getter for its ClipValue field and a
    /// wrapper made from its OptionalValue field. The result is used to write that side as its own
    /// declaration.
    /// </summary>
    public TopBorder BuildTopSide() =>
        new TopBorder(this.GetTopStyle(), this.GetTopColor(), BorderTopColorValue.FromColor(this.colorTop));

    public BorderRightDeclaration BuildRightSide() =>
        new BorderRightDeclaration(this.GetRightStyle(), this.GetRightColor(), BorderRightColor.FromKeyword(this.colorRight));

    public BorderBottomDeclaration BuildBottomSide() =>
        new BorderBottomDeclaration(this.GetBottomStyle(), this.GetBottomColor(), BorderColor2.FromValue(this.colorBottom));

    public BorderLeftValue BuildLeftSide() =>
        new BorderLeftValue(this.GetLeftStyle(), this.GetLeftColor(), BorderLeftColor.FromValue(this.colorLeft));

    /// <summary>
    /// Returns all three fields of one side to the parameterless constructor's values. A Side value
    /// outside the four cases matches no branch and changes nothing, whereas the indexer throws for
    /// such a value.
    /// </summary>
    public void ResetSide(Side side)
    {
        switch (side)
        {
            case Side.Top:
                this.styleTop = BorderStyle2.None;
                this.widthTop = ClipValue.Auto;
                this.colorTop = OptionalValue.Empty;
                break;
            case Side.Right:
                this.styleRight = BorderStyle2.None;
                this.widthRight = ClipValue.Auto;
                this.colorRight = OptionalValue.Empty;
                break;
            case Side.Bottom:
                this.styleBottom = BorderStyle2.None;
                this.widthBottom = ClipValue.Auto;
                this.colorBottom = OptionalValue.Empty;
                break;
            case Side.Left:
                this.styleLeft = BorderStyle2.None;
                this.widthLeft = ClipValue.Auto;
                this.colorLeft = OptionalValue.Empty;
                break;
        }
    }
    #endregion Accessors to values for Source Editing

    #region IToken
    public string CssText
    {
        get
        {
            // Keyword instances return fixed text without reading any side field.
            switch (this.type)
            {
                case TypeCodes.Inherit: return StringResolver.Resolve(-1069031508);
                case TypeCodes.Initial: return StringResolver.Resolve(-1069031580);
                case TypeCodes.Unset: return StringResolver.Resolve(-1069031620);
            }

            // When all three groups are uniform, the CssText of the three groups is placed into
            // one format template, in this argument order.
            if (this.AreWidthsUniform() && this.AreStylesUniform() && this.AreColorsUniform())
            {
                return String.Format(
                    StringResolver.Resolve(-1069121096),
                    this.GetColors().CssText,
                    this.GetStyles().CssText,
                    this.GetWidths().CssText);
            }

            // Exactly one side set gives a resolved prefix followed by that side's CssText. For
            // example, if only the bottom style is not None, the bottom branch is taken.
            if (IsTopSet() && !IsRightSet() && !IsBottomSet() && !IsLeftSet())
                return StringResolver.Resolve(-1069121202) + this.BuildTopSide().CssText;
            if (!IsTopSet() && IsRightSet() && !IsBottomSet() && !IsLeftSet())
                return StringResolver.Resolve(-1069121197) + this.BuildRightSide().CssText;
            if (!IsTopSet() && !IsRightSet() && IsBottomSet() && !IsLeftSet())
                return StringResolver.Resolve(-1069121178) + this.BuildBottomSide().CssText;
            if (!IsTopSet() && !IsRightSet() && !IsBottomSet() && IsLeftSet())
                return StringResolver.Resolve(-1069121272) + this.BuildLeftSide().CssText;

            // Any other mix, such as two sides set with differing values, throws
            // InvalidOperationException. SerializeTo instead has a fallback branch for that case.
            throw new InvalidOperationException(StringResolver.Resolve(-1069121252));
        }
    }

    /// <summary>
    /// Gathers the output of SerializeTo into a string through a StringWriter over a StringBuilder.
    /// The builder stays readable after the writer is disposed.
    /// </summary>
    public string Serialize(ISerializationOptions options)
    {
        var sb = new StringBuilder();
        using (var writer = new StringWriter(sb))
        {
            this.SerializeTo(options, writer);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Uses the same branch order as CssText. The keyword and uniform branches only set value,
    /// which is written once as an attribute at the end. The one-side and fallback branches write
    /// directly and leave value null, so that final write is skipped.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        string value;
        if (this.type == TypeCodes.Inherit)
        {
            value = StringResolver.Resolve(-1069031508);
        }
        else if (this.type == TypeCodes.Initial)
        {
            value = StringResolver.Resolve(-1069031580);
        }
        else if (this.type == TypeCodes.Unset)
        {
            value = StringResolver.Resolve(-1069031620);
        }
        else if (this.AreWidthsUniform() && this.AreStylesUniform() && this.AreColorsUniform())
        {
            // Uses a different template from CssText. The third argument is empty when the group
            // returned by GetWidths reports AreAllSidesSet; otherwise it is a resolved prefix
            // followed by that group's CssText.
            value = String.Format(
                StringResolver.Resolve(-1069121306),
                this.GetColors().CssText,
                this.GetStyles().CssText,
                this.GetWidths().AreAllSidesSet() ? String.Empty : StringResolver.Resolve(-1069069169) + this.GetWidths().CssText);
        }
        else if (IsTopSet() && !IsRightSet() && !IsBottomSet() && !IsLeftSet())
        {
            this.BuildTopSide().SerializeTo(options, writer);
            value = null;
        }
        else if (!IsTopSet() && IsRightSet() && !IsBottomSet() && !IsLeftSet())
        {
            this.BuildRightSide().SerializeTo(options, writer);
            value = null;
        }
        else if (!IsTopSet() && !IsRightSet() && IsBottomSet() && !IsLeftSet())
        {
            this.BuildBottomSide().SerializeTo(options, writer);
            value = null;
        }
        else if (!IsTopSet() && !IsRightSet() && !IsBottomSet() && IsLeftSet())
        {
            this.BuildLeftSide().SerializeTo(options, writer);
            value = null;
        }
        else
        {
            // The fallback writes the groups in turn. The GetWidths group is written only when it
            // is neither all sides set nor default.
            this.GetColors().SerializeTo(options, writer);
            this.GetStyles().SerializeTo(options, writer);
            if (!this.GetWidths().AreAllSidesSet() && !this.GetWidths().IsDefault)
                this.GetWidths().SerializeTo(options, writer);
            value = null;
        }

        // Only the keyword and uniform branches arrive here with text to write.
        if (value != null)
            MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069137736), value, options, writer);
    }
    #endregion IToken

    #region Equality members
    /// <summary>
    /// Compares the type code and the twelve side fields.
    /// </summary>
    private static bool EqualsCore(BorderValue left, BorderValue right)
    {
        // The same instance, including two nulls, is equal before any field is read, and a single
        // null is unequal. The == and != operators therefore accept null operands.
        if (ReferenceEquals(left, right)) return true;
        if (ReferenceEquals(right, null)) return false;
        if (ReferenceEquals(left, null)) return false;
        return left.type == right.type &&
            left.styleTop == right.styleTop &&
            left.styleRight == right.styleRight &&
            left.styleBottom == right.styleBottom &&
            left.styleLeft == right.styleLeft &&
            left.widthTop == right.widthTop &&
            left.widthRight == right.widthRight &&
            left.widthBottom == right.widthBottom &&
            left.widthLeft == right.widthLeft &&
            left.colorTop == right.colorTop &&
            left.colorRight == right.colorRight &&
            left.colorBottom == right.colorBottom &&
            left.colorLeft == right.colorLeft;
    }

    public bool Equals(BorderValue other) => EqualsCore(this, other);
    /// <summary>
    /// Routes through Equals(object), so an IOptionalValue of another type compares unequal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => this.Equals((object)other);
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        // The as-cast yields null for any other type, which EqualsCore reports as unequal because
        // this is not null.
        BorderValue other = obj as BorderValue;
        return EqualsCore(this, other);
    }

    public static bool operator ==(BorderValue left, BorderValue right) => EqualsCore(left, right);
    public static bool operator !=(BorderValue left, BorderValue right) => !EqualsCore(left, right);
    #endregion Equality members

    #region Constants
    /// <summary>
    /// Compulsory (0) marks an instance with explicit side values. Codes 1 to 3 form the contiguous
    /// range that IsGlobalKeyword checks.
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
