/*
 * Holds an integer that Accept turns into a page size, looked up in PaperSizeTable with the
 * context's index and given the blend's orientation.
 */
using System;

internal sealed class IntegerToken : NumberFormatterBase
{
    private int number;

    [System.Runtime.CompilerServices.SpecialName]
    public override bool GetIsSpecial()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198334);
    }

    public int GetNumber()
    {
        return number;
    }

    public void SetNumber(int value)
    {
        number = value;
    }

    public override int Parse(string value)
    {
        // Drops the first two characters and the last one, so "xx12;" parses to 12. Inputs shorter
        // than three characters make Substring throw, and non-numeric text makes int.Parse throw.
        string text = value.Substring(2, value.Length - 1 - 2);
        number = int.Parse(text);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.SetPageSize(PaperSizeTable.GetPaperSize(number, context.GetIndex()).WithOrientation(context.GetBlend().GetOrientation()));
    }

    public override string ToString()
    {
        // The number replaces a placeholder in the decoded template, which follows the default
        // label.
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198320).Replace(StringDecoder2.GetString(1580711850), number.ToString());
    }
}
