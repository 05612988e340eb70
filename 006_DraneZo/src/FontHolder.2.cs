/*
 * Stores a content source, an active flag, two font faces and a current font behind virtual
 * getters and setters, so a subclass can override any access. The setters for the source, both
 * faces and the font reject null through ArgumentGuard. The fields start unset, though, so the
 * derived reads (the primary face's name and style, the secondary's style, and the current font's
 * face, name, size and style) throw InvalidOperationException until the matching setter has run.
 * GetSource, GetPrimary, GetSecondary and GetFont return the field as it stands and can still give
 * null.
 */
using System.Drawing;

/// <summary>
/// Holds the content source, the active flag, the primary and secondary font faces and the current font.
/// </summary>
internal class FontHolder
{
    /// <summary>
    /// Unset until SetSource is called, so GetSource returns null before then.
    /// </summary>
    protected IContentSource3 Source;

    protected bool IsActive;
    protected FontFace Primary;
    protected FontFace Secondary;
    protected FontInfo CurrentFont;
    public virtual IContentSource3 GetSource() =>
        Source;

    public virtual void SetSource(IContentSource3 value)
    {

        ArgumentGuard.NotNull(value, StringTable3.GetString(-1479909233));

        Source = value;
    }

    public virtual bool GetIsActive() =>
        IsActive;

    public virtual void SetIsActive(bool value) =>
        IsActive = value;

    public virtual FontFace GetPrimary() =>
        Primary;

    public virtual void SetPrimary(FontFace value)
    {

        ArgumentGuard.NotNull(value, StringTable3.GetString(-1479908750));

        Primary = value;
    }

    /// <summary>
    /// Checks the field itself rather than calling GetPrimary, so an override of GetPrimary does
    /// not change this guard.
    /// </summary>
    public virtual string GetPrimaryName()
    {

        if (Primary == null)
            throw new System.InvalidOperationException(StringTable3.GetString(-1478981572));

        return Primary.GetName();
    }

    public virtual System.Drawing.FontStyle GetPrimaryFontStyle()
    {

        if (Primary == null)
            throw new System.InvalidOperationException(StringTable3.GetString(-1478981572));

        return Primary.GetStyle();
    }

    public virtual FontFace GetSecondary() =>
    Secondary;

    public virtual void SetSecondary(FontFace value)
    {

        ArgumentGuard.NotNull(value, StringTable3.GetString(-1478981440));

        Secondary = value;
    }

    public virtual System.Drawing.FontStyle GetSecondaryFontStyle()
    {

        if (Secondary == null)
            throw new System.InvalidOperationException(StringTable3.GetString(-1478981385));

        return Secondary.GetStyle();
    }

    /// <summary>
    /// Returns the face of the current font, not the Primary or Secondary field; all four
    /// current-font readers share the same guard message.
    /// </summary>
    public virtual FontFace GetFontFamily()
    {

        if (CurrentFont == null)
            throw new System.InvalidOperationException(StringTable3.GetString(-1478981504));

        return CurrentFont.GetFace();
    }

    public virtual string GetFontName()
    {

        if (CurrentFont == null)
            throw new System.InvalidOperationException(StringTable3.GetString(-1478981504));

        return CurrentFont.GetName();
    }

    public virtual float GetFontSize()
    {

        if (CurrentFont == null)
            throw new System.InvalidOperationException(StringTable3.GetString(-1478981504));

        return CurrentFont.GetSize();
    }

    public virtual System.Drawing.FontStyle GetFontStyle()
    {

        if (CurrentFont == null)
            throw new System.InvalidOperationException(StringTable3.GetString(-1478981504));

        return CurrentFont.GetStyle();
    }

    public virtual FontInfo GetFont() =>
    CurrentFont;

    public virtual void SetFont(FontInfo value)
    {

        ArgumentGuard.NotNull(value, StringTable3.GetString(-1478981471));

        CurrentFont = value;
    }
}
