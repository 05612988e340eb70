/*
 * Holds an X and Y float parsed from text and writes them back after the decoded key. The value
 * -32868 marks a coordinate that has not been set.
 */
using System.Text;

internal sealed class PositionValue : NumberFormatterBase
{
    public PositionValue()
    {
        _elemRa = -32868f;
        _elemRb = -32868f;
    }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1580271677);
    }

    public float GetOffsetX()
    {
        return _elemRa;
    }

    public void SetOffsetX(float value)
    {
        _elemRa = value;
    }

    public float GetOffsetY()
    {
        return _elemRb;
    }

    public void SetOffsetY(float value)
    {
        _elemRb = value;
    }

    public override int ParseInput(string input)
    {
        // Input of two characters or fewer changes nothing and leaves IsEnabled as it was.
        // Otherwise the first two characters are skipped, X comes from the first token, and Y is
        // set only from a second token.
        if (input.Length <= 2) return 0;
        Tokenizer tokenizer = new Tokenizer(input.Substring(2), StringDecoder2.GetString(1581196675));
        _elemRa = float.Parse(tokenizer.NextToken(), InvariantFormat);
        if (tokenizer.HasNext())
        {
            _elemRb = float.Parse(tokenizer.NextToken(), InvariantFormat);
        }
        IsEnabled = true;
        return 0;
    }

    public override void Accept(IGraphicsContext3 p0)
    {
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580271677));
        if (IsEnabled)
        {
            stringBuilder.Append(FormatNumber(_elemRa, null));
            // Y is written only when set, so an enabled value with X alone serializes as the key,
            // the formatted X and ';'. A disabled value gives just the key and ';'.
            if (_elemRb != -32868f)
            {
                stringBuilder.Append(',');
                stringBuilder.Append(FormatNumber(_elemRb, null));
            }
        }
        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }

    float _elemRa;
    float _elemRb;
}
