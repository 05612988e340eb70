/// <summary>
/// Encodes text as two-byte glyph ids through a character map. Later it writes the font to a PDF
/// writer in a fixed order: the font dictionary, then the glyph mapper object, then a
/// character-mapping stream built on the canvas. The character map's used-glyph table is the shared
/// state. GetFaceName reads it to build per-glyph width entries, BuildCodeMap reads it to produce
/// the glyph-to-character lines, and WriteData saves the map itself. The dictionary holds
/// references to the glyph mapper and the canvas, and both of those objects are written after it.
/// </summary>
internal sealed class GlyphCmapTable : ScaledFontBase
{
    /// <summary>
    /// Its reference goes into the font dictionary. Write then outputs the object itself right
    /// after the dictionary.
    /// </summary>
    private GlyphMapper glyphMapper;

    /// <summary>
    /// This field collects the character-mapping text line by line. Nothing reaches the writer
    /// until WriteToUnicode calls canvas.Write at its end.
    /// </summary>
    private Canvas2 canvas;

    /// <summary>
    /// This is the single source of glyph ids for Encode and of the used-glyph pairs that
    /// GetFaceName, BuildCodeMap and WriteData read.
    /// </summary>
    private CharacterMap characterMap;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="style">字体样式</param>
    public GlyphCmapTable(BlockStore store, FontMetrics metrics, System.Drawing.FontStyle style, FontContext context) : base(store, metrics, style, context)
    {
        this.glyphMapper = new GlyphMapper(store, this);
        this.canvas = new Canvas2(store);
        this.characterMap = new CharacterMap(metrics, false, metrics.GetIsDirty());
    }

    /// <summary>
    /// 获取要输出的字体2进制约束
    /// </summary>
    /// <param name="text">字符串</param>
    public byte[] Encode(string text)
    {
        CharInfo[] chars = CharUtility.GetInstance().Decompose(text);
        // Every decomposed character takes exactly two bytes, so an empty string gives an empty
        // array.
        byte[] bytes = new byte[chars.Length * 2];
        int offset = 0;
        for (int i = 0; i < chars.Length; i++)
        {
            CharInfo charInfo = chars[i];
            int codePoint = charInfo.CodePoint;
            // Directional marks are remapped to a zero-width space, and the glyph id below is
            // looked up from the remapped character.
            if (codePoint == 8206 || codePoint == 8207)
            {
                codePoint = 8203;
                charInfo = CharUtility.GetInstance().Decompose(((char)codePoint).ToString())[0];
            }
            int glyphId = this.characterMap.GetGlyphId(charInfo);
            // Glyph ids are written high byte first. Example: 0x0123 becomes 0x01, 0x23. Any bits
            // above 16 are dropped by the byte casts.
            bytes[offset++] = (byte)(glyphId >> 8);
            bytes[offset++] = (byte)glyphId;
        }
        return bytes;
    }

    /// <summary>
    /// 输出字体格式
    /// </summary>
    /// <param name="stream">流对象</param>
    public override void WriteData(System.IO.Stream stream)
    {
        this.characterMap.Save(stream, false, false);
    }

