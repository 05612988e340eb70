/*
 * Command that stores one integer index, parses it from text, and applies it to a graphics context
 * by trimming the context's stack to that index.
 */
using System;
using System.Text;

sealed internal class IndexCommand : NumberFormatterBase
{
    private int index = -1;
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581199169);
    }
    public int GetIndex()
    {
        return index;
    }
    public void SetIndex(int value)
    {
        index = value;
    }
    public override int Parse(string text)
    {
        // Drops the first two characters and the last one, so the text "ab3c" yields Substring(2,
        // 1) = "3" and index 3.
        index = int.Parse(text.Substring(2, text.Length - (1 + 2)));
        return 0;
    }
    public override void Accept(IGraphicsContext3 context)
    {
        // Only the indexes 0, 1, 2 and 6 reach the context; any other value, including the initial
        // -1, is ignored.
        if (((index >= 0) && (index <= 2)) || ((index >= 0) && (index == 6)))
        {
            context.TrimStack(index);
        }
    }
    public override string ToString()
    {
        return DefaultLabel + StringDecoder2.GetString(1581199195).Replace(StringDecoder2.GetString(1580711850), index.ToString());
    }
}
