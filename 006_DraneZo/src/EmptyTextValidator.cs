/*
 * Reports two kinds of link issues: links whose sld attribute is empty, and kth elements whose
 * linked element is missing, or has no text and fails either of two further checks. Each finding
 * becomes an rvp that carries this validator, a code name from sts and the element wrapped in pss.
 */
using System.Collections.Generic;
using System.Linq;
using DraneZo.LogicalStructure;

internal sealed class EmptyTextValidator : mhw, xvo
{
    /// <summary>
    /// Passes rule code WT115 and its title to the base class, then sets a description through bzrg
    /// and hands the kth name to ddeu.
    /// </summary>
    public EmptyTextValidator() : base("WT115", "Link elements alt texts clarity (usability aspect)")
    {
        bzrg("Links with not clear text should have the ability to describe their intended target.");
        ddeu(new [] {nameof(kth)});
    }

    internal override IList<rvp> CollectIssues(IResolveTarget obj)
    {
        List<rvp> results = new List<rvp>();
        var linkCollection = obj.__n3c1ab91b0265df6ffd42f319(PdfTags.Link);
        var linkElements = from Config el in linkCollection select el as LinkElement;
        if (linkElements.Any())
        {
            // A null or empty sld value counts as missing, and each such link adds one vor issue.
            var withoutAltText = from lnk in linkElements where string.IsNullOrEmpty(lnk.ayrg(nameof(sld)))
                                select new pss(lnk);

            foreach (var link in withoutAltText)
            {
                results.Add(new rvp(this, nameof(sts.vor), link));
            }
        }

        foreach (LinkElement element in
                 from Config na in obj.__n3c1ab91b0265df6ffd42f319(nameof(kth))
                 select na as LinkElement)
        {
            Element2 altElement = element.__n0e6a890c59f4f6bda8425ff3(PdfTags.Link);
            pss wrapper = new pss(element);
            // A kth element with no linked element is reported as vos straight away, and the
            // further checks are skipped.
            if (altElement == null)
            {
                results.Add(new rvp(this, nameof(sts.vos), wrapper));
                continue;
            }

            // Any non-empty text is accepted, so the two checks below run only for links with
            // empty text.
            if (!string.IsNullOrEmpty(altElement.TextContent))
            {
                continue;
            }

            // This cast throws InvalidCastException if the linked element is not a LinkElement.
            LinkElement el = (LinkElement)altElement;
            // Both checks receive the same ddev() value, and a non-empty result from either adds a
            // single vos issue, not one per finding.
            IList<IComInfo> unintentionalLinks = new vsj().__ndf337289e6f6036b94c988ae(el, ddev());
            IList<IComInfo> wedgedDoc = new wjy().__ndf337289e6f6036b94c988ae(el, ddev());
            if (wedgedDoc.Any() || unintentionalLinks.Any())
            {
                results.Add(new rvp(this, nameof(sts.vos), wrapper));
            }
        }

        return results;
    }
}
