/// <summary>
/// Holds one digit, which stays -1 until set. The parse method reads it from the text's second
/// character and returns 0; int.Parse throws on a non-digit, and short text throws too. Accept
/// turns auto-close on only for odd positive digits: 3 is on, while 4 and -1 are off. ToString
/// places the digit into a decoded template after the default label.
/// </summary>
internal sealed class ParityToken : NumberFormatterBase
{
    private int digitValue = -1;

    public ParityToken()
    {
    }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581200884);
    }

    public int DigitValue()
    {
        return digitValue;
    }

    public void SetDigitValue(int value)
    {
        digitValue = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        char digit = text[1];
        digitValue = int.Parse(digit.ToString());
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (digitValue > 0 && digitValue % 2 == 1)
        {
            context.SetAutoClose(true);
            return;
        }

        context.SetAutoClose(false);
    }

    public override string ToString()
    {
        string label = NumberFormatterBase.DefaultLabel;
        string template = StringDecoder2.GetString(1581200783);
        string placeholder = StringDecoder2.GetString(1580711850);
        return string.Concat(label, template.Replace(placeholder, digitValue.ToString()));
    }
}
