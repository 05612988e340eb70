/*
 * Holds a page number parsed from or written into tag text, and applies it to a RenderContext2
 * only when it lies between 1 and 32767.
 */
using System;
using System.Text;

internal sealed class SequenceTag : ValueBase3
{
    private int pageNumber;

    public override string Prefix
    {
        get
        {
            return StringTable5.Lookup(-844198681);
        }
    }

    public int GetNumber()
    {
        return pageNumber;
    }

    public void SetNumber(int value)
    {
        pageNumber = value;
    }

    public override int Parse(string text)
    {
        // Drops the first two characters and the last: "XY42Z" yields 42; text shorter than three
        // characters or a non-integer middle throws.
        pageNumber = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return pageNumber;
    }

    public override void Apply(RenderContext2 serializer)
    {
        if (pageNumber <= 0 || pageNumber > 32767)
        {
            return;
        }
        serializer.__naa54a89f045013730e6cedd7().__n029cb9daa908fa1568b312ae(__n5514c7aa17a58222ba8d7ef4());
    }

    public override string ToString()
    {
        StringBuilder buffer = new StringBuilder(ValueBase3.bmms);
        buffer.Append(StringTable5.Lookup(-844198675).Replace(StringTable5.Lookup(-844751025), pageNumber.ToString()));
        return buffer.ToString();
    }
}
