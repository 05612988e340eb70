/*
 * Collects hyperlink data from a page's link annotations whose rectangles lie inside a given area;
 * a null rectangle means every link annotation qualifies. For each annotation it runs a text
 * absorber restricted to the annotation's rectangle to capture the covered text. That text is
 * paired with the URI of a GoToURIAction, and links with any other action are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;

internal sealed class LinkAnnotationExtractor
{
    private readonly Rectangle bounds;

    public LinkAnnotationExtractor(Rectangle rect)
    {
        bounds = rect;
    }

    internal List<HyperlinkInfo> ExtractLinks(Page page)
    {
        List<HyperlinkInfo> result = ExtractLinks(page, bounds);
        return result;
    }

    internal List<HyperlinkInfo> ExtractLinks(Page page, Rectangle rect)
    {
        List<HyperlinkInfo> result = new List<HyperlinkInfo>();
        foreach (Annotation annot in page.Annotations)
        {
            if (!(annot is LinkAnnotation))
                continue;

            if (rect == null || rect.Contains(annot.Rect, 0d))
            {
                HyperlinkInfo extracted = ExtractLink(page, annot);
                if (extracted != null)
                    result.Add(extracted);
            }
        }

        return result;
    }

    private HyperlinkInfo ExtractLink(Page page, Annotation annot)
    {
        // The absorber runs before the action type is checked, so every link annotation in the
        // area is text-scanned even if it is then discarded.
        TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber();
        textFragmentAbsorber.TextSearchOptions.LimitToPageBounds = true;
        textFragmentAbsorber.TextSearchOptions.Rectangle = annot.Rect;
        page.Accept(textFragmentAbsorber);
        LinkAnnotation link = annot as LinkAnnotation;
        GoToURIAction goToURIAction = link.Action as GoToURIAction;

        if (goToURIAction == null)
            return null;

        return new HyperlinkInfo(goToURIAction.URI, textFragmentAbsorber.TextFragments, annot.Rect, link);
    }
}
