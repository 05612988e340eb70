/*
 * Reports elements of one tag whose text all comes from their single child element, which makes
 * the outer element redundant. Each match is wrapped in an EncodingSource.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class RedundantNestedTextRule : ProviderBase3, IRule
{
    /// <summary>
    /// Selectors joined into one query by IsCandidate; an element containing any match is skipped.
    /// </summary>
    private readonly string[] excludedSelectors =
    {
        StringDecoder2.GetString(1580711592), StringDecoder2.GetString(1580674416), StringDecoder2.GetString(1580674482),
        StringDecoder2.GetString(1580486897), StringDecoder2.GetString(1580697201), StringDecoder2.GetString(1580722358)
    };

    public RedundantNestedTextRule() : base(StringDecoder2.GetString(1580486788), StringDecoder2.GetString(1580486807))
    {
        SetTitle(StringDecoder2.GetString(1580486816));
        // The tag uses the same encoded string id as the element name searched in GetChildren.
        SetTags(new[] { StringDecoder2.GetString(1580716535) });
    }

    internal override IList<EncodingSource> GetChildren(Document8 instance)
    {
        var list = new List<EncodingSource>();
        // The Where runs before the cast, so only elements that passed IsCandidate are cast to
        // ParagraphElement2.
        foreach (var td in instance.GetElementsByTagName(StringDecoder2.GetString(1580716535))
                     .Where(IsCandidate)
                     .Select(le => (ParagraphElement2)le))
        {
            // Indexing Children[0] relies on IsCandidate having required exactly one child
            // element.
            if (td.TextContent.Equals(td.Children[0].TextContent))
                list.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(td)));
        }

        return list;
    }

    private bool IsCandidate(Element6 element)
    {
        if (
            element.QuerySelectorAll(string.Join(StringDecoder2.GetString(1580704150), excludedSelectors))
            .Any())
        {
            return false;
        }

        // Blank text is skipped, since an empty child would trivially match an empty parent.
        if (StringSlices.IsNullOrWhiteSpace(element.TextContent))
            return false;

        return element.ChildElementCount == 1;
    }
}