    /// <summary>
    /// 获取字体宽度约束
    /// </summary>
    internal override string GetFaceName()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append('[');
        int j;
        // Each used pair adds its glyph id and its width, with the width wrapped between the same
        // two table strings used around the glyph mapper reference in the dictionary.
        for (j = 0; j < this.characterMap.GetUsedGlyphs().Count; j++)
        {
            int codePoint = ((CharInfo)this.characterMap.GetUsedGlyphs().GetKey(j)).CodePoint;
            int glyphId = (int)this.characterMap.GetUsedGlyphs().GetByIndex(j);
            // The advance is looked up by code point in the font table, not by glyph id, and is
            // then scaled by ToEmUnits.
            int advance = this.GetFont().GetFontTable().GetGlyph(codePoint).GetAdvanceWidth();
            int width = ToEmUnits(advance);
            // Widths above 32768 are folded into the signed 16-bit range. For example, 40000
            // becomes −25536, while exactly 32768 is left as is.
            if (width > 32768)
            {
                width -= 65536;
            }
            string value = NumberFormatter.Format(glyphId) + StringTable.Get(-301393983) + NumberFormatter.Format(width) + StringTable.Get(-301353972);
            stringBuilder.Append(value);
        }
        stringBuilder.Append(']');
        return stringBuilder.ToString();
    }

    public override void Write(PdfWriter2 writer)
    {
        // The dictionary has to be written first because it only refers to the two objects that
        // follow it.
        this.WriteFontDictionary(writer);
        this.glyphMapper.Write(writer);
        this.WriteToUnicode(writer);
    }

    /// <summary>
    /// 获取字体配置名
    /// </summary>
    internal override string GetFormatTag()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append('F');
        string text = NumberFormatter.Format(this.GetId(), 5);
        for (int i = 0; i < text.Length; i++)
        {
            // Each character of the formatted id is shifted up by 17, which turns the digits '0'
            // to '9' into 'A' to 'J'. For example, "00012" gives the tag "FAAABC".
            stringBuilder.Append((char)(text[i] + 17));
        }
        return stringBuilder.ToString();
    }

    private void WriteFontDictionary(PdfWriter2 writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        writer.WriteEntry(StringTable.Get(-301245151), StringTable.Get(-301248302));
        writer.WriteEntry(StringTable.Get(-301245176), StringTable.Get(-301291699));
        writer.WriteEntry(StringTable.Get(-301292786), StringTable.Get(-301292360));
        // The display name is written after a fixed table prefix, as a text entry rather than a
        // plain entry.
        writer.WriteTextEntry(StringTable.Get(-301248306), StringTable.Get(-301357307) + DisplayName);
        writer.WriteEntry(StringTable.Get(-301292370), StringTable.Get(-301393983) + this.glyphMapper.GetReference() + StringTable.Get(-301353972));
        writer.WriteEntry(StringTable.Get(-301292393), this.canvas.GetReference());
        writer.EndDictionary();
        writer.EndObject(this);
    }

    /// <summary>
    /// 字体信息输出
    /// </summary>
    /// <param name="writer">输出对象</param>
    private void WriteToUnicode(PdfWriter2 writer)
    {
        // The lines appended before WriteCharMappings form the header, and those appended after it
        // form the trailer. The last string is appended twice. All lines must be in place before
        // canvas.Write runs.
        this.canvas.AppendLine(StringTable.Get(-301292410));
        this.canvas.AppendLine(StringTable.Get(-301292333));
        this.canvas.AppendLine(StringTable.Get(-301292345));
        this.canvas.AppendLine(StringTable.Get(-301292489));
        this.canvas.AppendLine(StringTable.Get(-301292518));
        this.canvas.AppendLine(StringTable.Get(-301292537));
        this.canvas.AppendLine(StringTable.Get(-301292439));
        this.canvas.AppendLine(StringTable.Get(-301292451));
        this.canvas.AppendLine(StringTable.Get(-301292472));
        this.canvas.AppendLine(StringTable.Get(-301292128));
        this.canvas.AppendLine(StringTable.Get(-301292150));
        this.canvas.AppendLine(StringTable.Get(-301292042));
        this.canvas.AppendLine(StringTable.Get(-301292069));
        this.WriteCharMappings();
        this.canvas.AppendLine(StringTable.Get(-301292093));
        this.canvas.AppendLine(StringTable.Get(-301292227));
        this.canvas.AppendLine(StringTable.Get(-301292287));
        this.canvas.AppendLine(StringTable.Get(-301292287));
        this.canvas.Write(writer);
    }

    private void WriteCharMappings()
    {
        SortedIntMap map = BuildCodeMap();
        // This writes a count line first, then one line per glyph of the form <glyph id
        // hex><character hex>, and then a closing line.
        this.canvas.AppendLine(NumberFormatter.Format(map.GetCount()) + StringTable.Get(-301292161));
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(16);
        for (int i = 0; i < map.GetCount(); i++)
        {
            int key = map.GetKeyAt(i);
            CharInfo charInfo = (CharInfo)map.GetValueAt(i);
            // The builder is reused across iterations, so it is cleared before each line.
            stringBuilder.Length = 0;
            stringBuilder.Append('<');
            stringBuilder.Append(NumberFormatter.ToHex(key));
            stringBuilder.Append('>');
            stringBuilder.Append('<');
            // The code point is split into chars, and each char is written as hex inside the
            // second bracket.
            char[] chars = CharUtility.GetInstance().Decompose(charInfo.CodePoint);
            foreach (char ch in chars)
            {
                stringBuilder.Append(NumberFormatter.ToHex(ch));
            }
            // A combining character's chars are appended inside the same bracket, so one glyph
            // maps to the base character followed by its mark.
            if (charInfo.Combining != null)
            {
                chars = CharUtility.GetInstance().Decompose(charInfo.Combining.CodePoint);
                foreach (char combiningChar in chars)
                {
                    stringBuilder.Append(NumberFormatter.ToHex(combiningChar));
                }
            }
            stringBuilder.Append('>');
            this.canvas.AppendLine(stringBuilder.ToString());
        }
        this.canvas.AppendLine(StringTable.Get(-301292180));
    }

    private SortedIntMap BuildCodeMap()
    {
        // This inverts the used-glyph table so that entries are keyed by glyph id instead of by
        // character.
        SortedIntMap map = new SortedIntMap();
        for (int i = 0; i < this.characterMap.GetUsedGlyphs().Count; i++)
        {
            CharInfo key = (CharInfo)this.characterMap.GetUsedGlyphs().GetKey(i);
            int index = (int)this.characterMap.GetUsedGlyphs().GetByIndex(i);
            map[index] = key;
        }
        return map;
    }

    /// <summary>
    /// 获取字体配置名
    /// </summary>
    protected override string ComputeName()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // The name is the subset tag, a '+', and the resolved name, followed by at most one style
        // suffix.
        stringBuilder.Append(this.GetSubsetTag());
        stringBuilder.Append('+');
        stringBuilder.Append(this.ResolveName());
        // The combined bold-and-italic case is tested first. If it came later, the bold-only
        // branch would claim fonts that need both emulations.
        if (base.NeedsBoldEmulation() && base.NeedsItalicEmulation())
        {
            stringBuilder.Append(StringTable.Get(-301292697));
        }
        else if (base.NeedsBoldEmulation())
        {
            stringBuilder.Append(StringTable.Get(-301292715));
        }
        else if (base.NeedsItalicEmulation())
        {
            stringBuilder.Append(StringTable.Get(-301292735));
        }
        return stringBuilder.ToString();
    }

    internal override bool RequiresSyntheticStyle()
    {
        return true;
    }

    internal override int GetIndex()
    {
        // When the font is dirty, the count is the size of the full font table. Otherwise it is
        // the size of the character map's glyph map.
        if (GetFont().GetIsDirty())
        {
            return GetFont().GetFontTable().Count;
        }
        return this.characterMap.GetGlyphMap().GetCount();
    }
}
