/*
 * Represents a two-axis position as a horizontal and a vertical Length, plus a flag byte that
 * records whether each axis is measured from its far edge (right, bottom). Create is the
 * validating entry point. It rejects unitless nonzero offsets, rewrites percentage and
 * unitless-zero offsets measured from the right or bottom into left/top percentages, packs any
 * remaining far-edge directions into the flags, and returns the shared Zero instance for the
 * origin. FromSides, FromSidesWithLengths and FromSide turn edge enums into Create calls, while
 * FromKeywords and FromKeyword map keyword strings straight to left/top percentages. Equality,
 * hashing and serialization treat every value for which IsDefault holds as one value.
 */
using System;
using System.ComponentModel;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using Css = GalnoRas.Editor.HtmlCss.Css;

/// <summary>
/// Instances come from the private constructor, reached either through Create, which validates and
/// normalizes, or directly from the keyword factories, which always pass left/top flags.
/// </summary>
internal struct BackgroundPosition2 : IEquatable<BackgroundPosition2>, IDefaultValue, IEquatable<IDefaultValue>
{
    /// <summary>
    /// Its members are 0 and 1, which do not match the flag bits: right-to-left is stored as flag
    /// value 2, so Create maps this enum to flags explicitly instead of casting it.
    /// </summary>
    internal enum HorizontalDirection : int
    {
        FromLeftToRight,
        FromRightToLeft,
    }

    /// <summary>
    /// Backed by byte so that Create can cast it and compare it with the byte flag constants; here
    /// the enum values 0 and 1 equal the stored bit values.
    /// </summary>
    internal enum VerticalDirection : byte
    {
        FromTopToBottom,
        FromBottomToTop
    }

    // Offsets and flags

    // Position start
    private const byte KBegin = 0;

    // Horizontal direction is from left to right
    private const byte FromLeftToRight = 0;
    // Horizontal direction is from right to left
    private const byte FromRightToLeft = 2;

    // Vertical direction is from top to bottom
    private const byte FromTopToBottom = 0;
    // Vertical direction is from bottom to top
    private const byte FromBottomToTop = 1;


    // Readonly fields

    public static readonly BackgroundPosition2 Zero =
        new BackgroundPosition2(KBegin, Length.UnitlessZero, Length.UnitlessZero);


    // Internal fields

    private readonly byte _flags;
    /// <summary>
    /// Horizontal offset, paired with the horizontal direction in Create and reported by
    /// GetHorizontalLength.
    /// </summary>
    private readonly Length _offsetFrom;
    /// <summary>
    /// Vertical offset, paired with the vertical direction in Create and reported by
    /// GetVerticalLength.
    /// </summary>
    private readonly Length _offsetTo;


    // Constructors

    private BackgroundPosition2(byte flags, Length offsetFrom, Length offsetTo)
    {
        // Stores the arguments as given with no checks, so callers choose the flag combination;
        // the keyword factories pass 0 with offsets already in left/top form.
        _flags = flags;
        _offsetFrom = offsetFrom;
        _offsetTo = offsetTo;
    }

