/*
 * A rule that finds every element with one tag name and reports two kinds of result: elements
 * whose given attribute is null or empty, and elements whose text is empty once one substring is
 * removed and the rest is trimmed. Each result wraps the element in a ContentWrapper2 inside an
 * EncodingSource that carries this rule and a message string chosen by the kind of result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class ContentAnalyzer : ProviderBase3, IRule
{
	public ContentAnalyzer()
	: base(StringDecoder2.GetString(1580484819), StringDecoder2.GetString(1580484837))
	{
		this.SetTitle(StringDecoder2.GetString(1580484852));
		this.SetTags(new string[] { StringDecoder2.GetString(1580484771) });
	}

	internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
	{
		System.Collections.Generic.List<EncodingSource> results = new System.Collections.Generic.List<EncodingSource>();
		// The "as" cast turns any node that is not a DomElement into null in this sequence.
		System.Collections.Generic.IEnumerable<DomElement> elements = Enumerable.Select(document.GetElementsByTagName(StringDecoder2.GetString(1580484771)), (Element6 node) => node as DomElement);

		if (Enumerable.Any(elements))
		{
			System.Collections.Generic.IEnumerable<DomElement> withoutAttribute = Enumerable.Where<DomElement>(elements, (element) => string.IsNullOrEmpty(element.GetAttribute(StringDecoder2.GetString(1580653315))));
			if (Enumerable.Any(withoutAttribute))
			{
				foreach (ContentWrapper2 wrapper in Enumerable.Select<DomElement, ContentWrapper2>(withoutAttribute, (element) => new ContentWrapper2(element)))
				{
					results.Add(new EncodingSource(this, StringDecoder2.GetString(1580484837), wrapper));
				}
			}

			// The two checks are independent, so one element can give two results; all attribute
			// results come before all blank-text results.
			System.Collections.Generic.IEnumerable<DomElement> blankElements = Enumerable.Where<DomElement>(elements,
				(element) => string.IsNullOrEmpty(element.TextContent.Replace(StringDecoder2.GetString(1580694430), string.Empty).Trim()));

			if (Enumerable.Any(blankElements))
			{
				foreach (ContentWrapper2 wrapper in Enumerable.Select<DomElement, ContentWrapper2>(blankElements, (element) => new ContentWrapper2(element)))
				{
					results.Add(new EncodingSource(this, StringDecoder2.GetString(1580484790), wrapper));
				}
			}
		}

		return results;
	}
} /* end class */
