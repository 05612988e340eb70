/*
 * Resolves a character code to a GlyphSource using the layout engine, cbjq and the font source
 * that GlyphRendererBase sets up. The engine gives a glyph number, and if cbjq lists characters
 * for that number, the first one replaces the code's character. A source check then decides
 * whether the result is a GlyphCode built from the number or a glyph looked up by character.
 */
using System.Collections.Generic;

internal sealed class FontGlyphResolver : GlyphRendererBase
{
    private bool scalingSuppressed;

    public void SuppressScaling()
    {
        scalingSuppressed = true;
    }

    public void RestoreScaling()
    {
        scalingSuppressed = false;
    }

    public override GlyphSource ResolveGlyph(int code, bool get)
    {
        GlyphSource result = null;

        char ch = (char)code;
        // Without an engine the code itself becomes the glyph number.
        if (GetLayoutEngine() == null) {
            return new GlyphCode(code);
        }

        // If the lookup gives zero and the second check also rejects the code, the method returns
        // null at once. That skips the GlyphCode(0) default used at the end.
        int num = GetLayoutEngine().czmp().__n03a2516636914b0bf5ed4558((uint)code);
        if (num == 0 && !GetLayoutEngine().czmp().__n1a0d41d10a96fd157c6352cc((uint)code)) {
            return result;
        }

        if (cbjq != null) {
            List<int> list = cbjq.aayc().__n65c2beb99122de2ef5013267((uint)num);
            if (list.Count > 0) {
                ch = (char)list.__neaed9deb38c3f25539bee914(0);
            }
        }

        if (__n783d8107939b5173d53a8e99().__n07c6d2264d9bc284401469b3()) {
            int num2 = num;
            // The number goes through the axct remapping only while SuppressScaling has not been
            // called, or if RestoreScaling has been called since.
            if (!scalingSuppressed && GetFontSource().GetContent().__n8a3c0e8da1af6d3f0550d185() != null) {
                num2 = GetFontSource().GetContent().__n8a3c0e8da1af6d3f0550d185().axct((ushort)num);
            }

            result = new GlyphCode(num2);
        } else {
            result = __n783d8107939b5173d53a8e99().__nff17436f3fdbf60ccab0b05e().__nd5c0dabd1efe5e1f3a8ec238().__n0d365c43b4cd4afb3a8f4571(ch);
        }

        if (ReferenceEquals(result, null)) {
            result = new GlyphCode(0);
        }

        return result;
    }
}
