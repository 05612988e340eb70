/*
 * A rule that finds elements matching a selector and reads each match's Content as a
 * comma-separated list. It reports an issue for blank content, for content with no comma, and for
 * lists with fewer than 7 or more than 15 items. Items from all elements are pooled. If any item
 * appears more than once, one more issue is reported against the first element returned by
 * GetElementsByTagName, or against the document element when none is found.
 */
using System.Linq;

internal sealed class CsvRowValidator : ProviderBase3, IRule
{
    public CsvRowValidator() : base(StringDecoder2.GetString(1580447349), StringDecoder2.GetString(1580447238))
    {
        SetTitle(StringDecoder2.GetString(1580447250));
        SetTags(new string[] { StringDecoder2.GetString(1580670483) });
    }

    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
    {
        System.Collections.Generic.List<EncodingSource> issues = new System.Collections.Generic.List<EncodingSource>();
        NodeList4 nodes = document.QuerySelectorAll(StringDecoder2.GetString(1580447473));
        System.Collections.Generic.IEnumerable<MetaElement> metas = System.Linq.Enumerable.Select<Node4, MetaElement>(nodes, node => node as MetaElement);
        System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();

        foreach (MetaElement meta in metas)
        {
            if (StringSlices.IsNullOrWhiteSpace(meta.Content))
            {
                issues.Add(new EncodingSource(this, StringDecoder2.GetString(1580447238), new ContentWrapper2(meta)));
            }
            else
            {
                // A non-empty value with no comma gets this issue. As a single part it also fails
                // the 7 to 15 count, so it yields two issues.
                if (meta.Content.Length > 0 && !meta.Content.Contains(','))
                {
                    issues.Add(new EncodingSource(this, StringDecoder2.GetString(1580447381), new ContentWrapper2(meta)));
                }

                string[] parts = meta.Content.Split(new char[] { ',' });
                // Empty entries are kept by Split. For example, "a,,b" has 3 parts and so is under
                // 7.
                if (parts.Length < 7 || parts.Length > 15)
                {
                    issues.Add(new EncodingSource(this, StringDecoder2.GetString(1580447238), new ContentWrapper2(meta)));
                }

                if (parts.Length != 0)
                {
                    values.AddRange(parts);
                }
            }
        }

        // Items are compared ordinally and case-sensitively, with their whitespace kept. Empty
        // parts count too, so "a,,b,,c" holds two empty strings and triggers this. Any number of
        // duplicates adds only one issue.
        if (values.GroupBy(value => value)
                  .Where(group => group.Count() > 1)
                  .Select(group => group.Key)
                  .Any())
        {
            ContentWrapper2 target = new ContentWrapper2(document.DocumentElement);
            DomElement head = (DomElement)System.Linq.Enumerable.FirstOrDefault<Element6>(document.GetElementsByTagName(StringDecoder2.GetString(1580594623)));
            if (head != null)
            {
                target = new ContentWrapper2(head);
            }

            issues.Add(new EncodingSource(this, StringDecoder2.GetString(1580447416), target));
        }

        return issues;
    }
}
