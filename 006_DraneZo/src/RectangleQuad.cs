using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

/// <summary>
/// Holds the four side values (top, right, bottom, left) of a box.
/// </summary>
internal struct RectangleQuad : IHandleSet, IRectangleEnumerable<CssValue>, IEnumerable<CssValue>, IEquatable<RectangleQuad>
{
    private Quadruple2<CssValue> sides;

    /// <summary>
    /// Constructs a quad by replicating a single value to all sides.
    /// </summary>
    public RectangleQuad(CssValue value)
    {
        // The same value lands on every side, so a quad built from zero has top, right, bottom and
        // left all zero.
        this.sides = new Quadruple2<CssValue>(value, value, value, value);
    }

    /// <summary>
    /// Constructs a quad from the first four values of an array.
    /// </summary>
    public RectangleQuad(CssValue[] values)
    {
        // Only the first four entries are read, in top, right, bottom, left order; a shorter array
        // throws and extra entries are ignored.
        this.sides = new Quadruple2<CssValue>(values[0], values[1], values[2], values[3]);
    }

    /// <summary>
    /// Constructs a quad from another quad by taking its values.
    /// </summary>
    public RectangleQuad(RectangleQuad other)
    {
        // The struct field is assigned as a whole, so the new quad starts with the same four side
        // values as the other one.
        this.sides = other.sides;
    }

    /// <summary>
    /// Constructs a quad from four individual values (top, right, bottom, left).
    /// </summary>
    public RectangleQuad(CssValue top, CssValue right, CssValue bottom, CssValue left)
    {
        this.sides = new Quadruple2<CssValue>(top, right, bottom, left);
    }

    /// <summary>
    /// Returns true if all sides equal the initial value, false otherwise.
    /// </summary>
    public bool IsAllZero() => sides.GetFourth() == CssValue.Initial && this.sides.GetFirst() == CssValue.Initial && this.sides.GetSecond() == CssValue.Initial && this.sides.GetThird() == CssValue.Initial;

    /// <summary>
    /// Gets the side value in the given direction.
    /// </summary>
    /// <value>The value of the given side.</value>
    [System.Runtime.CompilerServices.IndexerName("Side")]
    public CssValue this[Direction3 direction]
    {
        get
        {
            // Sides are looked up by direction on the stored quadruple rather than through the
            // named getters.
            return this.sides[direction];
        }
    }

    /// <summary>
    /// Horizontal position (the left side).
    /// </summary>
    public CssValue X() => this.Left();

    /// <summary>
    /// Vertical position (the top side).
    /// </summary>
    public CssValue Y() => this.Top();

    /// <summary>
    /// Distance between the left and the right side.
    /// </summary>
    public CssValue Width() => this.Right() - this.Left();

    /// <summary>
    /// Distance between the top and the bottom side.
    /// </summary>
    public CssValue Height() => this.Bottom() - this.Top();
    /// <summary>
    /// Top side.
    /// </summary>
    public CssValue Top() => this.sides.GetFirst();

    /// <summary>
    /// Setters are internal, so only code in this assembly can move a side after construction.
    /// </summary>
    internal void SetTop(CssValue value)
    {
        this.sides.SetFirst(value);
    }

    /// <summary>
    /// Left side.
    /// </summary>
    public CssValue Left() => this.sides.GetFourth();

    internal void SetLeft(CssValue value)
    {
        this.sides.SetFourth(value);
    }

    /// <summary>
    /// Right side.
    /// </summary>
    public CssValue Right() => this.sides.GetSecond();

    internal void SetRight(CssValue value)
    {
        this.sides.SetSecond(value);
    }

    /// <summary>
    /// Bottom side.
    /// </summary>
    public CssValue Bottom() => this.sides.GetThird();

    internal void SetBottom(CssValue value)
    {
        this.sides.SetThird(value);
    }

    /// <summary>
    /// Converts the quad to a rectangle of its position and size.
    /// </summary>
    /// <returns></returns>
    public static explicit operator RectangleF(RectangleQuad quad) => new RectangleF((float)quad.X(), (float)quad.Y(), (float)quad.Width(), (float)quad.Height());

    /// <summary>
    /// Grows the box outward on every side, so the width gains twice the horizontal amount. Top 10,
    /// right 50, bottom 30, left 20, inflated by 5 and 2, gives top 8, right 55, bottom 32, left
    /// 15: a width of 40 and a height of 24.
    /// </summary>
    public static RectangleQuad Inflate(RectangleQuad quad, CssValue horizontal, CssValue vertical)
    {
        return new RectangleQuad(quad.Top() - vertical, quad.Right() + horizontal, quad.Bottom() + vertical, quad.Left() - horizontal);
    }

    /// <summary>
    /// Returns the hash code of this instance.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode() => this.sides.GetHashCode();

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified System.Object.
    /// </summary>
    /// <param name="obj">An System.Object to compare to this instance.</param>
    /// <returns>True if obj is a RectangleQuad and has the same values as this instance; false otherwise.</returns>
    public override bool Equals(object obj)
    {
        // A null argument can never equal a struct, so it is rejected before the type test.
        if (obj == null)
        {
            return false;
        }

        if (obj is RectangleQuad)
        {
            return this.Equals((RectangleQuad)obj);
        }

        return false;
    }

    /// <summary>
    /// Indicates whether the current quad is equal to another quad.
    /// </summary>
    /// <param name="other">A quad to compare with this quad.</param>
    /// <returns>true if the current quad is equal to the other parameter; otherwise, false.</returns>
    public bool Equals(RectangleQuad other) => this.sides.Equals(other.sides);

    /// <summary>
    /// Values come out in the stored order: top, right, bottom, left.
    /// </summary>
    public IEnumerator<CssValue> GetEnumerator()
    {
        return this.sides.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.sides.GetEnumerator();
    }
}
