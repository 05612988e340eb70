/// <summary>
/// Chooses glyph metrics that can draw text from a cell format's ordered candidate fonts. For a
/// single character, the first candidate holding its glyph wins, and the first candidate is the
/// fallback. For a range [start, end), each candidate's covered characters are counted, and the
/// first candidate covering all of them is returned. If no candidate covers any character, the
/// first character in a listed script block, such as CJK ideographs, Hangul or Devanagari, selects
/// a family resolved in a style taken from the span kind. Otherwise the highest count wins, and
/// earlier candidates keep ties: counts 2, 5, 5 of 6 pick the second.
/// </summary>
internal sealed class FontResolver4
{
    private static GlyphMetrics FindFontForChar(char character, Node10 node, CellFormatKey formatKey, Argument2 argument)
    {
        FontRegistry3 registry = node.GetOwner().GetFontRegistry();
        SymbolInfo[] array = formatKey.BuildStyleProperties(registry);
        for (int i = 0; i < array.Length; i++)
        {
            GlyphMetrics metrics = registry.GetInstance(array[i], ((ITimingValues)formatKey.timingValues).GetSlot(argument), formatKey.GetSpanCount());
            if (metrics.HasGlyph(character))
            {
                return metrics;
            }
        }
        return registry.GetInstance(array[0], ((ITimingValues)formatKey.timingValues).GetSlot(argument), formatKey.GetSpanCount());
    }

    public static GlyphMetrics FindFontForText(CharacterCell cell, Argument2 argument)
    {
        return FindFontForChar(cell.GetCharacter(), cell, cell.GetBrush(), argument);
    }

    public static GlyphMetrics FindFontForCharInRun(char character, ChildBuilder builder, Argument2 argument)
    {
        return FindFontForChar(character, builder, builder.GetCellFormatKey(), argument);
    }

    public static GlyphMetrics FindBestFontForRange(ICharSource source, int start, int end, ChildBuilder builder, Argument2 argument)
    {
        FontRegistry3 registry = builder.GetOwner().GetFontRegistry();
        CellFormatKey formatKey = builder.GetCellFormatKey();
        SymbolInfo[] symbols = formatKey.BuildStyleProperties(registry);
        int num = symbols.Length;
        GlyphMetrics[] array = new GlyphMetrics[num];
        int[] array2 = new int[num];
        bool flag = false;
        for (int i = 0; i < num; i++)
        {
            GlyphMetrics metrics = registry.GetInstance(symbols[i], ((ITimingValues)formatKey.timingValues).GetSlot(argument), formatKey.GetSpanCount());
            array[i] = metrics;
            for (int j = start; j < end; j++)
            {
                if (metrics.HasGlyph(source.GetCharAt(j)))
                {
                    array2[i]++;
                    flag = true;
                }
            }
            if (array2[i] == end - start)
            {
                return metrics;
            }
        }
        if (!flag)
        {
            string fontStyle;
            switch ((PropertyId)formatKey.GetSpanKind())
            {
                case PropertyId.PR_NUMBER_COLUMNS_REPEATED:
                    fontStyle = StringDecoder2.GetString(1580697696);
                    break;
                case PropertyId.PR_NUMBER_COLUMNS_SPANNED:
                    fontStyle = StringDecoder2.GetString(1580669411);
                    break;
                case PropertyId.PR_NUMBER_ROWS_SPANNED:
                    fontStyle = StringDecoder2.GetString(1580659994);
                    break;
                default:
                    fontStyle = StringDecoder2.GetString(1580671978);
                    break;
            }
            string text = null;
            for (int k = start; k < end; k++)
            {
                char c = source.GetCharAt(k);
                if (c >= '\u4E00' && c <= '\u9FA5')
                {
                    text = StringDecoder2.GetString(1580249841);
                    break;
                }
                if (c >= '\u3041' && c <= '\u33DD')
                {
                    text = StringDecoder2.GetString(1580249728);
                    break;
                }
                if ((c >= '\u0531' && c <= '\u058A') || (c >= '\u10D0' && c <= '\u10FB'))
                {
                    text = StringDecoder2.GetString(1580249748);
                    break;
                }
                if (c >= '\uAC00' && c <= '\uD7A3')
                {
                    text = StringDecoder2.GetString(1580249728);
                    break;
                }
                if (c >= '\u0901' && c <= '\u097F')
                {
                    text = StringDecoder2.GetString(1580249782);
                    break;
                }
                if (c >= '\u1200' && c <= '\u1399')
                {
                    text = StringDecoder2.GetString(1580252485);
                    break;
                }
                if (c >= '\u0981' && c <= '\u09FA')
                {
                    text = StringDecoder2.GetString(1580252505);
                    break;
                }
                if (c >= '\u0A81' && c <= '\u0AF1')
                {
                    text = StringDecoder2.GetString(1580252524);
                    break;
                }
                if (c >= '\u0C82' && c <= '\u0CF2')
                {
                    text = StringDecoder2.GetString(1580252515);
                    break;
                }
                if (c >= '\u0A01' && c <= '\u0A74')
                {
                    text = StringDecoder2.GetString(1580252535);
                    break;
                }
                if (c >= '\u0D82' && c <= '\u0DF4')
                {
                    text = StringDecoder2.GetString(1580252427);
                    break;
                }
                if (c >= '\u0B82' && c <= '\u0BFA')
                {
                    text = StringDecoder2.GetString(1580252436);
                    break;
                }
                if (c >= '\u0C01' && c <= '\u0C6F')
                {
                    text = StringDecoder2.GetString(1580252456);
                    break;
                }
                if (c >= '\u0E01' && c <= '\u0E4F')
                {
                    text = StringDecoder2.GetString(1580252478);
                    break;
                }
                if (c >= '\u0700' && c <= '\u074F')
                {
                    text = StringDecoder2.GetString(1580252621);
                    break;
                }
                if (c >= '\u0F00' && c <= '\u0FC5')
                {
                    text = StringDecoder2.GetString(1580252629);
                    break;
                }
                if (c >= '\u0780' && c <= '\u07B1')
                {
                    text = StringDecoder2.GetString(1580252668);
                    break;
                }
                if (c >= '\u0E81' && c <= '\u0EDD')
                {
                    text = StringDecoder2.GetString(1580252658);
                    break;
                }
                if (c >= '\u0B01' && c <= '\u0B71')
                {
                    text = StringDecoder2.GetString(1580252546);
                    break;
                }
                if (c >= '\u1401' && c <= '\u1676')
                {
                    text = StringDecoder2.GetString(1580252605);
                    break;
                }
                if (c >= '\u13A0' && c <= '\u13F4')
                {
                    text = StringDecoder2.GetString(1580252594);
                    break;
                }
                if (c >= '\u25C0' && c <= '\u25C7')
                {
                    text = StringDecoder2.GetString(1580249627);
                    break;
                }
                if (c == '\u25CF')
                {
                    text = StringDecoder2.GetString(1580252165);
                    break;
                }
            }
            if (!string.IsNullOrEmpty(text))
            {
                SymbolInfo symbol = registry.Resolve(text, fontStyle, formatKey.GetPaddingSide(), formatKey.GetSpanCount(), formatKey.GetSpanCount());
                return registry.GetInstance(symbol, ((ITimingValues)formatKey.timingValues).GetSlot(argument), formatKey.GetSpanCount());
            }
        }
        GlyphMetrics result = array[0];
        int num2 = array2[0];
        for (int l = 1; l < num; l++)
        {
            int num3 = array2[l];
            if (num3 > num2)
            {
                result = array[l];
                num2 = num3;
            }
        }
        return result;
    }
}
