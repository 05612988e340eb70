/*
 * Tracks which character codes up to MaxCharCode a font's text uses and writes them as a
 * dictionary, a width array and a summary block. Include records codes in the usedChars table and
 * widens minChar and maxChar, or Reset marks every code from 0 to MaxCharCode as used. Write then
 * calls WriteDescription, which builds the width array through FormatTable and stores it in detail
 * before detail and summary are written. SetTable and SetSummary must have been called first,
 * because Include, Reset and WriteDescription read usedChars and summary without checks.
 */
using System.Text;

internal abstract class CharacterSet2 : FontBase2
{
    private bool[] usedChars;
    private char minChar, maxChar;
    private InfoBlockWriter summary;
    private NamedOperator2 detail;
    /// <summary>
    /// Highest code kept; Include skips codes above it and Reset fills the table up to it, so
    /// usedChars needs at least MaxCharCode + 1 entries.
    /// </summary>
    internal static int MaxCharCode = 255;

    internal abstract string GetName6();

    internal virtual void Include(string text)
    {
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            // Characters above the limit are skipped entirely, so they touch neither the table nor
            // the min and max bounds.
            if (c > MaxCharCode)
            {
                continue;
            }
            GetTable()[(int)c] = true;
            // This only lowers a bound that is already above c; after Reset minChar is 0, so it
            // stays 0.
            if (c < GetMinChar())
            {
                SetMinChar(c);
            }
            // Codes at or below the current maximum leave it unchanged; only a strictly higher
            // code raises it.
            if (c <= GetMaxChar())
            {
                continue;
            }
            SetMaxChar(c);
        }
    }

    public override void Write(ContentWriter3 writer)
    {
        WriteDescription(writer);
        detail.Write(writer);
        summary.Write(writer);
    }

    internal virtual void Reset()
    {
        // The range becomes the full 0..MaxCharCode span, so FormatTable then emits an entry for
        // every code.
        minChar = '\0';
        maxChar = (char)MaxCharCode;
        for (int i = 0; i <= maxChar; i++)
        {
            usedChars[i] = true;
        }
    }

    internal string FormatTable()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append('[');
        // Yields one entry per code from minChar to maxChar, separated by spaces; for minChar 65,
        // maxChar 67 with 66 unused the result is "[w65 0 w67]". If minChar is above maxChar the
        // result is "[]".
        for (char c = minChar; c <= maxChar; c++)
        {
            if (usedChars[(int)c])
            {
                CodeRange range = fontInfo.fuyw().fqqq(c);
                stringBuilder.Append(ScaleToUnits(range.GetEnd()));
            }
            else
            {
                stringBuilder.Append('0');
            }
            if (c < maxChar)
            {
                stringBuilder.Append(' ');
            }
        }
        stringBuilder.Append(']');
        return stringBuilder.ToString();
    }

    protected void WriteDescription(ContentWriter3 writer)
    {
        writer.AddEntry(this);
        writer.WriteDictionaryStart();
        writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293411));
        writer.WriteNamedString(StringDecoder2.GetString(1580293431), GetName6());
        writer.WriteNamedString(StringDecoder2.GetString(1580293572), string.Format(StringDecoder2.GetString(1580293588), fontName));
        writer.WriteNamedInt(StringDecoder2.GetString(1580293949), (int)GetMinChar());
        writer.WriteNamedInt(StringDecoder2.GetString(1580294092), (int)GetMaxChar());
        // The width table is built and stored here, before its index is written; Write relies on
        // this, because it writes detail only after WriteDescription returns.
        SetDetail(new NamedOperator2(context, FormatTable()));
        writer.WriteNamedString(StringDecoder2.GetString(1580294108), GetDetail().FormatIndex());
        writer.WriteNamedString(StringDecoder2.GetString(1580293514), GetSummary().FormatIndex());
        writer.WriteNamedString(StringDecoder2.GetString(1580294098), StringDecoder2.GetString(1580294114));
        writer.WriteDictionaryEnd();
        writer.WriteTrailer();
    }

    protected bool[] GetTable()
    {
        return usedChars;
    }

    protected void SetTable(bool[] value)
    {
        usedChars = value;
    }

    protected char GetMinChar()
    {
        return minChar;
    }

    protected void SetMinChar(char value)
    {
        minChar = value;
    }

    protected char GetMaxChar()
    {
        return maxChar;
    }

    protected void SetMaxChar(char value)
    {
        maxChar = value;
    }

    protected NamedOperator2 GetDetail()
    {
        return detail;
    }

    protected void SetDetail(NamedOperator2 value)
    {
        detail = value;
    }

    protected InfoBlockWriter GetSummary()
    {
        return summary;
    }

    protected void SetSummary(InfoBlockWriter value)
    {
        summary = value;
    }
}
