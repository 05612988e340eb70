/// <summary>
/// Holds an integer read from text by dropping the first two characters and the last one, so
/// "ab123c" yields 123. Accept passes true to the graphics context when the number is zero and
/// false otherwise. ToString places the number into a decoded template after the default label.
/// </summary>
internal sealed class NumberedItem : NumberFormatterBase
{
    private int number;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197471);
    }

    public int GetNumber()
    {
        return number;
    }

    public void SetNumber(int v)
    {
        number = v;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        number = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 controller)
    {
        if (number == 0)
        {
            controller.__n9637210baba5bdd3c43d880c().__nfcf142247f95e8b8dfdb5964(true);
        }
        else
        {
            controller.__n9637210baba5bdd3c43d880c().__nfcf142247f95e8b8dfdb5964(false);
        }
    }

    public override string ToString()
    {
        return NumberFormatterBase.DefaultLabel +
               StringDecoder2.GetString(1581197457).Replace(StringDecoder2.GetString(1580711850), number.ToString());
    }
}
