/*
 * Lays out a heading either as body text or as an entry line on a table-of-contents page, and
 * links that entry to the page where the heading was placed. CreateParagraph is the entry point:
 * it first fills the auto-numbered label if one is needed, then takes FormatParagraph when the
 * page has no TocInfo, or PrepareParagraph when it has one. FormatParagraph records the
 * destination page, top and left on the heading and adds a plain-styled clone to TocPage's
 * paragraphs. PrepareParagraph builds an entry line, pads it through fillLine with leader
 * characters and a page number, and calls CreateWhiteSpaceLink for a GoTo link to DestinationPage.
 * WriteXml and ReadXml round-trip the settings as XML attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using DraneZo.Annotations;
using DraneZo.Text;

namespace DraneZo
{
    public sealed class Heading : TextFragment
    {
        #region Class Fields

        /// <summary>
        /// Shared table of contents settings used when the page has none
        /// </summary>
        private static TocInfo _tocinfo;

        /// <summary>
        /// Character index written by fillLine when the leader would be too short; SetNumber splits
        /// the text there if the last segment has no space.
        /// </summary>
        private int _maxLetterWidth;

        /// <summary>
        /// Page where this heading was placed
        /// </summary>
        private Page _tocPage;

        /// <summary>
        /// Top margin
        /// </summary>
        private double _top;

        /// <summary>
        /// Left indent
        /// </summary>
        private double _left;

        /// <summary>
        /// Start value of auto generated number. The default value is 1.
        /// </summary>
        private int _startNumber = 1;

        /// <summary>
        /// IsAutoSequence property value. True if update number sequence
        /// </summary>
        private bool _isAudoSequence;

        /// <summary>
        /// IsInList property value - if this heading should be shown in the list of contents
        /// </summary>
        private bool _isInList = true;

        /// <summary>
        /// Destination page of the heading target
        /// </summary>
        private Page _destinationPage;

        /// <summary>
        /// Used as a 1-based index into TocInfo.FormatArray (FormatArray[Level - 1]), so level 1
        /// selects the first format.
        /// </summary>
        private int _level;
        private NumberingStyle _style;
        private TextSegment _userLabel;

        /// <summary>
        /// Heading label with generated item number
        /// </summary>
        private TextSegment _headingLabel = new TextSegment();

        /// <summary>
        /// Tab step for normalizeString: text before the marker is padded out to the next multiple
        /// of this width.
        /// </summary>
        private readonly double _interval = 50;
        /// <summary>
        /// Receives the link annotation and alternative text in CreateWhiteSpaceLink;
        /// PrepareParagraph also draws marked-content ids from its structure tree root.
        /// </summary>
        private TocLinkStructure _tagc;
        #endregion
        #region Constructors

        /// <summary>
        /// Used by Clone and CloneWithSegments, which then copy the settings across one by one.
        /// </summary>
        internal Heading() { }

        /// <summary>
        /// Heading consructor
        /// </summary>
        /// <param name="level">header level</param>
        public Heading(int level)
        {
            Level = level;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets page where this heading was placed
        /// </summary>
        public Page TocPage
        {
            get { return _tocPage; }
            set { _tocPage = value; }
        }

        /// <summary>
        /// Returns the shared settings object, creating it on the first call; CreateParagraph falls
        /// back to it when the page has no TocInfo.
        /// </summary>
        internal static TocInfo GetDefaultTocInfo()
        {
            if (_tocinfo == null)
            {
                _tocinfo = new TocInfo();
            }
            return _tocinfo;
        }

        internal double GetLeft()
        {
            return _left;
        }

        internal void SetLeft(double left)
        {
            this._left = left;
        }

        /// <summary>
        /// Gets or sets top margin of this heading
        /// </summary>
        public double Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// Gets or sets start number for auto generated number
        /// </summary>
        public int StartNumber
        {
            get { return _startNumber; }
            set { _startNumber = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether number is auto generated. The default value is false.
        /// </summary>
        public bool IsAutoSequence
        {
            get { return _isAudoSequence; }
            set { _isAudoSequence = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this heading should be shown in list of contents. The default value is true.
        /// </summary>
        public bool IsInList
        {
            get { return _isInList; }
            set { _isInList = value; }
        }

        /// <summary>
        /// Gets or sets the destination page
        /// </summary>
        public Page DestinationPage
        {
            get { return _destinationPage; }
            set { _destinationPage = value; }
        }

        /// <summary>
        /// Gets or sets the heading level
        /// </summary>
        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Gets or sets the numbering style
        /// </summary>
        public NumberingStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>
        /// Gets or sets the user label
        /// </summary>
        public TextSegment UserLabel
        {
            get { return _userLabel; }
            set { _userLabel = value; }
        }

        internal TextSegment GetSequenceLabel()
        {
            return _headingLabel;
        }

        internal TocLinkStructure GetTocCollector()
        {
            return _tagc;
        }

        internal void SetTocCollector(TocLinkStructure value)
        {
            _tagc = value;
        }
        #endregion

        #region Methods
        /// <summary>
        /// True only when FormatArray has an entry for this level. Example: with 3 formats, Level 3
        /// gives 3 &gt; 2, which is true; Level 4 gives 3 &gt; 3, which is false. A null array also
        /// gives false, so callers keep the page-wide settings.
        /// </summary>
        private bool CheckLevel(TocInfo info)
        {
            if (info.FormatArray != null)
            {
                return info.FormatArray.Length > (this.Level - 1);
            }
            return false;
        }

        /// <summary>
        /// Places an invisible link (border width 0) over the entry line. The rectangle runs from x
        /// to width minus the right margin, and from y down to y minus height, shifted down by this
        /// heading's top margin.
        /// </summary>
        private void CreateWhiteSpaceLink(Page page, MarginInfo margin, double width, double height, double x, double y)
        {
            double TopMargin = (this.Margin == null ? 0.0 : this.Margin.Top);
            LinkAnnotation annotation = new LinkAnnotation(page, new Rectangle(x, y - TopMargin, width - margin.Right,
                                                                               y - height - TopMargin, true));
            annotation.Border = new Border(annotation);
            annotation.Border.Width = 0;
            // With no DestinationPage, the annotation is built but never added to the page or
            // handed to the collector.
            if (DestinationPage != null)
            {
                Rectangle rec = DestinationPage.GetPageRect(true);
                // Jumps to GetLeft() on the destination page at the top of its page rectangle,
                // with zoom 0.
                GoToAction action = new GoToAction((ExplicitDestination)
                                                      XYZExplicitDestination.CreateDestination(DestinationPage,
                                                                                               GetLeft(), rec.Height, 0, true));
                annotation.Action = action;

                page.Annotations.Add(annotation);
                if (GetTocCollector() != null)
                {
                    GetTocCollector().SetLinkAnnotation(annotation);
                    GetTocCollector().SetAlternativeText(Text);
                }
            }
        }

        /// <summary>
        /// Maps the leader style to the character repeated between the title and the page number. A
        /// level-specific LineDash from FormatArray overrides the page-wide one. Without a TocPage,
        /// and for any unlisted style, the result is a dot.
        /// </summary>
        internal string GetLeaderFill()
        {
            if (TocPage == null)
            {
                return ".";
            }
            else
            {
                TabLeaderType tabLeader = TocPage.TocInfo.LineDash;
                if (CheckLevel(TocPage.TocInfo))
                {
                    tabLeader = TocPage.TocInfo.FormatArray[Level - 1].LineDash;
                }
                switch (tabLeader)
                {
                    case (TabLeaderType.Dot):
                        {
                            return ".";
                        }
                    case (TabLeaderType.Solid):
                        {
                            return "_";
                        }
                    case (TabLeaderType.Dash):
                        {
                            return "_";
                        }
                    case (TabLeaderType.None):
                        {
                            return " ";
                        }
                    default:
                        {
                            return ".";
                        }
                }
            }
        }

        /// <summary>
        /// Pads the last line of a TOC entry with leader characters plus the page number so the
        /// line fills the width, and reports through count how many leader characters fit. A count
        /// below 3 means they did not fit: no padding is added, and _maxLetterWidth is set for
        /// SetNumber to use instead.
        /// </summary>
        private void fillLine(ref TextParagraph paragraph, TextState state, double width, Page page, float subsequentLinesIndent, Rectangle rect, out int count, int mcid, string altText)
        {
            TextSegment textSegment = paragraph.GetLastSegment();
            TextState ts = new TextState();
            ts.ApplyChangesFrom(state);
            // When the font name is in the keyword table and substitution fails, the returned font
            // is used only if it is ArialMT or can encode the text; otherwise a font is looked up
            // by style name.
            if (ts.GetFontIfSet() != null)
            {
                if (KeywordTable2.IsKeyword(ts.GetFontIfSet().FontName) &&
                    !FontResolver8.TrySubstituteFont(textSegment.Text, ts.Font, out var subFont))
                {
                    if (subFont.FontName == "ArialMT" || FontResolver8.CanEncodeText(subFont.ResolveProgram(), textSegment.Text))
                    {
                        ts.Font = subFont;
                    }
                    else
                    {
                        ts.Font = FontRepository.FindFont(FontResolver8.GetFontStyleName(ts.GetFontIfSet().FontName));
                    }
                }
            }
            // Widths used below: cw for the last segment in the possibly substituted font,
            // textLength for the number label, baseLength for one leader character.
            double cw = ts.MeasureString(textSegment.Text);
            double textLength = state.MeasureString(_headingLabel.Text);
            double baseLength = state.MeasureString(GetLeaderFill());
            count = 0;
            // With no TocPage, count stays 0 and the paragraph is left unchanged.
            if (TocPage == null) return;
            // Example: destination page 5 with an offset below 5 and getPO() equal to 2 gives 5 +
            // 1 = 6. If TOC pages are not counted, 2 is subtracted again, giving 4.
            int pageNumber = DestinationPage.GetPageNumber() + (page.TocInfo.getOffSet() >= DestinationPage.GetPageNumber() ? 0 : TocPage.TocInfo.getPO() - 1);
            if (!TocPage.TocInfo.IsCountTocPages) pageNumber -= TocPage.TocInfo.getPO();
            string headinglabel = TocPage.TocInfo.PageNumbersPrefix + pageNumber.ToString();
            double numberWidth = state.MeasureString(headinglabel);
            // Space left for the leader. Example: width 500, number 20, text 200, label 30,
            // margins 10 and 10, no indent give 230. With a leader character of width 2.5, the
            // next line gives Convert.ToInt32(92) - 1 = 91 characters.
            double fixWidth = width - numberWidth - cw - textLength - Margin.Right - Margin.Left - subsequentLinesIndent;
            count = Convert.ToInt32(fixWidth / baseLength) - 1;

            // Too few leader characters fit. Scanning from the end, the first suffix wider than
            // fixWidth fixes the index stored in _maxLetterWidth.
            if (count < 3)
            {
                TextState.ApplyChangesFrom(state);
                string text = textSegment.Text;
                int l = text.Length;
                double x = 0;
                for (int i = l - 1; i >= 0; i--)
                {
                    x = ts.MeasureString(text.Substring(i, l - i));
                    if (x > fixWidth)
                    {
                        _maxLetterWidth = i;
                        break;
                    }
                }

            }
            else
            {
                string whitespaces = GetLeaderFill();
                StringBuilder sb = new StringBuilder(count * whitespaces.Length);
                for (int i = 0; i < count; ++i)
                {
                    sb.Append(whitespaces);
                }
                string oldText = _headingLabel.Text;
                TextSegment headingToShow = new TextSegment(oldText);
                headingToShow.TextState.ApplyChangesFrom(state);
                // The leader and the page number are dropped entirely when page numbers are
                // hidden.
                string val = TocPage.TocInfo.IsShowPageNumbers ? sb.ToString() + headinglabel : string.Empty;
                TextSegment whiteSegment = new TextSegment(val);
                whiteSegment.TextState.ApplyChangesFrom(state);
                // A paragraph with zero height has no usable lines, so it is rebuilt from a clone
                // of this heading.
                if (paragraph.TextRectangle.Height == 0)
                {
                    var f = this.Clone() as Heading;
                    paragraph = ParagraphLayout2.BuildParagraph(f, rect, page, false, HorizontalAlignment.Left, VerticalAlignment.Top, true);
                }
                double oldTextWidth = state.MeasureString(oldText);
                // The rounding remainder is spread by horizontal scaling. Example: 230 - 91 * 2.5
                // = 2.5. With w = 30 + 200 + 247.5 = 477.5, the scale is 480 / 477.5 * 100, about
                // 100.52 percent.
                double difference = fixWidth - count * baseLength;
                double w = oldTextWidth + cw + state.MeasureString(val);
                float percent = (float)((w + difference) / w) * 100;
                ts.HorizontalScaling = percent;

                textSegment.TextState.ApplyChangesFrom(ts);
                whiteSegment.TextState.HorizontalScaling = percent;

                // The label segment is inserted before the first fragment, and fragments 2 onward
                // get a width adjustment of the label's width at index 0 so their text lines up
                // after it. Fragment indexing here starts at 1.
                if (oldText != string.Empty)
                {
                    paragraph.InsertSegmentFirst(paragraph.GetFragments()[1], headingToShow);
                    for (int i = 2; i <= paragraph.GetFragments().Count; i++)
                    {
                        Dictionary<int, double> k = new Dictionary<int, double>();
                        k[0] = oldTextWidth;
                        paragraph.GetFragments()[i].TextState.SetWidthAdjustments(k);
                    }
                }
                whiteSegment.SetSegmentIndex(mcid);
                whiteSegment.SetFontKey(altText);
                // The leader and the page number go at the end of the last fragment, tagged with
                // the entry's marked-content id and key.
                paragraph.AppendSegment(paragraph.GetFragments()[paragraph.GetFragments().Count], whiteSegment);
            }
        }

        /// <summary>
        /// Copies the base fragment plus the heading settings, including the TOC collector;
        /// CloneWithSegments does the same without the collector.
        /// </summary>
        public override object Clone()
        {
            Heading o = new Heading();
            CopyInto(o);
            o.IsInList = this.IsInList;
            o.IsAutoSequence = this.IsAutoSequence;
            o.Level = this.Level;
            o.Style = this.Style;
            o.TocPage = this.TocPage;
            o.DestinationPage = this.DestinationPage;
            o.SetLeft(GetLeft());
            o.Top = this.Top;
            o.SetTocCollector(this.GetTocCollector());
            return o;
        }

        public override object CloneWithSegments()
        {
            Heading o = new Heading();
            CopyWithSegmentsInto(o);
            o.IsInList = this.IsInList;
            o.IsAutoSequence = this.IsAutoSequence;
            o.Level = this.Level;
            o.Style = this.Style;
            o.TocPage = this.TocPage;
            o.DestinationPage = this.DestinationPage;
            o.SetLeft(GetLeft());
            o.Top = this.Top;
            return o;
        }

        /// <summary>
        /// Lays out the heading in the body. When it belongs in a listed TOC, it first records
        /// where it landed and queues a clone on TocPage. That clone's fragment and every segment
        /// are reset to a default TextState, so the entry does not inherit body styling.
        /// </summary>
        private TextParagraph FormatParagraph(double sub, double top, Page page, Rectangle rect, List<Heading> keepWithNext, int mcid, string altText)
        {
            if (TocPage != null && IsInList)
            {
                DestinationPage = page;
                Top = top;
                SetLeft(sub);

                Heading h = this.Clone() as Heading;
                h.SetFragmentState(new TextFragment().TextState);

                for (int i = h.Segments.Count; i >= 1; i--)
                {
                    h.Segments[i].TextState = new TextFragment().TextState;
                }
                TocPage.Paragraphs.Add(h);
                // The TOC copy, not this heading, is what joins the keep-with-next list.
                if (IsKeptWithNext)
                {
                    keepWithNext.Add(h);
                }
            }
            // Gap that pushes the title to at least 20 units from the start of the label. Example:
            // a label 12 wide gives 8, and a label wider than 20 gives 0 through the guard below.
            double additional = 20 - TextState.MeasureString(this._headingLabel.Text);
            var result = this.Clone() as DraneZo.Text.TextFragment;
            // With a label, a new fragment is built with the label segment first and this
            // heading's segments after it. The label takes the font of segment 1, and the gap is
            // applied at the index equal to the label length.
            if (_headingLabel.Text != string.Empty)
            {
                result = new TextFragment();
                result.Margin = Margin;
                result.SetFragmentState(TextState);
                _headingLabel.TextState.Font = Segments[1].TextState.Font;
                result.Segments.Add(_headingLabel);
                foreach (TextSegment t in Segments)
                {
                    result.Segments.Add(t);
                }
                result.TextState.SetWidthAdjustmentFlag(true);
                result.TextState.SetWidthAdjustments(new Dictionary<int, double>() { { _headingLabel.Text.Length, additional > 0 ? additional : 0 } });
            }

            var ph = ParagraphLayout2.BuildParagraph(result, rect, page, false, HorizontalAlignment.Left, VerticalAlignment.Top, true);
            if (ph.GetFragments() != null)
            {
                // Every laid-out segment gets the caller's marked-content id and alternative-text
                // key.
                foreach (var fr in ph.GetFragments())
                {
                    if (fr.Segments != null)
                    {
                        foreach (var seg in fr.Segments)
                        {
                            seg.SetSegmentIndex(mcid);
                            seg.SetFontKey(altText);
                        }
                    }
                }
            }
            return ph;
        }

        /// <summary>
        /// Rebuilds the paragraph so the last word moves to a new line, leaving room for the
        /// leader. Example: "Alpha Beta Gamma" splits at index 10 into "Alpha Beta" and "Gamma".
        /// Without any space, the split falls at _maxLetterWidth from fillLine.
        /// </summary>
        private void SetNumber(ref TextParagraph pg, TextFragment fr, Rectangle rect, Page p)
        {
            TextSegment textSegment = fr.Segments[fr.Segments.Count];
            int lastIndex = textSegment.Text.LastIndexOf(' ');
            if (lastIndex < 0)
            {
                lastIndex = _maxLetterWidth;
            }
            TextFragment firstPart = fr.Clone() as TextFragment;
            firstPart.Text = textSegment.Text.Substring(0, lastIndex);
            firstPart.TextState.ApplyChangesFrom(fr.TextState);
            TextFragment nextPart = new TextFragment(textSegment.Text.Substring(lastIndex, textSegment.Text.Length - lastIndex).Trim());
            nextPart.TextState.ApplyChangesFrom(fr.TextState);
            pg = ParagraphLayout2.BuildParagraph(firstPart, rect, p, false, HorizontalAlignment.Left, VerticalAlignment.Top, true);
            // If the first part already overflows, the moved word is joined onto the first
            // overflow fragment (index 1) instead of being appended as a new line.
            if (pg.GetOverflowFragments().Count >= 1)
            {
                TextFragment f = pg.GetOverflowFragments()[1];
                f.Text = string.Concat(f.Text, " ", nextPart.Text);
            }
            else
            {
                pg.AppendLine(nextPart);
            }
        }

        /// <summary>
        /// Replaces the marker string in each segment with spaces that pad the preceding text to
        /// the next multiple of _interval. Example: prefix width 120 pads to 150, so with a space
        /// width of 5 the marker becomes 6 spaces.
        /// </summary>
        private void normalizeString(TextState textState)
        {
            TextSegment temp = null;
            double width;
            const string ToBeReplaced = " Â½";
            foreach (TextSegment t in Segments)
            {
                temp = t;
                if (temp.Text.Contains(ToBeReplaced))
                {
                    int pos = temp.Text.IndexOf(ToBeReplaced);
                    string o = temp.Text.Substring(0, pos);
                    var fullWidth = textState.MeasureString(o);
                    // Empty loop that rounds width up to a multiple of the interval, starting at
                    // 50. A prefix of width exactly 100 therefore gets no spaces.
                    for (width = this._interval; width < fullWidth; width += this._interval) { }
                    double spaceWidth = textState.MeasureString(" ");
                    int iC = (int)Math.Floor((width - fullWidth) / spaceWidth);
                    string spaces = new string(' ', iC);
                    temp.Text = temp.Text.Replace(ToBeReplaced, spaces);
                }
            }
        }

        /// <summary>
        /// Builds one TOC entry line on a TOC page. It returns null when the entry does not fit in
        /// rect: either it overflows, or no fragment is produced. Any level format is applied to
        /// the last segment and the margin before layout.
        /// </summary>
        private TextParagraph PrepareParagraph(double width, double height, Page page, double lineWidth, double additionalSpace, MarginInfo pageMargin, Rectangle rect)
        {
            TextParagraph result;
            float subsequentLinesIndent = 0f;
            TextState text = new TextFragment().TextState;
            text.ApplyChangesFrom(Segments[Segments.Count].TextState);
            if (CheckLevel(page.TocInfo))
            {
                LevelFormat lf = page.TocInfo.FormatArray[Level - 1];
                text.ApplyChangesFrom(lf.TextState);
                subsequentLinesIndent = lf.SubsequentLinesIndent;
                Segments[Segments.Count].TextState.ApplyChangesFrom(text);
                Margin = lf.Margin.Clone() as MarginInfo;
            }
            normalizeString(text);
            result = ParagraphLayout2.BuildParagraph((TextFragment)this, rect, page, false, HorizontalAlignment.Left, VerticalAlignment.Top, true);
            int mcidf = -1;
            string altTextf = null;
            // For tagged output, reserves the next marked-content id by reading and then
            // incrementing the generation number on the structure tree root. It then tags all
            // segments with that id and registers the collector under it; Dictionary.Add throws if
            // the id is already in the page's list.
            if (GetTocCollector() != null && this.Page.Number > 0)
            {
                mcidf = GetTocCollector().GetStructureElement().getStructTreeRoot().getIndObject().getGen();
                altTextf = "Content." + (int)StandardTags.LI;
                GetTocCollector().GetStructureElement().getStructTreeRoot().getIndObject().setGen(mcidf + 1);
                if (result.GetFragments() != null)
                {
                    foreach (var f in result.GetFragments())
                    {
                        if (f.Segments != null)
                        {
                            foreach (var seg in f.Segments)
                            {
                                seg.SetSegmentIndex(mcidf);
                                seg.SetFontKey(altTextf);
                            }
                        }
                    }
                }
                if (this.Page.getMCIDList() == null)
                {
                    this.Page.setMCIDList(new Dictionary<int, ContentOperatorHandler>());
                }
                this.Page.getMCIDList().Add(mcidf, (ContentOperatorHandler)GetTocCollector());
            }
            if (result.GetOverflowFragments().Count > 0 || result.GetFragments().Count == 0)
            {
                return null;
            }
            result.SubsequentLinesIndent = subsequentLinesIndent;
            int ct;
            fillLine(ref result, text, lineWidth, page, subsequentLinesIndent, rect, out ct, mcidf, altTextf);
            // Fewer than 3 leader characters fit, so the last word is moved to a new line and the
            // padding is tried again.
            if (ct < 3)
            {
                SetNumber(ref result, this, rect, page);
                fillLine(ref result, text, lineWidth, page, subsequentLinesIndent, rect, out ct, mcidf, altTextf);
            }
            // The link is laid over the finished entry, using its real height, with width as x and
            // height as y.
            if (IsInList)
            {
                CreateWhiteSpaceLink(page, pageMargin, additionalSpace, result.TextRectangle.Height, width, height);
            }
            return result;
        }

        /// <summary>
        /// The page's TocInfo chooses the path. A page without it is a body page, and width and
        /// height become the heading's left and top. A page with it gets a TOC entry line, which
        /// may be null when it does not fit.
        /// </summary>
        internal TextParagraph CreateParagraph(double width, ref double height, Rectangle rect, MarginInfo padding, double additionalSpace, double lineWidth, List<Heading> keepWithNext, Page page, int mcid, string altText)
        {
            if (_headingLabel.Text == string.Empty && IsAutoSequence)
            {
                var tocInfo = page.TocInfo ?? GetDefaultTocInfo();
                _headingLabel = tocInfo.GetHeadingLabel(Level, this);
            }

            TextParagraph result = page.TocInfo == null ? FormatParagraph(width, height, page, rect, keepWithNext, mcid, altText) : PrepareParagraph(width, height, page, lineWidth, additionalSpace, padding, rect);
            return result;
        }

        /// <summary>
        /// Writes only values that differ from their defaults (Style 0, Level 0, InList true,
        /// IsAutoSequence false, indent 0, StartNumber 1), so ReadXml leaves omitted ones
        /// unchanged.
        /// </summary>
        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Heading");
            if ((int)Style != 0)
            {
                writer.WriteAttributeString("Style", ((int)Style).ToString());
            }
            if (Level != 0)
            {
                writer.WriteAttributeString("Level", ((int)Level).ToString());
            }
            if (this.IsInList != true)
            {
                writer.WriteAttributeString("InList", this.IsInList.ToString());
            }
            if (IsAutoSequence == true)
            {
                writer.WriteAttributeString("IsAutoSequence", this.IsAutoSequence.ToString());
            }
            if (GetLeft() != 0)
            {
                writer.WriteAttributeString("IndentDistance", GetLeft().ToString());
            }
            if (StartNumber != 1)
            {
                writer.WriteAttributeString("StartNumber", StartNumber.ToString());
            }
            base.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the attributes written by WriteXml by position and ignores unknown names. Style
        /// arrives as its integer value, and the base class reads the rest.
        /// </summary>
        internal override void ReadXml(XmlReader reader)
        {
            int rc = reader.AttributeCount;
            for (int ri = 0; ri < rc; ri++)
            {
                reader.MoveToAttribute(ri);
                switch (reader.Name)
                {
                    case "Style":
                        Style = (NumberingStyle)Convert.ToInt32(reader.Value);
                        break;
                    case "Level":
                        Level = Convert.ToInt32(reader.Value);
                        break;
                    case "InList":
                        IsInList = Convert.ToBoolean(reader.Value);
                        break;
                    case "IsAutoSequence":
                        IsAutoSequence = Convert.ToBoolean(reader.Value);
                        break;
                    case "IndentDistance":
                        SetLeft(Convert.ToDouble(reader.Value));
                        break;
                    case "StartNumber":
                        StartNumber = Convert.ToInt32(reader.Value);
                        break;
                }
            }
            base.ReadXml(reader);
        }
        #endregion
    }
}
