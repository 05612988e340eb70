/*
 * Rule provider that runs a fixed selector over a document. For each matched element it emits one
 * EncodingSource per locale tag that LanguageTagValidator returns for that element, and each
 * source wraps the element.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemListProvider3 : ProviderBase3, IRule
{
    public ItemListProvider3() : base(StringDecoder2.GetString(1580444478), StringDecoder2.GetString(1580444464)) => this.SetTitle(StringDecoder2.GetString(1580444636));

    internal override IList<EncodingSource> GetChildren(Document8 a)
    {
        List<EncodingSource> result = new List<EncodingSource>();
        IEnumerable<DomElement> elements = (from Node4 node in a.QuerySelectorAll(StringDecoder2.GetString(1580444566)) select node as DomElement);
        // An element with several tags yields several sources that share one element, an element
        // with no tags adds nothing, and no matches give an empty list.
        if (elements.Any()) { foreach (DomElement element in elements) { foreach (string tag in LanguageTagValidator.Instance.ValidateLocale(element)) { result.Add(new EncodingSource(this, tag, new ContentWrapper2(element))); } } }
        return result;
    }
}
