/// <summary>
/// Reads an integer from a token with its first two characters and its last one removed, so "ab42c"
/// yields 42. It applies that integer as a numbering start value only when it lies between 1 and
/// 32767.
/// </summary>
internal sealed class NumberToken : NumberFormatterBase
{
    private int number;

    public override string GetKey() => StringDecoder2.GetString(1581197552);

    public int GetNumber() => number;

    public void SetNumber(int value) => number = value;

    public override int Parse(string p)
    {
        number = int.Parse(p[2..(p.Length - 1)]);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (number > 0 && number <= 32767)
            context.GetNumbering().SetStartNumber(number);
    }

    public override string ToString() => DefaultLabel + StringDecoder2.GetString(1581197450).Replace(StringDecoder2.GetString(1580711850), number.ToString());
}
