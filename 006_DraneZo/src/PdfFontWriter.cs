/*
 * Represents one font resource and writes it out. The constructor fixes the label and font name,
 * takes the enabled state from flag 4 of the weight, and creates a code table from the metrics.
 * Glyph writes then map characters through that table into content writers, and ReadStream loads
 * table data. Render emits three parts in order: the font dictionary, which references the other
 * two writers by identifier, the contents writer's output, and a code map stream built from the
 * table's entries.
 */
using System.Linq;

internal sealed class PdfFontWriter : GlyphLayoutBase
{
    private readonly ContentsWriter contentsWriter;
    private readonly ContentStreamWriter4 streamWriter;
    private readonly ICodeTable codeTable;
    
    public PdfFontWriter(RenderContext4 document, FontStyle3 fontFamily, IFontMetrics style, FontKind fontType, Context7 weight) 
        : base(document, fontFamily, style, fontType)
    {
        // When HasCategory holds, the label becomes 'F' followed by the formatted ordinal, with
        // each of its characters raised by 17 code units; for example, '1' (49) becomes 'B' (66).
        if (HasCategory())
        {
            System.Text.StringBuilder nameBuilder = StringBuilderPool.Rent();
            nameBuilder.Append('F');
            string obfuscatedName = string.Format(StringDecoder2.GetString(1580293711), GetOrdinal()); 
            for (int i = 0; i < obfuscatedName.Length; i++)
            {
                nameBuilder.Append((char)(obfuscatedName[i] + 17));
            }
            string actualName = nameBuilder.ToString();
            StringBuilderPool.Return(nameBuilder);
            label = actualName;
        }
        
        contentsWriter = new ContentsWriter(document, this);
        streamWriter = new ContentStreamWriter4(document);

        // SetEnabled must run before BuildFontName and CreateKerning, since both read IsEnabled;
        // label must also be set by then, because BuildFontName prefixes it.
        SetEnabled(PairMaps<int, int>.HasFlag((int)weight, 4));
        
        bali = BuildFontName();
        // The second argument is true only for a non-enabled font whose host reports
        // FontFlag.Identity.
        codeTable = style.CreateKerning(IsEnabled(), !IsEnabled() && document.GetHost().ejcz() == FontFlag.Identity);
        // Runs the lookup that WriteGlyph uses once for 'A' and discards the returned index.
        codeTable.__nf8a7b7892941c085d3cdadf4('A');
    }

    /// <summary>
    /// Every character is written even after one reports true, because |= does not short-circuit;
    /// the result is true if any character reported true, and false for an empty string.
    /// </summary>
    internal bool WriteGlyphs(string str, ContentWriter8 charStrKey)
    {
        bool isComposite = false;
        foreach (char ch in str)
        {
            isComposite |= WriteGlyph(ch, charStrKey);
        }
        return isComposite;
    }
    
    internal bool WriteGlyph(char ch, ContentWriter8 charStrKey)
    {
        int charsIndex = codeTable.__nf8a7b7892941c085d3cdadf4(ch);
        if (charsIndex >= 0)
        {
            charStrKey.WriteUnicodeChar(charsIndex);
        }
        // Any index of zero or more is written, but the result is true for zero and for negatives,
        // so index 0 is both written and reported.
        return charsIndex <= 0;
    }
    
    internal bool WriteGlyphRef(TextNode codePoint, ContentWriter8 charStrKey)
    {
        // Follows the same rule as WriteGlyph, but the entry is registered from the node's weight,
        // truncated to int, and its built text.
        int charsIndex = codeTable.Register((int)codePoint.GetWeight(), codePoint.BuildText());
        if (charsIndex >= 0)
        {
            charStrKey.WriteUnicodeChar(charsIndex);
        }
        return charsIndex <= 0;
    }

    public override void ReadStream(System.IO.Stream toStream)
    {
        codeTable.Load(toStream, false, IsEnabled());
    }

    /// <summary>
    /// Builds one bracketed list of value[tableId] items with no separators, skipping entries whose
    /// derived tableId equals subtableId. For example, kept values 500 and 600 with table ids 1 and
    /// 2 give "[500[1]600[2]]". An empty table, or one where every entry is skipped, yields "[]".
    /// </summary>
    internal string BuildWidthPairs(int subtableId)
    {
        System.Text.StringBuilder builder = StringBuilderPool.Rent();
        builder.Append('[');
        foreach (var kvp in codeTable.__nc1f66709a3dd823d9cedabf3())
        {
            int key = kvp.Key;
            int value = (int) kvp.Value;
            int tableId = (int) MathUtil.__n6e70245bff9cba34c6029e54(key, 1000f);
            if (tableId == subtableId)
            {
                continue;
            }
            builder.Append(ValueConverter6.ToInvariantText(value));
            builder.Append('[');
            builder.Append(ValueConverter6.ToInvariantText(tableId));
            builder.Append(']');
        }
        builder.Append(']');
        string res = builder.ToString();
        StringBuilderPool.Return(builder);
        return res;
    }

