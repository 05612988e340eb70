/*
 * Holds five mutable integer display settings with defaults (alpha 255, font size 12, dpi 96,
 * spacing 10, margin 4) and compares them by value.
 */
using System;

internal sealed class DisplayStyle : IEquatable<DisplayStyle>
{
    private int alpha = 255;
    private int fontSize = 12;
    private int dpi = 96;
    private int spacing = 10;
    private int margin = 4;
    /// <summary>
    /// GetDefault hands out this one shared instance, so a change made through its setters is seen
    /// by every later caller.
    /// </summary>
    private static readonly DisplayStyle defaultInstance = new DisplayStyle();

    public int GetAlpha()
        {
            return alpha;
        }

    public void SetAlpha(int value)
        {
            alpha = value;
        }

    public int GetFontSize()
        {
            return fontSize;
        }

    public void SetFontSize(int value)
        {
            fontSize = value;
        }

    public int GetDpi()
        {
            return dpi;
        }

    public void SetDpi(int value)
        {
            dpi = value;
        }

    public int GetSpacing()
        {
            return spacing;
        }

    public void SetSpacing(int value)
        {
            spacing = value;
        }

    public int GetMargin()
        {
            return margin;
        }

    public void SetMargin(int value)
        {
            margin = value;
        }

    public static DisplayStyle GetDefault()
        {
            return defaultInstance;
        }

    /// <summary>
    /// The as-cast turns an object of another type into null, which AreEqual reports as unequal.
    /// </summary>
    public override bool Equals(object o)
        {
            return AreEqual(this, o as DisplayStyle);
        }

    public bool Equals(DisplayStyle other)
        {
            return AreEqual(this, other);
        }

    /// <summary>
    /// The same reference, including two nulls, counts as equal, and a single null counts as
    /// unequal. Otherwise all five values must match.
    /// </summary>
    public static bool AreEqual(DisplayStyle lhs, DisplayStyle rhs)
        {
            if (ReferenceEquals(lhs, rhs))
                return true;

            if (lhs == null || rhs == null)
                return false;

            return lhs.GetAlpha() == rhs.GetAlpha() && lhs.GetFontSize() == rhs.GetFontSize() && lhs.
                GetDpi() == rhs.GetDpi() && lhs.GetSpacing() == rhs.GetSpacing() && lhs.GetMargin()
                 == rhs.GetMargin();
        }

    /// <summary>
    /// Folds the five values, in the same order AreEqual checks them, into a seed with a
    /// multiply-then-add step, so equal styles give equal hashes. Overflow wraps in the default
    /// unchecked context.
    /// </summary>
    public override int GetHashCode()
        {
            return ((((-8832819 + this.GetAlpha().GetHashCode()) *
                 -1521134295 + GetFontSize().GetHashCode()) * -1521134295 +
                 GetDpi().GetHashCode()) * -1521134295 + GetSpacing().GetHashCode()) *
                 -1521134295 + GetMargin().GetHashCode();
        }
}
