/*
 * Acts as a rule that checks the document's selected meta elements and returns one EncodingSource
 * per problem. It reports when there are none, when an element's content is empty, or when a value
 * repeats across the comma-separated contents of all of them.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ManifestValidator : ProviderBase3, IRule
{
	public ManifestValidator()
		: base(StringDecoder2.GetString(1580446045), StringDecoder2.GetString(1580446060))
	{
		SetTitle(StringDecoder2.GetString(1580446078));
		SetTags(new string[] { StringDecoder2.GetString(1580670483) });
	}

	internal override IList<EncodingSource> GetChildren(Document8 document)
	{
		List<EncodingSource> results = new List<EncodingSource>();
		NodeList4 nodes = document.QuerySelectorAll(StringDecoder2.GetString(1580446156));
		IEnumerable<MetaElement> metas = ((IEnumerable<Node4>)nodes).Select(node => node as MetaElement);
		List<string> values = new List<string>();
		// Findings not tied to one meta element point at the head if there is one, else at the
		// document element.
		ContentWrapper2 target = new ContentWrapper2(document.DocumentElement);
		DomElement head = (DomElement)document.GetElementsByTagName(StringDecoder2.GetString(1580594623)).FirstOrDefault();
		if (head != null)
		{
			target = new ContentWrapper2(head);
		}

		if (!metas.Any())
		{
			results.Add(new EncodingSource(this, GetDescription(), target));
		}

		foreach (MetaElement meta in metas)
		{
			if (StringSlices.IsNullOrWhiteSpace(meta.Content))
			{
				results.Add(new EncodingSource(this, StringDecoder2.GetString(1580446166), new ContentWrapper2(meta)));
			}
			else
			{
				// Parts are not trimmed, so "a, b" and "b" yield " b" and "b", which do not count
				// as duplicates.
				string[] parts = meta.Content.Split(new char[] { ',' });
				if (parts.Length != 0)
				{
					values.AddRange(parts);
				}
			}
		}

		// Only one finding is added however many values repeat; contents "a,b" and "b" give a
		// single report.
		if (values.GroupBy(value => value).Where(group => group.Count() > 1).Select(group => group.Key).Any())
		{
			results.Add(new EncodingSource(this, StringDecoder2.GetString(1580446200), target));
		}

		return results;
	}
}
