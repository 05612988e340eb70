/*
 * Holds five text-style attributes (underline, strike-out, superscript, subscript and a FontStyles
 * value) behind get/set pairs and compares instances by value over all five. Instances are built
 * either by copying a TextState or from a bare FontStyles value.
 */
#pragma warning disable CA1724

using System;
using DraneZo.Text;

internal sealed class FontStyleState : IEquatable<FontStyleState>
{
    private bool underline;
    private bool strikeOut;
    private bool superscript;
    private bool subscript;
    private FontStyles fontStyle;

    internal bool GetUnderline()
    {
        return underline;
    }

    internal void SetUnderline(bool value)
    {
        underline = value;
    }

    internal bool GetStrikeOut()
    {
        return strikeOut;
    }

    internal void SetStrikeOut(bool value)
    {
        strikeOut = value;
    }

    internal bool GetSuperscript()
    {
        return superscript;
    }

    internal void SetSuperscript(bool value)
    {
        superscript = value;
    }

    internal bool GetSubscript()
    {
        return subscript;
    }

    internal void SetSubscript(bool value)
    {
        subscript = value;
    }

    internal FontStyles GetStyle()
    {
        return fontStyle;
    }

    internal void SetStyle(FontStyles value)
    {
        fontStyle = value;
    }

    /// <summary>
    /// A null argument gives false and the same reference gives true at once. Otherwise two
    /// distinct instances are equal only when all five attributes match.
    /// </summary>
    public bool Equals(FontStyleState other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)this != (object)other)
        {
            return GetUnderline() == other.GetUnderline() && GetStrikeOut() == other.GetStrikeOut() && GetSuperscript() == other.GetSuperscript() && GetSubscript() == other.GetSubscript() && GetStyle() == other.GetStyle();
        }
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if ((object)this == obj)
        {
            return true;
        }
        // Objects of any other runtime type are unequal, so the cast on the next line cannot fail.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((FontStyleState)obj);
    }

    /// <summary>
    /// Copies each of the five attributes from the TextState, so the result is equal to another
    /// state taken from a TextState with the same values.
    /// </summary>
    internal static FontStyleState FromTextState(TextState value)
    {
        FontStyleState state = new FontStyleState();
        state.SetUnderline(value.Underline);
        state.SetStrikeOut(value.StrikeOut);
        state.SetSuperscript(value.Superscript);
        state.SetSubscript(value.Subscript);
        state.SetStyle(value.FontStyle);
        return state;
    }

    /// <summary>
    /// The four flags are set to false explicitly, so instances made here differ only by their
    /// FontStyles value.
    /// </summary>
    internal static FontStyleState FromFontStyles(FontStyles styles)
    {
        FontStyleState state = new FontStyleState();
        state.SetUnderline(false);
        state.SetStrikeOut(false);
        state.SetSuperscript(false);
        state.SetSubscript(false);
        state.SetStyle(styles);
        return state;
    }
}