    /// <summary>
    /// Validates and normalizes a position given as a direction plus an offset on each axis. Only
    /// percentages and unitless zero can be flipped to the left/top form, so lengths in other units
    /// keep their right or bottom direction in the flags.
    /// </summary>
    public static BackgroundPosition2 Create(
            HorizontalDirection type,
            Length offsetFrom,
            VerticalDirection axis,
            Length offsetTo)
    {
        // Do basic arguments check
        if (!Enum.IsDefined(typeof(HorizontalDirection), type))
            throw new InvalidEnumArgumentException(nameof(type), (Int32)type, type.GetType());

        // The same check for the vertical enum, whose underlying type is byte, hence the Byte cast
        // for the exception's value.
        if (!Enum.IsDefined(typeof(VerticalDirection), axis))
            throw new InvalidEnumArgumentException(nameof(axis), (Byte)axis, axis.GetType());


        // Only a unitless nonzero number is rejected; percentages, unitless zero and lengths with
        // other units pass on to normalization.
        if (offsetFrom.IsUnitlessNonZero)
            throw new ArgumentOutOfRangeException(nameof(offsetFrom), offsetFrom, $"{nameof(offsetFrom)} must be a percentage or unitless zero.");

        // The same rule for the vertical offset.
        if (offsetTo.IsUnitlessNonZero)
            throw new ArgumentOutOfRangeException(nameof(offsetTo), offsetTo, $"{nameof(offsetTo)} must be a percentage or unitless zero.");


        // Normalize values to one of four allowed "direction" cases

        Length normalizedOffsetFrom = offsetFrom;
        // Start from the inputs; each block below rewrites at most one axis and leaves the other
        // untouched.
        Length normalizedOffsetTo = offsetTo;
        var normalizedType = type;
        var normalizedAxis = axis;

        // Case (From right, ...)

        if (type == BackgroundPosition2.HorizontalDirection.FromRightToLeft && offsetFrom.UnitType == Length.Unit.Percent)
        {
            // Measuring p% from the right equals measuring (100 - p)% from the left. For example,
            // right 25% becomes left 75%, and right 120% becomes left -20%.
            normalizedType = BackgroundPosition2.HorizontalDirection.FromLeftToRight;
            // Integer percentages go through integer subtraction and the integer overload; all
            // others go through the float one.
            if (offsetFrom.IsInteger)
                normalizedOffsetFrom = Length.FromValueWithUnit(100 - offsetFrom.IntegerValue, Length.Unit.Percent);
            else
                normalizedOffsetFrom = Length.FromValueWithUnit(100 - offsetFrom.FloatValue, Length.Unit.Percent);
        }

        // A unitless zero from the right is the right edge itself, that is, 100% from the left.
        // The test reads the original arguments, not the values rewritten above.
        if (type == HorizontalDirection.FromRightToLeft && offsetFrom.IsUnitlessZero)
        {
            normalizedType = HorizontalDirection.FromLeftToRight;
            normalizedOffsetFrom = Length.OneHundredPercents;
        }


        // Case (From bottom, ...)

        if (axis == BackgroundPosition2.VerticalDirection.FromBottomToTop && offsetTo.UnitType == Length.Unit.Percent)
        {
            // The same flip on the vertical axis: bottom 10% becomes top 90%.
            normalizedAxis = BackgroundPosition2.VerticalDirection.FromTopToBottom;
            if (offsetTo.IsInteger)
                normalizedOffsetTo = Length.FromValueWithUnit(100 - offsetTo.IntegerValue, Length.Unit.Percent);
            else
                normalizedOffsetTo = Length.FromValueWithUnit(100 - offsetTo.FloatValue, Length.Unit.Percent);
        }

        // A unitless zero from the bottom is the bottom edge, stored as top 100%.
        if (axis == VerticalDirection.FromBottomToTop && offsetTo.IsUnitlessZero)
        {
            normalizedAxis = VerticalDirection.FromTopToBottom;
            normalizedOffsetTo = Length.OneHundredPercents;
        }

        // Case (From left, from top) is BackgroundPosition2.HorizontalDirection.FromLeftToRight and BackgroundPosition2.VerticalDirection.FromTopToBottom
        // Case (From left, from bottom) is BackgroundPosition2.HorizontalDirection.FromLeftToRight and BackgroundPosition2.VerticalDirection.FromBottomToTop
        // Case (From right, from top) is BackgroundPosition2.HorizontalDirection.FromRightToLeft and BackgroundPosition2.VerticalDirection.FromTopToBottom
        // Case (From right, from bottom) is BackgroundPosition2.HorizontalDirection.FromRightToLeft and BackgroundPosition2.VerticalDirection.FromBottomToTop

#pragma warning disable SA1118 // Parameter must not span multiple lines

        Byte calculatedFlags =
            (normalizedType == HorizontalDirection.FromLeftToRight && (Byte)normalizedAxis == BackgroundPosition2.FromTopToBottom)
                ? (Byte)BackgroundPosition2.KBegin
                : (normalizedType == HorizontalDirection.FromLeftToRight && normalizedAxis == BackgroundPosition2.VerticalDirection.FromBottomToTop)
                    ? (Byte)(BackgroundPosition2.KBegin | BackgroundPosition2.FromBottomToTop)
                    : (normalizedType == BackgroundPosition2.HorizontalDirection.FromRightToLeft && (Byte)normalizedAxis == BackgroundPosition2.FromTopToBottom)
                        ? (Byte)BackgroundPosition2.FromRightToLeft
                        : (normalizedType == BackgroundPosition2.HorizontalDirection.FromRightToLeft && normalizedAxis == BackgroundPosition2.VerticalDirection.FromBottomToTop)
                            ? (Byte)(BackgroundPosition2.FromRightToLeft | BackgroundPosition2.FromBottomToTop)
                            : throw new InvalidOperationException($"Invalid combination of gradient type ({type}) and axis ({axis}).");

#pragma warning restore SA1118 // Parameter must not span multiple lines


        // Optimization
        if (normalizedType == BackgroundPosition2.HorizontalDirection.FromLeftToRight && (Byte)normalizedAxis == BackgroundPosition2.FromTopToBottom
            && (normalizedOffsetFrom == Length.ZeroPercents || normalizedOffsetFrom.IsUnitlessZero)
            && (normalizedOffsetTo == Length.ZeroPercents || normalizedOffsetTo.IsUnitlessZero))
        {
            // The origin collapses to the shared Zero instance whether its offsets arrived as 0%
            // or as unitless zero. For example, Create(right, 100%, bottom, 100%) normalizes to
            // left 0%, top 0% and lands here.
            return Zero;
        }

        // Otherwise the normalized offsets are kept, with right-to-left packed as 2 and
        // bottom-to-top as 1. For example, a right offset in a non-percentage unit with top 5%
        // keeps flags 2.
        return new BackgroundPosition2(calculatedFlags, normalizedOffsetFrom, normalizedOffsetTo);
    }


