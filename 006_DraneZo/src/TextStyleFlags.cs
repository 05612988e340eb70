/*
 * Holds the underline, strike-out, superscript, subscript and font style of a run of text. An
 * instance is built either from a TextState or from a font style alone with all four flags off.
 * Two instances are compared by these five values.
 */
using System;
using DraneZo.Text;

internal sealed class TextStyleFlags: IEquatable<TextStyleFlags>
{
    private bool underline;
    private bool strikeOut;
    private bool superscript;
    private bool subscript;
    private FontStyles fontStyle;

    /// <summary>
    /// Equals reads the fields through these accessors, so any new field must also be added to the
    /// comparison there.
    /// </summary>
    internal bool GetUnderline()
    {
        return underline;
    }
    internal void SetUnderline(bool a)
    {
        underline = a;
    }
    internal bool GetStrikeOut()
    {
        return strikeOut;
    }
    internal void SetStrikeOut(bool a)
    {
        strikeOut = a;
    }
    internal bool GetSuperscript()
    {
        return superscript;
    }
    internal void SetSuperscript(bool a)
    {
        superscript = a;
    }
    internal bool GetSubscript()
    {
        return subscript;
    }
    internal void SetSubscript(bool a)
    {
        subscript = a;
    }
    internal FontStyles GetFontStyle()
    {
        return fontStyle;
    }
    internal void SetFontStyle(FontStyles a)
    {
        fontStyle = a;
    }

    public bool Equals(TextStyleFlags other)
    {
        // A null argument is never equal, and the same reference returns true without comparing
        // any fields.
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        return GetUnderline() == other.GetUnderline()
               && GetStrikeOut() == other.GetStrikeOut()
               && GetSuperscript() == other.GetSuperscript()
               && GetSubscript() == other.GetSubscript()
               && GetFontStyle() == other.GetFontStyle();
    }

    public override bool Equals(Object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // An object of a different runtime type returns false here, so the cast below cannot fail.
        if (obj.GetType() != GetType()) return false;
        return Equals((TextStyleFlags)obj);
    }

    internal static TextStyleFlags FromTextState(TextState textState)
    {
        // Copies the five values from the TextState one by one into a new instance.
        var style = new TextStyleFlags();
        style.SetUnderline(textState.Underline);
        style.SetStrikeOut(textState.StrikeOut);
        style.SetSuperscript(textState.Superscript);
        style.SetSubscript(textState.Subscript);
        style.SetFontStyle(textState.FontStyle);
        return style;
    }

    internal static TextStyleFlags FromFontStyles(FontStyles fontStyle)
    {
        var style = new TextStyleFlags();
        // All four flags are false, so this result equals a FromTextState result only when that
        // state has the same font style and no underline, strike-out, superscript or subscript.
        style.SetUnderline(false);
        style.SetStrikeOut(false);
        style.SetSuperscript(false);
        style.SetSubscript(false);
        style.SetFontStyle(fontStyle);
        return style;
    }
}
