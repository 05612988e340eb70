using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Holds the float operands of one operator and hands them to the graphics state as a curve.
/// </summary>
sealed class FloatSeries : NumberFormatterBase
{
    /// <summary>
    /// Gets the name of the operator
    /// </summary>
    public override string GetKey() => StringDecoder2.GetString(1581196506);

    /// <summary>
    /// Parameters associated with the operator.
    /// </summary>
    private float[] values;

    /// <summary>
    /// Parameters associated with the operator.
    /// </summary>
    public float[] GetValues() => values;

    public void SetValues(float[] value) => values = value;

    public override int ParseOperands(string operands)
    {
        // Operands of two characters or fewer leave values unchanged, so it may stay null; ToString
        // then writes only the key and ';'.
        if (operands.Length > 2)
        {
            Tokenizer sr = new Tokenizer(operands.Substring(2), StringDecoder2.GetString(1581196675));
            // The array is sized from the token count before reading, so every token fills exactly
            // one slot.
            values = new float[sr.RemainingCount()];
            int i = 0;
            while (sr.HasNext())
            {
                // Parsing uses the shared FormatInfo, so the decimal separator does not follow the
                // current culture.
                values[i++] = float.Parse(sr.NextToken(), NumberFormatterBase.FormatInfo);
            }
        }

        return 0;
    }

    public override void Accept(IGraphicsContext3 archiveWriter)
    {
        IGraphicsState4 stream = archiveWriter.GetGraphicsState();
        stream.DrawCurve(values, true);
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(StringDecoder2.GetString(1581196506));
        foreach (var arg in GetValues() ?? new float[0])
        {
            sb.Append(FormatNumber(arg, null));
            sb.Append(',');
        }

        // Drops the trailing comma; with no values this removes the last character of the key
        // instead.
        if (values != null) sb.Remove(sb.Length - 1, 1);
        sb.Append(';');
        return sb.ToString();
    }
}
