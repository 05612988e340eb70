/*
 * Offers a single child source, wrapping the document element, and only for documents whose
 * Doctype is null. Any other document gets an empty list.
 */
using System.Collections.Generic;

internal sealed class DocumentPartNode : ProviderBase3, IRule
{
	public DocumentPartNode()
		: base(StringDecoder2.GetString(1580443747), StringDecoder2.GetString(1580443761))
	{
		SetTitle(StringDecoder2.GetString(1580443655));
	}

	internal override IList<EncodingSource> GetChildren(Document8 requestedUrl)
	{
		List<EncodingSource> list = new List<EncodingSource>();
		if (requestedUrl.Doctype == null)
		{
			list.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(requestedUrl.DocumentElement)));
		}
		return list;
	}
}