    // Internal methods

    public static BackgroundPosition2 FromSides(
                Css.DataTypes.Side from,
                Css.DataTypes.Side to)
    {
        // Do basic arguments check
        if (!Enum.IsDefined(typeof(Css.DataTypes.Side), from))
            throw new InvalidEnumArgumentException(nameof(from), (Byte)from, from.GetType());

        if (!Enum.IsDefined(typeof(Css.DataTypes.Side), to))
            throw new InvalidEnumArgumentException(nameof(to), (Byte)to, to.GetType());

        // Two equal sides name no corner, so they are rejected before the corner checks.
        if (from == to)
            throw new ArgumentException(
                $"Arguments from = {from.ToString()} and to = {from.ToString()} have same value. " +
                $"The method supports only one of four border-stops except the same one.");


        // Left to top
        if ((from == Css.DataTypes.Side.Left && to == Css.DataTypes.Side.Top)
                || (from == Css.DataTypes.Side.Top && to == Css.DataTypes.Side.Left))
        {
            // The order of the pair does not matter: Left/Top and Top/Left both give the top-left
            // corner, returned as Zero without calling Create.
            return Zero;
        }


        // Right to top
        if ((from == Css.DataTypes.Side.Right && to == Css.DataTypes.Side.Top)
                || (from == Css.DataTypes.Side.Top && to == Css.DataTypes.Side.Right))
        {
            // Top-right corner: 100% across and 0% down, already in left/top form, so Create only
            // validates it.
            return Create(HorizontalDirection.FromLeftToRight, Length.OneHundredPercents,
                VerticalDirection.FromTopToBottom, Length.ZeroPercents);
        }


        // Left to bottom
        if ((from == Css.DataTypes.Side.Left && to == Css.DataTypes.Side.Bottom)
                || (from == Css.DataTypes.Side.Bottom && to == Css.DataTypes.Side.Left))
        {
            // Bottom-left corner: 0% across and 100% down.
            return Create(HorizontalDirection.FromLeftToRight, Length.ZeroPercents,
                VerticalDirection.FromTopToBottom, Length.OneHundredPercents);
        }


        // Right to bottom
        if ((from == Css.DataTypes.Side.Right && to == Css.DataTypes.Side.Bottom)
                || (from == Css.DataTypes.Side.Bottom && to == Css.DataTypes.Side.Right))
        {
            // Bottom-right corner: 100% on both axes.
            return Create(HorizontalDirection.FromLeftToRight, Length.OneHundredPercents,
                VerticalDirection.FromTopToBottom, Length.OneHundredPercents);
        }

        // Reached for opposite sides, such as Left with Right or Top with Bottom, which share no
        // corner.
        throw new ArgumentException(
            $"Invalid values of from = {from.ToString()} and to = {to.ToString()}");
    }

