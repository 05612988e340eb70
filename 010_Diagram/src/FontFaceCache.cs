/*
 * Holds the faces of one font name, stored under the key face.sei() gives and looked up by
 * FontStyle. FindVariant returns an exact match first. Unless exactOnly is set, it then drops one
 * flag at a time from the requested style, trying in turn without Underline, Strikeout, Italic and
 * Bold. After that it tries Regular and then any stored face. Each fallback removes a single flag
 * from the original style, not from the previous attempt.
 */
using System.Collections;
using System.Drawing;

/// <summary>
/// Keeps the style variants of one font face.
/// </summary>
internal sealed class FontFaceCache
{
    private readonly string fontName;
    private readonly Hashtable variants;

    internal FontFaceCache(string fontName)
    {
        this.fontName = fontName;
        variants = new Hashtable();
    }

    internal string FontName
    {
        get { return fontName; }
    }

    internal int VariantCount
    {
        get { return variants.Count; }
    }

    internal void AddVariant(FontFace face)
    {
        // A face with a key already present replaces the earlier one.
        variants[face.sei()] = face;
    }

    /// <summary>
    /// Finds the variant for a style, falling back to a close style unless an exact match is required.
    /// </summary>
    internal FontFace FindVariant(FontStyle style, bool exactOnly)
    {
        var face = (FontFace)variants[style];
        if (face != null)
            return face;
        if (exactOnly)
            return null;

        FontStyle fallback = style & ~FontStyle.Underline;
        face = (FontFace)variants[fallback];
        if (face != null)
            return face;

        fallback = style & ~FontStyle.Strikeout;
        face = (FontFace)variants[fallback];
        if (face != null)
            return face;

        fallback = style & ~FontStyle.Italic;
        face = (FontFace)variants[fallback];
        if (face != null)
            return face;

        fallback = style & ~FontStyle.Bold;
        face = (FontFace)variants[fallback];
        if (face != null)
            return face;

        face = (FontFace)variants[FontStyle.Regular];
        if (face != null)
            return face;

        // Gives the first value in Hashtable enumeration order, which is not defined; null follows
        // only when the cache is empty.
        foreach (object value in variants.Values)
            return (FontFace)value;
        return null;
    }
}
