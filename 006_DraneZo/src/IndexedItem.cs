/*
 * Stores an integer index, fills it from a text token in ParseValue and passes it to an
 * IGraphicsContext3 only while it lies between 0 and 3.
 */
using System;

internal sealed class IndexedItem : NumberFormatterBase
{
    private int index = -1;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581199293);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public override int ParseValue(string text)
    {
        // Keeps the characters between the first two and the last one: "ab12c" gives 12.
        index = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (index > -1 && index < 4)
        {
            context.ApplyIndex(index);
        }
    }

    public override string ToString()
    {
        return string.Concat(DefaultLabel, StringDecoder2.GetString(1581199287).Replace(StringDecoder2.GetString(1580711850), index.ToString()));
    }
}
