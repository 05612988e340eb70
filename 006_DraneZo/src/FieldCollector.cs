/*
 * Rule that finds elements of one tag carrying a given attribute whose first descendant of a
 * second tag has text equal to that attribute's value. It wraps each match as an EncodingSource
 * keyed by this rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class FieldCollector : ProviderBase3, IRule
{
    public FieldCollector()
        : base(StringDecoder2.GetString(1580448802), StringDecoder2.GetString(1580448820))
    {
        SetFieldNamePattern(StringDecoder2.GetString(1580448960));
        // The two tags registered here are the same decoded names that GetChildren searches by.
        SetTags(new string[] { StringDecoder2.GetString(1580663181), StringDecoder2.GetString(1580446265) });
    }

    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
    {
        System.Collections.Generic.List<EncodingSource> listFragment = new System.Collections.Generic.List<EncodingSource>();

        HtmlCollection elements = document.GetElementsByTagName(StringDecoder2.GetString(1580663181));
        if (elements.Any())
        {
            foreach (DomElement fieldRichTextView in elements
                .Where(current => current.HasAttribute(StringDecoder2.GetString(1580448812))).Select(current => current as DomElement))
            {
                Element6 hTMLMediaElement = fieldRichTextView.GetElementsByTagName(StringDecoder2.GetString(1580446265)).FirstOrDefault();
                if (hTMLMediaElement != null)
                {
                    string src = fieldRichTextView.GetAttribute(StringDecoder2.GetString(1580448812));
                    // Only a non-empty attribute value that matches the text exactly counts;
                    // elements without such a descendant are skipped.
                    if (src.Equals(hTMLMediaElement.TextContent) && !string.IsNullOrEmpty(src))
                    { listFragment.Add(new EncodingSource(this, GetKey(), new ContentWrapper2(fieldRichTextView))); }
                }
            }
        }
        return listFragment;
    }
}
