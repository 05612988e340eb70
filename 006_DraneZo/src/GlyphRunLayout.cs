/*
 * Collects the distinct character codes a text run uses into the owner's gzzt list, builds one
 * CharMapEntry per code and passes each entry with its width to hacl. GlyphRunVisitor does this
 * work. When hace is present it resolves glyph ids and Unicode values through hace; otherwise it
 * reads Unicode values from gzzo's mapping and uses glyph id 0. The visitor updates the owner's
 * gzzr flags and its gzzs high-water mark for every new code. The pending and committed flags form
 * a one-way switch: after Commit, MarkPending has no effect.
 */
using System.Collections.Generic;

internal sealed class GlyphRunLayout : FontHandler
{
    private bool pending;

    private bool committed;

    /// <summary>
    /// Returns gzzp when it is set, otherwise gzzo.
    /// </summary>
    public override ITextRenderingState __nfdba9b1932336ea9e0d8addd()
    {
        if (gzzp != null)
        {
            return gzzp;
        }
        return gzzo;
    }

    internal GlyphRunLayout(ITextRenderingState codePage, FontKind fontFile, ResourceContext3 fileStream, int length)
        : base(codePage, fileStream, length)
    {
        haaf = fontFile;
    }

    public bool IsPending()
    {
        return pending;
    }

    public bool IsCommitted()
    {
        return committed;
    }

    public void MarkPending()
    {
        if (!committed)
        {
            pending = true;
        }
    }

    public void Commit()
    {
        pending = false;
        committed = true;
    }

    protected override void OnPageProcessed(CharMapEntry font, TextElement2 size, DraneZo.Page pageModel,
        int rotation)
    {
    }

    protected sealed class GlyphRunVisitor : FontHandler.GlyphVisitorBase
    {
        protected GlyphRunLayout owner;

        public GlyphRunVisitor(GlyphRunLayout nFont, bool a, bool b, bool c)
            : base(nFont, a, b, c)
        {
            owner = nFont;
        }

        public override void VisitGlyph(uint charCode, uint charWidth)
        {
            if (hace != null)
            {
                // Codes below 65535 are deduplicated with the gzzr flag array. Larger codes go to
                // the list search below, which relies on CharMapEntry equality and leaves gzzs
                // unchanged.
                if (charCode < 65535)
                {
                    if (owner.gzzr[charCode] == 0)
                    {
                        owner.gzzr[charCode] = 1;
                        CharMapEntry item = CreateGlyphInfo(charCode);
                        owner.gzzt.Add(item);
                        if (owner.gzzs < charCode)
                        {
                            owner.gzzs = (int)charCode;
                        }
                        hacl(item, charWidth);
                    }
                }
                else
                {
                    // Every occurrence of a large code reaches hacl, even when its entry is
                    // already listed, while a small code reaches hacl only the first time.
                    CharMapEntry entry = CreateGlyphInfo(charCode);
                    if (!owner.gzzt.Contains(entry))
                    {
                        owner.gzzt.Add(entry);
                    }
                    hacl(entry, charWidth);
                }
            }
            else
            {
                if (owner.gzzr[charCode] != 0)
                {
                    return;
                }
                owner.gzzr[charCode] = 1;
                GlyphRun2 obj = owner.gzzo as GlyphRun2;
                char unicodeChar;
                // When gzzo has no mapping, the entry gets '\0' as its Unicode value.
                if (obj.__n6986dd290cd8d50328a491e5() != null)
                {
                    unicodeChar = (char)(int)obj.__n6986dd290cd8d50328a491e5().furk()
                        .__n12174e3cf82f8b81abfd1eb1(charCode);
                }
                else
                {
                    unicodeChar = '\0';
                }

                CharMapEntry font = new CharMapEntry(charCode, 0u, unicodeChar, new List<int>(), owner.gzzo);
                owner.gzzt.Add(font);
                if (owner.gzzs < charCode)
                {
                    owner.gzzs = (int)charCode;
                }
                hacl(font, charWidth);
            }
        }

        protected override CharMapEntry CreateGlyphInfo(uint charCode)
        {
            List<int> ligature = new List<int>();
            uint gID = (uint)hace.ejvg().__n9867027d5c2d0564a4f0f001()
                .__n38227afd6a2cfad0d806c567(charCode);
            char unicodeChar;
            if (hace.__n6986dd290cd8d50328a491e5() != null)
            {
                ligature = hace.__n6986dd290cd8d50328a491e5().furk().__nd5c21f159a1d268f1587acd8(charCode);
                // Only a one-element list yields a character. An empty list or a list of two
                // values both give '\0', but the full list is still stored in the entry.
                unicodeChar = (char)(ligature.Count != 1 ? 0 : ((ushort)ligature[0]));
            }
            else
            {
                unicodeChar = '\0';
                ligature = new List<int>();
            }

            return new CharMapEntry(charCode, gID, unicodeChar, ligature, owner.gzzo);
        }
    }
}
