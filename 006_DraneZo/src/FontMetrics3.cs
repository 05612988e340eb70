/// <summary>
/// Reads a 256-entry width table from a big-endian stream, skipping two 16-bit values first, then
/// lets the base class read the rest. Widths are served for character codes 0–255, and
/// CreateHandler builds a CharMap holding only characters whose width is nonzero.
/// </summary>
internal sealed class FontMetrics3 : RangeOwner
{
    private byte[] widths;

    [ElementTag(true)]
    internal override void WriteTo(BigEndianReader reader)
    {
        reader.ReadUInt16();
        reader.ReadUInt16();
        widths = new byte[256];
        for (int i = 0; i < widths.Length; i++)
        {
            widths[i] = reader.ReadByte();
        }
        base.WriteTo(reader);
    }

    public override int GetCharWidth(char c)
    {
        // Codes above 255 return 0, which CreateHandler treats as having no glyph.
        if (c >= '\0' && c <= 'ÿ')
        {
            byte width = this.widths[(int)c];
            return width;
        }
        return 0;
    }

    internal override CharMap CreateHandler(FontContext3 context)
    {
        CharMap charMap = new CharMap(((FontContext)(object)GetOwner()).GetName());
        for (char i = '\0'; i <= 'ÿ'; i++)
        {
            int num = this.GetCharWidth(i);
            if (num != 0)
            {
                GlyphMetrics2 metrics = context.GetMetrics(num);
                GlyphInfo item = new GlyphInfo(i, num, metrics.Width, metrics.Height);
                charMap.Add(item);
                if (item.GetIndex() == 0)
                {
                    charMap.SetDefaultGlyph(item);
                }
            }
        }
        return charMap;
    }
}
