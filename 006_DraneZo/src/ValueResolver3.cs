/*
 * Resolves a named value for a report element by comparing the name against decoded constants, and
 * reports whether a given text is one of four special constants.
 */
using System;

internal sealed class ValueResolver3 : ModelBase
{
    private string[] specialValues = { StringDecoder2.GetString(1580671978), StringDecoder2.GetString(1580697696), StringDecoder2.GetString(1580669411), StringDecoder2.GetString(1580659994), StringDecoder2.GetString(1580722336) };

    public ValueResolver3(string name, ReportElement target)
    {
        this.name = name;
        this.target = target;
        this.isActive = true;
    }

    public override void Resolve()
    {
        // The first constant is the default, so a name matching none of the checks resolves to it.
        // The last check instead reads a property text from the target's context.
        this.value = StringDecoder2.GetString(1580671978);

        if (this.name.Equals(StringDecoder2.GetString(1580671978)))
        {
            this.value = StringDecoder2.GetString(1580671978);
        }
        if (this.name.Equals(StringDecoder2.GetString(1580697696)))
        {
            this.value = StringDecoder2.GetString(1580697696);
        }
        if (this.name.Equals(StringDecoder2.GetString(1580722336)))
        {
            this.value = MarkupLoader.GetPropertyText(this.target.context, StringDecoder2.GetString(1580726174));
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public static bool IsSpecialValue(string text)
    {
        // Only four of the five entries in specialValues are tested here. The fifth, which Resolve
        // handles through a property lookup, returns false.
        if (text.Equals(StringDecoder2.GetString(1580671978)) || text.Equals(StringDecoder2.GetString(1580697696)) || text.Equals(StringDecoder2.GetString(1580669411)) || text.Equals(StringDecoder2.GetString(1580659994)))
        {
            return true;
        }

        return false;
    }
}
