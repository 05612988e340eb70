/*
 * Links the title text of a TOC page to an existing heading structure element, then checks that
 * link when validating. LinkTocPageTitleToHeaderElement checks its arguments and calls
 * GetOrCreateMCIDForRef to tag the title's untagged segments with one shared marked-content id. It
 * then registers a StructureTagger for that id in the page dictionary and keeps the header in
 * tocTitle. Validate later rejects that header if it already holds MCR children.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents TOC element
	/// </summary>
	public sealed class TOCElement : GroupingElement
	{
        private HeaderElement tocTitle;

        /// <summary>
        /// Picks the structure tag from the header level: 1 to 6 give H1 to H6, and any other
        /// level, such as 0 or 7, gives P. Only segments with a negative MarkedContentNumber are
        /// tagged. The id is taken from the page list once, at the first such segment, and every
        /// later untagged segment shares it. Returns -1 when the title is null or when every
        /// segment already has a number.
        /// </summary>
        private int GetOrCreateMCIDForRef(TextFragment textFragmentTitle, int structureType)
        {
            int num = -1;
            string actual = null;
            switch (structureType)
            {
            case 1:
                actual = StructureTypeStandard.H1;
                break;
            case 2:
                actual = StructureTypeStandard.H2;
                break;
            case 3:
                actual = StructureTypeStandard.H3;
                break;
            case 4:
                actual = StructureTypeStandard.H4;
                break;
            case 5:
                actual = StructureTypeStandard.H5;
                break;
            case 6:
                actual = StructureTypeStandard.H6;
                break;
            default:
                actual = StructureTypeStandard.P;
                break;
            }

            if (textFragmentTitle != null)
            {
                foreach (TextSegment segment in textFragmentTitle.Segments)
                {
                    if (segment.MarkedContentNumber < 0)
                    {
                        if (num < 0)
                        {
                            num = Document!.PageList.GetNextMCID();
                            Document!.PageList.SetNextMCID(num);
                        }
                        segment.MarkedContentNumber = num;
                        segment.StructureElementType = actual;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// This method links data in TocInfo title of Toc Page with existing HeaderElement tocTitleHeader. 
        /// </summary>
        /// <param name="tocPage">Toc page where Title element should be taken</param>
        /// <param name="tocTitleHeader">HeaderElement to reference</param>
        public void LinkTocPageTitleToHeaderElement(Page tocPage, HeaderElement tocTitleHeader)
        {
            if (tocPage == null)
            {
                throw new System.ArgumentException(string.Format(DraneZo.Resources.ExceptionMessages.TaggedPdf_IvalidArgument, (object) "tocPage"));
            }

            if (tocPage.TocInfo == null)
            {
                throw new System.ArgumentException(string.Format(DraneZo.Resources.ExceptionMessages.TaggedPdf_IvalidArgument, (object) "TocInfo"));
            }

            if (tocTitleHeader == null)
            {
                throw new System.ArgumentException(string.Format(DraneZo.Resources.ExceptionMessages.TaggedPdf_IvalidArgument, (object) "tocTitleHeader"));
            }

            if (tocPage.TocInfo.Title == null)
            {
                throw new TOCpageHasNoTitleException("Reference TOC Title to HeaderElement failed as TocInfo.Title is absent.");
            }

            int mcidForRef = GetOrCreateMCIDForRef(tocPage.TocInfo.Title, tocTitleHeader.HeaderLevel);
            // Created on first use, so later calls on the same page add to the existing map.
            if (tocPage.PdfPageStub._Dictionary.SaveRefsStructParentsIndexRef == null)
            {
                tocPage.PdfPageStub._Dictionary.SaveRefsStructParentsIndexRef = new Dictionary<int, ContentOperatorHandler>();
            }

            // A -1 result means no segment was newly tagged, so no tagger is registered.
            // Dictionary.Add throws if the id is already a key.
            if (mcidForRef >= 0)
            {
                tocPage.PdfPageStub._Dictionary.SaveRefsStructParentsIndexRef.Add(mcidForRef, new StructureTagger(tocTitleHeader));
            }

            // Stored even when no id was created, so Validate still checks this header.
            this.tocTitle = tocTitleHeader;
        }
        internal override void Validate()
        {
            // A header that already owns marked-content references cannot also take the TOC title
            // text.
            if (tocTitle != null && tocTitle.FindElements<MCRElement>(false).Count > 0)
            {
                throw new HeaderElementTextConflictException(
                    "HeaderElement with MCR has already been referenced. Header elements without text can only be referenced.");
            }

            base.Validate();
        }
	}
}
