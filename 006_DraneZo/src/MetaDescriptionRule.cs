/*
 * Checks the document's meta elements found by a decoded selector and returns one EncodingSource
 * per finding. If no element matches, one finding is placed on the body, or on the document
 * element when there is no body. Each element can add findings for its content length and for
 * content equal to the title.
 */
using System.Linq;

using System.Collections.Generic;

internal sealed class MetaDescriptionRule : ProviderBase3, IRule
{
    public MetaDescriptionRule()
        : base(StringDecoder2.GetString(1580447531), StringDecoder2.GetString(1580447537))
    {
        this.SetTitle(StringDecoder2.GetString(1580447710));
        this.SetTags(new string[] { StringDecoder2.GetString(1580670483) });
    }


    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> list = new List<EncodingSource>();
        IEnumerable<MetaElement> metaElements = document.QuerySelectorAll(StringDecoder2.GetString(1580447632)).Select(node => node as MetaElement);
        ContentWrapper2 rootWrapper = new ContentWrapper2(document.DocumentElement);
        Element6 bodyElement = document.GetElementsByTagName(StringDecoder2.GetString(1580594623)).FirstOrDefault();
        DomElement body = bodyElement as DomElement;
        ContentWrapper2 target = (body == null) ? rootWrapper : new ContentWrapper2(body);
        if (!metaElements.Any()) { list.Add(new EncodingSource(this, this.GetDescription(), target));
        }

        foreach (MetaElement meta in metaElements) {
            // Lengths from 70 to 155 inclusive pass, so content of 60 or 160 characters adds a
            // finding on that element.
            if (meta.Content.Length < 70 || meta.Content.Length > 155) {
                list.Add(new EncodingSource(this, StringDecoder2.GetString(1580447665), new ContentWrapper2(meta)));
            }

            // The title check fires only for non-empty content that exactly equals the document
            // title, so one element can yield two findings.
            if (!document.Title.Equals(meta.Content) || meta.Content.Length <= 0) {
                continue;
            }

            list.Add(new EncodingSource(this, StringDecoder2.GetString(1580447318), new ContentWrapper2(meta)));
        }

        return list;
    }
}
