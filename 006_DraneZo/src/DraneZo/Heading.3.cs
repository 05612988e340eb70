/*
 * A heading paragraph that plays two roles in table-of-contents layout. LayoutEntry first builds
 * an automatic number if one is needed, then branches on whether the page being laid out has
 * TocInfo. On an ordinary page, ParsePlainTocProperties records where the heading landed, queues a
 * restyled clone onto TocPage and lays the heading out with its number. On the contents page,
 * ParseTocProperties applies the level format, expands tab markers, lays the entry out and calls
 * FillParagraphs to add leaders and the page number, splitting the text once through SplitFragment
 * when fewer than three leaders fit, and then adds a link back. The clone carries DestinationPage,
 * Top and the indent value from the first pass to the second.
 */
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Factories;
using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents toc <see cref="TextFragment"/>, which corresponding to some header.
    /// </summary>
    public sealed class Heading : TextFragment
    {
        /// <summary>
        /// Lazily created by GetSharedTocInfo and shared by every Heading; it supplies numbering
        /// when the page has no TocInfo.
        /// </summary>
        private static TocInfo _defaultInfo;
        /// <summary>
        /// Tab-stop interval: ChangeTabLeaderSpacing pads each tab marker out to the next multiple
        /// of this width.
        /// </summary>
        private readonly double _rightMargin = 50;
        /// <summary>
        /// Character index at which SplitFragment breaks the last segment when that segment has no
        /// space; FillParagraphs sets it when the leaders do not fit.
        /// </summary>
        private int _filling;
        private Page _tocPage;
        /// <summary>
        /// Read through GetIndent and used as the left coordinate of the link destination;
        /// ParsePlainTocProperties sets it from its height argument.
        /// </summary>
        private double _anchorHeight;
        private double _top;
        private int _startNumber;
        private bool _isAutoSequence;
        private bool _isInList;
        private Page _destinationPage;
        private int _level;
        private NumberingStyle _style;
        private TextSegment _userLabel;
        /// <summary>
        /// Holds the number text from TocInfo.BuildNumbering; LayoutEntry builds it only while its
        /// text is empty, so a heading is numbered once.
        /// </summary>
        private TextSegment _partNumber = new TextSegment();

        /// <summary>
        /// StartNumber 1 and IsInList true are the values WriteXml treats as defaults and leaves
        /// unwritten.
        /// </summary>
        internal Heading()
        {
            StartNumber = 1;
            IsInList = true;
        }

        public Heading(int level)
            : this()
        {
            Level = level;
        }

        /// <summary>
        /// Gets or sets the page that TOC appears.
        /// </summary>
        public Page TocPage
        {
            get
            {
                return _tocPage;
            }
            set
            {
                _tocPage = value;
            }
        }

        /// <summary>
        /// Creates the shared TocInfo on first use and returns that same instance on every later
        /// call.
        /// </summary>
        internal static TocInfo GetSharedTocInfo()
        {
            if (_defaultInfo == null)
            {
                _defaultInfo = new TocInfo();
            }
            return _defaultInfo;
        }

        internal double GetIndent()
        {
            return _anchorHeight;
        }

        internal void SetIndent(double anchorHeight)
        {
            _anchorHeight = anchorHeight;
        }

        /// <summary>
        /// Gets or sets the Y cordinate of the heading (<c>Double</c> property).
        /// </summary>
        public double Top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
            }
        }

        /// <summary>
        /// Gets or sets the start number of current heading if list attribute will be state <c>True</c>. The default value
        /// is 1.
        /// </summary>
        public int StartNumber
        {
            get
            {
                return _startNumber;
            }
            set
            {
                _startNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag, which indicate, that heading will be number automatically.
        /// </summary>
        public bool IsAutoSequence
        {
            get
            {
                return _isAutoSequence;
            }
            set
            {
                _isAutoSequence = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag, which indicate, that heading will joined in list when current TOC (Include all sublevels).
        ///  </summary>
        public bool IsInList
        {
            get
            {
                return _isInList;
            }
            set
            {
                _isInList = value;
            }
        }

        /// <summary>
        /// Gets or sets the destination page.
        /// </summary>
        public Page DestinationPage
        {
            get
            {
                return _destinationPage;
            }
            set
            {
                _destinationPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the level of the heading.
        /// </summary>
        public int Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        /// <summary>
        /// Gets or sets the style of numbering.
        /// </summary>
        public NumberingStyle Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom user lable.
        /// </summary>
        public TextSegment UserLabel
        {
            get
            {
                return _userLabel;
            }
            set
            {
                _userLabel = value;
            }
        }

        internal TextSegment GetLabelSegment()
        {
            return _partNumber;
        }

        /// <summary>
        /// Level N uses FormatArray[N - 1], so this is true when the array has at least Level
        /// entries; a null array means there are no per-level formats.
        /// </summary>
        private bool CheckIfLevelFormatExists(TocInfo tocInfo)
        {
            if (tocInfo.FormatArray != null)
            {
                return tocInfo.FormatArray.Length > Level - 1;
            }

            return false;
        }

        /// <summary>
        /// Builds a link rectangle with a zero-width border, spanning from posX to width minus the
        /// header's right margin and from posY down by height, both shifted by this heading's top
        /// margin (0 when Margin is null).
        /// </summary>
        private void CreateLink(Page page, MarginInfo hdrMargin, double width, double height, double posX, double posY)
        {
            double topMargin = Margin == null ? 0 : Margin.Top;
            LinkAnnotation link = new LinkAnnotation(page, new Rectangle(posX, posY - topMargin,
                width - hdrMargin.Right, posY - height - topMargin, true));
            link.Border = new Border(link);
            link.Border.Width = 0;

            // Without a destination page the link is built but never added to the page.
            if (DestinationPage != null)
            {
                Rectangle rect = DestinationPage.GetPageRect(true);
                // The destination is the target page at x = GetIndent(), y = the page rectangle's
                // height, with zoom 0.
                GoToAction goTo = new GoToAction(XYZExplicitDestination.CreateDestination(DestinationPage,
                    this.GetIndent(), rect.Height, 0, true));
                link.Action = goTo;

                page.Annotations.Add(link);
            }
        }

        /// <summary>
        /// Picks the leader character: a dot when there is no TocPage, otherwise the TocInfo's
        /// LineDash, overridden by the level format when one exists.
        /// </summary>
        internal string GetTabLeaderString()
        {
            if (TocPage == null)
            {
                return ".";
            }

            var dashType = TocPage.TocInfo.LineDash;
            if (CheckIfLevelFormatExists(TocPage.TocInfo))
            {
                dashType = TocPage.TocInfo.FormatArray[this.Level - 1].LineDash;
            }

            switch (dashType)
            {
                case TabLeaderType.Dot:
                    return ".";
                // Solid and Dash both render as underscores; any other value falls back to a dot.
                case TabLeaderType.Solid:
                    return "_";
                case TabLeaderType.Dash:
                    return "_";
                case TabLeaderType.None:
                    return " ";
                default:
                    return ".";
            }
        }

        private void FillParagraphs(ref TextParagraph paragraph, TextState state, double width, Page page, float indent, Rectangle rect, out int filling)
        {
            TextState fillingState;
            int i;
            TextSegment copySeg = paragraph.GetFirstLineParagraph();
            fillingState = new TextState();
            fillingState.ApplyChangesFrom(state);
            // An italic font that cannot render the first line is replaced, either by the fallback
            // font found for the line (when that is regular-italic or passes the italic test) or
            // by looking up the italic variant of the current font by name.
            if (fillingState.FontEffective != null)
            {
                if (DraneZo.Factories.FontStyles.IsItalic(fillingState.FontEffective.FontName))
                {
                    Font foundFont;
                    if (!FontLoader.IsCorrectFontForLine(copySeg.Text, fillingState.Font, out foundFont))
                    {
                        var newFont = foundFont.FontName == DraneZo.Factories.FontStyles.RegularItalic || FontLoader.TestItalic(foundFont.GetEffectiveSource(), copySeg.Text) ? foundFont : FontRepository.FindFont(FontLoader.GetItalicName(fillingState.FontEffective.FontName));
                        fillingState.Font = newFont;
                    }
                }
            }

            double lineWidth = fillingState.MeasureString(copySeg.Text), dotsWidth = state.MeasureString(_partNumber.Text), dotWidth = state.MeasureString(GetTabLeaderString());
            filling = 0;

            // With no TocPage there is no page number to show; filling stays 0, so
            // ParseTocProperties goes on to try a split.
            if (TocPage == null)
            {
                return;
            }
            // Pages beyond the contents range are offset by TocPagesNumberAbove - 1, e.g.
            // TocPageNumber 5 with 3 pages above gives 7; when contents pages are not counted,
            // TocPagesNumberAbove is then subtracted, giving 4.
            int destinationPageNumber = DestinationPage.TocPageNumber + (page.TocInfo.TocEndPageNumber >= DestinationPage.TocPageNumber ? 0 : TocPage.TocInfo.TocPagesNumberAbove - 1);
            if (!TocPage.TocInfo.IsCountTocPages)
            {
                destinationPageNumber  -= TocPage.TocInfo.TocPagesNumberAbove;
            }
            string pageNumberString = TocPage.TocInfo.PageNumbersPrefix + destinationPageNumber;
            double prefixWidth = state.MeasureString(pageNumberString);
            // Width still free on the line after the page number, the text, the part number, both
            // margins and the indent.
            double remainWidth = width - prefixWidth - lineWidth - dotsWidth - Margin.Right - Margin.Left - indent;


            // Convert.ToInt32 rounds to nearest with ties to even, then one leader is held back;
            // e.g. 100 free units with 4-unit dots gives 25 - 1 = 24 leaders.
            filling = System.Convert.ToInt32(remainWidth / dotWidth) - 1;
            // Too little room for a leader run, so a break point in the text is found instead.
            if (filling < 3)
            {
                // Brings this heading's own TextState in line with the entry state before the text
                // is split.
                TextState.ApplyChangesFrom(state);
                string lastLine = copySeg.Text;
                {
                    var withBlock = lastLine;
                    int length = withBlock.Length;
                    double summWidth = 0;
                    // Measures ever longer suffixes until one passes remainWidth. If none does,
                    // _filling keeps its previous value.
                    for (i = length - 1; i >= 0; i += -1)
                    {
                        summWidth = fillingState.MeasureString(withBlock.Substring(i, length - i));
                        if (summWidth > remainWidth)
                        {
                            // The stored index is where the first overlong suffix starts;
                            // SplitFragment cuts there when the text has no space.
                            _filling = i;
                            return;
                        }
                    }
                }
            }
            else
            {
                var concatDots = new StringBuilder();
                for (int j = 0; j < filling; j++)
                {
                    concatDots.Append(GetTabLeaderString());
                }
                string dest = _partNumber.Text;


                var destination = new TextSegment(dest);
                destination.TextState.ApplyChangesFrom(state);
                string pagePart;
                // With page numbers hidden, the leaders are dropped as well, leaving only the part
                // number and the text.
                if (!TocPage.TocInfo.IsShowPageNumbers)
                {
                    pagePart = string.Empty;
                }
                else
                {
                    pagePart = concatDots + pageNumberString;
                }

                var locator = new TextSegment(pagePart);
                locator.TextState.ApplyChangesFrom(state);

                // A paragraph with zero height is replaced by a fresh layout of a clone of this
                // heading before lines are inserted.
                if (paragraph.TextRectangle.Height == 0)
                {
                    var fi = ((Heading)this.Clone());
                    paragraph = DocumentRegistry.CreateSpanTextFragment(fi, rect, page, false, HorizontalAlignment.Left, VerticalAlignment.Top, true);
                }

                double destinationWidth = state.MeasureString(dest);

                // Leftover width, smaller than one leader.
                double remain_width = remainWidth - filling * dotWidth;
                double totalWidth = destinationWidth + lineWidth + state.MeasureString(pagePart);
                // Stretches the entry so the leftover is absorbed; e.g. 200 units of content with
                // 2 units left gives (202 / 200) * 100 = 101 percent.
                float horizScale = (float)((totalWidth + remain_width) / totalWidth) * 100;
                fillingState.HorizontalScaling = horizScale;
                copySeg.TextState.ApplyChangesFrom(fillingState);
                locator.TextState.HorizontalScaling = horizScale;
                if (dest != String.Empty)
                {
                    paragraph.InsertLineAt(paragraph.Lines[1], destination);
                    for (int k = 2; k <= paragraph.Lines.Count; k++)
                    {
                        Dictionary<int, double> shiftSettings1 = new Dictionary<int, double>();
                        shiftSettings1[0] = destinationWidth;
                        paragraph.Lines[k].TextState.ShiftSettings = shiftSettings1;
                    }
                }
                // The leaders and page number go at the end of the last line.
                paragraph.AppendLineFeed(paragraph.Lines[paragraph.Lines.Count], locator);
            }
        }

        /// <summary>
        /// Clones the current instance.
        /// </summary>
        public override object Clone()
        {
            // StartNumber, UserLabel and the part-number segment are not copied, so the clone has
            // the constructor's StartNumber of 1 and its own new part-number segment.
            Heading result = new Heading();
            SetPropertiesToClone(result);
            result.IsInList = this.IsInList;
            result.IsAutoSequence = this.IsAutoSequence;
            result.Level = this.Level;
            result.Style = this.Style;
            result.TocPage = TocPage;
            result.DestinationPage = this.DestinationPage;
            result.SetIndent(this.GetIndent());
            result.Top = this.Top;
            return result;
        }
        /// <summary>
        /// Clones the current instance.
        /// </summary>
        public override object CloneWithSegments()
        {
            // Copies the same properties as Clone, but starts from
            // SetPropertiesToCloneWithSegments.
            Heading result = new Heading();
            SetPropertiesToCloneWithSegments(result);
            result.IsInList = this.IsInList;
            result.IsAutoSequence = this.IsAutoSequence;
            result.Level = this.Level;
            result.Style = this.Style;
            result.TocPage = TocPage;
            result.DestinationPage = this.DestinationPage;
            result.SetIndent(this.GetIndent());
            result.Top = this.Top;
            return result;
        }

        /// <summary>
        /// Handles the heading on an ordinary page. If it belongs in a contents list, it records
        /// this page, the vertical position and the indent value, then queues onto TocPage a clone
        /// whose segments are reset to a default TextState, so the entry takes the contents page's
        /// formatting; kept-with-next clones are also collected. It then lays out the heading
        /// itself, prefixed by its part number when there is one.
        /// </summary>
        private TextParagraph ParsePlainTocProperties(double height, double nextHeight, Page page, Rectangle rect, List<Heading> keptWithNext)
        {
            Heading fragmentForParagraphs;
            
            if (TocPage != null && IsInList)
            {
                this.DestinationPage = page;
                this.Top = nextHeight;
                this.SetIndent(height);
                Heading tempHeading = (Heading)this.Clone();
                fragmentForParagraphs = tempHeading;
                fragmentForParagraphs.AppendChild(new TextFragment().TextState);
                // Segments are indexed from 1, so this visits every segment down to the first.
                for (int i = fragmentForParagraphs.Segments.Count; i >= 1; i--)
                {
                    fragmentForParagraphs.Segments[i].TextState = new TextFragment().TextState;
                }
                TocPage.Paragraphs.Add(fragmentForParagraphs);
                if (this.IsKeptWithNext)
                {
                    keptWithNext.Add(fragmentForParagraphs);
                }
            }

            // Gap that places the title 20 units from the start of the number, e.g. a number 14
            // wide leaves 6; it is clamped to 0 below when the number is wider.
            double indent = 20 - this.TextState.MeasureString(_partNumber.Text);
            var paragraphFragment = Clone() as TextFragment;
            if (_partNumber.Text != string.Empty)
            {
                paragraphFragment = new TextFragment();
                paragraphFragment.Margin = Margin;
                paragraphFragment.AppendChild(this.TextState);
                // The part number takes the first segment's font so that it matches the title.
                _partNumber.TextState.Font = this.Segments[1].TextState.Font;
                paragraphFragment.Segments.Add(_partNumber);
                foreach (TextSegment segment in this.Segments)
                {
                    paragraphFragment.Segments.Add(segment);
                }

                paragraphFragment.TextState.UseLineSpacing = true;
                Dictionary<int,double> shiftSettings = new Dictionary<int, double>();
                // The shift is keyed by the character count of the part number.
                shiftSettings[_partNumber.Text.Length] = indent > 0 ? indent : 0;
                paragraphFragment.TextState.ShiftSettings = shiftSettings;                
            }
            return DocumentRegistry.CreateSpanTextFragment(paragraphFragment, rect, page, false, HorizontalAlignment.Left, VerticalAlignment.Top, true);
        }

        /// <summary>
        /// Lays the entry out again with its last segment split at the last space, or at _filling
        /// when there is no space, so the tail moves off the first line and leaves room for
        /// leaders. If laying out the head leaves fragments, the tail is added to the first of
        /// them; otherwise it becomes a new line.
        /// </summary>
        private void SplitFragment(ref TextParagraph paragraphToSplit, TextFragment splittedFragment, Rectangle rect, Page page)
        {
            TextSegment segmentToSplit = splittedFragment.Segments[splittedFragment.Segments.Count];
            int index = segmentToSplit.Text.LastIndexOf(' ');
            if (index < 0)
                index = _filling;
            TextFragment fragPart1 = splittedFragment.Clone() as TextFragment;
            fragPart1.Text = segmentToSplit.Text.Substring(0, index);
            fragPart1.TextState.ApplyChangesFrom(splittedFragment.TextState);
            TextFragment fragPart2 = new TextFragment(segmentToSplit.Text.Substring(index,
                segmentToSplit.Text.Length - index).Trim());
            fragPart2.TextState.ApplyChangesFrom(splittedFragment.TextState);
            paragraphToSplit = DocumentRegistry.CreateSpanTextFragment(fragPart1, rect, page, false,
                HorizontalAlignment.Left, VerticalAlignment.Top, true);
            if (paragraphToSplit.Fragments.Count >= 1)
            {
                TextFragment lastline = paragraphToSplit.Fragments[1];
                lastline.Text += " " + fragPart2.Text;
            }
            else
            {
                paragraphToSplit.AppendLine(fragPart2);
            }
        }

        /// <summary>
        /// Replaces the tab marker in each segment with spaces that reach the next 50-unit tab
        /// stop. E.g. text before the marker measuring 120 gives stop 150, and with spaces 3 wide
        /// that is floor(30 / 3) = 10 spaces. Every copy of the marker in a segment gets the same
        /// run.
        /// </summary>
        private void ChangeTabLeaderSpacing(TextState state)
        {
            TextSegment fragment;
            const string TAB_STRING = "@#$%";
            foreach (TextSegment segment in Segments)
            {
                if (segment.Text.Contains(TAB_STRING))
                {
                    fragment = segment;
                    int tabIndex = fragment.Text.IndexOf(TAB_STRING);
                    double size = state.MeasureString(fragment.Text.Substring(0, tabIndex));
                    double val;

                    // Steps to the first multiple of _rightMargin that is not below the measured
                    // width, starting at 50.
                    for (val = _rightMargin; val < size; val += _rightMargin)
                    {
                    }

                    double dotsWidth = state.MeasureString(" ");
                    int length = (int)Math.Floor((val - size) / dotsWidth);
                    string str = new string(' ', length);
                    fragment.Text = fragment.Text.Replace(TAB_STRING, str);
                }
            }
        }

        /// <summary>
        /// Lays the heading out as an entry on the contents page. The last segment's state,
        /// overridden by the level format if there is one, drives all measuring; the format also
        /// supplies the margins and the indent for wrapped lines.
        /// </summary>
        private TextParagraph ParseTocProperties(double height, double nextHeight, Page page, double textWidth, double pageWidth, MarginInfo margin, Rectangle rect)
        {
            float indent = 0;
            LevelFormat format;
            TocInfo tocInfo = page.TocInfo;
            TextState saveState = new TextFragment().TextState;
            // Segments are indexed from 1, so this is the last segment.
            saveState.ApplyChangesFrom(Segments[Segments.Count].TextState);
            if (CheckIfLevelFormatExists(tocInfo))
            {
                format = tocInfo.FormatArray[Level - 1];
                saveState.ApplyChangesFrom(format.TextState);
                this.Margin = format.Margin.Clone() as MarginInfo;
                indent = format.SubsequentLinesIndent;
                this.Segments[Segments.Count].TextState.ApplyChangesFrom(saveState);
            }

            ChangeTabLeaderSpacing(saveState);
            var paragraphToReturn = DocumentRegistry.CreateSpanTextFragment(this, rect, page, false, HorizontalAlignment.Left, VerticalAlignment.Top, true);
            // Returns null when the layout leaves leftover fragments or produces no lines.
            if (paragraphToReturn.Fragments.Count > 0 || paragraphToReturn.Lines.Count == 0)
            {
                return null;
            }
            
            paragraphToReturn.SubsequentLinesIndent = indent;
            int filling;
            FillParagraphs(ref paragraphToReturn, saveState, textWidth, page, indent, rect, out filling);
            // Only one split is tried, followed by a second fill; if the leaders still do not fit,
            // the entry is returned without them.
            if (filling < 3)
            {
                SplitFragment(ref paragraphToReturn, this, rect, page);
                FillParagraphs(ref paragraphToReturn, saveState, textWidth, page, indent, rect, out filling);
            }

            // Only entries that are in the list get a link.
            if (IsInList)
            {
                CreateLink(page, margin, pageWidth, paragraphToReturn.TextRectangle.Height, height, nextHeight);
            }

            return paragraphToReturn;
        }

        /// <summary>
        /// Called for each layout pass. Pages with TocInfo are contents pages and take the entry
        /// path; other pages take the plain heading path. height serves as the left coordinate and
        /// nextHeight as the vertical position.
        /// </summary>
        internal TextParagraph LayoutEntry(double height, ref double nextHeight, Rectangle rect, MarginInfo margin, double pageWidth, double textWidth, List<Heading> keptWithNext, Page page)
        {
            if (_partNumber.Text == string.Empty && this.IsAutoSequence)
            {
                // Without page TocInfo, the shared instance supplies the numbering.
                TocInfo info = page.TocInfo == null ? GetSharedTocInfo() : page.TocInfo;
                _partNumber = info.BuildNumbering(Level, this);
            }

            TextParagraph textFragment;
            if (page.TocInfo == null)
            {
                textFragment = this.ParsePlainTocProperties(height, nextHeight, page, rect, keptWithNext);
            }
            else
            {
                textFragment = ParseTocProperties(height, nextHeight, page, textWidth, pageWidth, margin, rect);
            }

            return textFragment;
        }

        /// <summary>
        /// Saves the internal structure of the document to the specified XmlTextWriter.
        /// </summary>
        /// <param name="writer">An XmlTextWriter to which the structure of the document will be saved.</param>
        internal override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement("Heading");
            // Each attribute is written only when it differs from a new Heading's value (default
            // Style, Level 0, IsInList true, IsAutoSequence false, indent 0, StartNumber 1), so
            // ReadXml on a fresh instance restores the omitted ones.
            if (Style != default(NumberingStyle))
            {
                // Style is stored as its integer value under the IsListEnumType name.
                writer.WriteAttributeString("IsListEnumType", ((int)Style).ToString());
            }
            if (Level != 0)
            {
                writer.WriteAttributeString("Level", Level.ToString());
            }
            if (!IsInList)
            {
                writer.WriteAttributeString("IsInList", IsInList.ToString());
            }
            if (IsAutoSequence)
            {
                writer.WriteAttributeString("IsAutoSequence", IsAutoSequence.ToString());
            }
            if (GetIndent() != 0)
            {
                writer.WriteAttributeString("AnchorHeight", GetIndent().ToString());
            }
            if (StartNumber != 1)
            {
                writer.WriteAttributeString("StartNumber", StartNumber.ToString());
            }

            base.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Retrieve properties of current node when reading the XmlTextReader.
        /// </summary>
        /// <param name="reader">The XmlTextReader, which provided the data.</param>
        internal override void ReadXml(System.Xml.XmlReader reader)
        {
            // Reads attributes by index; attribute names not listed are ignored here, and the base
            // class reads afterwards.
            int count = reader.AttributeCount;
            for (int i = 0; i < count; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "IsListEnumType":
                        this.Style = (NumberingStyle)Convert.ToInt32(reader.Value);
                        break;

                    case "Level":
                        this.Level = Convert.ToInt32(reader.Value);
                        break;

                    case "IsInList":
                        this.IsInList = Convert.ToBoolean(reader.Value);
                        break;

                    case "IsAutoSequence":
                        this.IsAutoSequence = Convert.ToBoolean(reader.Value);
                        break;

                    case "AnchorHeight":
                        this.SetIndent(Convert.ToDouble(reader.Value));
                        break;

                    case "StartNumber":
                        this.StartNumber = Convert.ToInt32(reader.Value);
                        break;
                }
            }
            base.ReadXml(reader);
        }
    }
}
