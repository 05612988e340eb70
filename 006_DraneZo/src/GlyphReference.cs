/*
 * Stores a glyph index that Parse reads from text and that Accept turns into a string through
 * ColorConverter, shown on the font state together with the base class's enabled flag.
 */
using System;

internal sealed class GlyphReference : FlaggedTextBase
{
    private int glyphIndex;

    public override string GetKey()
    {
        return "ftNPDL";
    }

    public int get_GlyphIndex()
    {
        return glyphIndex;
    }

    public void set_GlyphIndex(int A_0)
    {
        glyphIndex = A_0;
    }

    public override int Parse(string A_0)
    {
        ParseFlag(A_0);
        // Takes everything between the two-character key and the last character, so "ab42;" yields
        // "42" and then 42; input shorter than three characters throws.
        glyphIndex = int.Parse(A_0.Substring(2, A_0.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 A_0)
    {
        // Indices outside 0 to 65535 show nothing, and a null lookup is shown as "UnknownError"
        // instead.
        if (glyphIndex >= 0 && glyphIndex <= 65535)
        {
            string text = ColorConverter.GetString(glyphIndex);
            if (text == null)
            {
                text = "UnknownError";
            }
            A_0.GetFontState().ShowText(text, GetEnabled());
        }
    }

    public override string ToString()
    {
        string value = NumberFormatterBase.DefaultLabel + "ftNPDL;" + glyphIndex.ToString();
        return AppendFlag(value);
    }
}
