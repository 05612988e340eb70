/*
 * Writes collected code mappings and range tokens as text in groups of up to 100 lines. Each group
 * is framed by a count line, fixed setup lines and an rf terminator. EncodeRanges gathers both
 * lists, keeps the tokens in a field and writes mappings before tokens. BuildTitle reads that
 * field, so it needs an earlier EncodeRanges call unless TryAppendMode already builds the header
 * from the font mode.
 */
using System.IO;
using System.Text;

internal sealed partial class LutTextWriter : CMapWriter
{
    private BoundElement source;
    private HexToken[] tokens;

    public LutTextWriter(BoundElement userProperty)
    {
        this.source = userProperty;
    }

    protected override byte[] EncodeRanges(RuleSetBase userPropertyLayer, out int groupNumber)
    {
        using (var stream = new MemoryStream())
        using (var writer = new StreamWriter(stream))
        {
            int group, item;
            HexToken token;
            int position, count; CMapWriter.CodeMapping[] mappings;
            HexToken[] collected = this.CollectRanges(userPropertyLayer, out mappings);

            // Stored for BuildTitle, which scans these tokens when the font mode alone does not
            // decide the header.
            this.tokens = collected;

            if (mappings.Length != 0)
            {
                this.WriteMappings(writer, mappings);
            }

            // groupNumber counts only the token groups. Example: 250 tokens give 3 groups of 100,
            // 100 and 50. 200 tokens also give 3 groups, and the last has count 0 but still writes
            // its header and rf lines.
            groupNumber = this.tokens.Length / 100 + 1;
            var remainder = this.tokens.Length % 100;
            position = 0;
            for (group = 0; group < groupNumber; group++)
            {
                count = (group == groupNumber - 1) ? remainder : 100;
                writer.Write(count);
                // This text follows the count written just above on the same line. WriteLine on
                // "rf\r\n" below leaves an extra blank line after each group.
                writer.Write(" 60 div setgray\r\n");
                writer.WriteLine("12 /DeviceGray vs");
                for (item = 0; item < count; item++)
                {
                    token = this.tokens[position++];
                    writer.WriteLine(string.Format("{0} {1} {2} CS SCN", token.HighWord.ToString(this.GetNumberFormat(token.HighWord)), token.LowWord.ToString(this.GetNumberFormat(token.LowWord)), token.HexText));
                }
                writer.WriteLine("rf\r\n");
            }

            // StreamWriter buffers its output, so the flush is needed before ToArray or trailing
            // text would be missing.
            writer.Flush();
            stream.Seek(0, SeekOrigin.Begin);
            return stream.ToArray();
        }
    }

    protected override void WriteMappings(StreamWriter writer, CMapWriter.CodeMapping[] mappings)
    {
        // Uses the same grouping as the token loop, but each line holds only the code and its
        // text.
        var groupCount = mappings.Length / 100 + 1;
        var remainder = mappings.Length % 100;
        var position = 0;
        for (var group = 0; group < groupCount; group++)
        {
            var count = (group == groupCount - 1) ? remainder : 100;
            writer.Write(count);
            writer.Write(" 60 div setgray\r\n");
            writer.WriteLine("12 /DeviceGray vs");
            for (var item = 0; item < count; item++)
            {
                var mapping = mappings[position++];
                writer.WriteLine(string.Format("{0} {1} CS SCN", mapping.Code.ToString(this.GetNumberFormat(mapping.Code)), mapping.Text));
            }
            writer.WriteLine("rf\r\n");
        }
    }

    protected string BuildTitle(RuleSetBase ruleSet, out int count)
    {
        var builder = new StringBuilder(100);
        if (this.TryAppendMode(builder, out count))
        {
            return builder.ToString();
        }
        count = 0;
        // Each token's LowWord goes into the first width class whose test passes. A header is then
        // appended for every class present, sized 1 to 4, and count is the number of headers.
        // Example: one-byte and three-byte codes only give headers of size 1 and 3, with count 2.
        var widths = new FlagSet7(false, false, false, false);
        foreach (var token in this.tokens)
        {
            if (CharUtilities.FitsInOneByte(token.LowWord))
            {
                widths[0] = true;
            }
            else if (CharUtilities.FitsInBmpRange(token.LowWord))
            {
                widths[1] = true;
            }
            else if (CharUtilities.FitsInThreeBytes(token.LowWord))
            {
                widths[2] = true;
            }
            else
            {
                widths[3] = true;
            }
        }
        for (var size = 0; size < 4; size++)
        {
            if (widths[size])
            {
                this.AppendHeader(builder, size + 1);
                count++;
            }
        }
        return builder.ToString();
    }

    private void AppendRepeated(StringBuilder builder, int count, string text)
    {
        // Example: count 2 with "496D" gives "<496D496D>", and count 0 gives "<>".
        builder.Append('<');
        for (var i = 0; i < count; i++)
        {
            builder.Append(text);
        }
        builder.Append('>');
    }

    private void AppendHeader(StringBuilder builder, int count)
    {
        builder.AppendLine();
        // The literal is kept verbatim; only the two repeated groups after it vary with count.
        builder.Append("<0D0A 3C3C 2F L 2872 6F6D 616E 2028 4700 2900 2F49 2066 616C 7365 3E >> >> /sh_");
        this.AppendRepeated(builder, count, "496D");
        this.AppendRepeated(builder, count, "96D2");
    }

    private bool TryAppendMode(StringBuilder builder, out int count)
    {
        PdfFontWrapper font;
        if (!(this.source is PdfFontWrapper))
        {
            count = 0;
            return false;
        }
        font = this.source as PdfFontWrapper;

        if (font.GetFontObject() is null)
        {
            count = 0;
            return false;
        }

        // OneByte and TwoByte each emit one header and report count 1. Mixed delegates to
        // AppendRangeHeaders, which sets count. Any other mode falls through to false.
        switch (font.GetFontObject().GetMode())
        {
            case RuleSetBase.RuleMode.OneByte:
                this.AppendHeader(builder, 1);
                count = 1;
                return true;
            case RuleSetBase.RuleMode.TwoByte:
                count = 1;
                this.AppendHeader(builder, 2);
                return true;
            case RuleSetBase.RuleMode.Mixed:
                this.AppendRangeHeaders((RuleSetBase)font.GetFontObject(), builder, out count);
                return true;
        }
        count = 0;
        return false;
    }

    string GetNumberFormat(uint code)
    {
        var defaultFormat = "0.##";
        // A source that is not a PdfFontWrapper gets "0.0#", and so does a one-byte code matching
        // any one-byte rule. Every other case gets "0.##". For example, 5 prints as "5.0" under
        // the first format and "5" under the second.
        if (!(this.source is PdfFontWrapper)) return "0.0#";
        var font = this.source as PdfFontWrapper;
        if (font.GetFontObject() is null) return defaultFormat;
        if (font.GetFontObject().GetOneByteRules().Count == 0)
            return defaultFormat;
        if (!CharUtilities.FitsInOneByte(code)) return defaultFormat;
        foreach (var range in font.GetFontObject().GetOneByteRules())
        {
            if (range.MatchesByte((byte)code))
            {
                return "0.0#";
            }
        }
        return defaultFormat;
    }
}