    /// <summary>
    /// Unlike FromSides, order matters here: each offset belongs to the side it follows, so when
    /// the vertical side comes first, the offsets are swapped into Create's
    /// horizontal-then-vertical slots. No enum check runs first; anything unmatched falls through
    /// to the errors at the end.
    /// </summary>
    public static BackgroundPosition2 FromSidesWithLengths(
                Css.DataTypes.Side from,
                Length offsetFrom,
                Css.DataTypes.Side to,
                Length offsetTo)
    {
        // For example, (Left, 10%, Top, 20%) gives left 10%, top 20%.
        if (from == Css.DataTypes.Side.Left && to == Css.DataTypes.Side.Top)
        {
            return Create(HorizontalDirection.FromLeftToRight, offsetFrom, VerticalDirection.FromTopToBottom, offsetTo);
        }

        if (from == Css.DataTypes.Side.Top && to == Css.DataTypes.Side.Left)
        {
            // (Top, 20%, Left, 10%) is swapped into the same left 10%, top 20%.
            return Create(HorizontalDirection.FromLeftToRight, offsetTo, VerticalDirection.FromTopToBottom, offsetFrom);
        }


        if (from == Css.DataTypes.Side.Left && to == Css.DataTypes.Side.Bottom)
        {
            // Create converts a bottom percentage to its top equivalent, so (Left, 0%, Bottom,
            // 25%) becomes left 0%, top 75%.
            return Create(HorizontalDirection.FromLeftToRight, offsetFrom, VerticalDirection.FromBottomToTop, offsetTo);
        }

        if (from == Css.DataTypes.Side.Bottom && to == Css.DataTypes.Side.Left)
        {
            return Create(HorizontalDirection.FromLeftToRight, offsetTo, VerticalDirection.FromBottomToTop, offsetFrom);
        }


        if (from == Css.DataTypes.Side.Right && to == Css.DataTypes.Side.Top)
        {
            // Create normalizes (Right, 30%, Top, 0%) to left 70%, top 0%.
            return Create(HorizontalDirection.FromRightToLeft, offsetFrom, VerticalDirection.FromTopToBottom, offsetTo);
        }

        if (from == Css.DataTypes.Side.Top && to == Css.DataTypes.Side.Right)
        {
            return Create(HorizontalDirection.FromRightToLeft, offsetTo, VerticalDirection.FromTopToBottom, offsetFrom);
        }


        if (from == Css.DataTypes.Side.Right && to == Css.DataTypes.Side.Bottom)
        {
            // Both axes flip when the offsets are percentages: (Right, 10%, Bottom, 10%) becomes
            // left 90%, top 90%.
            return Create(HorizontalDirection.FromRightToLeft, offsetFrom, VerticalDirection.FromBottomToTop, offsetTo);
        }

        if (from == Css.DataTypes.Side.Bottom && to == Css.DataTypes.Side.Right)
        {
            return Create(HorizontalDirection.FromRightToLeft, offsetTo, VerticalDirection.FromBottomToTop, offsetFrom);
        }

        // Equal sides reach this point because no branch pairs a side with itself.
        if (from == to)
            throw new ArgumentException(
                $"Arguments from = {from.ToString()} and to = {from.ToString()} have same value. " +
                $"The method supports only one of four border-stops except the same one.");

        // The remaining inputs are opposite sides (Left/Right, Top/Bottom) or values outside the
        // enum.
        throw new ArgumentException($"Arguments from = {from.ToString()} and to = {to.ToString()} are combined " +
        $"incorrectly. Gradient cannot be built from = {from.ToString()} and to = {to.ToString()}");
    }

