/*
 * Turns document headings, tables, images and graphs into entries of a generated list section,
 * such as a table of contents. The constructors set a title and six per-level formats, and a
 * parent document's page setup is cloned when there is one. AddHeading asks AddHeadingInternal to
 * build each entry. That entry holds the caption text, a local hyperlink to the source paragraph's
 * ID (generated when missing), margins from the level format, two tab stops and a trailing tab
 * plus stub segment. Captions that are too wide are split into lines by the recursive AddCaption.
 * Document and PageInfo must be set, and metrics must be set before a Heading is added.
 */
namespace DraneZo.Generator
{
    using System;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// List section which can be presented as TOC, TOI or as some list of fields.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class ListSection : Section
    {
        /// <summary>
		/// Title of the section.
		/// </summary>
		private Text title;

        /// <summary>
        /// When true, entries start with the heading's caption plus a tab and get a tab stop after
        /// the label. When false, the caption is dropped and no label tab stop is added.
        /// </summary>
        private bool isCaptionLabelNeeded = true;
        private FormatArray formatArray = new FormatArray();
        /// <summary>
        /// Holds the level of the most recent Heading processed, starting at 1. The leader choice
        /// and AddCaption's indent read it as level minus one. Table, image and graph entries
        /// therefore use the previous heading's level.
        /// </summary>
        private int level = 1;
        private ListType type;

        private bool lastEntryMode = false;

        /// <summary>
        /// Metrics used to measure the width of list entries.
        /// </summary>
        internal TextMetrics metrics;

        /// <summary>
        /// Culture used to compare captions.
        /// </summary>
        private static CultureInfo culture = new CultureInfo(String.Empty);

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="listTitle">List title</param>
        public ListSection(string listTitle)
        {
            // No parent document is set here, so ListSectionCtor leaves PageInfo as it is.
            this.Title = new Text(listTitle);
            ListSectionCtor();
        }

        /// <summary>
        /// Constructor with specified parent document
        /// </summary>
        public ListSection(Pdf doc)
        {
            this.Title = new Text(String.Empty);
            // The parent must be set before ListSectionCtor, which reads Document to clone its
            // page setup.
            this.SetDocumentParent(doc);
            ListSectionCtor();
        }

        private void ListSectionCtor()
        {
            // This assumes the Text constructor created at least one segment.
            this.Title.TextInfo.Alignment = AlignmentType.Center;

            this.Title.Segments[0].TextInfo.FontSize = 30f;
            this.Title.Segments[0].TextInfo.IsTrueTypeFontBold = true;

            // Heading entries index these formats with Level minus one, so levels 1 through 6 map
            // onto these six slots.
            this.formatArray.Length = 6;

            // Left margins step by 16 for levels 1 to 5 (0, 16, 32, 48, 64), but level 6 is only
            // 70. Font sizes shrink from 16 to 10.
            this.formatArray[0].LeftMargin = 0f;
            this.formatArray[0].TextInfo.FontSize = 16f;
            this.formatArray[0].TextInfo.IsTrueTypeFontBold = true;

            this.formatArray[1].LeftMargin = 16f;
            this.formatArray[1].TextInfo.FontSize = 14f;

            this.formatArray[2].LeftMargin = 32f;
            this.formatArray[2].TextInfo.FontSize = 12f;

            this.formatArray[3].LeftMargin = 48f;
            this.formatArray[3].TextInfo.FontSize = 10f;

            this.formatArray[4].LeftMargin = 64f;
            this.formatArray[4].TextInfo.FontSize = 10f;

            this.formatArray[5].LeftMargin = 70f;
            this.formatArray[5].TextInfo.FontSize = 10f;

            if (this.Document != null && this.Document.PageSetup != null)
            {
                // The list gets its own copy, so changes to its page info stay out of the
                // document's setup. The copy has no parent section, so its sizes are not swapped
                // for landscape.
                this.PageInfo = this.Document.PageSetup.Clone() as PageSetup;
            }
        }

        /// <summary>
        /// Title of the list. Adding to the list contents.
        /// </summary>
        public Text Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Caption label is shown if yes.
        /// </summary>
        public bool IsCaptionLabelNeeded
        {
            get { return this.isCaptionLabelNeeded; }
            set { this.isCaptionLabelNeeded = value; }
        }

        /// <summary>
        /// Array of list formats.
        /// </summary>
        public FormatArray ListFormatArray
        {
            get { return this.formatArray; }
            set { this.formatArray = value; }
        }

        /// <summary>
        /// Type of this list.
        /// </summary>
        public ListType ListType
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Special HTML ID to fing paragraph in the second pass.
        /// </summary>
        internal static string IDHeading
        {
            // This is the prefix of generated heading IDs. With a section, a paragraph and an
            // optional cell path, these IDs take the form "#heading#section#paragraph#cellpath".
            get { return "#heading"; }
        }

        /// <summary>
        /// Sets every level's alignment to Left.
        /// </summary>
        private void ResetLayout()
        {
            for (int i = 0; i < this.ListFormatArray.Length; i++)
            {
                this.ListFormatArray[i].TextInfo.Alignment = AlignmentType.Left;
            }
        }

        /// <summary>
        /// Keeps each entry unsplit across columns and appends it to this section's own paragraphs.
        /// </summary>
        internal void AddHeading(Paragraph heading, int SectionIdx, int ParagraphIdx, Cell cell)
        {
            Text li = this.AddHeadingInternal(heading, SectionIdx, ParagraphIdx, cell);
            li.IsKeptTogether = true;
            this.Paragraphs.Add(li);
        }

        /// <summary>
        /// SectionIdx and ParagraphIdx must locate the heading's paragraph in Document. The cell
        /// argument is given when the heading sits inside a table cell.
        /// </summary>
        internal Text AddHeadingInternal(Paragraph heading, int SectionIdx, int ParagraphIdx, Cell cell)
        {
            // While lastEntryMode is false, each entry first resets all level alignments to Left.
            if (!this.lastEntryMode)
            {
                this.ResetLayout();
            }
            else
            {
                this.lastEntryMode = true;
            }

            Text li = new Text();

            // Add caption
            string caption = String.Empty;
            if (heading is Heading)
            {
                Heading h = heading as Heading;
                this.level = h.Level;

                // Set Cell label width to maximum width of the caption in this label
                if (h.Segments != null && h.Segments.Count > 0)
                {
                    float capWidth = 0f;
                    if (h.CaptionContent != null)
                    {
                        // The caption is measured with the font info of the heading's first
                        // segment.
                        capWidth = this.Document.Metrics.GetStringWidth(h.CaptionContent, h.Segments[0].TextInfo);
                    }

                    // When there is no image label and the label is narrower than the caption, the
                    // label grows to caption width plus 5. For example, capWidth 40 with
                    // LabelWidth 20 gives 45. Captions whose first six characters equal "Figure"
                    // in any case are skipped. Captions shorter than six characters are always
                    // eligible.
                    if (h.ImageLabel == null && h.LabelWidth < capWidth)
                    {
                        if (h.CaptionContent == null || h.CaptionContent.Length < 6 ||
                            String.Compare(h.CaptionContent.Substring(0, 6), "Figure", true, culture) != 0)
                        {
                            h.LabelWidth = capWidth + 5f;
                        }
                    }
                }

                if (this.IsCaptionLabelNeeded)
                {
                    if (h.CaptionContent != null)
                    {
                        // The tab after the caption lets the first tab stop line up the text after
                        // the label.
                        caption = h.CaptionContent + SymbolChars.tab;
                    }
                }
                else
                {
                    caption = String.Empty;
                }

                // All segment texts are joined into one string. The entry's first segment
                // therefore carries the whole caption, and AddCaption later measures and splits
                // that one segment.
                foreach (Segment s in h.Segments)
                {
                    caption += s.Content;
                }

                li.Segments.Add(caption);
            }

            // Tables, images and graphs use their title, or a fixed word when the title is null.
            if (heading is Table)
            {
                Table t = heading as Table;
                if (t.Title == null)
                {
                    li.Segments.Add("Table");
                }
                else
                {
                    li.Segments.Add(t.Title);
                }
            }

            if (heading is Image)
            {
                Image i = heading as Image;
                if (i.ImageInfo.Title == null)
                {
                    li.Segments.Add("Image");
                }
                else
                {
                    li.Segments.Add(i.ImageInfo.Title);
                }
            }

            if (heading is Graph)
            {
                Graph c = heading as Graph;
                if (c.Title == null)
                {
                    li.Segments.Add("Chart");
                }
                else
                {
                    li.Segments.Add(c.Title);
                }
            }

            // This paragraph is only inspected to see whether a heading found in a cell belongs to
            // a table.
            Paragraph p = this.Document.Sections[SectionIdx].Paragraphs[ParagraphIdx];
            {
                string strid = String.Empty;
                if ((heading is Heading) && (p is Table) && (cell != null))
                {
                    if (((Table)p).GetDocumentParent() == null)
                    {
                        // Set parent document here because we don't have 
                        // access to the list to make the SetDocumentParent call
                        ((Table)p).SetDocumentParent(
                            this.Document.Sections[SectionIdx]);
                    }
                    // The cell path makes the ID unique among headings that share one table
                    // paragraph.
                    strid = this.cellIndexString(cell);
                }

                // HTML tags.
                li.Segments[0].Hyperlink.LinkType = HyperlinkType.Local;

                // An existing ID is kept. Otherwise section 1, paragraph 3, with a cell at column
                // 2 and row 0 of a table at paragraph index 5, yields "#heading#1#3##2#0#5".
                // Without a cell the result is "#heading#1#3#".
                if (heading.ID == null)
                {
                    heading.ID = ListSection.IDHeading + "#" + SectionIdx + "#" + ParagraphIdx + "#" + strid;
                }
                li.Segments[0].Hyperlink.TargetID = heading.ID;

                float captionWidth = 0;
                if (heading is Heading)
                {
                    Heading h = heading as Heading;

                    bool isCaptioned = true;
                    // A null or empty caption makes isCaptioned false. AddCaption then omits the
                    // tab before continuation lines.
                    if ((h.CaptionContent == null) || (h.CaptionContent.Length == 0))
                    {
                        isCaptioned = false;
                    }

                    // Copy info about this heading
                    li.TextInfo = (TextInfo)ListFormatArray[h.Level - 1].TextInfo.Clone();

                    // This syncs Margin.Left with LeftMargin, and LeftMargin wins unless it is 0.
                    // For example, LeftMargin 16 with Margin.Left 0 becomes 16. LeftMargin 0 with
                    // Margin.Left 10 keeps 10.
                    if ((ListFormatArray[h.Level - 1].Margin.Left != 0f) &&
                        (ListFormatArray[h.Level - 1].LeftMargin != 0f) &&
                        (ListFormatArray[h.Level - 1].Margin.Left != ListFormatArray[h.Level - 1].LeftMargin))
                    {
                        ListFormatArray[h.Level - 1].Margin.Left = ListFormatArray[h.Level - 1].LeftMargin;
                    }
                    if (ListFormatArray[h.Level - 1].Margin.Left == 0f)
                    {
                        ListFormatArray[h.Level - 1].Margin.Left = ListFormatArray[h.Level - 1].LeftMargin;
                    }

                    li.Margin.Left = ListFormatArray[h.Level - 1].LeftMargin;
                    // Margin.Left, after the sync above, is the left indent the entry finally
                    // keeps.
                    li.Margin.Left = ListFormatArray[h.Level - 1].Margin.Left;
                    li.Margin.Top = ListFormatArray[h.Level - 1].Margin.Top;
                    li.Margin.Bottom = ListFormatArray[h.Level - 1].Margin.Bottom;
                    li.Margin.Right = ListFormatArray[h.Level - 1].Margin.Right;

                    // Usable line width is the page side chosen by IsLandscape, minus page
                    // margins, entry margins and 80. For example, 595 - 72 - 72 - 16 - 0 - 80 =
                    // 355.
                    float maximumStringWidth = (this.IsLandscape ? this.PageInfo.PageHeight : this.PageInfo.PageWidth) - 
                        this.PageInfo.Margin.Left - this.PageInfo.Margin.Right -
                        li.Margin.Left - li.Margin.Right - 80;
                    string initialString = li.Segments[0].Content;

                    // captionWidth is also reused below to clamp the first tab stop. Non-Heading
                    // entries leave it at 0.
                    captionWidth = this.metrics.GetStringWidth(initialString, li.TextInfo);
                    if (captionWidth > maximumStringWidth)
                    {
                        li.Segments[0].Content = AddCaption(initialString, maximumStringWidth,
                            li.TextInfo, isCaptioned);
                    }

                    // Only segments present now get the color, so the tab and stub segments added
                    // below do not.
                    if (h.BackColorInTOC != null)
                    {
                        li.TextInfo.BackgroundColor = h.BackColorInTOC;
                        foreach (Segment s in li.Segments)
                        {
                            s.TextInfo.BackgroundColor = h.BackColorInTOC;
                        }
                    }
                }
                else
                {
                    // Non-Heading entries use the level-1 text info without the Clone used for
                    // headings, and the level-1 left margin.
                    li.TextInfo = this.ListFormatArray[0].TextInfo;
                    li.Margin.Left = this.ListFormatArray[0].LeftMargin;
                }

                // Add TabStops for dotted line behaviour
                li.TabStops = new TabStops();
                // For non-Heading entries this tab stop is added but its position is never set
                // here.
                if (this.IsCaptionLabelNeeded)
                {
                    TabStop ts1 = li.TabStops.Add();

                    if (heading is Heading)
                    {
                        Heading h = heading as Heading;
                        // The stop is placed at label width + left margin + 5, but no further
                        // right than captionWidth + left margin - 1. For example, label 45 and
                        // left 16 give 66. With captionWidth 40 it is clamped to 55.
                        ts1.Position = h.LabelWidth + li.Margin.Left + 5f;
                        ts1.Position = ts1.Position > captionWidth + li.Margin.Left - 1 ?
                            captionWidth + li.Margin.Left - 1 : ts1.Position;
                    }
                }

                TabStop ts2 = li.TabStops.Add();
                float pageWidth = this.PageInfo.PageWidth;
                if (this.IsLandscape)
                {
                    pageWidth = this.PageInfo.PageHeight;
                }

                // The right stop is page width - page margins - entry right margin - 5, minus the
                // level's LeftMargin for headings. For example, 595 - 72 - 72 - 0 - 5 = 446, and
                // 430 at level 2.
                ts2.Position = pageWidth - this.PageInfo.Margin.Left -
                    this.PageInfo.Margin.Right - li.Margin.Right - 5f;
                if (heading is Heading)
                {
                    ts2.Position -= ListFormatArray[(heading as Heading).Level - 1].LeftMargin;
                }

                // The leader comes from this.level, which is the last heading's level and not
                // necessarily this entry's.
                ts2.LeaderType = this.ListFormatArray[this.level - 1].TabLeaderType;
                ts2.AlignmentType = TabAlignmentType.Right;

                // Add "tab" and display number. Segments are added at every paragraph start
                if (li.Segments != null && li.Segments.Count > 0)
                {
                    // A tab jumps to the right-aligned leader stop. The rendering stub then takes
                    // the number position at the line's end.
                    Segment s = new Segment(li);
                    s.Content = SymbolChars.tab;
                    li.Segments.Add(s);

                    s = new Segment(li);
                    s.Content = SymbolChars.renderingStub;
                    li.Segments.Add(s);
                }

                return li;
            }
        }

        /// <summary>
        /// Constructs cell index string "id#row#col#subtable path"
        /// </summary>
        private string cellIndexString(Cell cell)
        {
            string strIdTitle = String.Empty;
            int i;

            // Column index of the cell within its row.
            i = cell.RowParent.Cells.IndexOf(cell);
            strIdTitle += "#" + i.ToString();

            // Row index within the owning table.
            i = cell.RowParent.GetTableParent().Rows.IndexOf(cell.RowParent);
            strIdTitle += "#" + i.ToString();

            Table parentTable = (Table)cell.RowParent.GetTableParent();
            // A top-level table is located by its index in its parent's paragraphs. A nested table
            // uses its index in the enclosing cell plus that cell's own path, built recursively,
            // which yields "##" joins.
            if (parentTable.Cell == null)
            {
                i = parentTable.GetDocumentParent().Paragraphs.IndexOf(parentTable);
                strIdTitle += "#" + i.ToString();
            }
            else
            {
                i = parentTable.Cell.Paragraphs.IndexOf(parentTable);
                strIdTitle += "#" + i.ToString();
                strIdTitle += "#" + cellIndexString(parentTable.Cell);
            }

            return strIdTitle;
        }

        /// <summary>
        /// Add caption to the each line of the list text
        /// </summary>
        /// <param name="str">Initial string</param>
        /// <param name="maxWidth">Maximum width of the text</param>
        /// <param name="captionInfo">Text attributes to calculate the text width</param>
        /// <param name="isCaptioned">Is current caption not-empty</param>
        /// <returns>Result string with all line separators added</returns>
        private string AddCaption(string str, float maxWidth, TextInfo captionInfo, bool isCaptioned)
        {
            int removeRightIndex;

            // Continuation lines are indented by SubsequentLinesIndent spaces when the current
            // level has a format. Otherwise the rendering stub is used.
            string indent = SymbolChars.renderingStub;
            if (ListFormatArray.Length >= this.level)
            {
                ListLevelFormat format = ListFormatArray[this.level - 1];
                indent = new string(' ', format.SubsequentLinesIndent);
            }

            // Replace r and n to max n
            str = str.Replace("\r\n", "\n");

            // Text that fits and has no newline is returned unchanged.
            if ((this.metrics.GetStringWidth(str, captionInfo) < maxWidth)
                && (str.IndexOf("\n") < 0))
            {
                return str;
            }

            string res = str;
            // The scan runs right to left. It stops at the rightmost break character whose
            // preceding text fits, or at any newline. Because && binds tighter than ||, a newline
            // qualifies whatever the width.
            for (removeRightIndex = str.Length - 1; removeRightIndex >= 0;
                removeRightIndex--)
            {
                if ((str[removeRightIndex] == ' ' ||
                    str[removeRightIndex] == '/' ||
                    str[removeRightIndex] == '.' ||
                    str[removeRightIndex] == ',' ||
                    str[removeRightIndex] == '?' ||
                    str[removeRightIndex] == '<' ||
                    str[removeRightIndex] == '>' ||
                    str[removeRightIndex] == '&' ||
                    str[removeRightIndex] == '*' ||
                    str[removeRightIndex] == '#' ||
                    str[removeRightIndex] == ';' ||
                    str[removeRightIndex] == ':') &&
                    (this.metrics.GetStringWidth(str.Substring(0, removeRightIndex), captionInfo) < maxWidth) 
                    ||
                    str[removeRightIndex] == '\n')
                {
                    // Remove the rest of \n in the very beginning of the string
                    bool wereStrings = false;
                    // The split point moves back to the earliest newline before it, so text after
                    // the first newline goes to the right part.
                    for (int i = removeRightIndex - 1; i >= 0; i--)
                    {
                        if (str[i] == '\n')
                        {
                            removeRightIndex = i;
                            if (str[removeRightIndex] != '\n')
                            {
                                wereStrings = true;
                            }
                        }
                    }    
                    
                    // The split character itself starts rhs. Leading spaces, tabs and one newline
                    // are then stripped from rhs.
                    string lhs = str.Substring(0, removeRightIndex);
                    string rhs = str.Substring(removeRightIndex, str.Length - removeRightIndex);
                    rhs = rhs.TrimStart(new char[] { ' ', '\t' });
                    if (rhs.Length > 0 && rhs[0] == '\n')
                    {
                        rhs = rhs.Substring(1, rhs.Length - 1);
                    }

                    string rhss = String.Empty;
                    // Captioned continuation lines get a tab plus the indent, so they align past
                    // the label stop. For example, "Chapter one overview" becomes "Chapter one", a
                    // newline, then a tab, the indent and "overview".
                    if (isCaptioned)
                    {
                        rhss = SymbolChars.tab + indent + rhs;
                    }
                    else
                    {
                        if (rhs.Length > 0 && rhs[0] == '\n')
                        {
                            rhss = rhs;
                        }
                        else
                        {
                            rhss = indent + rhs;
                        }
                    }   

                    float tmp = this.metrics.GetStringWidth(rhs, captionInfo);

                    // Avoid deep recursion
                    if (tmp > maxWidth || (rhss.Length > 0 && rhss[0] == '\n'))
                    {
                        // The right part is wrapped again, and that result replaces rhss.
                        rhss = AddCaption(rhs, maxWidth, captionInfo, isCaptioned);
                    }

                    // Break long strings (at least one word)
                    if (str[removeRightIndex] == '\n' && !wereStrings)
                    {
                        // A newline split never checked whether the left part fits, so it is
                        // wrapped too.
                        lhs = AddCaption(lhs, maxWidth, captionInfo, isCaptioned);
                    }

                    // One split is made per call, and the recursive calls handle the remaining
                    // lines.
                    str = lhs + "\n" + rhss;
                    res = str;
                    break;
                }
            }

            // When no break point exists, the newline-normalised text is returned as one line.
            return res;
        }
    }
}
