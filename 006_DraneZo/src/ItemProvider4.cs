/*
 * Finds the document's nodes that match a selector and keeps the elements that lack one attribute.
 * Each kept element is wrapped and returned as one EncodingSource that carries this rule and its
 * description.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Collects the matching elements of a document that lack a given attribute.
/// </summary>
internal sealed class ItemProvider4 : ProviderBase3, IRule
{
    /// <summary>
    /// The base receives two decoded strings. The title and two tags are set once, at construction.
    /// </summary>
    public ItemProvider4() : base(StringDecoder2.GetString(1580443375), StringDecoder2.GetString(1580443366))
    {
        SetTitle(StringDecoder2.GetString(1580443382));
        SetTags(new string[] { StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580669134) });
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> sources = new List<EncodingSource>();
        NodeList4 nodes = document.QuerySelectorAll(StringDecoder2.GetString(1580443314));

        // The query runs lazily and is enumerated only by the foreach below. A document with no
        // matches gives an empty list, not null.
        IEnumerable<ContentWrapper2> wrappers = ((IEnumerable<Node4>)nodes)
            .Select(node => node as DomElement)
            .Where(element => !element.HasAttribute(StringDecoder2.GetString(1580653315)))
            .Select(element => new ContentWrapper2(element));

        foreach (ContentWrapper2 wrapper in wrappers)
        {
            // Each source gets a fresh GetDescription() result, so every source for the same
            // document has the same description text.
            sources.Add(new EncodingSource(this, GetDescription(), wrapper));
        }

        return sources;
    }
}
