using DraneZo.Tagged;
using DraneZo.Text;
using System;
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// TOC Element is used for table of contents and can contain nested 
    /// TOC elements and TOC item elements.
    /// </summary>
    public sealed class TOCElement : GroupingElement
    {
        /// <summary>
        /// Header element linked to the title of the TOC page.
        /// </summary>
        private HeaderElement tocHeader;

        /// <summary>
        /// Adds <see cref="TextSegment"/> objects from <see cref="TextFragment"/> 
        /// into <see cref="LinkGroup"/> to build link on TOC header.
        /// </summary>
        /// <param name="textFragment">The text fragment of header element that should be linked.</param>
        /// <param name="lod">The LoD of header element that should be linked.</param>
        /// <returns>Number of created link group.</returns>
        private int CreateLinkGroup(TextFragment textFragment, int lod)
        {
            int result = -1;
            string segmentKey = null;

            // The header level picks the segment key. Levels 1 to 6 each have their own key, and
            // any other level, including 0 or a negative one, falls back to one shared default
            // key.
            switch (lod)
            {
                case 1:
                    segmentKey = StringTable.GetString(-1479650138);
                    break;
                case 2:
                    segmentKey = StringTable.GetString(-1479950504);
                    break;
                case 3:
                    segmentKey = StringTable.GetString(-1479574066);
                    break;
                case 4:
                    segmentKey = StringTable.GetString(-1479574023);
                    break;
                case 5:
                    segmentKey = StringTable.GetString(-1479574048);
                    break;
                case 6:
                    segmentKey = StringTable.GetString(-1479574037);
                    break;
                default:
                    segmentKey = StringTable.GetString(-1480041848);
                    break;
            }

            // With a null fragment the result stays -1, so no group number is reserved and the
            // caller adds no link.
            if (textFragment != null)
            {
                foreach (TextSegment textsegment in textFragment.Segments)
                {
                    // Only segments with a negative sequence are claimed. Segments that already
                    // carry a group number keep it.
                    if (textsegment.GetSequence() < 0)
                    {
                        // The group number is taken and reserved on the first unclaimed segment
                        // only. Every segment claimed in this call shares that one number, and a
                        // fragment whose segments are all claimed returns -1.
                        if (result < 0)
                        {
                            result = GetDocumentContext().GetLinkGroupRegistry().GetNextGroupNumber();
                            GetDocumentContext().GetLinkGroupRegistry().Reserve(result);
                        }
                        textsegment.SetSequence(result);
                        textsegment.SetSegmentKey(segmentKey);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Links the title of the TOC page to the specified header element.
        /// </summary>
        /// <param name="tocPage">TOC page whose title is linked.</param>
        /// <param name="tocTitleHeader">Header element for the TOC title.</param>
        public void LinkTocPageTitleToHeaderElement(Page tocPage, HeaderElement tocTitleHeader)
        {
            if (tocPage == null)
            {
                throw new ArgumentException(string.Format(StringTable.GetString(-1480144681), StringTable.GetString(-1480144655)));
            }
            if (tocPage.TocInfo == null)
            {
                throw new ArgumentException(string.Format(StringTable.GetString(-1480144681), StringTable.GetString(-1480144641)));
            }
            if (tocTitleHeader == null)
            {
                throw new ArgumentException(string.Format(StringTable.GetString(-1480144681), StringTable.GetString(-1480143615)));
            }
            if (tocPage.TocInfo.Title == null)
            {
                throw new TOCpageHasNoTitleException(StringTable.GetString(-1480143564));
            }

            // The checks above run in order, so the first missing argument decides which exception
            // is thrown.
            int arg = CreateLinkGroup(tocPage.TocInfo.Title, tocTitleHeader.HeaderLevel);
            // The map is created on first use and is keyed by link group number.
            if (tocPage.TocState.HeaderLinks == null)
            {
                tocPage.TocState.HeaderLinks = new Dictionary<int, ContentHandler>();
            }
            // A result of -1 means no segment was claimed, so no link is added. Dictionary.Add
            // throws if the number is already a key.
            if (arg >= 0)
            {
                tocPage.TocState.HeaderLinks.Add(arg, new HeaderTarget(tocTitleHeader));
            }
            // The header is kept even when no link group was made, so ValidateStructure still
            // checks it.
            this.tocHeader = tocTitleHeader;
        }

        internal override void ValidateStructure()
        {
            // A header linked to the TOC title must hold no MCRElement. This check runs before the
            // base validation.
            if (tocHeader != null && tocHeader.FindElements<MCRElement>(false).Count > 0)
            {
                throw new HeaderElementTextConflictException(StringTable.GetString(-1480143452));
            }

            base.ValidateStructure();
        }
    }
}