    /// <summary>
    /// Maps one side to the middle of that edge, 50% on the other axis. All four results are
    /// already in left/top form, so Create only validates them.
    /// </summary>
    public static BackgroundPosition2 FromSide(
                Css.DataTypes.Side side)
    {
        switch (side)
        {
            case Css.DataTypes.Side.Top: return Create(HorizontalDirection.FromLeftToRight,
                Length.FiftyPercents, VerticalDirection.FromTopToBottom, Length.ZeroPercents);

            case Css.DataTypes.Side.Right: return Create(HorizontalDirection.FromLeftToRight,
                Length.OneHundredPercents, VerticalDirection.FromTopToBottom, Length.FiftyPercents);

            case Css.DataTypes.Side.Bottom: return Create(HorizontalDirection.FromLeftToRight,
                Length.FiftyPercents, VerticalDirection.FromTopToBottom, Length.OneHundredPercents);

            // Left gives 0%, 50%, which is not the origin, so Create does not return Zero.
            case Css.DataTypes.Side.Left: return Create(HorizontalDirection.FromLeftToRight,
                Length.ZeroPercents, VerticalDirection.FromTopToBottom, Length.FiftyPercents);

            // Values outside the four sides are reported as an invalid enum argument.
            default:
                throw new InvalidEnumArgumentException(nameof(side), (Byte)side, side.GetType());
        }
    }

    /// <summary>
    /// Builds a value from a horizontal keyword followed by a vertical one, compared ordinally and
    /// ignoring case. The constructor is called directly, so no validation runs and the flags are
    /// always left/top. The order is fixed: a vertical keyword first, such as Top then Left,
    /// matches no branch and throws, as does a null keyword.
    /// </summary>
    public static BackgroundPosition2 FromKeywords(
        String keywordValue1,
        String keywordValue2)
    {
        // Left to top
        if (String.Equals(keywordValue1, Css.Constants.Side.Left, StringComparison.OrdinalIgnoreCase)
            && String.Equals(keywordValue2, Css.Constants.Side.Top, StringComparison.OrdinalIgnoreCase))
        {
            // Returns 0%, 0% rather than Zero. IsDefault accepts this form, so it still compares
            // equal to Zero and serializes as the default.
            return new BackgroundPosition2(FromLeftToRight, Length.ZeroPercents, Length.ZeroPercents);
        }


        // Left to center
        if (String.Equals(keywordValue1, Css.Constants.Side.Left, StringComparison.OrdinalIgnoreCase)
            && String.Equals(keywordValue2, Css.Constants.Side.Center, StringComparison.OrdinalIgnoreCase))
        {
            // Center stands for 50% on its axis.
            return new BackgroundPosition2(FromLeftToRight, Length.ZeroPercents, Length.FiftyPercents);
        }


        // Left to bottom
        if (String.Equals(keywordValue1, Css.Constants.Side.Left, StringComparison.OrdinalIgnoreCase)
            && String.Equals(keywordValue2, Css.Constants.Side.Bottom, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.ZeroPercents, Length.OneHundredPercents);
        }

        // Center to top
        if (String.Equals(keywordValue1, Css.Constants.Side.Center, StringComparison.OrdinalIgnoreCase)
            && String.Equals(keywordValue2, Css.Constants.Side.Top, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.FiftyPercents, Length.ZeroPercents);
        }

        // Center to center
        if (String.Equals(keywordValue1, Css.Constants.Side.Center, StringComparison.OrdinalIgnoreCase)
            && String.Equals(keywordValue2, Css.Constants.Side.Center, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.FiftyPercents, Length.FiftyPercents);
        }

        // Center to bottom
        if (String.Equals(keywordValue1, Css.Constants.Side.Center, StringComparison.OrdinalIgnoreCase)
            && String.Equals(keywordValue2, Css.Constants.Side.Bottom, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.FiftyPercents, Length.OneHundredPercents);
        }

        // Right to top
        if (String.Equals(keywordValue1, Css.Constants.Side.Right, StringComparison.OrdinalIgnoreCase)
            && String.Equals(keywordValue2, Css.Constants.Side.Top, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.OneHundredPercents, Length.ZeroPercents);
        }

        // Right to center
        if (String.Equals(keywordValue1, Css.Constants.Side.Right, StringComparison.OrdinalIgnoreCase)
            && String.Equals(keywordValue2, Css.Constants.Side.Center, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.OneHundredPercents, Length.FiftyPercents);
        }

        // Right to bottom
        if (String.Equals(keywordValue1, Css.Constants.Side.Right, StringComparison.OrdinalIgnoreCase)
            && String.Equals(keywordValue2, Css.Constants.Side.Bottom, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.OneHundredPercents, Length.OneHundredPercents);
        }

        // Any other pair, including reversed order or a keyword from the wrong axis, ends here.
        throw new ArgumentException($"Invalid keyword combination of border: keywordValue1 is \"{keywordValue1}\", keywordValue1 is \"{keywordValue2}\".");
    }

