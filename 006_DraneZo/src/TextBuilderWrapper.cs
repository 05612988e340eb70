/*
 * Wraps a StringBuilder that collects text from code points and exposes it to a reflective member
 * layer through numeric ids. Id 98 is the Builder field. Two other ids map to GetText and
 * AppendCodePoint, both as property accessors and as invocable methods. Unknown ids fall through
 * to the base class.
 */
using System.Text;

internal sealed class TextBuilderWrapper : MemberAccessor
{
    public StringBuilder Builder;

    public TextBuilderWrapper()
    {
        InitializeBuilder(this);
    }

    protected static void InitializeBuilder(TextBuilderWrapper a)
    {
        a.Builder = new StringBuilder();
    }

    public void AppendCodePoint(int a)
    {
        // Code points from 0x10000 up become a UTF-16 surrogate pair. Example: 0x1F600 >> 10 is
        // 0x7D, plus 0xD7C0 gives the high unit 0xD83D. 0x1F600 & 0x3FF is 0x200, plus 0xDC00
        // gives the low unit 0xDE00.
        if (a >= 0x10000)
        {
            this.Builder.Append((char)((a >> 10) + (0xd800 - (0x10000 >> 10))));
            Builder.Append((char)((a & 0x3ff) + 0xdc00));
        }
        else
        {
            Builder.Append((char)a);
        }
    }

    public string GetText()
    {
        return Builder.ToString();
    }

    public override object SetField(string a, int b, object c, bool d)
    {
        switch (b)
        {
        case 98:
            // Replacing Builder swaps the text that GetText and ToString return.
            Builder = (StringBuilder)c;
            return c;
        default:
            return base.SetField(a, b, c, d);
        }
    }

    public override object GetField(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
        case 98:
            return Builder;
        case 946786476:
            return new PropertyAccessor(this, StringTable5.Lookup(-844386471), 946786476);
        case 2113708439:
            return new PropertyAccessor(this, StringTable5.Lookup(-843912727), 2113708439);
        default:
            return base.GetField(a, b, c, d, e);
        }
    }

    public override object InvokeMethod(string a, int b, object[] c)
    {
        switch (b)
        {
        case 946786476:
            return GetText();
        case 2113708439:
            // The first argument is converted to an int code point. AppendCodePoint returns
            // nothing, so the call yields null.
            AppendCodePoint(ValueConverter2.ToInt32(c[0]));
            return null;
        default:
            return base.InvokeMethod(a, b, c);
        }
    }

    public override void ListProperties(ElementList3<string> a)
    {
        a.Add(StringTable5.Lookup(-844752831));
        base.ListProperties(a);
    }

    public override string ToString()
    {
        return GetText();
    }
}
