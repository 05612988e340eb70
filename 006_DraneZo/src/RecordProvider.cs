/*
 * Reports every element found by its selector as an EncodingSource carrying this rule's
 * description, except content of the form delay;target whose delay parses as 0 and whose target
 * stays non-empty after two substrings are removed.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class RecordProvider : ProviderBase3, IRule
{
    public RecordProvider() : base(StringDecoder2.GetString(1580445508), StringDecoder2.GetString(1580445534))
    {
        SetTitle(StringDecoder2.GetString(1580445547));
        SetTags(new string[] { StringDecoder2.GetString(1580670483) });
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        string[] parts;
        List<EncodingSource> results = new List<EncodingSource>();
        NodeList4 nodes = document.QuerySelectorAll(StringDecoder2.GetString(1580444922));
        IEnumerable<MetaElement> elements = Enumerable.Select<Node4, MetaElement>(nodes, node => node as MetaElement);
        foreach (MetaElement element in elements) {
            bool skip = false;
            parts = element.Content.Split(new char[] { ';', ',' });
            int delay;
            // Content is split on ';' or ','. Example: '0;x' has two parts and delay 0, so it is
            // skipped if x survives the removal, while '5;x' or a lone '0' is kept.
            if (Enumerable.Count(parts) == 2 && int.TryParse(parts[0], out delay))
                skip = delay == 0 && parts[1].Replace(StringDecoder2.GetString(1580445476), string.Empty).Replace(StringDecoder2.GetString(1580636868), string.Empty).Trim().Length > 0;
            if (!skip)
                results.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(element)));
        }
        return results;
    }
}
