/*
 * Models the tab-size property as a wrapped Length. The Length is a unitless integer, a
 * non-negative length with a unit other than percent, or one of three negative unitless sentinels
 * that stand for keywords. FromInteger and FromLength check their input, and ValueText chooses the
 * text form. The serializers write that text as a tab-size attribute through MarkupWriter.
 * Equality and hashing defer to the wrapped Length.
 */
using System;
using System.Globalization;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct TabSize : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<TabSize>
{
    public const string Name = "tab-size";

    /// <summary>
    /// Neither FromInteger nor FromLength can produce a negative unitless value, so -1, -2 and -3
    /// are free to mark the three keyword states.
    /// </summary>
    private static readonly Length lengthTabSizeSpaceShow = Length.FromValueWithUnit(-1, Length.Unit.Unitless);

    private static readonly Length lengthTabSizeSpaceCollapse = Length.FromValueWithUnit(-2, Length.Unit.Unitless);

    private static readonly Length lengthTabSizeLineCollapse = Length.FromValueWithUnit(-3, Length.Unit.Unitless);

    public static readonly TabSize Unset = default;

    public static readonly TabSize MinusOne = new TabSize(lengthTabSizeSpaceShow);

    public static readonly TabSize MinusTwo = new TabSize(lengthTabSizeSpaceCollapse);

    public static readonly TabSize MinusThree = new TabSize(lengthTabSizeLineCollapse);

    private readonly Length value;

    private TabSize(Length value)
    {
        this.value = value;
    }

    public string PropertyName => Name;

    public bool IsSerializable => true;

    public ValueKind Kind => ValueKind.ApplyToElement;

    public bool IsDefault => value.IsDefault;

    /// <summary>
    /// The sentinels are excluded from both IsUnitless and HasUnit, so neither ToInteger nor
    /// ToLength accepts a keyword state.
    /// </summary>
    public bool IsSpecial => value == lengthTabSizeSpaceShow 
        || value == lengthTabSizeSpaceCollapse 
        || value == lengthTabSizeLineCollapse;

    public bool IsUnitless()
    {
        if (this.IsSpecial)
        {
            return false;
        }

        return this.value.UnitType == Length.Unit.Unitless;
    }

    /// <summary>
    /// Gets a value that indicates whether the value of this instance is a valid CSS dimension.
    /// However, you must not submit a <em>percent</em> value to the <see cref="FromLength"/> method.
    /// </summary>
    public bool HasUnit()
    {
        if (this.IsSpecial)
        {
            return false;
        }

        return this.value.UnitType != Length.Unit.Unitless;
    }

    /// <exception cref="InvalidOperationException"><see cref="IsUnitless"/> isn't <see langword="true"/>.</exception>
    public int ToInteger()
    {
        if (!IsUnitless())
        {
            throw new InvalidOperationException(StringResolver.GetString(-1069108685));
        }

        // Undoes the swap made by FromInteger: a stored 8 reports 0, and a value whose IsDefault
        // holds reports 8. For example, FromInteger(0) stores 8 and reads back as 0.
        return IsDefault ? 8 : (value.IntegerValue == 8 ? 0 : value.IntegerValue);
    }

    /// <exception cref="InvalidOperationException"><see cref="HasUnit"/> isn't <see langword="true"/>.</exception>
    public Length ToLength()
    {
        if (!HasUnit())
        {
            throw new InvalidOperationException(StringResolver.GetString(-1069107797));
        }

        return value;
    }

    /// <summary>
    /// The keyword sentinels are checked first. Integers go through ToInteger, so the 0/8 swap is
    /// reversed in the output. A value that is none of these throws.
    /// </summary>
    public string ValueText => value == lengthTabSizeSpaceShow ? StringResolver.GetString(-1069031508)
        : value == lengthTabSizeSpaceCollapse ? StringResolver.GetString(-1069031580)
        : value == lengthTabSizeLineCollapse ? StringResolver.GetString(-1069031620)
        : this.IsUnitless() ? this.ToInteger().ToString(CultureInfo.InvariantCulture)
        : this.HasUnit() ? value.SerializeDefault()
        : throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The {0} is neither an integer, a supported length nor a supported keyword.", value.SerializeDefault()));

    public string Serialize(ISerializationOptions options)
    {
        // The attribute name is always tab-size; the value text comes from ValueText, which can
        // throw for an unsupported value.
        return MarkupWriter.SerializeAttribute(Name, ValueText, options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(Name, ValueText, options, writer);
    }

    public bool Equals(TabSize obj)
    {
        return value == obj.value;
    }
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue obj)
    {
        // Boxing sends the call through Equals(object), which matches only another TabSize.
        return this.Equals((object)obj);
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
        return obj is TabSize tabsize ? this.Equals(tabsize) : false;
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }

    public static bool operator ==(TabSize lhs, TabSize rhs)
    {
        return lhs.Equals(rhs);
    }

    public static bool operator !=(TabSize lhs, TabSize rhs)
    {
        return !lhs.Equals(rhs);
    }

    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is less than zero.</exception>
    public static TabSize FromInteger(int value)
    {
        if (value < 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069107955), value, StringResolver.GetString(-1069107942));
        }

        // 0 and 8 are stored swapped: FromInteger(0) holds 8 and FromInteger(8) holds 0, and
        // ToInteger reverses this.
        if (value == 0)
        {
            return new TabSize(Length.FromValueWithUnit(8, Length.Unit.Unitless));
        }

        return value == 8 ? new TabSize(Length.FromValueWithUnit(0, Length.Unit.Unitless))
            : new TabSize(Length.FromValueWithUnit(value, Length.Unit.Unitless));
    }

    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is negative, percentage or unitless.</exception>
    public static TabSize FromLength(Length value)
    {
        if (value.IsNegative)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069107918), value, StringResolver.GetString(-1069108017));
        }

        // Unitless values belong to FromInteger, so this path keeps only non-negative lengths with
        // a real unit other than percent.
        if (value.UnitType is Length.Unit.Unitless)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069108000), value, StringResolver.GetString(-1069107971));
        }

        if (value.UnitType == Length.Unit.Percent)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069108075), value, StringResolver.GetString(-1069108062));
        }

        return new TabSize(value);
    }
}
