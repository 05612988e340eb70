/*
 * Holds a list of point coordinates as floats, filled either directly through SetValues or by
 * parsing an attribute string, and draws them as a curve on a graphics context. Parsing drops the
 * first two characters, splits the rest with a Tokenizer and parses each token with the shared
 * NumberFormatterBase.bbsu format provider. ToString writes the decoded key, the formatted numbers
 * separated by commas, and a closing ';'.
 */
using System;
using System.Text;

/// <summary>
/// Internal wrapper class for holding a list of point coordinates
/// </summary>
internal sealed class FloatArrayValue2 : NumberFormatterBase
{
    private float[] polyPoints;

    public override String GetKey()
    {
        return StringDecoder2.GetString(1581196483);
    }

    public float[] GetValues()
    {
        return polyPoints;
    }

    public void SetValues(float[] polyPoints)
    {
        this.polyPoints = polyPoints;
    }

    public override int __nffe9dc188f2578eaab895e81(string attributeValue)
    {
        // Strings of two characters or fewer leave the current points untouched; the method
        // returns 0 either way.
        if (attributeValue.Length > 2)
        {
            Tokenizer tok = new Tokenizer(attributeValue.Substring(2), StringDecoder2.GetString(1581196675));
            // The array is sized from the token count before parsing, so each parsed token gets
            // exactly one slot.
            polyPoints = new float[tok.RemainingCount()];
            int idx = 0;
            while (tok.HasNext())
            {
                // A token that is not a number makes float.Parse throw, leaving polyPoints as a
                // partly filled new array.
                polyPoints[idx++] = float.Parse(tok.NextToken(), (IFormatProvider)NumberFormatterBase.bbsu);
            }
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        IGraphicsState4 state = context.__na319ac8a7cbbde6d27a2be11();
        state.DrawCurve(polyPoints, false);
    }

    public override String ToString()
    {
        StringBuilder buf = new StringBuilder(StringDecoder2.GetString(1581196483));
        // A null array still produces the key followed by ';'.
        if (GetValues() != null)
        {
            foreach (float point in GetValues())
            {
                buf.Append(FormatNumber(point, null));
                buf.Append(',');
            }
            // The trailing comma is removed only when at least one number was appended; an empty
            // array yields the key and ';'.
            if (GetValues().Length > 0)
                buf.Remove(buf.Length - 1, 1); //remove last ','
        }
        buf.Append(';');
        return buf.ToString();
    }
}
