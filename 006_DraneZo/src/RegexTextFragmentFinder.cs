/*
 * Finds text fragments that match a compiled pattern on a page, searching flattened text with the
 * locator's excluded regions and, when set, its single region rectangle. The absorber's results
 * are then filtered again. A single region keeps only fragments touching it. Otherwise the
 * excluded regions drop any fragment touching one of them. With neither set, every fragment is
 * returned.
 */
using DraneZo.Annotations;
using DraneZo.Devices;
using DraneZo;

using DraneZo.Text;

using System.Collections.Generic;



using System.Text.RegularExpressions;


internal sealed class RegexTextFragmentFinder : TextFragmentLocator
{
    protected override List<TextFragment> FindFragments(Page page)
    {
        TextFragmentAbsorber absorber = new TextFragmentAbsorber(RegexManager.CreateRegex(StringDecoder2.GetString(1581170397), RegexOptions.Compiled))
        {
            ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Flatten)
        };
        TextSearchOptions searchOptions = new TextSearchOptions(true);
        searchOptions.SetExcludedRegions(GetRegionRects());
        absorber.TextSearchOptions = searchOptions;
        if (GetRegionRect() != null)
        {
            absorber.TextSearchOptions.Rectangle = GetRegionRect();
        }

        absorber.Visit(page);
        return FilterFragments(absorber.TextFragments);
    }

    private List<TextFragment> FilterFragments(ICollection<TextFragment> fragments)
    {
        List<TextFragment> result = new List<TextFragment>();
        // The single region takes priority. When it is set, this filter ignores the
        // excluded-region list even if that list is present.
        if (GetRegionRect() != null)
        {
            foreach (TextFragment fragment in fragments)
            {
                if (GetRegionRect().Intersects(fragment.Rectangle, 0d))
                {
                    result.Add(fragment);
                }
            }

            return result;
        }

        if (GetRegionRects() != null)
        {
            foreach (TextFragment fragment in fragments)
            {
                if (!IntersectsAny(GetRegionRects(), fragment.Rectangle))
                {
                    result.Add(fragment);
                }
            }

            return result;
        }

        // A new list is returned even when nothing is filtered, so the result is separate from the
        // absorber's collection.
        return new List<TextFragment>(fragments);
    }

    /// <summary>
    /// Uses a zero margin, and the first overlapping region ends the scan. An empty array gives
    /// false.
    /// </summary>
    private bool IntersectsAny(Rectangle[] regions, Rectangle bounds)
    {
        foreach (Rectangle region in regions)
        {
            if (region.Intersects(bounds, 0d))
            {
                return true;
            }
        }

        return false;
    }
}
