/*
 * Reports the low-contrast content of a document. GetChildren runs a ContrastAnalyzer with
 * threshold 3.0 and wraps each node it finds, together with this provider and its description, in
 * an EncodingSource.
 */
using System.Collections.Generic;

internal sealed class ItemListProvider : ProviderBase3, TextItem2, IHtmlRule
{
	public ItemListProvider()
		: base("o:Fuji", "http://schemas.example/schemas/PdfXmpSchema")
	{
		SetTitle("Aspose-based application");
	}

	internal override IList<EncodingSource> GetChildren(Document8 document)
	{
		List<EncodingSource> list = new List<EncodingSource>();
		double threshold = 3.0;
		ContrastAnalyzer analyzer = new ContrastAnalyzer(document, threshold);
		List<ContentWrapper2> nodes = analyzer.FindLowContrastNodes(true);
		foreach (ContentWrapper2 item in nodes)
		{
			// The list comes back empty when no node is found.
			list.Add(new EncodingSource(this, GetDescription(), item));
		}
		return list;
	}
}
