/*
 * Closed set of four shared RequestKind instances, each wrapping a text value from StringTable.
 * Parse maps text back to one of them, and ReadResolve uses Parse so a restored object is swapped
 * for the matching shared instance.
 */
using System;


internal sealed class RequestKind
{
    private string value;

    private RequestKind(string value)
    {
        this.value = value;
    }

    public static RequestKind Primary = new RequestKind(StringTable.agcb(1669997822));
    public static RequestKind Secondary = new RequestKind(StringTable.agcb(1669997771));
    public static RequestKind Tertiary = new RequestKind(StringTable.agcb(1669997760));
    public static RequestKind Quaternary = new RequestKind(StringTable.agcb(1669997788));

    public string GetValue()
    {
        return this.value;
    }

    public static RequestKind Parse(string value)
    {
        // Both sides are lower-cased, so matching ignores case. A null argument throws here,
        // before any comparison.
        string text = value.ToLower();
        if (text == Primary.GetValue().ToLower())
        {
            return Primary;
        }

        if (text == Secondary.GetValue().ToLower())
        {
            return Secondary;
        }

        if (text == Tertiary.GetValue().ToLower())
        {
            return Tertiary;
        }

        if (text == Quaternary.GetValue().ToLower())
        {
            return Quaternary;
        }
        // Text matching none of the four values throws, with the rejected input appended to the
        // message.
        throw new ArgumentException(StringTable.agcb(1669997736) + value);
    }

    private object ReadResolve()
    {
        return Parse(this.GetValue());
    }

    public override string ToString()
    {
        return StringTable.agcb(1669997698) + this.value;
    }
}