    /// <summary>
    /// A single side keyword places the position at the middle of that edge, and center gives 50%,
    /// 50%. As in FromKeywords, the constructor is used directly with left/top flags.
    /// </summary>
    public static BackgroundPosition2 FromKeyword(
        String keywordValue)
    {
        if (String.Equals(Css.Constants.Side.Center, keywordValue, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.FiftyPercents, Length.FiftyPercents);
        }

        if (String.Equals(Css.Constants.Side.Top, keywordValue, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.FiftyPercents, Length.ZeroPercents);
        }

        if (String.Equals(Css.Constants.Side.Right, keywordValue, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.OneHundredPercents, Length.FiftyPercents);
        }

        if (String.Equals(Css.Constants.Side.Bottom, keywordValue, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.FiftyPercents, Length.OneHundredPercents);
        }

        if (String.Equals(Css.Constants.Side.Left, keywordValue, StringComparison.OrdinalIgnoreCase))
        {
            return new BackgroundPosition2(FromLeftToRight, Length.ZeroPercents, Length.FiftyPercents);
        }

        // Unknown or null keywords throw, naming the parameter.
        throw new ArgumentException($"Invalid single keyword border value \"{keywordValue}\".", nameof(keywordValue));
    }


    // Properties 

    public Boolean IsDefault => _flags == KBegin
        && ((_offsetFrom.IsDefault && _offsetTo.IsDefault)
            || (_offsetFrom == Length.ZeroPercents && _offsetTo == Length.ZeroPercents));


    /// <summary>
    /// True for flags 2 (right, top) and 3 (right, bottom).
    /// </summary>
    public Boolean IsRightToLeft() => _flags == FromRightToLeft || _flags == (FromRightToLeft | FromBottomToTop);

    /// <summary>
    /// True for flags 1 (left, bottom) and 3 (right, bottom).
    /// </summary>
    public Boolean IsBottomToTop() => _flags == FromBottomToTop || _flags == (FromRightToLeft | FromBottomToTop);


