/*
 * A margin-top value held in CssValueBase2 as either a keyword byte or a WidthValue: 0 is auto and
 * 1–3 are the global keywords. Every equality path goes through CssValueBase2.AreEqual, and
 * FromLength wraps a length in a WidthValue first.
 */
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using V = MarginTop;

internal sealed class MarginTop : CssValueBase2, System.IEquatable<V>
{
    public const string Name = "margin-top";

    public MarginTop()
    {
    }

    private MarginTop(byte value) : base(value) { }
    private MarginTop(WidthValue value) : base(value) { }

    #region Values
    public static readonly V Auto = new V((byte)0); // [default]
    /// <summary>
    /// Zero is built from WidthValue.FullPercent rather than from a keyword byte.
    /// </summary>
    public static readonly V Zero = new V(WidthValue.FullPercent);
    public static readonly V Initial = new V((byte)1);
    public static readonly V Inherit = new V((byte)2);
    public static readonly V Unset = new V((byte)3);
    #endregion

    public override string Category => StringResolver.bsm(-1069136550);

    public bool Equals(V other)
    {
        return CssValueBase2.AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        return CssValueBase2.AreEqual(this, obj);
    }

    public override int GetHashCode()
    {
        // Multiplies the base hash by 555.
        return 555 * base.GetHashCode();
    }

    public static bool operator ==(V lhs, V rhs) => CssValueBase2.AreEqual(lhs, rhs);

    public static bool operator !=(V lhs, V rhs) => !CssValueBase2.AreEqual(lhs, rhs);

    public static V FromLength(Length value)
    {
        return new V(WidthValue.FromLength(value));
    }

    public static V FromValue(WidthValue wxValue)
    {
        return new V(wxValue);
    }
}
