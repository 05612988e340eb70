/*
 * Resolves a title to its own text when it appears in a decoded list of known values, and
 * otherwise to a fixed decoded key.
 */
using System;

internal sealed class TitleResolver : ModelBase
{
    private string knownValues = StringDecoder2.GetString(1580633970);

    public TitleResolver(string title, ReportElement element)
    {
        text = title;
        target = element;
        isActive = false;
        key = StringDecoder2.GetString(1580717535);
        isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Resolve()
    {
        resolvedText = key;
        // The title is wrapped in the same decoded string on both sides before the search.
        if (UtilityHelpers.Contains(knownValues, StringDecoder2.GetString(1580709144) + text + StringDecoder2.GetString(1580709144), true))
        {
            resolvedText = text;
        }
    }
}
