/*
 * Float array parsed from text after a two-character prefix, applied as a dash pattern when
 * rendered, and printed as its kind label, comma-separated numbers and a semicolon.
 */
using System.Text;

internal sealed class FloatArrayValue2 : ValueBase3
{
    internal float[] values;

    public override string GetKind()
    {
        return StringTable5.Lookup(-844203975);
    }

    public float[] GetValues()
    {
        return values;
    }

    public void SetValues(float[] value)
    {
        values = value;
    }

    public override int Parse(string text)
    {
        // Text of two characters or fewer leaves values unchanged, possibly null; Parse returns 0
        // either way.
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringTable5.Lookup(-844202225));
            values = new float[tokenizer.CountTokens()];
            int count = 0;
            while (tokenizer.HasMoreTokens())
            {
                // float.Parse throws FormatException on an unreadable token, leaving values partly
                // filled.
                values[count++] = float.Parse(tokenizer.NextToken(), NumberFormat);
            }
        }
        return 0;
    }

    public override void WriteTo(RenderContext2 context)
    {
        context.GetGraphics().SetDashPattern(false, values);
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable5.Lookup(-844203975));
        if (values != null)
        {
            foreach (float value in GetValues())
            {
                builder.Append(FormatNumber(value, null));
                builder.Append(',');
            }
            // Drops the final comma, so two values print as label, first, comma, second,
            // semicolon.
            if (values.Length > 0)
                builder.Remove(builder.Length - 1, 1);
        }
        builder.Append(';');
        return builder.ToString();
    }
}
