/*
 * Resolves a font through a fixed chain of abstract lookups and wraps the result in a TextFont
 * with a size, a style and optionally a caps mode. Subclasses supply the three lookups, and every
 * CreateFormat overload resolves through ResolveFont.
 */
using System;
using System.Drawing;

internal abstract class FontResolverBase2
{
    public abstract ItemSettings FindFont(string name, FontStyle style);

    internal abstract ItemSettings __n99a144d20818cdbade8c0113(FontStyle style);

    internal abstract ItemSettings GetDefaultFont();

    /// <summary>
    /// Tries the name, then the fallback name if UtilityHelpers.HasLength accepts it, then the
    /// style-only lookup, then the default. The first non-null result wins, and it throws only when
    /// all of them return null, so callers never receive null.
    /// </summary>
    public ItemSettings ResolveFont(string name, FontStyle style, string fallbackName)
    {
        ItemSettings font = FindFont(name, style);
        if (font == null && UtilityHelpers.HasLength(fallbackName))
        {
            font = FindFont(fallbackName, style);
        }
        if (font == null)
        {
            font = __n99a144d20818cdbade8c0113(style);
        }
        if (font == null)
        {
            font = GetDefaultFont();
        }
        if (font == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579560606));
        }
        return font;
    }

    public TextFont CreateFormat(string name, float size, FontStyle style)
    {
        return CreateFormat(name, size, style, (string)null);
    }

    public TextFont CreateFormat(string name, float size, FontStyle style, CapsMode capsMode)
    {
        return CreateFormat(name, size, style, (string)null, capsMode);
    }

    /// <summary>
    /// Only this overload is virtual, and the two-argument-shorter overload calls it. The caps-mode
    /// overload builds its TextFont directly, so overriding this one does not change caps-mode
    /// results.
    /// </summary>
    public virtual TextFont CreateFormat(string name, float size, FontStyle style, string fallbackName)
    {
        return new TextFont(size, style, ResolveFont(name, style, fallbackName));
    }

    public TextFont CreateFormat(string name, float size, FontStyle style, string fallbackName, CapsMode capsMode)
    {
        return new TextFont(size, style, ResolveFont(name, style, fallbackName), capsMode);
    }
}
