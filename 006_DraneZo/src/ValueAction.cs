/// <summary>
/// Holds an integer value that is -1 until it is parsed from text without its first two characters
/// and its last one. Accept always asks the context for a text run, but uses the run only when the
/// value is 6, passing it to the context's image along with another value from that image. ToString
/// fills a decoded template after the default label.
/// </summary>
internal sealed class ValueAction : FlaggedTextBase
{
    private int value = -1;

    public ValueAction()
    {
    }

    public override string GetKey()
    {
        return StringDecoder2.DecodeString(1581198989);
    }

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int newValue)
    {
        value = newValue;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        value = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        TextRun2 run = context.__n44b4df2cffe1ecc599896a70(context.IsEnabled());
        if (value == 6)
        {
            context.GetImage().__n0db87d629798821c0e0e04ec(context.GetImage().__n97127f546ff92659f034b1fa(), run);
        }
    }

    public override string ToString()
    {
        string template = StringDecoder2.DecodeString(1581198983);
        string placeholder = StringDecoder2.DecodeString(1580711850);
        return string.Concat(NumberFormatterBase.DefaultLabel, template.Replace(placeholder, value.ToString()));
    }
}
