/*
 * Wraps one font host and one replacement text. Both lookup methods first ask FontResolver8
 * whether the host can show the text, one of them with an extra encoding context. ResolveFont then
 * accepts or rejects the host. On acceptance it hands back the stored host and text. On rejection
 * it clears fontInternal and returns false. For BoundElement hosts, glyph coverage checks can
 * overrule a negative answer.
 */
using System.Collections.Generic;
using System.Globalization;
using System;

#pragma warning disable 0108, 1591, 19
internal sealed class EncodingResolver : LookupBase
{
    private IFontHost fontHost;
    private string newText;
    public EncodingResolver(IFontHost font, string text)
    {
        fontHost = font;
        newText = text;
    }

    public override bool TryFindFont(string text, IDocumentNodeMap page, FontFlags3 state, bool forceReplace, bool allowNonASCII, out ITextCursor fontInternal, out IFontHost fontToReturn, out string newtextToReturn)
    {
        bool flag = FontResolver8.CanUseFont(fontHost, text, out fontInternal);
        return ResolveFont(text, page, state, ref fontInternal, out fontToReturn, out newtextToReturn, flag);
    }

    public override bool TryFindFontWithFallback(string text, IDocumentNodeMap page, FontFlags3 state, bool forceReplace, bool allowNonASCII, IReadable Encoding, out ITextCursor fontInternal, out IFontHost fontToReturn, out string newtextToReturn)
    {
        bool flag = FontResolver8.CanUseFontWithContext(fontHost, text, Encoding, out fontInternal);
        return ResolveFont(text, page, state, ref fontInternal, out fontToReturn, out newtextToReturn, flag);
    }

    /// <summary>
    /// Rejects only when all of these hold: the usability check failed or the host is symbolic
    /// without underline or embedded and not vertical, the text is non-empty, the glyph check
    /// failed, and state is not Forced. For example, a symbolic host whose range covers every
    /// character is still accepted.
    /// </summary>
    private bool ResolveFont(string text, IDocumentNodeMap page, FontFlags3 state, ref ITextCursor fontInternal, out IFontHost fontToReturn, out string newtextToReturn, bool validFunc)
    {
        fontToReturn = null;
        newtextToReturn = null;
        bool flag = fontHost.IsSymbolic() && !fontHost.HasUnderline();
        bool flag2 = fontHost.IsEmbedded() && !fontHost.IsVerticalLayout();
        bool flag3 = false;
        BoundElement font = fontHost as BoundElement;
        if (font != null)
        {
            // An owner means composite glyph checking. Without an owner, children mean a range
            // check plus a width check. With neither, only a vertical host under version 1.5 gets
            // a range-only check.
            if (font.GetOwner() == null)
            {
                if (font.GetChildren() == null)
                {
                    double value;
                    // If the version text does not parse, 1.7 is used, which fails the below-1.5
                    // test and leaves flag3 false.
                    if (!double.TryParse(page.__nbf4de1c10f1baece75e16c6f().__n0022ff98cd3686684a79bf97().Version, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        value = 1.7;
                    }
                    if (font.IsVerticalLayout() && value < 1.5)
                    {
                        flag3 = CheckSimpleGlyphs(text, font, false);
                    }
                    else
                    {
                        flag3 = false;
                    }
                }
                else
                {
                    flag3 = CheckSimpleGlyphs(text, font, true);
                }
            }
            else
            {
                flag3 = CheckCompositeGlyphs(text, font);
            }
        }
        if ((!validFunc || flag || flag2) && text != string.Empty && !flag3 && state != FontFlags3.Forced)
        {
            fontInternal = null;
            return false;
        }
        fontToReturn = fontHost;
        newtextToReturn = newText;
        return true;
    }

    /// <summary>
    /// Each character must lie in the inclusive range from GetStartIndex to GetEndIndex. The offset
    /// into the children is the character minus the start; with start 32, 'A' (65) reads child 33.
    /// Empty text passes the loop.
    /// </summary>
    private bool CheckSimpleGlyphs(string text, BoundElement font1, bool checkEmptyGlyphsWidths)
    {
        string text2 = text;
        for (int i = 0; i < text2.Length; i++)
        {
            char c = text2[i];
            if (c < font1.GetStartIndex() || font1.GetEndIndex() < c)
            {
                return false;
            }
            int num = c - font1.GetStartIndex();
            if (checkEmptyGlyphsWidths && font1.GetChildren()[num].GetSm().__n7796159589c0445f16baeadc() == 0)
            {
                return false;
            }
        }

        // For these two types, a symbolic font takes its final answer from CanEncodeText rather
        // than from the range test alone.
        if (font1 is SpectrumChannel || font1 is TextMeasurer7)
        {
            if (font1.IsSymbolic())
            {
                return FontResolver8.CanEncodeText(font1.GetMetrics(), text);
            }
        }
        return true;
    }

    /// <summary>
    /// A child count above 65500 rejects at once. Each character's uint list is summed, and a zero
    /// sum rejects it.
    /// </summary>
    private bool CheckCompositeGlyphs(string text, BoundElement font1)
    {
        if (font1.GetOwner().ehdc().GetChildCount() > 65500)
        {
            return false;
        }
        string text2 = text;
        for (int i = 0; i < text2.Length; i++)
        {
            char c = text2[i];
            List<uint> list = font1.GetOwner().ehdc().__n27cdc8b269fc2fb4d640547d((int)c);
            int num = 0;
            foreach (uint item in list)
            {
                num += (int)item;
            }
            if (num == 0)
            {
                return false;
            }
        }
        return true;
    }
}
