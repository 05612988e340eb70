/*
 * Rule that checks each element matching its tag list for a usable adjacent label. GetChildren
 * joins the tags into one selector, runs the check on every match with the rule's enabled flag,
 * and wraps each finding in an EncodingSource. An element can yield zero, one or two findings.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class LabelForValidator : ProviderBase3, IFrameReader, IRule
{
    public LabelForValidator() : base(StringDecoder2.GetString(1580489368), StringDecoder2.GetString(1580489362))
    {
        SetTitle(StringDecoder2.GetString(1580489378));
        SetTags(ElementHelper.fallbackTags);
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        var list = new List<EncodingSource>();
        foreach (var node in document.QuerySelectorAll(string.Join(StringDecoder2.GetString(1580709144), GetTags())).Select(item => item as DomElement))
        {
            foreach (var result in __n6a7bcddece1a5bf7cce1776d(node, IsEnabled()))
            {
                list.Add(new EncodingSource(this, result));
            }
        }

        return list;
    }

    public IList<IFormatOptions> __n6a7bcddece1a5bf7cce1776d(DomElement formField, bool searchForParentLabel)
    {
        string tagName;
        var collections = new List<IFormatOptions>();
        var failed = new ContentWrapper2(formField);
        tagName = formField.GetAttribute(StringDecoder2.GetString(1580698809));
        // For elements with this node name, an attribute value listed in primaryTags exempts the
        // element from all checks.
        if (formField.NodeName.ToLower().Equals(StringDecoder2.GetString(1580592362)))
        {
            if (ElementHelper.primaryTags.Contains(tagName))
                return collections;
        }

        // Values in secondaryTags look at the following sibling and all others at the preceding
        // one; a sibling that is not a label counts as no label.
        HTMLLabelElement elementSibling = (ElementHelper.secondaryTags.Contains(tagName) ? formField.NextElementSibling : formField.PreviousElementSibling) as HTMLLabelElement;
        if (elementSibling == null)
            collections.Add(DescriptorBase2.bkxg(searchForParentLabel, failed, StringDecoder2.GetString(1580489362)));
        else
        {
            var successful = new ContentWrapper2(elementSibling);
            // A label whose for value names a different id, or that has no for value, gives one
            // finding, and a hidden label adds a second.
            if (!string.IsNullOrEmpty(elementSibling.For))
            {
                if (!elementSibling.For.Equals(formField.Id))
                    collections.Add(DescriptorBase2.bkxg(searchForParentLabel, successful, StringDecoder2.GetString(1580443003)));
            }
            else
                collections.Add(DescriptorBase2.bkxg(searchForParentLabel, successful, StringDecoder2.GetString(1580442882)));

            if (ElementHelper.IsHidden(elementSibling))
                collections.Add(DescriptorBase2.bkxg(searchForParentLabel, successful, StringDecoder2.GetString(1580442927)));
        }

        return collections;
    }
}
