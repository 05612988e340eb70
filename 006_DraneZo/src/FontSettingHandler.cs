/*
 * Picks the language to use for a report element. It starts from a fixed default key, switches to
 * an attribute from the target's context when the tag equals one particular value, and finally
 * uses the tag itself when the locale list contains it with a delimiter on each side. Because the
 * checks run in this order, the last one that matches wins.
 */
using System;

sealed class FontSettingHandler : ModelBase
{
    private string locale = StringDecoder2.GetString(1580680044);

    public FontSettingHandler(String aBCP47LanguageTag, ReportElement aContext)
    {
        this.languageTag = aBCP47LanguageTag;
        this.target = aContext;
        this.isActive = false;
        this.key = StringDecoder2.GetString(1580722351);
        this.isEnabled = false;
    }

    public override void ResolveLanguage()
    {
        this.resolvedLanguage = this.key;
        if (this.languageTag.Equals(StringDecoder2.GetString(1580722336)))
        {
            this.resolvedLanguage = MarkupLoader.GetAttributeValue(this.target.context, StringDecoder2.GetString(1580679936));
        }

        // Wrapping the tag in the same string on both sides makes the search match the whole
        // entry, not just part of it.
        if ((UtilityHelpers.Contains(this.locale, StringDecoder2.GetString(1580709144) + this.languageTag + StringDecoder2.GetString(1580709144), true)))
        {
            this.resolvedLanguage = this.languageTag;
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement d)
    {
    }
}
