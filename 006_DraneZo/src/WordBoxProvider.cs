/*
 * Reports the document nodes found by a contrast analysis as child items of this provider.
 */
using System.Collections.Generic;

internal sealed class WordBoxProvider : ProviderBase3, TextItem2, IHtmlRule
{
    public WordBoxProvider() : base(StringDecoder2.GetString(1580487874), StringDecoder2.GetString(1580487892))
    {
        SetTitle(StringDecoder2.GetString(1580487935));
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> result = new List<EncodingSource>();
        ContrastAnalyzer analyzer = new ContrastAnalyzer(document, 7d);
        // Adds one EncodingSource per node found, each tagged with this provider and its
        // description. If no nodes are found, the list is empty.
        foreach (ContentWrapper2 node in analyzer.FindLowContrastNodes(false))
        {
            result.Add(new EncodingSource(this, GetDescription(), node));
        }
        return result;
    }
}
