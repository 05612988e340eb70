/*
 * Tags the title of a TOC page as a heading and ties it to a header element, so the title text is
 * marked as that heading in the page's content. LinkTocPageTitleToHeaderElement checks its inputs
 * first. It then has SetStructTypeForClosedTextFragmentTextSegments give untagged title segments a
 * fresh mark ID and a heading tag, registers a StructureTagger for that ID in the page's state
 * map, and stores the header. ValidateContent later uses the stored header to reject a header that
 * already has MCR children.
 */
using System;
using System.Collections.Generic;
using DraneZo.Drawing;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// TOC (Table of Contents) element.
    /// </summary>
    public sealed class TOCElement : GroupingElement
    {
        /// <summary>
        /// Set only by LinkTocPageTitleToHeaderElement; while it is null, ValidateContent skips its
        /// extra check.
        /// </summary>
        private HeaderElement titlePageTOCHeaderElement = null;

        /// <summary>
        /// Links TOC page title to specified header element.
        /// </summary>
        /// <param name="tocPage">TOC page title, which contains the according title.</param>
        /// <param name="tocTitleHeader">Header element within TOC page that contains the according title.</param>
        /// <exception cref="TOCpageHasNoTitleException">TOC page has no title.</exception>
        public void LinkTocPageTitleToHeaderElement(Page tocPage, HeaderElement tocTitleHeader)
        {
            if (tocPage == null)
            {
                throw new System.ArgumentException(String.Format("{0} can not be null", "tocPage"));
            }

            if (tocPage.TocInfo == null)
            {
                throw new System.ArgumentException(String.Format("{0} can not be null", "tocPage.TocInfo"));
            }

            if (tocTitleHeader == null)
            {
                throw new System.ArgumentException(String.Format("{0} can not be null", "tocTitleHeader"));
            }

            if (tocPage.TocInfo.Title == null)
            {
                throw new TOCpageHasNoTitleException("TOC page has no title.");
            }

            // Returns -1 when no title segment needed tagging, and in that case no tagger is
            // registered below.
            int structParentMarkID = SetStructTypeForClosedTextFragmentTextSegments(tocPage.TocInfo.Title, tocTitleHeader.Level);

            // The map is created on first use, so the first link made on a page has somewhere to
            // add its tagger.
            if (tocPage.hide.pageStates == null)
            {
                tocPage.hide.pageStates = new Dictionary<Int32, BdcOperatorHandler>();
            }
            if (structParentMarkID >= 0)
            {
                // Dictionary.Add throws ArgumentException if this mark ID is already a key in the
                // map.
                tocPage.hide.pageStates.Add(structParentMarkID, new StructureTagger(tocTitleHeader));
            }

            titlePageTOCHeaderElement = tocTitleHeader;
        }

        private int SetStructTypeForClosedTextFragmentTextSegments(TextFragment tocPageTitleFragment, int level)
        {
            int structParentTreeMarkId = -1;

            string structType = null;
            // Header levels 1 to 6 map to H1 to H6; any other level, such as 0 or 7, falls back to
            // the generic "H".
            switch (level)
            {
                case 1: structType = "H1"; break;
                case 2: structType = "H2"; break;
                case 3: structType = "H3"; break;
                case 4: structType = "H4"; break;
                case 5: structType = "H5"; break;
                case 6: structType = "H6"; break;
                default:
                    structType = "H";
                    break;
            }

            if (tocPageTitleFragment != null)
            {
                foreach (TextSegment textSegment in tocPageTitleFragment.Segments)
                {
                    // Only segments with a negative sequence are tagged, so segments that already
                    // carry an ID keep it.
                    if (textSegment.GetSequence() < 0)
                    {
                        // One mark ID is fetched for the first untagged segment and then shared,
                        // so three untagged segments all receive the same ID.
                        if (structParentTreeMarkId < 0)
                        {
                            structParentTreeMarkId = GetStructElement().GetPdfPage().GetNextStructParentTreeMarkID();
                            GetStructElement().GetPdfPage().SetNextStructParentTreeMarkID(structParentTreeMarkId);
                        }

                        textSegment.SetSequence(structParentTreeMarkId);
                        textSegment.SetFontResourceName(structType);
                    }
                }
            }
            return structParentTreeMarkId;
        }

        /// <inheritdoc/>
        internal override void ValidateContent()
        {
            // A header that already holds MCR children would put the title text into the content
            // twice, so validation fails here before the base checks run.
            if (titlePageTOCHeaderElement != null && titlePageTOCHeaderElement.FindElements<MCRElement>(false).Count > 0)
            {
                throw new HeaderElementTextConflictException("Two elements reference one TextFragment. Header element text should be in the pdf content once.");
            }
            base.ValidateContent();
        }
    }
}
