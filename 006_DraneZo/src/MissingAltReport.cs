/*
 * Accessibility rule that flags input elements with a null or empty Alt. ConvertElement checks one
 * element, also requires its Type to equal a fixed string, and returns at most one descriptor.
 * GetChildren selects candidates across a document with a fixed selector and wraps each one
 * lacking Alt in an EncodingSource. The rule's identifiers, title and tag come from decoded
 * strings in the constructor.
 */
using System.Linq;

internal sealed class MissingAltReport : ProviderBase3, IRule, IFrameReader
{
    public MissingAltReport() : base(StringDecoder2.GetString(1580489234), StringDecoder2.GetString(1580489252))
    {
        SetTitle(StringDecoder2.GetString(1580489266));

        SetTags(new string[] {StringDecoder2.GetString(1580592362)});
    }

    public System.Collections.Generic.IList<IFormatOptions> ConvertElement(DomElement el, bool strict)
    {
        System.Collections.Generic.List<IFormatOptions> buffer = new System.Collections.Generic.List<IFormatOptions>();
        HtmlInputElement input = el as HtmlInputElement;

        // Any element that is not an HtmlInputElement yields an empty list, not null.
        if (input != null)
        {
            if (input.Type == StringDecoder2.GetString(1580688911) && string.IsNullOrEmpty(input.Alt))
            {
                buffer.Add(DescriptorBase2.Create(strict, new ContentWrapper2(input), GetDescription()));
            }
        }

        return buffer;
    }

    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 RootElement)
    {
        var buffer = new System.Collections.Generic.List<EncodingSource>();
        // Selector results are cast directly to HtmlInputElement. Only the Alt test applies here,
        // not the Type comparison that ConvertElement uses.
        var inputs =
            RootElement
                .QuerySelectorAll(StringDecoder2.GetString(1580489462))
                .Select(node => (HtmlInputElement)node)
                .Where(s => string.IsNullOrEmpty(s.Alt))
                .Select(s => new ContentWrapper2(s));

        foreach (var input in inputs)
            buffer.Add(new EncodingSource(this, GetDescription(), input));

        return buffer;
    }
}
