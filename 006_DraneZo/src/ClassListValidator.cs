/*
 * Checks container elements of one tag that have text or hold elements of a second tag, then looks
 * at each descendant that carries a reference attribute. The attribute is read as a
 * space-separated list of ids, and each id must match exactly one second-tag element in the same
 * container. An empty attribute, an unmatched id and an id matched more than once each add an
 * EncodingSource report that carries this rule and the element.
 */
using System.Linq;

internal sealed class ClassListValidator : ProviderBase3, IRule {
    /// <summary>
    /// The base gets two decoded strings, and GetChildren reuses the second one as the message for
    /// an empty attribute.
    /// </summary>
    public ClassListValidator() : base(StringDecoder2.GetString(1580446445), StringDecoder2.GetString(1580446439)) {
        SetTitle(StringDecoder2.GetString(1580446351));
        SetTags(new string[]{StringDecoder2.GetString(1580663181)});
    }
    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 visitor) {
        HtmlTableElement groupField = null;
        System.Collections.Generic.List<EncodingSource> reports = new System.Collections.Generic.List<EncodingSource>();
        HtmlCollection fields = visitor.GetElementsByTagName(StringDecoder2.GetString(1580663181));
        // A container with no text and no second-tag descendant is skipped, and the foreach casts
        // each remaining element to HtmlTableElement.
        foreach (HtmlTableElement field in fields.Where(a => !string.IsNullOrEmpty(a.TextContent) || a.GetElementsByTagName(StringDecoder2.GetString(1580631005)).Any())) {
            groupField = field;
            System.Collections.Generic.IEnumerable<DomElement> values = groupField.QuerySelectorAll(StringDecoder2.GetString(1580449132)).Select(p => (DomElement)p).Where(p => p.HasAttribute(StringDecoder2.GetString(1580446431)));
            foreach (DomElement value in values) {
                string customValue = value.GetAttribute(StringDecoder2.GetString(1580446431));
                ContentWrapper2 reportNode = new ContentWrapper2(value);
                if (string.IsNullOrEmpty(customValue)) {
                    reports.Add(new EncodingSource(this, StringDecoder2.GetString(1580446439), reportNode));
                    continue;
                }
                // The value is split on single spaces, so "a b" gives two ids, and each id adds at
                // most one report.
                string[] valueIds = customValue.Split(' ');
                for (int i = 0; i < valueIds.Length; i++) {
                    string valueId = valueIds[i];
                    var foundFields = groupField.GetElementsByTagName(StringDecoder2.GetString(1580631005)).Where(a => a.Id == valueId);
                    if (!foundFields.Any()) {
                        reports.Add(new EncodingSource(this, StringDecoder2.GetString(1580449120), reportNode));
                        continue;
                    }
                    if (foundFields.Count() > 1) {
                        reports.Add(new EncodingSource(this, StringDecoder2.GetString(1580449034), reportNode));
                        continue;
                    }
                }
            }
        }
        return reports;
    }
}
