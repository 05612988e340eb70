/*
 * Collects the text fragments on a page, limited to the configured region rectangles and an
 * optional single rectangle, and wraps each one in a DiffElement, keeping the order in which they
 * were found.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

internal class TextFragmentLocator : TextFragmentSorter
{
    protected override List<TextFragment> __necea810f57a173488ba9eb8d(Page page)
    {
        TextFragmentAbsorber local_var = new TextFragmentAbsorber();

        TextSearchOptions searchOptions = new TextSearchOptions(false);
        searchOptions.hmca(GetRegionRects());
        local_var.TextSearchOptions = searchOptions;

        // The single rectangle is set only when one exists, and only after the options have been
        // attached to the absorber.
        if (GetRegionRect() != null)
        {
            local_var.TextSearchOptions.Rectangle = GetRegionRect();
        }

        local_var.Visit(page);

        // The fragments are copied into a new list, so later changes to the result do not touch
        // the absorber's collection.
        return new List<TextFragment>(local_var.TextFragments);
    }

    protected override List<DiffElement> BuildLines(List<TextFragment> fragments)
    {
        // The zero-fragment and one-fragment branches return the same result the loop would
        // produce.
        if (fragments.Count == 0)
            return new List<DiffElement>();
        if (fragments.Count == 1)
        {
            return new List<DiffElement>
                   {
                       new DiffElement(fragments[0])
                   };
        }

        var itemsFound = new List<DiffElement>();
        for (int i = 0; i < fragments.Count; i++)
        {
            itemsFound.Add(new DiffElement(fragments[i]));
        }

        return itemsFound;
    }
}
