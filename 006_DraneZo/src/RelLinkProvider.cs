/*
 * Collects link elements from a document as results for this rule. Nodes matching the first
 * decoded selector whose rel is in a fixed list of four decoded values each give a result under
 * the same decoded value passed to the base constructor. Nodes matching a second selector whose
 * rel or href is missing or empty each give a result under a separate value. Both groups go into
 * one list, the first group ahead of the second.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class RelLinkProvider : ProviderBase3, IRule
{
	public RelLinkProvider()
		: base(StringDecoder2.GetString(1580442052), StringDecoder2.GetString(1580442078))
	{
		SetTitle(StringDecoder2.GetString(1580442091));
		SetTags(new string[] { StringDecoder2.GetString(1580664554) });
	}

	internal override IList<EncodingSource> GetChildren(Document8 document)
	{
		List<EncodingSource> results = new List<EncodingSource>();
		string[] allowedRels = new string[]
		{
			StringDecoder2.GetString(1580442005),
			StringDecoder2.GetString(1580664529),
			StringDecoder2.GetString(1580442030),
			StringDecoder2.GetString(1580710985)
		};
		IEnumerable<Node4> linkNodes = document.QuerySelectorAll(StringDecoder2.GetString(1580442047));
		// Only the node's rel is lower-cased, so a listed value matches case-insensitively only if
		// it is itself lowercase.
		IEnumerable<LinkElement2> allowedLinks = linkNodes
			.Select(node => node as LinkElement2)
			.Where(link => allowedRels.Contains(link.Rel.ToLower()));
		IEnumerable<DomElement> elements = allowedLinks.Select(link => (DomElement)link);
		if (elements.Any())
		{
			foreach (ContentWrapper2 wrapper in elements.Select(element => new ContentWrapper2(element)))
			{
				results.Add(new EncodingSource(this, StringDecoder2.GetString(1580442078), wrapper));
			}
		}
		IEnumerable<Node4> otherNodes = document.QuerySelectorAll(StringDecoder2.GetString(1580441674));
		IEnumerable<LinkElement2> otherLinks = otherNodes.Select(node => node as LinkElement2);
		if (otherLinks.Any())
		{
			// A link with both attributes missing still matches this test once, so it is reported
			// only once.
			IEnumerable<LinkElement2> emptyTargets = otherLinks.Where(link => string.IsNullOrEmpty(link.Rel) || string.IsNullOrEmpty(link.Href));
			if (emptyTargets.Any())
			{
				foreach (ContentWrapper2 wrapper in emptyTargets.Select(link => new ContentWrapper2(link)))
				{
					results.Add(new EncodingSource(this, StringDecoder2.GetString(1580441690), wrapper));
				}
			}
		}
		return results;
	}
}
