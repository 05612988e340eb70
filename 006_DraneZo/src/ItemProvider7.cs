/*
 * A rule provider that reports selected document elements based on attribute comparisons against
 * other elements. Its constructor hands decoded strings to the base type and sets a decoded
 * description and four tags. GetChildren returns one EncodingSource per reported element. Each one
 * holds this provider, its description and the element wrapped in ContentWrapper2.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class ItemProvider7 : ProviderBase3, IRule
{
    public ItemProvider7() : base(StringDecoder2.GetString(1580445056), StringDecoder2.GetString(1580445082))
    {
        this.SetDescription(StringDecoder2.GetString(1580445115));
        this.SetTags(new string[]
        {
            StringDecoder2.GetString(1580442198),
            StringDecoder2.GetString(1580442218),
            StringDecoder2.GetString(1580442238),
            StringDecoder2.GetString(1580445142)
        });
    }

    /// <summary>
    /// Each element from the selector query is checked against every element of a second tag name
    /// that has a given attribute. If the candidate has descendants of a third tag name whose other
    /// attribute equals a fixed value, the flag is true when none of them carries the same
    /// first-attribute value. Each check overwrites the flag, so the last qualifying element
    /// decides whether the candidate is added.
    /// </summary>
    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
    {
        System.Collections.Generic.List<EncodingSource> list = new System.Collections.Generic.List<EncodingSource>();
        System.Collections.Generic.IEnumerator<DomElement> enumerator = ((System.Collections.Generic.IEnumerable<Node4>)document.QuerySelectorAll(StringDecoder2.GetString(1580445162))).Select(node => (DomElement)(object)node).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DomElement candidate = enumerator.Current;
                bool flag = false;
                foreach (DomElement element in ((System.Collections.Generic.IEnumerable<Element6>)document.GetElementsByTagName(StringDecoder2.GetString(1580442238))).Select(n => (object)n as DomElement))
                {
                    if (element.HasAttribute(StringDecoder2.GetString(1580445051)))
                    {
                        string requiredName = element.GetAttribute(StringDecoder2.GetString(1580445051));
                        HtmlCollection collection = candidate.GetElementsByTagName(StringDecoder2.GetString(1580445142));
                        if (((System.Collections.Generic.IEnumerable<Element6>)collection).Any())
                        {
                            System.Collections.Generic.IEnumerable<Element6> source = ((System.Collections.Generic.IEnumerable<Element6>)collection).Where(item => item.GetAttribute(StringDecoder2.GetString(1580445009)) == StringDecoder2.GetString(1580445175));
                            if (source.Any())
                            {
                                flag = !source.Any(item => item.GetAttribute(StringDecoder2.GetString(1580445051)) == requiredName);
                            }
                        }
                    }
                }
                if (flag)
                {
                    list.Add(new EncodingSource(this, this.GetDescription(), new ContentWrapper2(candidate)));
                }
            }
        }
        finally
        {
            if (enumerator != null)
            {
                enumerator.Dispose();
            }
        }
        return list;
    }
}
