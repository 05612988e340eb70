/*
 * Reports elements that break a pairing rule between element kinds named by decoded strings, as
 * one EncodingSource per offending element. The first pass keeps candidates with the first kind's
 * node name that contain no descendant of the second kind, and reports each unless its next
 * sibling has a third decoded tag name. The second pass reports each element of the second kind
 * whose parent and previous sibling both lack the first kind's node name.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class NodeSpacingRule : ProviderBase3, IRule
{
	public NodeSpacingRule() : base(StringDecoder2.GetString(1580442342), StringDecoder2.GetString(1580442360))
	{
		SetTitle(StringDecoder2.GetString(1580442244));
		// The single tag set here is the same string GetChildren passes to epvq to fetch
		// candidates.
		SetTags(new string[] { StringDecoder2.GetString(1580442277) });
	}

	internal override IList<EncodingSource> GetChildren(Document8 document)
	{
		List<EncodingSource> result = new List<EncodingSource>();
		HtmlCollection candidates = document.epvq(StringDecoder2.GetString(1580442277));

		foreach (DomElement element in ((IEnumerable<Element6>)candidates).Select(item => (DomElement)item))
		{
			bool followedByMatch = false;

			if (element.NodeName != StringDecoder2.GetString(1580442297))
			{
				continue;
			}

			// A candidate that contains any element of the second kind is skipped and never
			// reported.
			if (!((IEnumerable<Element6>)element.GetElementsByTagName(StringDecoder2.GetString(1580445005))).Any())
			{
				if (element.NextElementSibling != null)
				{
					followedByMatch = element.NextElementSibling.TagName == StringDecoder2.GetString(1580444995);
				}

				if (!followedByMatch)
				{
					result.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(element)));
				}
			}
		}

		foreach (DomElement nested in ((IEnumerable<Element6>)document.epvq(StringDecoder2.GetString(1580445005))).Select(item => (DomElement)item))
		{
			bool insideMatch = false;
			if (nested.ParentElement != null)
			{
				insideMatch = nested.ParentElement.NodeName == StringDecoder2.GetString(1580442297);
			}

			// The previous sibling is consulted only when the parent did not already match.
			if (nested.PreviousElementSibling != null && !insideMatch)
			{
				insideMatch = nested.PreviousElementSibling.NodeName == StringDecoder2.GetString(1580442297);
			}

			if (!insideMatch)
			{
				result.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(nested)));
			}
		}

		return result;
	}
}