    /// <summary>
    /// The same test as IsRightToLeft, returned as the enum.
    /// </summary>
    public BackgroundPosition2.HorizontalDirection GetHorizontalDirection() => _flags == FromRightToLeft || _flags == (FromRightToLeft | FromBottomToTop)
        ? BackgroundPosition2.HorizontalDirection.FromRightToLeft : BackgroundPosition2.HorizontalDirection.FromLeftToRight;

    /// <summary>
    /// The same test as IsBottomToTop, returned as the enum.
    /// </summary>
    public BackgroundPosition2.VerticalDirection GetVerticalDirection() => _flags == FromBottomToTop || _flags == (FromRightToLeft | FromBottomToTop)
        ? BackgroundPosition2.VerticalDirection.FromBottomToTop : BackgroundPosition2.VerticalDirection.FromTopToBottom;


    /// <summary>
    /// Whenever IsDefault holds, 0% is reported instead of the stored offset, so all default forms
    /// report one value.
    /// </summary>
    public Length GetHorizontalLength() => IsDefault ? Length.ZeroPercents : _offsetFrom;

    public Length GetVerticalLength() => IsDefault ? Length.ZeroPercents : _offsetTo;


    // Methods

    public String SerializeDefault()
    {
        // Default values serialize as the bare Left side constant, with no offsets.
        if (IsDefault)
            return Css.Constants.Side.Left;

        // The side words come only from the flags. The offsets are printed as stored, which after
        // Create means left/top percentages, unless a non-percentage length kept its right or
        // bottom direction.
        var type = IsRightToLeft() ? Css.Constants.Side.Right : Css.Constants.Side.Left;
        var axis = IsBottomToTop() ? Css.Constants.Side.Bottom : Css.Constants.Side.Top;

        // The result has the shape "to <horizontal side> <offset> <vertical side> <offset>".
        return $"to {type} {_offsetFrom.SerializeDefault()} {axis} {_offsetTo.SerializeDefault()}";
    }

    public override String ToString()
    {
        return SerializeDefault();
    }


    // Equality methods

    public static Boolean AreEquivalent(BackgroundPosition2 left, BackgroundPosition2 right)
    {
        // Default optimization
        if (left.IsDefault && right.IsDefault)
            return true;

        // Can't compare two different types
        if (left._flags != right._flags)
            return false;

        // The flags already match here, so values are equal only when both stored offsets are
        // equal under Length's == operator.
        if (left._offsetFrom == right._offsetFrom && left._offsetTo == right._offsetTo)
            return true;

        return false;
    }

    /// <summary>
    /// Routes through AreEquivalent, so two default values are equal even when their stored offsets
    /// differ.
    /// </summary>
    public bool Equals(BackgroundPosition2 other) => BackgroundPosition2.AreEquivalent(this, other);

    public bool Equals(IDefaultValue other)
    {
        if (other is null)
            return false;

        // Only a boxed BackgroundPosition2 can match; other IDefaultValue implementations give
        // false.
        return other is BackgroundPosition2 && Equals((BackgroundPosition2)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        return obj is BackgroundPosition2 && Equals((BackgroundPosition2)obj);
    }

    /// <summary>
    /// Both operators go through Equals and therefore through AreEquivalent.
    /// </summary>
    public static bool operator ==(BackgroundPosition2 left, BackgroundPosition2 right) => left.Equals(right);
    public static bool operator !=(BackgroundPosition2 left, BackgroundPosition2 right) => !left.Equals(right);


    // GetHashCode method

    public override int GetHashCode()
    {
        // Hashes the reported offsets, which map every default form to 0%, so values that Equals
        // treats as equal hash the same.
        unchecked
        {
            // The flags seed the hash; unchecked lets the multiplication by 397 wrap on overflow
            // instead of throwing in a checked context.
            int hashCode = _flags.GetHashCode();
            hashCode = (hashCode * 397) ^ GetHorizontalLength().GetHashCode();
            hashCode = (hashCode * 397) ^ GetVerticalLength().GetHashCode();

            return hashCode;
        }
    }
}
