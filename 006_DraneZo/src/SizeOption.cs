using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Holds a size parsed from option text and applies it only when the size is in a fixed set.
/// </summary>
internal sealed class SizeOption : NumberFormatterBase
{
    private int size;

    [SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581200747);
    }

    public int GetValue()
    {
        return size;
    }

    public void SetValue(int newValue)
    {
        size = newValue;
    }

    public override int Parse(string text)
    {
        // Drops two leading characters and one trailing one, e.g. "xx300y" gives 300; non-numeric
        // text throws.
        size = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Any other size is ignored and the context stays unchanged.
        if (size is 75 or 100 or 150 or 200 or 300 or 600)
        {
            context.GetShadow().SetSize(size);
        }
    }

    public override string ToString()
    {
        string result = NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581200765).Replace(StringDecoder2.GetString(1580711850), size.ToString());
        return result;
    }
}
