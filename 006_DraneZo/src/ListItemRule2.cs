/*
 * Reports elements with the rule's first tag that have no match for a given selector and whose
 * first descendant with the second tag is missing or has no text. Each reported element is wrapped
 * in a ContentWrapper2 inside an EncodingSource. The list comes back empty when nothing qualifies.
 */
using System.Linq;

internal sealed class ListItemRule2 : ProviderBase3, IRule
{
    public ListItemRule2()
        : base(StringDecoder2.GetString(1580446294), StringDecoder2.GetString(1580695228))
    {
        SetTitle(StringDecoder2.GetString(1580446312));
        SetTags(new string[2]
        {
            StringDecoder2.GetString(1580663181),
            StringDecoder2.GetString(1580446265)
        });
    }

    internal override global::System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
    {
        global::System.Collections.Generic.List<EncodingSource> list = new global::System.Collections.Generic.List<EncodingSource>();
        HtmlCollection collection = document.GetElementsByTagName(StringDecoder2.GetString(1580663181));
        // The Select is lazy, so the tag collection is walked once by Any and again by the loop.
        global::System.Collections.Generic.IEnumerable<DomElement> enumerable = global::System.Linq.Enumerable.Select<Element6, DomElement>((global::System.Collections.Generic.IEnumerable<Element6>)collection, element => element as DomElement);
        if (global::System.Linq.Enumerable.Any<DomElement>((global::System.Collections.Generic.IEnumerable<DomElement>)enumerable))
        {
            foreach (DomElement item in enumerable)
            {
                // Elements with any match for this selector are skipped entirely.
                if (!global::System.Linq.Enumerable.Any<Node4>((global::System.Collections.Generic.IEnumerable<Node4>)item.QuerySelectorAll(StringDecoder2.GetString(1580446415))))
                {
                    ContentWrapper2 testResult = new ContentWrapper2(item);
                    HtmlCollection rootContent = item.GetElementsByTagName(StringDecoder2.GetString(1580446265));
                    // A null collection, an empty collection and a blank first text all lead to
                    // the same report.
                    if (rootContent == null)
                    {
                        list.Add(new EncodingSource(this, GetDescription(), testResult));
                    }
                    else if (rootContent.Length == 0)
                    {
                        list.Add(new EncodingSource(this, GetDescription(), testResult));
                    }
                    else if (string.IsNullOrEmpty(global::System.Linq.Enumerable.First<Element6>((global::System.Collections.Generic.IEnumerable<Element6>)rootContent).TextContent))
                    {
                        list.Add(new EncodingSource(this, GetDescription(), testResult));
                    }
                }
            }
        }
        return list;
    }
}
