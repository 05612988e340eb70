/*
 * Holds a sequence number parsed from text, which stays -1 until set. Writing pushes a decoded
 * color profile into the render context only for numbers of 6 or more, and the text form embeds
 * the number in a template.
 */
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class SequenceMarker : ValueBase3
{
    private int sequenceNumber = -1;

    [SpecialName]
    public override string GetKindName()
    {
        return StringTable5.Lookup(-844200019);
    }

    public int GetSequenceNumber()
    {
        return sequenceNumber;
    }

    public void SetSequenceNumber(int value)
    {
        sequenceNumber = value;
    }

    public override int ParseNumber(string value)
    {
        // Drops two leading characters and one trailing one, so "xx42y" parses as 42 and is
        // stored. Strings shorter than four characters throw.
        return sequenceNumber = int.Parse(value.Substring(2, value.Length - 1 - 2));
    }

    public override void Write(RenderContext2 context)
    {
        if (sequenceNumber >= 6)
        {
            ColorProfile profile = LutCodec.Decode(__n5514c7aa17a58222ba8d7ef4());
            context.__n22db86200c31b363709bb58e(profile);
        }
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(ValueBase3.bmms);
        builder.Append(StringTable5.Lookup(-844200013).Replace(StringTable5.Lookup(-844751025), sequenceNumber.ToString()));
        return builder.ToString();
    }
}
