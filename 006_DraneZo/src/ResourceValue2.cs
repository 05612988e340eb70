/*
 * Resolves a named value for a report element. It starts from a default key and uses the name
 * itself when it appears in a list of known values; one particular name instead takes property
 * text from the target's context.
 */
using System;

internal sealed class ResourceValue2 : ModelBase
{
    private string knownValues = StringDecoder2.GetString(1580579301);

    public ResourceValue2(string a, ReportElement b)
    {
        name = a;
        target = b;
        isActive = true;
        key = StringDecoder2.GetString(1580578911);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }

    public override void Resolve()
    {
        result = key;
        // The name is wrapped in a delimiter on both sides so only a whole list entry matches.
        if (UtilityHelpers.Contains(knownValues, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true))
        {
            result = name;
        }

        // Checked last, so this override wins over both earlier results.
        if (name.Equals(StringDecoder2.GetString(1580722336)))
        {
            result = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580694119));
        }
    }
}
