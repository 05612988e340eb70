/*
 * Finds elements matching either of this rule's two tags that contain a given descendant tag and
 * lack two given attributes. It reports each one as an EncodingSource finding. GetChildren relies
 * on the tags that the constructor sets.
 */
using System.Linq;

internal sealed class DefinitionListRule : ProviderBase3, IHtmlRule
{
    public DefinitionListRule()
        : base(StringDecoder2.GetString(1580442131), StringDecoder2.GetString(1580442148))
    {
        SetTitle(StringDecoder2.GetString(1580442316));
        SetTags(new string[2]
        {
            StringDecoder2.GetString(1580442198),
            StringDecoder2.GetString(1580442218)
        });
    }

    internal override global::System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
    {
        global::System.Collections.Generic.List<EncodingSource> list = new global::System.Collections.Generic.List<EncodingSource>();
        // The tags are joined with a decoded separator into one selector, so a single query covers
        // both tags.
        string item = string.Join(StringDecoder2.GetString(1580704150), GetTags());
        NodeList4 nodes = document.QuerySelectorAll(item);
        global::System.Collections.Generic.IEnumerator<DomElement> enumerator = global::System.Linq.Enumerable.Select<Node4, DomElement>((global::System.Collections.Generic.IEnumerable<Node4>)nodes, node => node as DomElement).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DomElement current = enumerator.Current;
                // An element is reported only when at least one matching descendant exists and
                // neither attribute is present. Having either attribute is enough to skip it.
                if (global::System.Linq.Enumerable.Any<Element6>((global::System.Collections.Generic.IEnumerable<Element6>)current.GetElementsByTagName(StringDecoder2.GetString(1580442238))) && !current.HasAttribute(StringDecoder2.GetString(1580442125)) && !current.HasAttribute(StringDecoder2.GetString(1580442114)))
                {
                    list.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(current)));
                }
            }
        }
        finally
        {
            // The enumerator is disposed even if the query or a check throws.
            if (enumerator != null)
            {
                enumerator.Dispose();
            }
        }
        // The list is empty when nothing qualifies, and otherwise holds one entry per reported
        // element.
        return list;
    }
}
