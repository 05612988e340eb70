/// <summary>
/// Holds a pair of floats parsed from text and applies them to a graphics context. Both start at
/// -1.0737418e+09f, which marks them unset, and Accept calls SetValues on the context state only
/// when both are above it. SetValue drops the first two characters, splits the rest with a
/// Tokenizer and parses two numbers with the shared FormatInfo. Input of two characters or fewer
/// leaves both unchanged, and it returns 0. ToString writes the text GetKey returns, then
/// "first,second;".
/// </summary>
internal sealed class FloatPairAttribute : NumberFormatterBase
{
    private float first = -1.0737418e+09f;
    private float second = -1.0737418e+09f;

    public FloatPairAttribute()
    {
    }

    public override string GetKey() => StringDecoder2.GetString(1581196333);

    public float GetFirst() => this.first;

    public void SetFirst(float value) => this.first = value;

    public float GetSecond() => this.second;

    public void SetSecond(float value) => this.second = value;

    public override int SetValue(string value)
    {
        if (value.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(value.Substring(2), StringDecoder2.GetString(1581196675));
            this.first = float.Parse(tokenizer.NextToken(), NumberFormatterBase.FormatInfo);
            this.second = float.Parse(tokenizer.NextToken(), NumberFormatterBase.FormatInfo);
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if ((this.first > -1.0737418e+09f) && (this.second > -1.0737418e+09f))
        {
            context.GetState().SetValues(this.first, this.second, true, true);
        }
    }

    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringDecoder2.GetString(1581196333));
        builder.Append(FormatNumber(this.first, null));
        builder.Append(',');
        builder.Append(FormatNumber(this.second, null));
        builder.Append(';');
        return builder.ToString();
    }
}
