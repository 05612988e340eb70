/*
 * Checks anchor elements of a document and reports those with no usable target or no text.
 * GetChildren selects elements by a fixed query, runs ComprehendContent on each with IsEnabled as
 * the narrowing flag, and wraps every result with this rule as an EncodingSource.
 */
using System.Collections.Generic;
using System.Linq;

#nullable disable

internal sealed class ContentLinkSource : ProviderBase3, IRule, IFrameReader
{
    public ContentLinkSource() : base(StringDecoder2.GetString(1580441920), StringDecoder2.GetString(1580441946))
    {
        SetTitle(StringDecoder2.GetString(1580441957));
        SetTags(new string[] {StringDecoder2.GetString(1580565531)});
    }

    /// <summary>
    /// A node that is not an AnchorElement gives an empty list. An anchor is reported when Href is
    /// blank, or when Title, text content and the attribute of every nested image are all blank.
    /// </summary>
    public IList<IFormatOptions> ComprehendContent(DomElement node, bool doNarrow)
    {
        var result = new List<IFormatOptions>();
        AnchorElement anchor = node as AnchorElement;
        if (anchor != null)
        {
            NodeList4 nodeList = anchor.QuerySelectorAll(StringDecoder2.GetString(1580669134));
            // Enumerated lazily, only when Href is not blank; with no images All returns true, so
            // title and text alone decide.
            IEnumerable<HtmlImageElement> images = nodeList.Select((Node4 e) => (HtmlImageElement) e);

            if (StringSlices.IsBlank(anchor.Href) ||
                StringSlices.IsBlank(anchor.Title) && StringSlices.IsBlank(anchor.TextContent) &&
                images.All(image => StringSlices.IsBlank(image.GetAttribute(StringDecoder2.GetString(1580653315)))))
                result.Add(DescriptorBase2.Create(doNarrow, new ContentWrapper2(anchor), GetDescription()));
        }

        return result;
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        var result = new List<EncodingSource>();
        NodeList4 nodeList = document.QuerySelectorAll(StringDecoder2.GetString(1580441910));

        foreach (DomElement element in nodeList.Select((Node4 e) => (DomElement) e))
        {
            foreach (IFormatOptions item in ComprehendContent(element, IsEnabled()))
                result.Add(new EncodingSource(this, item));
        }

        return result;
    }
}
