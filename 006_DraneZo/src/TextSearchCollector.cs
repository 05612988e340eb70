/*
 * Finds text fragments on a page that match a table-supplied regex, then filters them by
 * rectangle. A search rectangle, when set, keeps only the fragments it contains. Otherwise,
 * excluded rectangles drop fragments that lie inside any of them.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DraneZo;
using DraneZo.Text;
using Rectangle = DraneZo.Rectangle;

internal sealed class TextSearchCollector : FragmentFinder
{
	protected override List<TextFragment> ExtractFragments(Page page)
	{
		TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber(RegexManager.CreateRegex(StringTable5.Lookup(-844172938), RegexOptions.Compiled));
		textFragmentAbsorber.ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Flatten);
		TextSearchOptions textSearchOptions = new TextSearchOptions(true);
		// The excluded rectangles also reach the absorber as graphic element rectangles before the
		// page is visited.
		textSearchOptions.SetGraphicElementRectangles(GetExcludedRectangles());
		textFragmentAbsorber.TextSearchOptions = textSearchOptions;
		TextFragmentAbsorber textFragmentAbsorber2 = textFragmentAbsorber;
		if (GetSearchRectangle() != null)
		{
			textFragmentAbsorber2.TextSearchOptions.Rectangle = GetSearchRectangle();
		}
		textFragmentAbsorber2.Visit(page);
		return FilterFragments(textFragmentAbsorber2.TextFragments);
	}

	private List<TextFragment> FilterFragments(ICollection<TextFragment> collection)
	{
		// The search rectangle takes precedence: when it is set, excluded rectangles are not
		// checked here at all.
		if (GetSearchRectangle() != null)
		{
			List<TextFragment> list = new List<TextFragment>();
			TextFragment textFragment = default(TextFragment);
			foreach (TextFragment item in collection)
			{
				textFragment = item;
				if (GetSearchRectangle().ContainsRotated(textFragment.Rectangle, 0.0))
				{
					list.Add(textFragment);
				}
			}
			return list;
		}
		if (GetExcludedRectangles() != null)
		{
			List<TextFragment> list2 = new List<TextFragment>();
			foreach (TextFragment item2 in collection)
			{
				if (!IsInsideAny(GetExcludedRectangles(), item2.Rectangle))
				{
					list2.Add(item2);
				}
			}
			return list2;
		}
		// With neither rectangle set, every fragment is kept in a new list.
		return new List<TextFragment>(collection);
	}

	private bool IsInsideAny(Rectangle[] array, Rectangle rectangle)
	{
		// Returns on the first containing rectangle, so an empty array keeps every fragment.
		foreach (Rectangle obj in array)
		{
			if (obj.ContainsRotated(rectangle, 0.0))
			{
				return true;
			}
		}
		return false;
	}
}
