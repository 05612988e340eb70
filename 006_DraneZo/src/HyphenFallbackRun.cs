/*
 * Prepare first sets a one-character hyphen fallback, then uses the text when it has length.
 */
using System;

class HyphenFallbackRun:ModelBase
{
    public HyphenFallbackRun(string text, ReportElement rectangle)
    {
        this.text = text;
        target = rectangle;
        isActive = true;
    }

    public override void Prepare()
    {
        displayText = new string(new []{'‐'});
        if (UtilityHelpers.HasLength(text))
        {
            displayText = text;
        }
        // Checked last so it overrides both earlier choices with an attribute from the target's
        // context.
        if (text.Equals(StringDecoder2.DecodeString(1580722336)))
        {
            displayText = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.DecodeString(1580655700));
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement rect)
    {
    }
}
