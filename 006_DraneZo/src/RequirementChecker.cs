using System.Collections.Generic;
using System.Linq;

internal sealed class RequirementChecker : ProviderBase3, IRule
{
    public RequirementChecker() : base(StringDecoder2.GetString(1580446840), StringDecoder2.GetString(1580446834))
    {
        SetTitle(StringDecoder2.GetString(1580446727));
        SetTags(new string[] { StringDecoder2.GetString(1580446834) });
    }

    /// <summary>
    /// Reports up to two problems per matched element: a missing or mismatched header set, and a
    /// missing element of the third queried tag.
    /// </summary>
    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> results = new List<EncodingSource>();
        NodeList4 nodes = document.QuerySelectorAll(StringDecoder2.GetString(1580446834));

        // The cast gives null for nodes that are not DomElement, and the next call on such a node
        // would throw.
        foreach (DomElement element in nodes.Select(node => node as DomElement))
        {
            HtmlCollection headers = element.GetElementsByTagName(StringDecoder2.GetString(1580446762));
            ContentWrapper2 wrapper = new ContentWrapper2(element);

            if (!headers.Any())
            {
                results.Add(new EncodingSource(this, StringDecoder2.GetString(1580446781), wrapper));
            }
            else
            {
                HtmlCollection cells = element.GetElementsByTagName(StringDecoder2.GetString(1580446771));
                // The number of header elements must equal the number of the second queried tag.
                if (headers.Count() != cells.Count())
                {
                    results.Add(new EncodingSource(this, StringDecoder2.GetString(1580446922), wrapper));
                }
            }

            if (!element.GetElementsByTagName(StringDecoder2.GetString(1580446933)).Any())
            {
                results.Add(new EncodingSource(this, StringDecoder2.GetString(1580446956), wrapper));
            }
        }

        return results;
    }
}
