/*
 * Links the title text of a table-of-contents page to a header element.
 * LinkTocPageTitleToHeaderElement checks its inputs, has AssignTitleStructureId stamp the title's
 * segments with one structure id and a heading tag, then records that id against the header on the
 * page and keeps the header. ValidateHeaderConflicts later uses the kept header and throws if it
 * contains any MCRElement.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
#pragma warning disable CS1591
#pragma warning disable CS1573
namespace DraneZo.LogicalStructure
{/// <summary>
 /// Represents Table Of Contents element in markup
 /// </summary>
public sealed class TOCElement : GroupingElement
{
    private HeaderElement titleHeader;

    /// <summary>
    /// Returns -1 when text is null or no segment has a negative hjrx(); otherwise returns the id
    /// now shared by the segments it tagged.
    /// </summary>
    private int AssignTitleStructureId(DraneZo.Text.TextFragment text, int num)
    {
        var structId = -1;
        string tag = null; 
        // The header level picks the tag: 1 to 6 give H1 to H6, and anything else, such as 0 or 7,
        // gives plain H.
        switch (num)
        {
            case 1:
                tag = "H1";
                break;
            case 2:
                tag = "H2";
                break;
            case 3:
                tag = "H3";
                break;
            case 4:
                tag = "H4";
                break;
            case 5:
                tag = "H5";
                break;
            case 6:
                tag = "H6";
                break;
            default:
                tag = "H";
                break;
        }

        if(text != null)
        {
            foreach (var seg in text.Segments)
            {
                if(seg.hjrx() < 0)
                {
                    // The id is allocated only at the first segment that needs one, so all tagged
                    // segments share it and none is allocated when nothing needs tagging.
                    if(structId < 0)
                    {
                        structId = hgfy().fbfe().bodc();
                        hgfy().fbfe().bodd(structId);
                    }
                    seg.hjry(structId);
                    seg.hjrw(tag);
                }
            }
        }
        return structId;
    }



/// <summary>
/// Creates reference between a text inside of "page title" of a table of contents page and a header element.
/// </summary>
/// <param name="tocPage">A page with table on contents marked up by a TOCInfo.</param>
/// <param name="tocTitleHeader">A header element that is the target for the PageHeading text on the page. </param>
    public void LinkTocPageTitleToHeaderElement(Page tocPage, HeaderElement tocTitleHeader)
    {
        if (tocPage == null)
            throw new ArgumentException(string.Format(ResourceStrings.gjzz(1336095125), "tocPage"));
        if (tocPage.TocInfo == null)
            throw new ArgumentException(string.Format(ResourceStrings.gjzz(1336095125), "tocPage.TocInfo"));
        if (tocTitleHeader == null)
            throw new ArgumentException(string.Format(ResourceStrings.gjzz(1336095125), "tocTitleHeader"));
        if (tocPage.TocInfo.Title == null)
            throw new TOCpageHasNoTitleException(ResourceStrings.gjzz(1336095988));

        var structId = AssignTitleStructureId(tocPage.TocInfo.Title, tocTitleHeader.hggc);
        // The map is created on first use so the Add below has a target.
        if (tocPage.hhmt.hdcc == null)
            tocPage.hhmt.hdcc = new Dictionary<int, tdc>();
        // With -1 nothing was tagged, so no entry is added; Dictionary.Add throws if structId is
        // already a key.
        if (structId >= 0)
            tocPage.hhmt.hdcc.Add(structId, new cfa(tocTitleHeader));
        titleHeader = tocTitleHeader;

        return;
    }
    internal override void ValidateHeaderConflicts()
    {
        if (titleHeader != null && titleHeader.FindElements<MCRElement>(false).Count > 0)
        {
            throw new HeaderElementTextConflictException(ResourceStrings.gjzz(1336095844));
        }
        base.ValidateHeaderConflicts();
    }

}
}
