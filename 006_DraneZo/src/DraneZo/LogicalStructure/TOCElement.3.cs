/*
 * Represents a table-of-contents grouping element that can tie the title text on a TOC page to a
 * heading element in the document. LinkTocPageTitleToHeaderElement tags the title's unmarked text
 * segments with a heading structure type and a newly reserved object number. It then records that
 * number in the page's Type2References with a HeaderDestination for the heading. The linked
 * heading is remembered so that ValidateContent can reject it later if it has gained marked
 * content of its own.
 */
using System;
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Table of content.
    /// </summary>
    public sealed class TOCElement : GroupingElement
    {
        private HeaderElement _tocTitleHeader;

        /// <summary>
        /// Picks the tag from the heading level: 1 to 6 give H1 to H6, and any other level, such as
        /// 0 or 7, gives plain H. One object number is reserved on the first segment whose
        /// MarkedContentId is negative and is shared by all such segments; segments already marked
        /// are left alone. Example: ids -1, 5, -1 become N, 5, N, and N is returned. It returns -1
        /// when the fragment is null or has no unmarked segment.
        /// </summary>
        private int MarkTitleSegments(TextFragment fragment, int level)
        {
            var step = -1;

            string typeString = null;

            switch (level)
            {
                case 1:
                    typeString = StructureTypeStandard.H1.Tag;
                    break;
                case 2:
                    typeString = StructureTypeStandard.H2.Tag;
                    break;
                case 3:
                    typeString = StructureTypeStandard.H3.Tag;
                    break;
                case 4:
                    typeString = StructureTypeStandard.H4.Tag;
                    break;
                case 5:
                    typeString = StructureTypeStandard.H5.Tag;
                    break;
                case 6:
                    typeString = StructureTypeStandard.H6.Tag;
                    break;
                default:
                    typeString = StructureTypeStandard.H.Tag;
                    break;
            }
            if (fragment != null)
            {
                foreach (var segm in fragment.Segments)
                {
                    if (segm.MarkedContentId < 0)
                    {
                        if (step < 0)
                        {
                            // The number is taken and marked as used in one step, so the number
                            // manager does not hand it out again.
                            step = SelfLogicalStructureTree.EntryContext.ObjectNumberManager.GetNextObjectNumberFromPager();
                            SelfLogicalStructureTree.EntryContext.ObjectNumberManager.MarkAsUsedObjectNumberForContinium(step);
                        }
                        segm.MarkedContentId = step;
                        segm.StructureType = typeString;
                    }
                }
            }
            return step;
        }

        /// <summary>
        /// Create connection to specific header element placed inside doc. For adding toc line, but according header element not used in section. Requires call after header element created.
        /// </summary>
        /// <param name="tocPage">Page with TOC title and toc lines</param>
        /// <param name="tocTitleHeader">Header element beloning TOC title</param>
        public void LinkTocPageTitleToHeaderElement(Page tocPage, HeaderElement tocTitleHeader)
        {
            if (tocPage == null)
            {
                throw new System.ArgumentException(String.Format("{0} can not be null", "Page"));
            }

            if (tocPage.TocInfo == null)
            {
                throw new System.ArgumentException(String.Format("{0} can not be null", "TOC info"));
            }

            if (tocTitleHeader == null)
            {
                throw new System.ArgumentException(String.Format("{0} can not be null", "Title header"));
            }

            if (tocPage.TocInfo.Title == null)
            {
                throw new TOCpageHasNoTitleException("TOC page has no title");
            }
            // A second call on the same title finds every segment already marked and gets -1, so
            // it adds no entry but still replaces the remembered header.
            var step = MarkTitleSegments(tocPage.TocInfo.Title, tocTitleHeader.headerNumber);

            // The reference map is created on first use so the Add below always has a dictionary
            // to write into.
            if (tocPage.pageWrapper.PageInfo.Type2References == null)
            {
                tocPage.pageWrapper.PageInfo.Type2References = new Dictionary<int, ContentOperatorBase>();
            }

            // Only a newly reserved number is registered; -1 means no segment was tagged.
            if (step >= 0)
            {
                tocPage.pageWrapper.PageInfo.Type2References.Add(step, new HeaderDestination(tocTitleHeader));
            }

            _tocTitleHeader = tocTitleHeader;
        }
        internal override void ValidateContent()
        {
            // When content is validated, the linked heading must have no MCRElement found by
            // FindElements(false). Otherwise HeaderElementTextConflictException is thrown before
            // the base checks run.
            if (_tocTitleHeader != null && _tocTitleHeader.FindElements<MCRElement>(false).Count > 0)
            {
                throw new HeaderElementTextConflictException("TOC header documented after toc element");
            }
            base.ValidateContent();
        }

    }

}