    public override void Render(StreamTableWriter pdfWriter)
    {
        WriteFontDictionary(pdfWriter);
        contentsWriter.Render(pdfWriter);
        WriteCodeMap(pdfWriter);
    }

    /// <summary>
    /// Only non-enabled fonts get the label and '+' before the resolved name.
    /// </summary>
    private string BuildFontName()
    {
        System.Text.StringBuilder nameBuilder = StringBuilderPool.Rent();
        if (!IsEnabled())
        {
            nameBuilder.Append(label);
            nameBuilder.Append('+');
        }
        nameBuilder.Append(ResolveName());

        // At most one suffix is added; the bold-and-fixed-pitch case is tested first so the
        // single-style branches cannot take it.
        if (IsBold() && IsFixedPitch())
        {
            nameBuilder.Append(StringDecoder2.GetString(1580294043));
        }
        else if (IsBold())
        {
            nameBuilder.Append(StringDecoder2.GetString(1580294053));
        }
        else if (IsFixedPitch())
        {
            nameBuilder.Append(StringDecoder2.GetString(1580294073));
        }
        
        // Every occurrence of one decoded substring is removed from the assembled name.
        string result = nameBuilder.Replace(StringDecoder2.GetString(1580706615), string.Empty).ToString();
        StringBuilderPool.Return(nameBuilder);
        return result;
    }
    
    private void WriteFontDictionary(StreamTableWriter pdfWriter)
    {
        // Writes the node, then six name/value entries, the last two pointing at the contents
        // writer and the code map stream by identifier, then closes with WriteEndArray and
        // WriteEnd.
        pdfWriter.WriteNode(this);
        pdfWriter.WriteBeginEntry();
        pdfWriter.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293411));
        pdfWriter.WriteNameValue(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580293698));
        pdfWriter.WriteNameValue(StringDecoder2.GetString(1580294098), StringDecoder2.GetString(1580293713));
        pdfWriter.WriteNameValue(StringDecoder2.GetString(1580293572), string.Format(StringDecoder2.GetString(1580293588), bali));
        pdfWriter.WriteNameValue(StringDecoder2.GetString(1580293731), string.Format(StringDecoder2.GetString(1580446107), contentsWriter.GetIdentifier()));
        pdfWriter.WriteNameValue(StringDecoder2.GetString(1580293640), streamWriter.GetIdentifier());
        pdfWriter.WriteEndArray();
        pdfWriter.WriteEnd();
    }

    private void WriteCodeMap(StreamTableWriter pdfWriter)
    {
        // The operator sequence is fixed and only the code ranges in the middle depend on the
        // table; streamWriter renders to pdfWriter after all of it has been written.
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668040));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668093));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668745));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668761));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668772));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668681));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668695));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668707));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580293659));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580293683));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668900));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668808));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668821));
        WriteCodeRanges();
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668479));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668621));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668665));
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668665));
        streamWriter.Render(pdfWriter);
    }

    private void WriteCodeRanges()
    {
        // The entries are copied into a list, so the count written first matches the entries
        // iterated afterwards.
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>> maps = codeTable.__nc1aeef5fb9437c3eaed3ad68().ToList();
        streamWriter.WriteOperator(StringDecoder2.GetString(1580293849), ValueConverter6.ToInvariantText(maps.Count));
        foreach (var kvp in maps)
        {
            int key = kvp.Key;
            var s = kvp.Value.ToCharArray();
            System.Text.StringBuilder sb = StringBuilderPool.Rent();
            // Each character of the value is formatted on its own and concatenated, then placed
            // with the formatted key into a single operator line.
            foreach (var c in s)
                sb.Append(ValueConverter6.FormatIntegerNine(c));

            streamWriter.WriteOperator(string.Format(StringDecoder2.GetString(1580668444), ValueConverter6.FormatIntegerNine(key), sb));
            StringBuilderPool.Return(sb);
        }
        streamWriter.WriteOperator(StringDecoder2.GetString(1580668463));
    }
}
