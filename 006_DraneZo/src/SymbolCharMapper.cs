/*
 * Maps a symbol-font character to a printable one the given font can show, falling back to a
 * space. A table built on first use maps two private-use characters, and any other input starts
 * out as a space. If the font's encoding gives no usable glyph and the font is an OpenTypeFont,
 * the first code from a table record that is not private use, fits in 16 bits and translates to
 * nonzero is used instead. Otherwise the result is a space.
 */
using System;
using System.Collections.Generic;

internal sealed class SymbolCharMapper
{
    #region Private fields

    /// <summary>
    /// Filled on first use by GetSymbolMap and kept for later calls.
    /// </summary>
    private static Dictionary<char, char> symbolMap = null;

    #endregion

    #region Private functions

    private static Dictionary<char, char> GetSymbolMap()
    {

        if (symbolMap == null) {
            symbolMap = new Dictionary<char, char>();

            symbolMap.Add('\uF0A7', '.');
            symbolMap.Add('\uF0B7', '•');

        }

        return symbolMap;
    }

    #endregion

    #region Public functions

    public static char MapSymbolChar(char symbol, IDocumentNode3 font)
    {
        char mapped = GetSymbolMap().ContainsKey(symbol) ? GetSymbolMap()[symbol] : ' ';

        GlyphInfo glyph;

        // Any exception from the encoding lookup is treated like a missing glyph.
        try
        {
            glyph = font.Encoding().__n6c56795844fed1100412af61(mapped);
        }
        catch (Exception)
        {
            glyph = null;
        }

        if (GlyphHelper.IsMissingOrBlank(glyph))
        {
            if (font is OpenTypeFont)
            {
                OpenTypeFont openTypeFont = (font as OpenTypeFont);
                if (openTypeFont.GetTables().eddd() != null)
                {
                    ComponentRecord2 record = openTypeFont.GetTables().eddd().dryg();

                    if (record != null)
                    {
                        List<uint> codes = record.GetOffsets();

                        if (codes.Count > 0)
                        {
                            // Zero marks that no candidate has been found yet.
                            mapped = (char)0;
                            foreach (uint code in codes)
                            {
                                // Codes above 0xFFFF can't fit in one char; a code is used only
                                // when the record translates it to nonzero.
                                if (!IsPrivateUseChar(code) && code <= 0xFFFF)
                                {
                                    if (record.Translate((ushort)code) != 0)
                                    {
                                        mapped = (char)code;
                                        break;
                                    }
                                }
                            }

                            // No candidate passed, so a space is used.
                            if (mapped == (char)0)
                            {
                                mapped = (char)32;
                            }
                        }
                        else
                        {
                            mapped = (char)32;
                        }
                    }
                    else
                    {
                        mapped = (char)32;
                    }
                }
                else
                {
                    mapped = (char)32;
                }
            }
            else
            {
                mapped = (char)32;
            }
        }

        return mapped;
    }

    /// <summary>
    /// Upper bounds are exclusive, for example 0xF0A7 counts as private use but 0xF8FE and 0xF8FF
    /// don't.
    /// </summary>
    public static bool IsPrivateUseChar(uint code)
    {
        if ((code >= 0x00E000) && (code < 0x00F8FE))
        {
            return true;
        }
        else if ((code >= 0x0F0000) && (code < 0x0FFFFC))
        {
            return true;
        }
        else if ((code >= 0x100000) && (code < 0x10FFFC))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion
}
