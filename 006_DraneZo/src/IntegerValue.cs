/// <summary>
/// Number command keyed "PAGES". It parses an integer out of a wrapped text and passes it to the
/// context as the blend index.
/// </summary>
internal sealed class IntegerValue : NumberFormatterBase
{
    private int value;

    /// <inheritdoc />
    public override string GetKey() => "PAGES";

    public int GetValue() => this.value;

    public void SetValue(int value)
    {
        this.value = value;
    }

    /// <inheritdoc />
    public override int Parse(string text)
    {
        // A text of exactly three characters yields 0.
        if (text.Length == 3)
        {
            this.value = 0;
        }
        else
        {
            // Drops two leading characters and one trailing character. For example, "ab12c" gives
            // 12, and "ab2.7c" is parsed as a float and truncated to 2.
            string number = text.Substring(2, text.Length - 1 - 2);
            if (number.IndexOf('.') > -1)
            {
                this.value = (int)float.Parse(number, NumberFormatterBase.InvariantFormat);
            }
            else
            {
                this.value = int.Parse(number);
            }
        }

        // The return value is always 0, whatever was read.
        return 0;
    }

    /// <inheritdoc />
    public override void Accept(IGraphicsContext3 context)
    {
        context.GetBlend().SetIndex(this.value);
    }

    /// <inheritdoc />
    public override string ToString() =>
        NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197859)
            .Replace(StringDecoder2.GetString(1580711850), this.value.ToString());
}
