/// <summary>
/// Holds an integer code parsed from operand text and writes the name CharsetMapper gives for it,
/// using the current font. Parse drops the first two characters and the last one, so xx1234y gives
/// 1234, and int.Parse throws on anything that is not a number. WriteTo accepts only codes from 0
/// to 65535 and writes nothing for other values. When no name is found, it writes a fixed fallback
/// name.
/// </summary>
sealed class NumberedResourceOperator : OperandBase2
{
    int pageNumber;
    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-844201182);
    }

    public int GetPageNumber()
    {
        return pageNumber;
    }

    public void SetPageNumber(int value)
    {
        pageNumber = value;
    }

    public override int Parse(string text)
    {
        Validate(text);
        pageNumber = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void WriteTo(RenderContext2 context)
    {
        if (pageNumber >= 0 && pageNumber <= 65535)
        {
            string name = CharsetMapper.GetCharName(pageNumber);
            if (name == null)
                name = StringTable5.Lookup(-844734803);
            context.GetTextBuilder().Append(name, GetCurrentFont());
        }
    }

    public override string ToString()
    {
        string text = ValueBase3.Prefix + StringTable5.Lookup(-844201176).Replace(StringTable5.Lookup(-844751025), pageNumber.ToString());
        return AppendSeparator(text);
    }
}
