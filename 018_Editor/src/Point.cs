using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Pair of horizontal and vertical lengths
/// </summary>
internal struct Point : IEquatable<Point>, IDefaultValue, IEquatable<IDefaultValue>
{
    /// <summary>
    /// Horizontal length
    /// </summary>
    private readonly Length horizontal;

    /// <summary>
    /// Vertical length
    /// </summary>
    private readonly Length vertical;

    /// <summary>
    /// Initializes a new instance of the <see cref="Point"/> struct.
    /// </summary>
    /// <param name="val0">The horizontal length.</param>
    /// <param name="val1">The vertical length.</param>
    private Point(Length val0, Length val1)
    {
        horizontal = val0;
        vertical = val1;
    }

    /// <summary>
    /// Zero value
    /// </summary>
    public static readonly Point Zero = new Point(Length.UnitlessZero, Length.UnitlessZero);

    /// <summary>
    /// Gets horizontal length
    /// </summary>
    /// <returns>Horizontal length</returns>
    public Length Horizontal()
    {
        return horizontal;
    }

    /// <summary>
    /// Gets vertical length
    /// </summary>
    /// <returns>Vertical length</returns>
    public Length Vertical()
    {
        return vertical;
    }

    /// <summary>
    /// Gets if this value is the default value that is set when the CSS property is not present at all.
    /// </summary>
    public bool IsDefault
    {
        // Only unitless zeros count as default. A zero with a unit does not.
        get { return horizontal.IsUnitlessZero && vertical.IsUnitlessZero; }
    }

    /// <summary>
    /// Serializes this value so that it parses back to the same value,
    /// even if the library changes its default values.
    /// </summary>
    /// <returns>The serialization</returns>
    public string SerializeDefault()
    {
        return horizontal.SerializeDefault() + " " + vertical.SerializeDefault();
    }

    /// <summary>
    /// Checks whether this instance and a specified object are the same type and represent the same value
    /// </summary>
    /// <param name="another">The other instance to check</param>
    /// <returns>Returns the check</returns>
    public bool Equals(Point another)
    {
        if (!horizontal.Equals(another.horizontal))
        {
            return false;
        }

        return vertical.Equals(another.vertical);
    }

    /// <summary>
    /// Checks whether this instance and a specified object are the same type and represent the same value
    /// </summary>
    /// <param name="another">The other instance to check</param>
    /// <returns>Returns the check</returns>
    public bool Equals(IDefaultValue another)
    {
        if (another == null)
        {
            return false;
        }
        return another is Point && Equals((Point)another);
    }

    /// <summary>
    /// Checks whether this instance and a specified object are the same type and represent the same value
    /// </summary>
    /// <param name="another">The other object to check (can be null)</param>
    /// <returns>Returns <c>true</c> if the compared object is this same value, otherwise <c>false</c></returns>
    public override bool Equals(object another)
    {
        if (another == null) return false;

        return another is Point && Equals((Point)another);
    }

    /// <summary>
    /// Returns a hash code for this instance
    /// </summary>
    /// <returns>A 32-bit signed integer hash code</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // The multiplier 397 makes swapped pairs hash differently. unchecked lets the product
            // wrap instead of throwing.
            return (horizontal.GetHashCode() * 397) ^ (vertical.GetHashCode());
        }
    }

    /// <summary>
    /// Checks for equality of the struct
    /// </summary>
    /// <param name="left">The left operand</param>
    /// <param name="right">The right operand</param>
    /// <returns>The result of operator ==.</returns>
    public static bool operator ==(Point left, Point right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Checks for inequality
    /// </summary>
    /// <param name="left">The left operand</param>
    /// <param name="right">The right operand</param>
    /// <returns>The result of operator !=.</returns>
    public static bool operator !=(Point left, Point right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Creates new instance of the value
    /// </summary>
    /// <param name="val0">The horizontal length</param>
    /// <param name="val1">The vertical length</param>
    /// <returns>New instance of the value</returns>
    public static Point Create(Length val0, Length val1)
    {
        // The only unitless length accepted is zero. Create is the public path, so every Point
        // keeps this rule.
        if (val0.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException("val0", val0, "Unit-less non-zero border radius not accepted");
        }
        if (val1.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException("val1", val1, "Unit-less non-zero border radius not accepted");
        }

        return new Point(val0, val1);
    }
}
