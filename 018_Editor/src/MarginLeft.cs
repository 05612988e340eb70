/*
 * Defines the margin-left value as a CssValueBase2 subclass. It offers shared instances for four
 * byte-coded keywords and a full-width value, plus factories from a Length or a WidthValue.
 * Equality and both operators go through the base class's AreEqual, and the hash multiplies the
 * base hash by 777.
 */
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using System;

internal sealed class MarginLeft : CssValueBase2, IEquatable<MarginLeft>
{
    public const string Name = "margin-left";

    public static readonly MarginLeft Keyword0 = new MarginLeft((byte)0);

    public static readonly MarginLeft FullWidth = new MarginLeft(WidthValue.FullPercent);

    public static readonly MarginLeft Keyword1 = new MarginLeft((byte)1);

    public static readonly MarginLeft Keyword2 = new MarginLeft((byte)2);

    public static readonly MarginLeft Keyword3 = new MarginLeft((byte)3);

    public override string Category()
    {
        return StringResolver.Get(-1069136638);
    }

    public bool Equals(MarginLeft other)
    {
        return AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        return AreEqual(this, obj);
    }

    public override int GetHashCode()
    {
        // Values with equal base hashes still hash alike after scaling by a constant.
        return 777 * base.GetHashCode();
    }

    public static bool operator ==(MarginLeft left, MarginLeft right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(MarginLeft left, MarginLeft right)
    {
        return !AreEqual(left, right);
    }

    public static MarginLeft FromLength(Length length)
    {
        return new MarginLeft(WidthValue.FromLength(length));
    }

    public static MarginLeft FromValue(WidthValue value)
    {
        return new MarginLeft(value);
    }

    /// <summary>
    /// All state is left to the base class's parameterless constructor.
    /// </summary>
    public MarginLeft()
    {
    }

    private MarginLeft(byte kind)
        : base(kind)
    {
    }

    private MarginLeft(WidthValue value)
        : base(value)
    {
    }
}
