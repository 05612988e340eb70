/*
 * Reports elements of one tag name whose attribute value fails a case-insensitive pattern. The
 * constructor sets identifiers, title and a tag list from decoded strings; GetChildren collects
 * elements that carry the attribute, tests each value against the pattern, and wraps each
 * non-matching element in an EncodingSource with this rule's description.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RegexOptions = System.Text.RegularExpressions.RegexOptions;

internal sealed class FilteredItemSource : ProviderBase3, IRule {
    public FilteredItemSource() : base(StringDecoder2.GetString(1580489212), StringDecoder2.GetString(1580489206)) {
        SetTitle(StringDecoder2.GetString(1580489091));
        SetTags(new string[] {
                    StringDecoder2.GetString(1580669134)
                });
    }

    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document) {
        List<EncodingSource> list = new List<EncodingSource>();
        // Elements whose attribute is null are dropped here, before any pattern test.
        IEnumerable<DomElement> elements = document.GetElementsByTagName(StringDecoder2.GetString(1580669134)).Where(element => element.GetAttribute(StringDecoder2.GetString(1580489199)) != null).Select(element => element as DomElement);

        foreach (DomElement item in elements) {
            var val = item.GetAttribute(StringDecoder2.GetString(1580489199));
            Regex regex = new Regex(StringDecoder2.GetString(1580489134), RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // Only values the pattern does not match produce a result; an empty list means every
            // checked value matched.
            if (!regex.IsMatch(val)) {
                list.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(item)));
            }
        }

        return list;
    }
}
