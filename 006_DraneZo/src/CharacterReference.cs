/*
 * Value node that holds a text body and an EntityInfo terminator. ParseValue fills the text from
 * its input, WriteTo passes the text to the render context's SetTag, and ToString rebuilds the
 * text with a looked-up prefix.
 */
using System;

internal sealed class CharacterReference : ValueBase3
{

    public override string ElementName => StringTable5.Lookup(-844204032);

    public string GetText() => text;

    public void SetText(string value)
    {
        text = value;
    }

    public EntityInfo GetTerminator() => terminator;

    public void SetTerminator(EntityInfo value)
    {
        terminator = value;
    }

    public override int ParseValue(string value)
    {
        // The first two characters are dropped, so input shorter than two characters throws
        // ArgumentOutOfRangeException. When the terminator's __n6ab4b832c97806a409144a2d() is
        // zero, its character is appended.
        text = value.Substring(2);
        if (terminator.__n6ab4b832c97806a409144a2d() == 0)
        {
            text += (char)(terminator.__nef9276ce3e706ced62e8a31c());
        }
        return 0;
    }

    public override void WriteTo(RenderContext2 context)
    {
        context.__nb905b5d755922750d24dffae().SetTag(text);
    }

    public override string ToString()
    {
        if (terminator.__n6ab4b832c97806a409144a2d() == 0)
        {
            char last = (char)(ushort)terminator.__nef9276ce3e706ced62e8a31c();
            if (text.EndsWith(last.ToString()))
            {
                return StringTable5.Lookup(-844204032) + text;
            }
        }

        return StringTable5.Lookup(-844204032) + text + (char)(terminator.__nef9276ce3e706ced62e8a31c());
    }

    private string text;
    private EntityInfo terminator;
}
