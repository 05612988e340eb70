/// <summary>
/// Holds an index, -1 until set, that is parsed from text, applied to a graphics context's
/// transform when it is in range, and printed as a four-digit number inside a label.
/// </summary>
sealed class IDAttribute : NumberFormatterBase
{
    int index = -1;
    
    public IDAttribute()
    {
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198771);
    }
    
    public int GetIndex()
    {
        return index;
    }
    
    public void SetIndex(int value)
    {
        index = value;
    }
    
    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Drops the first two characters and the last: "ab12)" has length 5, so Substring(2, 2)
        // gives "12" and index 12. Text under four characters throws, and the result is always 0.
        index = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }
    
    public override void Accept(IGraphicsContext3 context)
    {
        // An index of -1 or past the end of the array is skipped without error.
        if (index > -1 && index < context.GetTransform().__n2938e4bdd80d9a38f1627100().__n177075c141a1b5da46a41b30().Length)
        {
            context.GetTransform().__necc3a32dfacb1fb148c6bcf1(index);
        }
    }
    
    public override string ToString()
    {
        string number = FormatNumber(index, NumberFormatterBase.FourDigitFormat);
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581198405).Replace(StringDecoder2.GetString(1580711850), number));
    }
    
}
