/*
 * Holds two floats that are read from and written back to a "zi"-keyed text command, and that draw
 * a line to that point when visited. Parse skips the two-character key and splits the rest on "z",
 * while ToString writes "zi", the first value, an optional comma and second value, then ";".
 */
using System.Text;

internal sealed class FloatPair : NumberFormatterBase
{
    private float firstValue = -1.0737418E+09f;
    /// <summary>
    /// A value of -1 or less counts as absent: ToString omits it and Parse leaves it as is when
    /// only one token follows the key.
    /// </summary>
    private float secondValue = -1f;

    public override string GetKey()
    {
        return "zi";
    }

    public float get_FirstValue()
    {
        return firstValue;
    }

    public void set_FirstValue(float A_0)
    {
        firstValue = A_0;
    }

    public float get_SecondValue()
    {
        return secondValue;
    }

    public void set_SecondValue(float A_0)
    {
        secondValue = A_0;
    }

    public override int Parse(string A_0)
    {
        // Input of two characters or fewer, the key alone, leaves both fields unchanged; the
        // method returns 0 in every case.
        if (A_0.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(A_0.Substring(2), "z");
            firstValue = float.Parse(tokenizer.NextToken(), NumberFormatterBase.FormatProvider);
            if (tokenizer.HasNext())
            {
                secondValue = float.Parse(tokenizer.NextToken(), NumberFormatterBase.FormatProvider);
            }
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 A_0)
    {
        IGraphicsState4 graphicsState = A_0.GetGraphicsState();
        graphicsState.LineTo(firstValue, secondValue);
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder("zi");
        stringBuilder.Append(FormatNumber(firstValue, null));
        // With firstValue 3 and secondValue -1, only "zi", the formatted 3 and ";" are written,
        // with no comma.
        if (secondValue > -1f)
        {
            stringBuilder.Append(',');
            stringBuilder.Append(FormatNumber(secondValue, null));
        }
        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }
}
