/*
 * Gathers a page's link annotations that lie inside a search rectangle, pairing each link's target
 * URI with the text found under its rectangle. The constructor's rectangle is the default, unless
 * a caller passes its own area.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;
using System.Collections.Generic;

internal sealed class LinkAnnotationCollector
{
    private readonly Rectangle searchArea;

    public LinkAnnotationCollector(Rectangle area)
    {
        searchArea = area;
    }

    internal List<LinkMatch> GetLinkAnnotations(Page page)
    {
        return GetLinkAnnotations(page, searchArea);
    }

    internal List<LinkMatch> GetLinkAnnotations(Page page, Rectangle area)
    {
        Annotation annotation1 = default;
        List<LinkMatch> lams = new List<LinkMatch>();
        foreach (Annotation annotation in page.Annotations)
        {
            annotation1 = annotation;
            if (!(annotation1 is LinkAnnotation))
            {
                continue;
            }
            // A null area turns filtering off, so every link annotation on the page is considered.
            if (area == null || area.ContainsRotatedRectangle(annotation1.Rect, 0d))
            {
                LinkMatch match = CreateLinkMatch(page, annotation1);
                if (match != null)
                {
                    lams.Add(match);
                }
            }
        }
        return lams;
    }

    private LinkMatch CreateLinkMatch(Page page, Annotation annotation)
    {
        GoToURIAction goToURIAction;
        // The absorber is limited to the annotation's rectangle, so only the text lying under the
        // link is collected.
        TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber();
        textFragmentAbsorber.TextSearchOptions.LimitToPageBounds = true;
        textFragmentAbsorber.TextSearchOptions.Rectangle = annotation.Rect;
        page.Accept(textFragmentAbsorber);
        goToURIAction = (annotation as LinkAnnotation).Action as GoToURIAction;
        // Links whose action is not a URI action yield null and are left out of the result.
        if (goToURIAction != null)
            return new LinkMatch(goToURIAction.URI, textFragmentAbsorber.TextFragments, annotation.Rect);
        return null;
    }
}
