/*
 * Checks an HTML document's title element and returns one finding per problem. A missing or
 * repeated title is reported against the document element. Each title is also flagged when it is
 * over 70 characters, has more than seven space-separated words, or equals the document's Title.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ParagraphReviewRule : ProviderBase3, IRule
{
	public ParagraphReviewRule()
		: base(StringDecoder2.GetString(1580446960), StringDecoder2.GetString(1580446849))
	{
		SetTitle("Title length should not be greater than 70 characters.");
		SetTags(new string[1] { "title" });
	}

	internal override IList<EncodingSource> GetChildren(Document8 htmlDoc)
	{
		List<EncodingSource> list = new List<EncodingSource>();
		HtmlCollection elements = htmlDoc.GetElementsByTagName("title");
		// With no title the loop below adds nothing; with several, each one is still checked.
		if (!Enumerable.Any<Element6>(elements) || Enumerable.Count<Element6>(elements) > 1)
		{
			list.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(htmlDoc.DocumentElement)));
		}
		foreach (HtmlHeadingElement item in Enumerable.Select<Element6, HtmlHeadingElement>(elements, element => (HtmlHeadingElement)(object)element))
		{
			ContentWrapper2 htmlNode = new ContentWrapper2(item);
			if (item.TextContent.Length > 70)
			{
				list.Add(new EncodingSource(this, StringDecoder2.GetString(1580447598), htmlNode));
			}
			// Consecutive spaces produce empty parts that also count, so "a b c d e f g h" with
			// eight words is flagged.
			if (item.TextContent.Split(new char[1] { ' ' }).Length > 7)
			{
				list.Add(new EncodingSource(this, StringDecoder2.GetString(1580447607), htmlNode));
			}
			if (item.TextContent.Equals(htmlDoc.Title))
			{
				list.Add(new EncodingSource(this, StringDecoder2.GetString(1580447517), htmlNode));
			}
		}
		return list;
	}
}
