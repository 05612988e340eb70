/*
 * Models padding-right on top of BorderStyleValue: four shared instances are built from tags 0 to
 * 3, and lengths enter through NonNegativeLength. Equality and both operators defer to
 * BorderStyleValue.AreEqualValues.
 */
using System;

using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.Resource;

internal sealed class PaddingRight : BorderStyleValue, IEquatable<PaddingRight>
{
    public static readonly PaddingRight Default = new PaddingRight((byte)0);

    public static readonly PaddingRight Inherit = new PaddingRight((byte)1);

    public static readonly PaddingRight Initial = new PaddingRight((byte)2);

    public static readonly PaddingRight Unset = new PaddingRight((byte)3);

    public PaddingRight()
    {
    }

    private PaddingRight(byte type) : base(type)
    {
    }

    private PaddingRight(NonNegativeLength value) : base(value)
    {
    }

    public const string Name = "padding-right";

    public override string NodeKind()
    {
        return Name;
    }

    public bool Equals(PaddingRight other)
    {
        return BorderStyleValue.AreEqualValues(this, other);
    }

    /// <summary>
    /// Scales the base hash by 777 inside unchecked, so overflow wraps instead of throwing.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            return base.GetHashCode() * 777;
        }
    }

    public static bool operator ==(PaddingRight left, PaddingRight right)
    {
        return BorderStyleValue.AreEqualValues(left, right);
    }

    public static bool operator !=(PaddingRight left, PaddingRight right)
    {
        return !BorderStyleValue.AreEqualValues(left, right);
    }

    /// <summary>
    /// Wraps the result of NonNegativeLength.FromLength; FromValue skips that conversion and takes
    /// an existing NonNegativeLength.
    /// </summary>
    public static PaddingRight FromLength(Length length)
    {
        return new PaddingRight(NonNegativeLength.FromLength(length));
    }

    public static PaddingRight FromValue(NonNegativeLength length)
    {
        return new PaddingRight(length);
    }
}
