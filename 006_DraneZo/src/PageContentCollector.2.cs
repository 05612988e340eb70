/*
 * Gathers all content fragments of one page into a single list when constructed, and each fragment
 * links back to this collector. The order is fixed: items from a dob helper first, then text
 * segments, then image placements, then annotations.
 */
using System.Collections.Generic;

internal sealed class PageContentCollector
{
    private List<fdy> fragments;

    private DraneZo.Page page;

    internal PageContentCollector(DraneZo.Page sourcePage)
    {
        page = sourcePage;
        fragments = new List<fdy>();
        dob obj = new dob(this);
        obj.bhxz();
        foreach (org org in obj.bhxw())
        {
            fragments.Add(org);
        }

        DraneZo.Text.TextFragmentAbsorber textFragmentAbsorber = new DraneZo.Text.TextFragmentAbsorber();
        textFragmentAbsorber.Visit(sourcePage);
        foreach (DraneZo.Text.TextFragment textFragment in textFragmentAbsorber.TextFragments)
        {
            // Each text fragment adds one entry per segment, not one per fragment.
            foreach (DraneZo.Text.TextSegment textSegment in textFragment.Segments)
            {
                hqo item = new hqo(this, textSegment);
                fragments.Add(item);
            }
        }

        DraneZo.ImagePlacementAbsorber imagePlacementAbsorber = new DraneZo.ImagePlacementAbsorber();
        imagePlacementAbsorber.Visit(sourcePage);
        foreach (DraneZo.ImagePlacement imagePlacement in imagePlacementAbsorber.ImagePlacements)
        {
            sec item2 = new sec(this, imagePlacement);
            fragments.Add(item2);
        }

        foreach (DraneZo.Annotations.Annotation item3 in sourcePage.Annotations)
        {
            ltj item4 = new ltj(this, item3);
            fragments.Add(item4);
        }
    }

    public DraneZo.Page GetPage()
    {
        return page;
    }

    internal List<fdy> GetFragments()
    {
        return fragments;
    }
}
