/*
 * Exposes the cite and date-time of an element as two read-write string properties. Getters wrap
 * the current string. Setters take the script value's primitive form and convert it with
 * Convert.ChangeType under the current culture, so a number 1.5 may be stored as "1,5" in some
 * locales.
 */
using System;

internal sealed class CiteAndDateMap : StylePropertyGroupBase<CiteAndDateElement>
{
    public override string ElementName()
    {
        return ResourceStrings.GetString(990678964);
    }

    public override string NamespaceUri()
    {
        return ResourceStrings.GetString(990690106);
    }

    protected override void DefineProperties(PropertyCollectionBase<CiteAndDateElement>.PropertyRegistrar a)
    {
        a.AddProperty(ResourceStrings.GetString(990678945), ValueKind.ReadWrite, GetCite, SetCite);
        // This lambda has the same body as GetDateTime; the value stays a string and is never
        // parsed as a date.
        a.AddProperty(ResourceStrings.GetString(990678932), ValueKind.ReadWrite, k => WrapValue(k.DateTime), SetDateTime);
    }

    private CssValue GetCite(CiteAndDateElement a)
    {
        return WrapValue(a.Cite);
    }

    private void SetCite(CiteAndDateElement a, CssValue b)
    {
        a.Cite = (string)Convert.ChangeType(b.GetPrimitiveValue(), typeof(string));
    }

    private CssValue GetDateTime(CiteAndDateElement a)
    {
        return WrapValue(a.DateTime);
    }

    private void SetDateTime(CiteAndDateElement a, CssValue b)
    {
        a.DateTime = (string)Convert.ChangeType(b.GetPrimitiveValue(), typeof(string));
    }
}
