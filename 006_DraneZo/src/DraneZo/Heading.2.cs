/*
 * Lays out a heading either as a plain numbered entry or as a table-of-contents line, and reads
 * and writes its settings as XML attributes. When auto-sequencing, GetParagraph first generates
 * the numbering label into _segment once, through TocInfo.hksl. It then calls BuildListParagraph
 * if the destination page has no TocInfo and BuildTocParagraph if it has one. The TOC path applies
 * the level format, pads placeholders, lays out the text and then lets AddLeaderAndPageNumber add
 * leaders and the page number. If fewer than three leaders fit, SplitLastSegment breaks the text
 * and the leader step runs once more, after which listed headings get a link from AddTocLink.
 */
using DraneZo.Annotations;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DraneZo
{
	public sealed class Heading : TextFragment
    {
        #region Fields

        /// <summary>
        /// Shared by all headings and built on the first call to GetDefaultTocInfo. Numbering uses
        /// it when the destination page has no TocInfo of its own.
        /// </summary>
        private static TocInfo _tocInfo;
        /// <summary>
        /// Character index at which AddLeaderAndPageNumber found the text too long.
        /// SplitLastSegment falls back to it when the last segment contains no space.
        /// </summary>
        private int _lineSplitIndex;
        private Page _tocPage;
        private double _left;
        private double _top;
        private int _startNumber;
        private bool _isAutoSequence;
        private bool _isInList;
        private Page _destinationPage;
        private int _level;
        private NumberingStyle _style;
        private TextSegment _userLabel;
        private LinkAnnotationTagger _outlineItem;
        /// <summary>
        /// Generated numbering label. It stays empty until GetParagraph fills it, and empty text
        /// means no label is prepended to the heading.
        /// </summary>
        private TextSegment _segment = new TextSegment();
        /// <summary>
        /// Step width used by ReplaceSequencePlaceholder: text after a placeholder is pushed to the
        /// next multiple of this width.
        /// </summary>
        private readonly double _charPosition = 50;

        #endregion

        #region Constructors

        /// <summary>
        /// StartNumber 1 and IsInList true are the defaults that the XML writer leaves out, so
        /// headings read back without those attributes get these values.
        /// </summary>
        internal Heading()
        {
            this._startNumber = 1;
            this._isInList = true;
        }

        /// <summary>
        /// Level is treated as 1-based where it indexes TocInfo.FormatArray.
        /// </summary>
        public Heading(int level)
            : this()
        {
            this.Level = level;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Get/Set TocPage
        /// </summary>
        public Page TocPage
        {
            get { return this._tocPage; }
            set { this._tocPage = value; }
        }
        /// <summary>
        /// Shared default TOC settings, created on first use
        /// </summary>
        internal static TocInfo GetDefaultTocInfo()
        {
            if (_tocInfo == null)
                _tocInfo = new TocInfo();
            return _tocInfo;
        }

        internal double GetLeft()
        {
            return this._left;
        }

        internal void SetLeft(double value)
        {
            this._left = value;
        }

        public double Top
        {
            get { return this._top; }
            set { this._top = value; }
        }

        public int StartNumber
        {
            get { return this._startNumber; }
            set { this._startNumber = value; }
        }

        public bool IsAutoSequence
        {
            get { return this._isAutoSequence; }
            set { this._isAutoSequence = value; }
        }

        public bool IsInList
        {
            get { return this._isInList; }
            set { this._isInList = value; }
        }

        public Page DestinationPage
        {
            get { return this._destinationPage; }
            set { this._destinationPage = value; }
        }

        public int Level
        {
            get { return this._level; }
            set { this._level = value; }
        }

        public NumberingStyle Style
        {
            get { return this._style; }
            set { this._style = value; }
        }

        public TextSegment UserLabel
        {
            get { return this._userLabel; }
            set { this._userLabel = value; }
        }

        internal TextSegment GetGeneratedLabel()
        {
            return this._segment;
        }

        internal LinkAnnotationTagger GetOutlineItem()
        {
            return this._outlineItem;
        }

        internal void SetOutlineItem(LinkAnnotationTagger value)
        {
            this._outlineItem = value;
        }
        #endregion

        #region methods

        /// <summary>
        /// True when the format array has an entry for this level at index Level - 1. For example,
        /// Level 3 needs at least three entries.
        /// </summary>
        private bool HasLevelFormat(TocInfo tocInfo)
        {
            return (tocInfo.FormatArray != null && tocInfo.FormatArray.Length > this.Level - 1);
        }

        /// <summary>
        /// Adds a borderless link over the heading's TOC line that jumps to DestinationPage at the
        /// heading's left position and at the page height. The rectangle runs from x to maxWidth
        /// minus the right margin, is tabHeight tall, and is offset by the heading's top margin.
        /// Nothing is added when DestinationPage is null; otherwise the outline item, if there is
        /// one, receives the link and the heading text as alternative text.
        /// </summary>
        private void AddTocLink(Page tocPage, MarginInfo margin, double maxWidth, double tabHeight,
            double x, double y)
        {
            double topMargin = this.Margin == null ? 0D : this.Margin.Top;
            var ra = new Rectangle(x, y - topMargin, maxWidth - margin.Right, y - tabHeight - topMargin, true);
            LinkAnnotation link = new LinkAnnotation(tocPage, ra);
            link.Border = new Border(link);
            link.Border.Width = 0;
            if (DestinationPage != null)
            {
                Rectangle page = DestinationPage.GetPageRect(true);
                GoToAction go = new GoToAction(XYZExplicitDestination.CreateDestination(DestinationPage, GetLeft(), page.Height, 0, true));
                link.Action = go;
                tocPage.Annotations.Add(link);
                if (GetOutlineItem() != null)
                {
                    GetOutlineItem().SetLinkAnnotation(link);
                    GetOutlineItem().SetAlternativeText(this.Text);
                }
            }
        }
        /// <summary>
        /// Leader text placed between the heading text and the page number
        /// </summary>
        internal string GetLeaderText()
        {
            // Without a TOC page the dot leader is used. Otherwise the level's own LineDash, when
            // a level format exists, overrides the TocInfo default.
            if (TocPage == null)
                return StringTable5.Lookup(-844757322);
            TabLeaderType tabType = TocPage.TocInfo.LineDash;
            if (this.HasLevelFormat(TocPage.TocInfo))
                tabType = TocPage.TocInfo.FormatArray[this.Level - 1].LineDash;
            switch (tabType)
            {
                case TabLeaderType.Dot: return StringTable5.Lookup(-844757322);
                // Solid and Dash share one leader string, and any unlisted value falls back to the
                // dot leader.
                case TabLeaderType.Solid:
                case TabLeaderType.Dash: return StringTable5.Lookup(-844751033);
                case TabLeaderType.None: return StringTable5.Lookup(-844756260);
                default: return StringTable5.Lookup(-844757322);
            }
        }

        /// <summary>
        /// Fills the remaining width of a TOC line with repeated leader text followed by the target
        /// page number, and reports the leader count through dotCount. With fewer than three
        /// leaders it only records _lineSplitIndex and adds nothing, leaving the caller to split
        /// the text and call again. segmentTextParagraph is passed by ref because it is rebuilt
        /// when its rectangle has zero height.
        /// </summary>
        private void AddLeaderAndPageNumber(
            ref TextParagraph segmentTextParagraph,
            TextState state,
            double maxWidth,
            Page tocPage,
            float sectionIndent,
            Rectangle paragrapghRectangle,
            out int dotCount,
            int paragraphID,
            string paragraphUniqueID)
        {
            // Works on a copy, so the font replacement below affects only state2. state2 then
            // feeds the text width and the horizontal scaling.
            TextState state2 = new TextState();
            state2.ApplyChangesFrom(state);
            TextSegment segment = segmentTextParagraph.GetLastSegment();
            // The font is replaced only when euot holds for its name and fgdq returns false. In
            // that case newFont is kept if its name matches the looked-up string or fgei accepts
            // it; otherwise the font found for the fgec name is used.
            if (state2.GetFontIfSet() != null)
            {
                Font newFont;
                if (FontFileHelper.euot(state2.GetFontIfSet().FontName) && !FontLookup2.fgdq(segment.Text, state2.Font, out newFont))
                    state2.Font = newFont.FontName == StringTable5.Lookup(-844126814) || FontLookup2.fgei(newFont.ResolveSource(), segment.Text) ? newFont : FontRepository.FindFont(FontLookup2.fgec(state2.GetFontIfSet().FontName));
            }
            
            double textWidth = state2.MeasureString(segment.Text);
            double sectionWidth = state.MeasureString(_segment.Text);
            double tabCharWidth = state.MeasureString(GetLeaderText());
            // With no TOC page, dotCount stays zero, so BuildTocParagraph goes on to split the
            // text and retry.
            dotCount = 0;
            if (TocPage == null)
                return;
            // The shown number is DestinationPage.hifs(), plus hksg() - 1 unless hksi() is at
            // least hifs(); when TOC pages are not counted, hksg() is subtracted again. For
            // example, hifs() 5, hksi() 2 and hksg() 3 give 5 + 2 = 7, or 4 when IsCountTocPages
            // is false.
            int reqPageNumber = this.DestinationPage.hifs() + (tocPage.TocInfo.hksi() >= DestinationPage.hifs() ? 0 : TocPage.TocInfo.hksg() - 1);
            if (!TocPage.TocInfo.IsCountTocPages)
                reqPageNumber -= TocPage.TocInfo.hksg();
            string pageNumberStr = TocPage.TocInfo.PageNumbersPrefix + reqPageNumber.ToString();
            double pageNumberWidth = state.MeasureString(pageNumberStr);

            // Width left after the page number, heading text, label, both margins and the indent.
            // The scaling step below reuses it.
            maxWidth = maxWidth - pageNumberWidth - textWidth - sectionWidth - this.Margin.Right
                        - this.Margin.Left - sectionIndent;

            // Number of leaders that fit, rounded to the nearest integer and then reduced by one.
            // For example, 100 units left with a leader 4 wide gives 25 - 1 = 24.
            dotCount = Convert.ToInt32(maxWidth / tabCharWidth) - 1;
            if (dotCount < 3)
            {
                // Applies the section state to the heading's own TextState before the split
                // search.
                TextState.ApplyChangesFrom(state);
                string text = segment.Text;
                int textLenSave = text.Length;
                // Scans back from the end, adding the width of each character to the tail width. The first index
                // where the running total exceeds the leftover width becomes the split point. If
                // the total never exceeds it, _lineSplitIndex keeps its earlier value.
                double width = 0D;
                for (int i = textLenSave - 1; i >= 0; i--)
                {
                    width += state2.MeasureString(text.Substring(i, 1));
                    if (width > maxWidth)
                    {
                        this._lineSplitIndex = i;
                        return;
                    }
                }
            }
            else
            {
                // Builds dotCount copies of the leader text.
                string tab = this.GetLeaderText();
                StringBuilder tabs = new StringBuilder(dotCount * tab.Length);
                for (int i = 0; i < dotCount; i++)
                    tabs.Append(tab);

                string text = this._segment.Text;
                TextSegment sectionTextSegment = new TextSegment(text);
                sectionTextSegment.TextState.ApplyChangesFrom(state); // apply Section format

                // set page text segment
                string pageStr = this.TocPage.TocInfo.IsShowPageNumbers ?
                            tabs + pageNumberStr : String.Empty;
                // When page numbers are hidden, the page segment is empty, so the leaders are
                // dropped as well.
                TextSegment pageTextSegment = new TextSegment(pageStr);
                pageTextSegment.TextState.ApplyChangesFrom(state); // apply Section format

                // set text segment
                if (segmentTextParagraph.TextRectangle.Height == 0)
                    segmentTextParagraph = BaseParagraphFactory.bkhp((TextFragment)(Heading)Clone(), paragrapghRectangle, tocPage, false,
                               HorizontalAlignment.Left, VerticalAlignment.Top, true);

                // Horizontal scaling absorbs the width that whole leaders could not fill. AddWidth
                // is the label, text and page string together, totalWidth is what is left after
                // the leaders, and the scale is (AddWidth + totalWidth) / AddWidth × 100. For
                // example, AddWidth 200 with 10 left gives 105%. If the paragraph had zero height,
                // it was rebuilt from a clone just above.
                double widthSegm,
                       totalWidth,
                       AddWidth;
                float tabCropedWidth;

                widthSegm = state.MeasureString(text);
                totalWidth = maxWidth - (dotCount * tabCharWidth);
                AddWidth = widthSegm + textWidth + state.MeasureString(pageStr);
                tabCropedWidth = (float)((AddWidth + totalWidth) / AddWidth) * 100f;
                state2.HorizontalScaling = tabCropedWidth;
                segment.TextState.ApplyChangesFrom(state2);
                pageTextSegment.TextState.HorizontalScaling = tabCropedWidth;

                if (text != "")
                {
                    segmentTextParagraph.InsertSegmentBefore(segmentTextParagraph.GetLines()[1], sectionTextSegment);
                    for (int i = 2; i <= segmentTextParagraph.GetLines().Count; i++)
                    {
                        Dictionary<int, double> dic = new Dictionary<int, double>();
                        dic[0] = widthSegm;
                        segmentTextParagraph.GetLines()[i].TextState.SetWidthAdjustmentMap(dic);
                    }
                }

                // set page textSegment
                pageTextSegment.SetSequence(paragraphID);
                // The page segment takes the paragraph's sequence and unique ID and is appended to
                // its last line.
                pageTextSegment.SetFontResourceName((string)paragraphUniqueID);
                segmentTextParagraph.AppendSegment(segmentTextParagraph.GetLines()[segmentTextParagraph.GetLines().Count], pageTextSegment);
            }
        }
        /// <summary>
        /// Copy Heading with same properties
        /// </summary>
        public override object Clone()
        {
            // Copies the fragment through CopyTo and then the heading's own settings. Unlike
            // CloneWithSegments, this copy also carries over the outline item.
            Heading copy = new Heading();
            CopyTo(copy);
            copy.IsInList = IsInList;
            copy.IsAutoSequence = IsAutoSequence;
            copy.Level = Level;
            copy.Style = Style;
            copy.TocPage = TocPage;
            copy.DestinationPage = DestinationPage;
            copy.SetLeft(GetLeft());
            copy.Top = Top;
            copy.SetOutlineItem(GetOutlineItem());
            return copy;
        }

        public override object CloneWithSegments()
        {
            // Same as Clone, except that segments are copied through CopyWithSegmentsTo and the
            // outline item is left unset.
            Heading copy = new Heading();
            CopyWithSegmentsTo(copy);
            copy.IsInList = IsInList;
            copy.IsAutoSequence = IsAutoSequence;
            copy.Level = Level;
            copy.Style = Style;
            copy.TocPage = TocPage;
            copy.DestinationPage = DestinationPage;
            copy.SetLeft(GetLeft());
            copy.Top = Top;
            return copy;
        }

        /// <summary>
        /// Generate TextSegment for TextParagraph
        /// </summary>
        private TextParagraph BuildListParagraph(double x, double y, Page destPage, Rectangle paragrapghRectangle,
        List<Heading> listToKeepWithNext, int paragraphID, string paragraphUniqueID)
        {
            // In list mode with a TOC page, the heading records where it was placed and adds a
            // clone with default text states to TocPage.Paragraphs. When the heading is kept with
            // the next one, that clone also goes into listToKeepWithNext.
            if (TocPage != null && IsInList)
            {
                DestinationPage = destPage;
                Top = y;
                SetLeft(x);
                Heading tfParagraphHead = Clone() as Heading;
                tfParagraphHead.SetFragmentState(new TextFragment().TextState);
                // Segments are 1-based, so the loop runs from Count down to 1.
                for (int i = tfParagraphHead.Segments.Count; i >= 1; i--)
                    tfParagraphHead.Segments[i].TextState = new TextFragment().TextState;
                TocPage.Paragraphs.Add(tfParagraphHead);
                if (IsKeptWithNext)
                    listToKeepWithNext.Add(tfParagraphHead);
            }

            double minTextWidth;
            // Gives the label a minimum width of 20: the width adjustment below pads it by the
            // shortfall. For example, a label 12 wide gets 8, and a label 25 wide gets 0.
            minTextWidth = 20 - TextState.MeasureString(_segment.Text);

            // Without a label, this clone is laid out as it is.
            TextFragment copyString =  Clone() as TextFragment;

            if (_segment.Text != String.Empty)
            {
                // With a label, a new fragment holds the label segment followed by the heading's
                // segments, using the heading's state and margin. The label takes the font of the
                // first segment.
                copyString = new TextFragment();
                copyString.Margin = this.Margin;
                copyString.SetFragmentState(this.TextState);
                _segment.TextState.Font = Segments[1].TextState.Font;
                copyString.Segments.Add(_segment); // add heading number
                foreach (TextSegment ts in this.Segments)
                {
                    copyString.Segments.Add(ts);
                }
                copyString.TextState.SetHasWidthAdjustments(true);
                copyString.TextState.SetWidthAdjustmentMap(new Dictionary<int, double>() { { _segment.Text.Length, minTextWidth > 0 ? minTextWidth : 0 } });
            }


            // Lays out the result left and top aligned, then tags every resulting segment with
            // paragraphID and paragraphUniqueID.
            TextParagraph segmentTextParagraph = BaseParagraphFactory.bkhp(copyString,
                        paragrapghRectangle, destPage, false, HorizontalAlignment.Left, VerticalAlignment.Top, true);

            // set paragraphID and paragraphUniqueID for text segments


            if (segmentTextParagraph.GetLines() != null)
                foreach (TextFragment tf in segmentTextParagraph.GetLines())
                {
                    if (tf.Segments != null)
                        foreach (TextSegment ts in tf.Segments)
                        {
                            ts.SetSequence(paragraphID);
                            ts.SetFontResourceName((string)paragraphUniqueID);
                        }
                }

            return segmentTextParagraph;
        }

        /// <summary>
        /// Generate sectionTextSegment,pageTextSegment for TextParagraph
        /// </summary>
        private void SplitLastSegment(ref TextParagraph segmentTextParagraph,
                          TextFragment tfsection, Rectangle paragrapghRectangle, Page destPage)
        {
            // get current section TextFragment
             TextSegment lastHeadingsSegment = tfsection.Segments[tfsection.Segments.Count];
            // Splits at the last space in the final segment, or at _lineSplitIndex when there is
            // none. For example, "Getting started guide" becomes "Getting started" and "guide",
            // with the space trimmed.
            int div = lastHeadingsSegment.Text.LastIndexOf(' ');
            if (div < 0)
                div = this._lineSplitIndex;

            TextFragment section = tfsection.Clone() as TextFragment;
            section.Text = lastHeadingsSegment.Text.Substring(0, div);
            section.TextState.ApplyChangesFrom(tfsection.TextState);
            TextFragment tfNewP = new TextFragment(lastHeadingsSegment.Text.Substring(div, lastHeadingsSegment.Text.Length - div).Trim());
            tfNewP.TextState.ApplyChangesFrom(tfsection.TextState);

            // The first part is laid out again. The rest is joined to the first overflow line with
            // a separator string, or appended as a new line when nothing overflowed.
            segmentTextParagraph = BaseParagraphFactory.bkhp(section, paragrapghRectangle, destPage, false,
                                   HorizontalAlignment.Left, VerticalAlignment.Top, true);

            if (segmentTextParagraph.GetOverflowLines().Count >= 1)
            {
                TextFragment tempFragment = segmentTextParagraph.GetOverflowLines()[1];
                tempFragment.Text = tempFragment.Text + StringTable5.Lookup(-844756260) + tfNewP.Text;
            }
            else
                segmentTextParagraph.AppendLine(tfNewP);
        }

        /// <summary>
        /// Replaces the placeholder token with spaces reaching the next multiple of the character position.
        /// </summary>
        private void ReplaceSequencePlaceholder(TextState textState)
        {
            // In each segment that contains the token, the position of the first occurrence sets
            // the width, and every occurrence in that segment gets the same filler.
            string placeholderToken = StringTable5.Lookup(-844753803);
            foreach (TextSegment segment in Segments)
            {
                if (!segment.Text.Contains(placeholderToken))
                    continue; // process only segments containing the placeholder

                int placeholderOffset = segment.Text.IndexOf(placeholderToken);

                // Measure width of the text in front of the placeholder
                double targetWidth = textState.MeasureString(segment.Text.Substring(0, placeholderOffset));
                double requiredWidth = _charPosition;

                // Widen in _charPosition steps until it covers the prefix width
                while (requiredWidth < targetWidth)
                    requiredWidth += _charPosition;

                // Convert the needed width into a space count using measured single-space width
                double spaceWidth = textState.MeasureString(StringTable5.Lookup(-844756260));
                // For example, a prefix 62 wide makes the required width grow from 50 to 100,
                // leaving 38; with a space 5 wide that is floor(7.6) = 7 spaces. A prefix exactly
                // 100 wide gets no spaces, and an empty prefix gets 50 units of spaces.
                int placeholderSpaces = (int)Math.Floor((requiredWidth - targetWidth) / spaceWidth);

                string spaceFiller = new string(' ', placeholderSpaces);
                segment.Text = segment.Text.Replace(placeholderToken, spaceFiller);
            }
        }

        /// <summary>
        /// Generate Segments for Text with auto-sequence formatting (real TOC, not list)
        /// </summary>
        private TextParagraph BuildTocParagraph(double x, double y, Page destPage, double textMaxWidth, double linkMaxWidth,
            MarginInfo pageMargin, Rectangle paragrapghRectangle)
        {
            // The section state starts from the last segment's state. A level format, when
            // present, overrides that state, replaces the margin with a clone, sets the
            // subsequent-line indent and is written back to the last segment.
            float subsequentLinesIndent = 0f;
            TocInfo tocInfo = destPage.TocInfo;
            TextState sectionState = new TextFragment().TextState;
            sectionState.ApplyChangesFrom(Segments[Segments.Count].TextState);
            if (this.HasLevelFormat(tocInfo))
            {
                var levelFormat = tocInfo.FormatArray[this.Level - 1];
                sectionState.ApplyChangesFrom(levelFormat.TextState);
                this.Margin = levelFormat.Margin.Clone() as MarginInfo;
                subsequentLinesIndent = levelFormat.SubsequentLinesIndent;
                Segments[Segments.Count].TextState.ApplyChangesFrom(sectionState);
            }

            // Placeholders are measured with the final section state, so this step must follow the
            // level format.
            this.ReplaceSequencePlaceholder(sectionState);

            // First layout of the heading on its own, before any leaders or page number are added.
            TextParagraph textRowCollection = BaseParagraphFactory.bkhp(this, paragrapghRectangle, destPage, false,
                                HorizontalAlignment.Left, VerticalAlignment.Top, true);
            int paragraphID;
            string paragraphUniqueID;

            paragraphID = -1;
            paragraphUniqueID = null;

            // With an outline item on a numbered page, a paragraph ID is obtained and passed back
            // through bpnw, and every laid-out segment is tagged with it. The outline item is then
            // registered under that ID in the page's hdqp map, and Dictionary.Add throws if the ID
            // is already present.
            if (GetOutlineItem() != null && this.Page.Number > 0)
            {
                paragraphID = GetOutlineItem().GetStructureElement().hgwz().eaxh().bpnv();
                paragraphUniqueID = StringTable5.Lookup(-844735469);
                GetOutlineItem().GetStructureElement().hgwz().eaxh().bpnw(paragraphID);

                if (textRowCollection.GetLines() != null)
                    foreach (TextFragment tf in textRowCollection.GetLines())
                    {
                        if (tf.Segments != null)
                            foreach (TextSegment ts in tf.Segments)
                            {
                                ts.SetSequence(paragraphID);
                                ts.SetFontResourceName((string)paragraphUniqueID);
                            }
                    }

                if (this.Page.hide.hdqp == null)
                    this.Page.hide.hdqp = new Dictionary<int, BdcOperatorHandler>();

                this.Page.hide.hdqp.Add(paragraphID, (BdcOperatorHandler)GetOutlineItem());
            }

            // Returns null when the heading overflows the rectangle or produces no lines.
            if (textRowCollection.GetOverflowLines().Count > 0 || textRowCollection.GetLines().Count == 0)
            {
                return null;
            }

            textRowCollection.SubsequentLinesIndent = subsequentLinesIndent;

            int dotCount;

            // First attempt at leaders. Fewer than three triggers one split of the last segment
            // and one retry; the second dotCount is not checked.
            this.AddLeaderAndPageNumber(ref textRowCollection, sectionState, textMaxWidth, destPage, 
                subsequentLinesIndent, paragrapghRectangle, out dotCount, paragraphID, paragraphUniqueID);

            if (dotCount < 3)
            {
                this.SplitLastSegment(ref textRowCollection, this, paragrapghRectangle, destPage);
                this.AddLeaderAndPageNumber(ref textRowCollection, sectionState, textMaxWidth, destPage, subsequentLinesIndent,
                    paragrapghRectangle, out dotCount, paragraphID, paragraphUniqueID);
            }

            // The link height is the height of the laid-out paragraph, so the link covers every
            // line of the entry.
            if (IsInList)
                this.AddTocLink(destPage, pageMargin, linkMaxWidth, textRowCollection.TextRectangle.Height, x, y);

            return textRowCollection;
        }
        /// <summary>
        /// Generate required Segments and rows for Heading wtih all Text info
        /// </summary>
        internal TextParagraph GetParagraph(double indentCorrection, ref double contentTop, Rectangle paragraphRectangle, MarginInfo headMargin,
            double sectionIndent, double subsequentLinesIndent, List<Heading> listToKeepWithNext,
            Page destPage, int paragraphID, string paragraphUniqueID)
        {
            // The label is generated only once; after _segment has text, later calls reuse it.
            // Numbering uses the page's TocInfo or else the shared default.
            if (_segment.Text == String.Empty && this.IsAutoSequence)
            {
                TocInfo tocInfo;
                if (destPage.TocInfo == null)
                {
                    tocInfo = Heading.GetDefaultTocInfo();
                }
                else
                {
                    tocInfo = destPage.TocInfo;
                }
                _segment = tocInfo.hksl(this.Level, this);
            }

            TextParagraph result;

            // The destination page's TocInfo chooses the mode: without it a plain list paragraph
            // is built, otherwise a TOC line. contentTop serves as the y position and is not
            // changed here.
            if (destPage.TocInfo == null)
            {
                result = this.BuildListParagraph(indentCorrection, contentTop, destPage, paragraphRectangle, listToKeepWithNext, paragraphID, paragraphUniqueID);
            }
            else
            {
                result = this.BuildTocParagraph(indentCorrection, contentTop, destPage, subsequentLinesIndent, sectionIndent, headMargin, paragraphRectangle);
            }

            return result;
        }

        /// <summary>
        /// Writes the heading element with only the attributes that differ from their defaults:
        /// Style, Level other than 0, IsInList false, IsAutoSequence true, a left value other than
        /// 0, and StartNumber other than 1. The base fragment content goes inside the element.
        /// </summary>
        internal override void __nd8419cefb82214596d461213(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable5.Lookup(-844470447));
            if (Style != default(NumberingStyle))
                    writer.WriteAttributeString(StringTable5.Lookup(-844739692), ((Int32)Style).ToString());
            if (Level != 0)
                    writer.WriteAttributeString(StringTable5.Lookup(-844764667), Level.ToString());
            if (!IsInList)
                writer.WriteAttributeString(StringTable5.Lookup(-844470429), IsInList.ToString());
            if (IsAutoSequence)
                writer.WriteAttributeString(StringTable5.Lookup(-844470412), IsAutoSequence.ToString());
            if (GetLeft() != 0)
                writer.WriteAttributeString(StringTable5.Lookup(-844174610), GetLeft().ToString());
            if (StartNumber != 1)
                writer.WriteAttributeString(StringTable5.Lookup(-844470513), StartNumber.ToString());
            base.__nd8419cefb82214596d461213(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads attributes by name in any order and ignores unknown ones, so absent attributes
        /// keep the constructor defaults. The base content is read after the attributes.
        /// </summary>
        internal override void ReadContent(System.Xml.XmlReader reader)
        {
            int count = reader.AttributeCount;
            for (int i = 0; i < count; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                if (name == StringTable5.Lookup(-844739692))
                    Style = (NumberingStyle)Convert.ToInt32(reader.Value);
                else if (name == StringTable5.Lookup(-844764667))
                    Level = Convert.ToInt32(reader.Value);
                else if (name == StringTable5.Lookup(-844470429))
                    IsInList = Convert.ToBoolean(reader.Value);
                else if (name == StringTable5.Lookup(-844470412))
                    IsAutoSequence = Convert.ToBoolean(reader.Value);
                else if (name == StringTable5.Lookup(-844174610))
                    SetLeft(Convert.ToDouble(reader.Value));
                else if (name == StringTable5.Lookup(-844470513))
                    StartNumber = Convert.ToInt32(reader.Value);
            }
            base.ReadContent(reader);
        }
        #endregion
    }
}
