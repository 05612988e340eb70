/*
 * Pairs an arbitrary object with the code and cursor kept by the TaggedCounter base, with read and
 * replace access to the object and a text form for display.
 */
using System.Linq;

internal sealed class ValueBox : TaggedCounter
{
    private object value;

    public ValueBox(int code, IIndexCursor cursor, object initialValue)
        : base(code, cursor)
    {
        value = initialValue;
    }

    internal int ReadCount()
    {
        return GetCode();
    }

    internal object GetValue()
    {
        return value;
    }

    internal void SetValue(object newValue)
    {
        value = newValue;
    }

    public override string ToString()
    {
        // Produces one of three shapes: the value together with the brpn text, the brpn text
        // alone, or a fixed text. A value without brpn falls through to the fixed text.
        if (value != null && brpn != null)
        {
            return StringTable5.Lookup(-844754781) + ((value != null) ? value.ToString() : null) + StringTable5.Lookup(-844756303) + brpn.__n3fa42495cfe84c89006a5741() + StringTable5.Lookup(-844758521);
        }
        if (brpn != null)
        {
            return StringTable5.Lookup(-844754611) + brpn.__n3fa42495cfe84c89006a5741() + StringTable5.Lookup(-844758521);
        }
        return StringTable5.Lookup(-844754579);
    }
}
