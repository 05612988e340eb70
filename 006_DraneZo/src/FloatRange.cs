/*
 * Holds a point (x, y) read from text and adds it to a graphics context's path as a LineTo.
 * ToString writes it back after the same key prefix. Both coordinates start at a large negative
 * sentinel that marks them as unset.
 */
using System.Text;

internal sealed class FloatRange : NumberFormatterBase
{
    private float x = -1.0737418e+09f;

    private float y = -1.0737418e+09f;

    public FloatRange() { }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196401);
    }

    public float GetMinimum()
    {
        return x;
    }

    public void SetMinimum(float value)
    {
        x = value;
    }

    public float GetMaximum()
    {
        return y;
    }

    public void SetMaximum(float value)
    {
        y = value;
    }

    public override int ParseText(string s)
    {
        // Text of two characters or fewer leaves x and y as they were. Longer text skips its first
        // two characters and parses the next two tokens as x and y with the English number format.
        if (s.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(s.Substring(2), StringDecoder2.GetString(1581196675));
            x = float.Parse(tokenizer.NextToken(), NumberFormatterBase.ENGLISH);
            y = float.Parse(tokenizer.NextToken(), NumberFormatterBase.ENGLISH);
        }

        // The result is 0 whether or not anything was parsed.
        return 0;
    }

    public override void Accept(IGraphicsContext3 state)
    {
        // Drawing is skipped unless both coordinates are above the sentinel, so a FloatRange that
        // was never parsed or set adds nothing to the path.
        if (x > -1.0737418e+09f && y > -1.0737418e+09f)
        {
            state.GetPath().LineTo(x, y, true, false);
        }
    }

    public override string ToString()
    {
        StringBuilder w = new StringBuilder(StringDecoder2.GetString(1581196401));
        w.Append(FormatNumber(x, null));
        w.Append(',');
        w.Append(FormatNumber(y, null));
        w.Append(';');
        return w.ToString();
    }
}
