/*
 * Flags elements that repeat an attribute name. GetChildren selects elements with a selector and
 * groups each element's attributes by name. It keeps the elements that have a group of more than
 * one, then wraps each kept element as an EncodingSource that carries this rule and its
 * description.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Reports elements that carry the same attribute name more than once.
/// </summary>
internal sealed class DuplicateAttributeRule : ProviderBase3, IRule
{
    public DuplicateAttributeRule()
        : base(StringDecoder2.GetString(1580447064), StringDecoder2.GetString(1580447058))
    {
        SetTitle(StringDecoder2.GetString(1580447098));
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> result = new List<EncodingSource>();
        NodeList4 elements = document.QuerySelectorAll(StringDecoder2.GetString(1580707054));

        // The query is lazy, so the Any check and the loop below each run the grouping again.
        IEnumerable<Pair<Node4, IEnumerable<IGrouping<string, DomAttribute>>>> withDuplicates = elements
            .Select(node =>
            {
                Element6 element = (Element6)(object)node;
                List<DomAttribute> attributes = new List<DomAttribute>();
                for (int count = element.Attributes.Length, i = 0; i < count; i++)
                {
                    attributes.Add(element.Attributes[i]);
                }

                return new Pair<Node4, IEnumerable<IGrouping<string, DomAttribute>>>(
                    node,
                    attributes.GroupBy(attribute => attribute.Name).Where(group => group.Count() > 1));
            })
            .Where(pair => pair.GetSecond().Any());

        if (withDuplicates.Any())
        {
            foreach (ContentWrapper2 wrapper in withDuplicates
                         .Select(pair => (DomElement)(object)pair.GetFirst())
                         .Select(element => new ContentWrapper2(element)))
            {
                // One result per element, however many names repeat on it; when there are none,
                // the list is returned empty.
                result.Add(new EncodingSource(this, GetDescription(), wrapper));
            }
        }

        return result;
    }
}
