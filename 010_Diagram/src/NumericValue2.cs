/*
 * Numeric record whose text is the value rounded to four decimals followed by a fixed suffix, and
 * whose bytes are the tag 80 followed by the double's bytes.
 */
using System;

internal sealed class NumericValue2 : NumericRecord
{
    public NumericValue2(Byte[] e, Int32 f) : base(e, f)
    {
    }

    public NumericValue2(Double e) : base(e)
    {
    }

    override public String FormatText(params String[] e)
    {
        Double f = Math.Round(GetValue(), 4);
        return String.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(f),
                StringTable.GetString2(-231433853));
    }

    override public Byte[] SerializeBytes()
    {
        // The buffer size comes from GetLength(), so it must cover the one tag byte plus the
        // copied double bytes.
        Byte[] e = new Byte[GetLength()];
        e[0] = 80;
        Byte[] f = BinaryConverter.CreateDoubleBytes(GetValue());
        Array.Copy(f, 0, e, 1, f.Length);
        return e;
    }
}
