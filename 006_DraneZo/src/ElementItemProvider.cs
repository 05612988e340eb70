/*
 * Flags fieldset elements that contain a descendant control with no label, unless the fieldset has
 * captions and all of them have text. GetChildren fetches candidate elements from the document
 * using the same tag string given to SetTags in the constructor. It runs Validate on each one and
 * wraps every result in an EncodingSource tied to this provider. Validate adds at most one result
 * per fieldset because it stops at the first descendant that qualifies.
 */
using System.Linq;

internal sealed class ElementItemProvider :ProviderBase3, IRule, IFrameReader
{
    public ElementItemProvider()
    : base(StringDecoder2.GetString(1580443064), StringDecoder2.GetString(1580486742))
    {
        SetTitle(StringDecoder2.GetString(1580443058));
        SetTags(new System.String[] { StringDecoder2.GetString(1580487094) });
    }

    public System.Collections.Generic.IList<IFormatOptions> Validate(DomElement element, bool enabled)
    {
        System.Collections.Generic.List<IFormatOptions> results = new System.Collections.Generic.List<IFormatOptions>();
        if (element is HtmlFieldSetElement fieldSet)
        {
            foreach (Node4 node in fieldSet.QuerySelectorAll(string.Join(StringDecoder2.GetString(1580709144), ElementHelper.fallbackTags)))
            {
                // A node counts only when LabelForValidator returns no results for it; that check
                // uses IsEnabled(), while the enabled argument only goes into the result.
                if (!(new LabelForValidator().Validate((DomElement)node, IsEnabled())).Any())
                {
                    // Captions are looked up on the fieldset, not the node, so the outcome is the
                    // same for every node: if there are captions and none is empty, every node is
                    // skipped and nothing is added.
                    HtmlCollection captions = fieldSet.GetElementsByTagName(StringDecoder2.GetString(1580442641));
                    if (captions.Any())
                    {
                        if (!captions.Any(caption => string.IsNullOrEmpty(caption.TextContent)))
                        {
                            continue;
                        }
                    }

                    results.Add(DescriptorBase2.bkxg(enabled, new ContentWrapper2(fieldSet), GetDescription()));
                    break;
                }
            }
        }

        return results;
    }

    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
    {
        System.Collections.Generic.List<EncodingSource> sources = new System.Collections.Generic.List<EncodingSource>();
        HtmlCollection elements = document.epvq(StringDecoder2.GetString(1580487094));
        // Items that are not DomElement become null through the as cast, and Validate returns an
        // empty list for them because null fails the fieldset type test.
        foreach (DomElement element in elements.Select(item => item as DomElement))
        {
            foreach (IFormatOptions result in Validate(element, IsEnabled()))
            {
                sources.Add(new EncodingSource(this, result));
            }
        }

        return sources;
    }
}
