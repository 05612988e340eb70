/// <summary>
/// Stores a size amount and an absolute flag read from a token. It applies them to a graphics
/// context as a size scaled by the current text run, and writes them back into a label template.
/// </summary>
internal sealed class LengthSpec : Placeholder
{
    float amount;
    bool absolute;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey () => StringDecoder2.GetString(1581199356);

    public float GetAmount ()
    {
        return amount;
    }

    public void SetAmount (float j)
    {
        amount = j;
    }

    public bool IsAbsolute ()
    {
        return absolute;
    }

    public void SetAbsolute (bool j)
    {
        absolute = j;
    }

    /// <summary>
    /// A value containing '+' is relative: the sign is dropped and the number is parsed with the
    /// invariant format. An unsigned value of zero or more is marked absolute. A negative value
    /// stays relative.
    /// </summary>
    public override int Parse (string value)
    {
        // The inner text lies between two leading characters and one trailing character. Any '+'
        // in it marks the value relative, yet only the first character is skipped before parsing.
        string str = value.Substring(2, value.Length - 1 - 2);
        if (str.IndexOf('+') > -1)
        {
            // The absolute flag is not written here, so it keeps its earlier value, which is false
            // on a new instance.
            amount = System.Single.Parse(str.Substring(1), NumberFormatterBase.InvariantFormat);
        }
        else
        {
            amount = System.Single.Parse(str, NumberFormatterBase.InvariantFormat);
            if (amount >= 0)
            {
                absolute = true;
            }
        }
        return 0;
    }

    public override void Accept (IGraphicsContext3 styleVisitor)
    {

        // Amounts below -32767 are ignored. A zero relative amount is skipped as well, but a zero
        // absolute amount is still applied as size 0.
        if (amount >= -32767f)
        {
            if (amount != 0 || absolute)
            {
                TextRun2 state = styleVisitor.GetTextRun(styleVisitor.IsEnabled());
                // The size is the amount times the run's advance, or the amount times
                // SeventyTwoOverValue of the cached size when the run has one. For example, amount
                // 1.5 with advance 12 and no cached size gives 18.
                float size = amount * state.GetAdvance();
                if (state.HasCachedSize())
                {
                    size = amount * PageGeometry.SeventyTwoOverValue(state.GetCachedSize());
                }
                styleVisitor.ApplySize(size, absolute);
            }
        }
    }

    public override string ToString ()
    {
        string v = amount.ToString(NumberFormatterBase.FourDigitFormat);
        // Only positive relative amounts get the prefix string. Negative amounts carry their own
        // minus sign, and absolute amounts get no prefix.
        if (!absolute)
        {
            if (amount > 0)
            {
                v = StringDecoder2.GetString(1580665414) + v;
            }
        }
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581199350).Replace(StringDecoder2.GetString(1580711850), v);
    }
}
