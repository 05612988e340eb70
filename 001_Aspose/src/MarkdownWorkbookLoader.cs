/*
 * Loads Markdown text into the first worksheet of a workbook, mostly one block per row, with table
 * rows spread across columns. ParseLines walks the text line by line and sorts each line into one
 * kind: table row, HTML tag, heading, underline line, thematic break, list item, code fence,
 * footnote or link definition, or paragraph. Most cells are written through WriteParagraph, which
 * calls Set to turn numbers and dates into typed values. ParseInlineFormatting turns inline markup
 * into plain text plus FontSetting runs, and records the links, images and footnote references of
 * each cell. Reference links, images and footnotes are kept in hashtables and resolved by
 * ApplyReferences once every line has been read, so LoadText must run ParseLines first. RowIndex
 * and ColumnIndex are the shared write cursor, and the loader itself is passed to the two HTML
 * helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Utility;
using Aspose.Cells.Drawing;

internal sealed class MarkdownWorkbookLoader
{
    private Workbook wb;
    /// <summary>
    /// Every cell is written to the first worksheet, which the constructor fixes.
    /// </summary>
    private Worksheet ws;
    private MarkdownLoadOptions options;
    /// <summary>
    /// Both parsers come from the workbook's settings in the constructor. Set uses them to turn
    /// cell text into numbers and dates, and reads their GetFormat right after ParseObject when
    /// loading in ExactFormat mode.
    /// </summary>
    [FieldFlag]
    private readonly ICustomParser NumParser;
    [FieldFlag]
    private readonly ICustomParser DateTimeParser;
    private HtmlToCellsConverter htmlConverter;
    private HtmlFontBuilder fontBuilder;
    /// <summary>
    /// One-shot flag: the next WriteParagraph wraps its cell and then clears this flag.
    /// </summary>
    internal bool WrapNext;
    /// <summary>
    /// Indent that WriteParagraph applies. ParseLines resets it to BaseIndent on every line, adding
    /// one inside a blockquote or the list item's level for list lines.
    /// </summary>
    internal int IndentLevel;
    internal int BaseIndent;
    /// <summary>
    /// Write cursor. ParseLines advances RowIndex per block, and table rows advance ColumnIndex per
    /// cell.
    /// </summary>
    internal int RowIndex;
    internal int ColumnIndex;
    /// <summary>
    /// True while the current line is a table row; FlashLoadCell clears it on every other line.
    /// </summary>
    private bool isHeader;
    /// <summary>
    /// Set by CheckBlockquote when a line is a list item; ParseLines reads its indent and text.
    /// </summary>
    private ListItem listItem;
    /// <summary>
    /// Maps a cell to its footnote key. Several references in one cell are joined into one string,
    /// which ApplyReferences splits again.
    /// </summary>
    private Hashtable htFootnoteRefs;
    /// <summary>
    /// Maps a footnote key to its text, including any continuation lines that ParseLines appends.
    /// </summary>
    private Hashtable htFootnotes;
    /// <summary>
    /// Maps a cell to the label of a reference-style link; the URL is looked up in
    /// htLinkDefinitions after parsing.
    /// </summary>
    private Hashtable htLinkRefs;
    /// <summary>
    /// Maps a label to a URL, filled by IsBlockquoteLine from definition lines found anywhere in
    /// the text.
    /// </summary>
    private Hashtable htLinkDefinitions;
    /// <summary>
    /// Maps a cell to an image reference label; it is resolved like links, but into a picture.
    /// </summary>
    private Hashtable htImageRefs;
    internal string RuleMarkup = StringTable.xjd(-301284687);
    /// <summary>
    /// Holds the URL of an inline link under a single fixed key. ParseInlineFormatting clears it
    /// and sets it; WriteParagraph turns it into a hyperlink on the cell it writes and then nulls
    /// it.
    /// </summary>
    internal Hashtable PendingHyperlinks = new Hashtable();
    /// <summary>
    /// Stays true until a table's divider row is seen, so cells written before it (the header) are
    /// bold. FlashLoadCell sets it back to true once the table ends.
    /// </summary>
    private bool tableDividerRow = true;
    // Alignment of each table column
    private Hashtable htTextAlignment = new Hashtable();

    public MarkdownWorkbookLoader(Workbook book, LoadOptions options1)
    {
        wb = book;
        ws = book.Worksheets[0];
        // Any LoadOptions is accepted. Null gives default options, a MarkdownLoadOptions is used
        // as is, and any other kind is copied into new MarkdownLoadOptions through cftx.
        if ((options1 == null))
        {
            options = new MarkdownLoadOptions();
        }
        else if (!(options1 is MarkdownLoadOptions))
        {
            options = new MarkdownLoadOptions();
            options.cftx(options1);
        }
        else
        {
            options = (MarkdownLoadOptions)options1;
        }
        NumParser = wb.cirt.ciwy().xpa();
        DateTimeParser = wb.cirt.ciwy().xpb();
        // Both helpers receive this loader, so they work on the same cursor and flags.
        fontBuilder = new HtmlFontBuilder(this, book);
        htmlConverter = new HtmlToCellsConverter(this, book);
    }

    private Cell GetCurrentCell()
    {
         return ws.Cells[RowIndex, ColumnIndex];
    }

    /// <summary>
    /// Reads the whole stream, using StreamReader's default encoding detection, then runs it
    /// through TextUtil.wkt and loads it.
    /// </summary>
    public void ParseStream(Stream stream)
    {
        StreamReader sr = new StreamReader(stream);
        string str = sr.ReadToEnd();
        str = TextUtil.wkt(str);
        LoadText(str);
    }

    /// <summary>
    /// Returns an empty string for null or empty input. Otherwise it runs TextUtil.wkt and then the
    /// NormalizeAltText passes, and writes nothing to the sheet.
    /// </summary>
    public string NormalizeMarkdown(string mdMarkdownString)
    {
        if (String.IsNullOrEmpty(mdMarkdownString)) return string.Empty;

        mdMarkdownString = TextUtil.wkt(mdMarkdownString);

        mdMarkdownString = NormalizeAltText(mdMarkdownString);

        return mdMarkdownString;
    }

    /// <summary>
    /// The order matters: labels, images and footnotes may be defined after they are used, so
    /// ApplyReferences runs only once every line is parsed.
    /// </summary>
    public void LoadText(string markdownText)
    {
        ParseLines(markdownText);
        ApplyReferences();
    }

    /// <summary>
    /// Makes a single pass with i2 as the read position; HTML blocks may move i2 past several
    /// lines. isFenceStart and textBlock gather a fenced block. hlink names the footnote that may
    /// still receive continuation lines. lastStartingLine is the row of the last written paragraph
    /// or heading, which a following underline line can restyle; it is -1 when no such row exists.
    /// </summary>
    internal void ParseLines(string markdownText)
    {
        int i2 = 0;
        string line = null;

        bool bIsBlockquote = false;
        bool isFenceStart = false;

        StringBuilder textBlock = new StringBuilder();
        string hlink = null;
        int lastStartingLine = -1;
        while (i2 < markdownText.Length)
        {
            line = null;
            line = ReadLine(ref i2, markdownText);
#region HandleHyperlink
            // After a footnote definition, a following line is appended to that footnote and takes
            // no row when it is longer than four characters, starts with a fixed prefix and has no
            // space at index 4. This is checked before trimming. Any other line ends the footnote.
            if ((hlink != null))
            {
                if ((line.Length > 4 && line.StartsWith(StringTable.xjd(-301354186)) && line[4] != ' '))
                {
                    htFootnotes[hlink] = htFootnotes[hlink]?.ToString() + StringTable.xjd(-301373166) + line.Trim();
                    continue;
                }
                else
                {
                    hlink = null;
                }
            }
#endregion

            line = line.Trim();
            //Blockquote process
#region HandleBlockquote
            bIsBlockquote = false;
            // Strips every leading '>' together with the spaces or tabs after it, so nested quotes
            // flatten: '> > text' leaves 'text'. A quote line that is empty after stripping writes
            // nothing and takes no row.
            if ((line.Length > 0 && line[0] == '>'))
            {
                int quoteIndex = 0;
                while (quoteIndex < line.Length && line[quoteIndex] == '>')
                {
                    quoteIndex++;
                    for (; quoteIndex < line.Length && (line[quoteIndex] == ' ' || line[quoteIndex] == '\t'); quoteIndex++)
                    {
                    }
                }
                line = line.Substring(quoteIndex).Trim();
                bIsBlockquote = true;
                if (line.Length == 0)
                {
                    continue;
                }
            }
#endregion

            string uniccode = null;
            // The indent starts again from BaseIndent on each line; quoted lines get one extra
            // level.
            this.IndentLevel = BaseIndent;
            if (bIsBlockquote)
            {
                this.IndentLevel = BaseIndent + 1;
            }
            listItem = null;
            // A line that TextUtil.wks accepts is written as a table row across columns. Setting
            // isHeader makes header bolding and the divider-row handling apply.
            if (TextUtil.wks(line))
            {
                isHeader = true;
                lastStartingLine = -1;
                TableDividerRowLoad(line);
                RowIndex++;
            }
            else
            {
                // Any line that is not a table row ends table mode and sends writing back to
                // column 0.
                FlashLoadCell();
                CellRefInfo pNode;
                // A line that opens with a tag TryReadTag recognizes goes to the HTML converter,
                // which may read more lines by advancing i2. This branch does not move RowIndex
                // itself.
                if ((line.Length > 1 && line[0] == '<') && htmlConverter.TryReadTag(line, out pNode))
                {
                    string str = htmlConverter.ReadTagContent(ref i2, markdownText, line, pNode);
                    htmlConverter.WriteTag(str, pNode);
                    lastStartingLine = -1;
                }
                else if (CheckHeader(line))
                {
                    // An ATX heading takes one row and becomes lastStartingLine, so an underline
                    // line after it can still restyle it.
                    HandleHeading(line);
                    lastStartingLine = RowIndex;
                    RowIndex++;
                    continue;
                }
                else
                {
                    // A line of only '=' or only '-' restyles the previous paragraph or heading
                    // row as a level 1 or level 2 heading and takes no row of its own. With no
                    // such row it is dropped. Because this check comes first, '---' right after
                    // text is an underline, not a thematic break.
                    int iR = CheckAtxHeadings(line);
                    if (iR > -1)
                    {
                        if (lastStartingLine >= 0)
                        {
                            Cell cell = ws.Cells[lastStartingLine, ColumnIndex];
                            Style style = cell.GetStyle();
                            style.Font.IsBold = true;
                            style.Font.DoubleSize = GetHeadingSize(iR);
                            cell.SetStyle(style);
                        }
                    }
                    else if (!IsThematicBreak(line))
                    {
                        if ((CheckBlockquote(line)))
                        {
                            // The indent and text come from the ListItem that CheckBlockquote has
                            // just built.
                            IndentLevel = this.BaseIndent + listItem.vmd;
                            uniccode = listItem.vme;
                            FontSetting[] cfs = ParseInlineFormatting(ref uniccode, 10);
                            WriteParagraph(uniccode, cfs);
                            lastStartingLine = RowIndex;
                            RowIndex++;
                        }
                        else if ((line.StartsWith(StringTable.xjd(-301284689))))
                        {
                            // Lines between an opening and a closing fence marker are gathered in
                            // textBlock and written as one wrapped cell, in the fixed code font at
                            // size 10, with the final newline removed. An empty block writes
                            // nothing and takes no row.
                            if ((isFenceStart))
                            {
                                isFenceStart = false;
                                if ((textBlock.Length > 0))
                                {
                                    string lastuniccode = textBlock.ToString();
                                    if (lastuniccode[lastuniccode.Length - 1] == '\n')
                                    {
                                        lastuniccode = lastuniccode.Substring(0, lastuniccode.Length - 1);
                                    }
                                    WriteParagraph(lastuniccode, null);
                                    Cell cell1 = GetCurrentCell();
                                    Style s2 = cell1.GetStyle();
                                    s2.Font.Name = StringTable.xjd(-301281954);
                                    s2.Font.Size = 10;
                                    s2.IsTextWrapped = true;
                                    cell1.SetStyle(s2);
                                    RowIndex++;
                                    textBlock.Length = 0;
                                }
                            }
                            else
                            {
                                // If the marker appears again later on the same line, the
                                // characters from index 3 up to that marker become a one-line code
                                // cell. Otherwise the line opens a fence and its own text is
                                // discarded.
                                int end = line.LastIndexOf(StringTable.xjd(-301284689));
                                if ((end > 3))
                                {
                                    string name = line.Substring(3, end - 3);
                                    WriteParagraph(name, null);
                                    Cell cell2 = GetCurrentCell();
                                    Style s3 = cell2.GetStyle();
                                    s3.Font.Name = StringTable.xjd(-301281954);
                                    s3.Font.Size = 10;
                                    cell2.SetStyle(s3);
                                    RowIndex++;
                                    lastStartingLine = -1;
                                }
                                else
                                {
                                    isFenceStart = true;
                                    lastStartingLine = -1;
                                }
                            }
                        }
                        else
                        {
                            // Footnote and link definition lines are recorded, not written.
                            // Outside a fence they still advance RowIndex, which leaves an empty
                            // row.
                            hlink = CheckFootnote(line);
                            if (hlink == null && !IsBlockquoteLine(line))
                            {
                                // Inside a fence, lines keep their trimmed text, skip inline
                                // parsing and take no row.
                                if ((isFenceStart))
                                {
                                    textBlock.Append(line).Append('\n');
                                    continue;
                                }
                                else
                                {
                                    // Ordinary paragraph line. An empty line still writes an empty
                                    // cell and advances a row, but only a non-empty result can be
                                    // promoted by a following underline line.
                                    FontSetting[] cfs = ParseInlineFormatting(ref line, 10);
                                    WriteParagraph(line, cfs);
                                    if (!(string.IsNullOrEmpty(line)))
                                    {
                                        lastStartingLine = RowIndex;
                                    }
                                    else
                                    {
                                        lastStartingLine = -1;
                                    }
                                }
                            }
                            if ((!isFenceStart))
                            {
                                RowIndex++;
                            }
                        }
                    }
                }
            }
        }
    }

    private void ApplyReferences()
    {
        // Runs after parsing, so definitions placed anywhere in the text are known. Labels with no
        // definition are skipped. Links use the same ws.ciyd.Add call that WriteParagraph uses for
        // inline links.
        if (htLinkRefs != null && htLinkDefinitions != null && htLinkRefs.Count > 0)
        {
            foreach (Cell cell in htLinkRefs.Keys)
            {
                string url = (string)htLinkDefinitions[htLinkRefs[cell]];
                if (url != null)
                {
                    ws.ciyd.Add(cell.Row, cell.Column, 1, 1, url);
                }
            }
        }
        if (htImageRefs != null && htLinkDefinitions != null && htImageRefs.Count > 0)
        {
            foreach (Cell cell in htImageRefs.Keys)
            {
                string url = (string)htLinkDefinitions[htImageRefs[cell]];
                if (url != null)
                {
                    AddImage(cell.Row, cell.Column, url);
                }
            }
        }
        if (htFootnoteRefs != null && htFootnotes != null && htFootnoteRefs.Count > 0)
        {
            foreach (Cell cell in htFootnoteRefs.Keys)
            {
                // Several references in one cell arrive as one string split on '|'. Their texts
                // are joined into a single comment with a separator between them. A key with no
                // definition adds no text but still gets its separator.
                string[] keys = ((string)htFootnoteRefs[cell]).Split(new char[] { '|' });
                if (keys.Length != 0)
                {
                    int index = cell.Worksheet.ciym.Add(cell.Row, cell.Column);
                    Comment comment = cell.Worksheet.ciym[index];
                    for (int i = 0; i < keys.Length; i++)
                    {
                        string note = (string)htFootnotes[keys[i]];
                        comment.Note += note;
                        if (i < keys.Length - 1)
                        {
                            comment.Note += StringTable.xjd(-301373166);
                        }
                    }
                }
            }
        }
    }

    #region Basic Block Loader
    private void HandleHeading(string line)
    {
        // The level comes from TextUtil.wks(line, '#') when the line starts with a fixed prefix,
        // and is 1 otherwise. The text drops the leading and trailing '#' and the surrounding
        // spaces, so '## Title ##' becomes 'Title', and its inline runs are built at the heading's
        // point size.
        int state = line.StartsWith(StringTable.xjd(-301351107)) ? TextUtil.wks(line, '#') : 1;
        double size = GetHeadingSize(state);
        string uniccode = line.TrimStart(new char[] {
        '#'
    })
            .TrimEnd(new char[] {
        '#'
    })
            .Trim();
        FontSetting[] cfs = ParseInlineFormatting(ref uniccode, size);
        WriteHeadingText(state, uniccode, cfs);
    }
    
    internal static double GetHeadingSize(int level)
    {
        // Any level outside 1 to 6, such as 0 or 7, gets the level 1 size of 24.
        switch (level)
        {
            case 1:
                return 24;
            case 2:
                return 18;
            case 3:
                return 13.5;
            case 4:
                return 12;
            case 5:
                return 10;
            case 6:
                return 7.5;
            default:
                return 24;
        }
    }

    internal void WriteHeadingText(int c, string text, FontSetting[] cfs)
    {
        // With inline runs, the heading goes through WriteParagraph and its size reaches the text
        // only through those runs. Without runs, the whole cell is made bold at the level's size,
        // and WriteParagraph's indent, wrap and pending-hyperlink steps do not run.
        if (cfs != null && cfs.Length > 0)
        {
            this.WriteParagraph(text, cfs);
        }
        else
        {
            Cell cell = this.GetCurrentCell();
            this.Set(cell, text);
            Style uas = cell.GetStyle();
            uas.Font.IsBold = true;
            uas.Font.DoubleSize = GetHeadingSize(c);
            cell.SetStyle(uas);
        }
    }
    #endregion

    #region Extended Block Loader

    internal void WriteParagraph(string text, FontSetting[] cfs)
    {
        // Writes the text at the cursor through Set and fetches a style only when something needs
        // it. Rich runs are applied only when the value stayed a string, since a converted number
        // or date has no characters to format. Without runs, a cell in a table header row is made
        // bold as a whole. WrapNext and the pending hyperlink are each used at most once per call.
        Cell cell = GetCurrentCell();
        Set(cell, text);
        Style s = null;
        if ((IndentLevel > 0))
        {
            s = cell.GetStyle();
            s.IndentLevel = IndentLevel;
        }
        if ((cfs != null && cfs.Length != 0) && cell.Type == CellValueType.IsString)
        {
            cell.SetCharacters(cfs);
        }
        else if ((IsTableBorderLineUsed()))
        {
            s = cell.GetStyle();
            s.Font.IsBold = true;
        }
        if ((WrapNext))
        {
            WrapNext = false;
            if (s == null)
            {
                s = cell.GetStyle();
            }
            s.IsTextWrapped = true;
        }
        if (s !=null)
        {
            cell.SetStyle(s);
        }
        if ((PendingHyperlinks[StringTable.xjd(-301354217)] != null))
        {
            ws.ciyd.Add(cell.Row, cell.Column, 1, 1, (string)PendingHyperlinks[StringTable.xjd(-301354217)]);
            PendingHyperlinks[StringTable.xjd(-301354217)] = null;
        }
    }

    private void Set(Cell cell, string text)
    {
        // Tries number conversion, then date conversion, and otherwise keeps the original
        // untrimmed text; the trimmed copy is used only for parsing.
        string unicCode = text;
        if ((options.ConvertNumericData || options.ConvertDateTimeData))
            unicCode = text.Trim();
        if ((options.ConvertNumericData))
        {
            bool r = true;
            int count;
            // With options.cbgm, text longer than 15 characters is scanned first. Only digits,
            // '%', '+', ',', '-', '.', 'E' and 'e' are allowed, and significant digits are counted
            // from the first non-zero digit. More than 15 keeps the cell as text, so digits a
            // double cannot hold are not lost. For example, '1234567890123456' stays text, while
            // '0000000000000012' counts 2 and is parsed.
            if ((options.cbgm && unicCode.Length > 15))
            {
                char[] ch = unicCode.ToCharArray();

                bool logicflag = false;
                count = 0;
                for (int j = 0; j < ch.Length; j++)
                {
                    switch (ch[j])
                    {
                        case '0':
                            if (logicflag)
                            {
                                count++;
                            }
                            break;
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            logicflag = true;
                            count++;
                            break;
                        case '%':
                        case '+':
                        case ',':
                        case '-':
                        case '.':
                        case 'E':
                        case 'e':
                            break;
                        default:
                            r = false;
                            break;
                    }
                    if (count > 15 || (!r))
                    {
                        r = false;
                        break;
                    }
                }
            }
            if (r)
            {
                object o = this.NumParser.ParseObject(unicCode);
                // An infinite result is stored as the trimmed text instead.
                if (o is double && (double.IsInfinity((double)o)))
                {
                    this.SetCell(cell, unicCode);
                    return;
                }
                else
                {
                    if ((o != null))
                    {
                        this.SetCell(cell, o);
                        Style cellStyle = cell.GetStyle(false);
                        // In ExactFormat mode the parser's format is applied unless the cell
                        // already has an explicit number format.
                        if (this.options.LoadStyleStrategy == TxtLoadStyleStrategy.ExactFormat && !CellInputWriter.HasExplicitNumberFormat(cellStyle))
                        {
                            cellStyle.chyr(this.NumParser.GetFormat());
                            cell.cbjy(cellStyle);
                        }
                        return;
                    }
                }
            }
        }
        if ((options.ConvertDateTimeData))
        {
            Style br4 = cell.GetStyle();
            // If the cell's current style gives the fixed value from chzf, the original text is
            // kept and no date parsing is tried.
            if (br4.chzf() == StringTable.xjd(-301360344))
            {
                this.SetCell(cell, text);
                return;
            }
            object obj2 = this.DateTimeParser.ParseObject(unicCode);
            // A parsed date counts only when its serial number, under the workbook's Date1904
            // setting, is not negative; dates before the epoch stay text. Unlike numbers,
            // ExactFormat here replaces any existing number format.
            if ((obj2 != null) && (CellsHelper.GetDoubleFromDateTime((DateTime)obj2, this.wb.cirt.Date1904) >= 0.0))
            {
                this.SetCell(cell, obj2);

                if (this.options.LoadStyleStrategy == TxtLoadStyleStrategy.ExactFormat)
                {
                    br4.chyr(this.DateTimeParser.GetFormat());
                    cell.cbjy(br4);
                }
                return;
            }
        }
        this.SetCell(cell, text);
    }

    private void SetCell(Cell cell, object obj)
    {
        if (cell.cbkc())
        {
            ((FormulaCell)cell.cbju.bwae).avde(cell.cbjv, obj);
        }
        else
        {
            cell.PutValue(obj);
        }
    }
    #endregion

    #region Line/Text Processing

    internal static string ReadLine(ref int index, string text)
    {
        // Returns the text from index up to the next '\r' or '\n' and moves index past the break,
        // treating '\r\n' as one break. For 'a\r\nb' it gives 'a' (index 3) and then 'b' (index
        // 4); for 'a\n\nb' it gives an empty line in between. Callers loop while index <
        // text.Length, because at the end the last branch returns the whole text without moving
        // index.
        int length = text.Length;
        int i1 = index;
        for (; i1 < length; i1++)
        {
            char ch = text[i1];
            if (ch == '\r' || ch == '\n')
            {
                String line = text.Substring(index, i1 - index);
                index = i1 + 1;
                if (ch == '\r' && index < length && text[index] == '\n')
                {
                    ++index;
                }

                return line;
            }
        }

        if (i1 > index)
        {
            string o1 = text.Substring(index, i1 - index);
            index = i1;
            return o1;
        }

        return text;
    }

    private bool IsTableBorderLineUsed()
    {
        // True for the cells of a table row written before its divider row, that is, the header.
        return isHeader && tableDividerRow;
    }

    private void FlashLoadCell()
    {
        // Called for every line that is not a table row, so the next table starts at column 0 with
        // a fresh header state.
        isHeader = false;
        tableDividerRow = true;
        ColumnIndex = 0;
    }

    private void TableDividerRowLoad(string line)
    {
        // Writes one table line cell by cell. TextUtil.wks returns the segment up to the next '|'
        // and moves i3, and i3++ steps over the pipe. When i3 is 1, the segment was the empty text
        // before a leading pipe, and it is skipped. Divider cells are taken by
        // SetTextAlignmentWithSpan.
        ColumnIndex = 0;
        int i3 = 0;
        line = line.Trim();
        while (i3 < line.Length)
        {
            string text = TextUtil.wks(ref i3, line, '|').Trim();
            i3++;
            if (i3 ==1 || SetTextAlignmentWithSpan(text))
            {
                continue;
            }
            // With HasFormula, a cell that starts with a fixed prefix is stored as a formula with
            // no inline parsing, and is made bold while in the header row.
            if ((options.HasFormula))
            {
                string unicCode = text.Trim();
                if (unicCode.StartsWith(StringTable.xjd(-301352423)))
                {
                    Cell cell = this.GetCurrentCell();
                    cell.Formula = unicCode;
                    if ((tableDividerRow))
                    {
                        Style style = cell.GetStyle();
                        style.Font.IsBold = true;
                        cell.SetStyle(style);
                    }
                     ColumnIndex++;
                    continue;
                }
            }
            FontSetting[] cfs = ParseInlineFormatting(ref text, 10);
            WriteParagraph(text, cfs);
            // Body cells take the alignment that the divider row stored for their column.
            if (htTextAlignment.ContainsKey(ColumnIndex))
            {
                TextAlignmentType align = (TextAlignmentType)htTextAlignment[ColumnIndex];
                Cell c = GetCurrentCell();
                Style sty = c.GetStyle();
                sty.HorizontalAlignment = align;
                c.SetStyle(sty);
                htTextAlignment[ColumnIndex] = align;
            }
            ColumnIndex++;
        }
    }

    private bool CheckBlockquote(string line)
    {
        // Detects list items and sets listItem. A bullet '-', '*' or '+' must be followed by a
        // space, a tab or the line end, and its text gets one of two fixed prefixes, chosen by
        // whether exactly two spaces came before it. An ordered item is digits, then '.', then a
        // space, tab or end: '12. Item' gives 'Item' and drops the number. The level passed to
        // ListItem is leading spaces / 2 + 1, so 0 spaces give 1 and 4 give 3.
        int el;
        string uniccode;
        int q = 0;
        uniccode = string.Empty;
        for (el = 0; el < line.Length && line[el] == ' '; el++)
        {
        }
        q = el / 2 + 1;
        if (el < line.Length)
        {
            if (line[el] == '-' || line[el] == '*' || line[el] == '+')
            {
                int y = el + 1;
                if (y == line.Length || line[y] == ' ' || line[y] == '\t')
                {
                    uniccode = line.Substring(y).Trim();
                    uniccode = (el == 2 ? StringTable.xjd(-301423082) : StringTable.xjd(-301284699)) + uniccode;
                    listItem = new ListItem(q, uniccode);
                    return true;
                }
            }
        }
        if (el < line.Length && char.IsDigit(line[el]))
        {
            for (; el < line.Length && char.IsDigit(line[el]); el++)
            {
            }
            if (el < line.Length && line[el] == '.')
            {
                int o = el + 1;
                if (o == line.Length || line[o] == ' ' || line[o] == '\t')
                {
                    uniccode = line.Substring(o).Trim();
                    listItem = new ListItem(q, uniccode);
                    return true;
                }
            }
        }
        listItem = null;
        return false;
    }

    //Headings
    private bool CheckHeader(string line)
    {
        // The line must start with '#'. The value of TextUtil.wks(line, '#') serves as the index
        // just past the '#' run, may not exceed 6, and must point at the line end, a space or a
        // tab, so a '#' run joined to text is not a heading.
        if (string.IsNullOrEmpty(line) || line[0] != '#') return false;

        int c2 = TextUtil.wks(line, '#');
        if (c2 > 6) return false;

        if (c2 == line.Length) return true;

        return line[c2] == ' ' || line[c2] == '\t';
    }

    private int CheckAtxHeadings(string line)
    {
        // Recognizes underline lines: a non-empty line of only '=' returns 1, only '-' returns 2,
        // and anything else returns -1. '===' gives 1 and '-=-' gives -1.
        if (string.IsNullOrEmpty(line)) return -1;

        char d1 = line[0];
        if (d1 != '=' && d1 != '-') return -1;
        for (int en = 0; en < line.Length; en++)
        {
            if (line[en] != d1) return -1;
        }
        if (d1 != '=')
        {
            return 2;
        }
        return 1;
    }

    private bool IsThematicBreak(string line)
    {
        // Ignoring spaces and tabs, the line must be one of '-', '*' or '_' repeated at least
        // three times: '- - -' and '___' pass, while '--' and '-*-' fail.
        if (String.IsNullOrEmpty(line)) return false;

        char ch = '\0';
        int i = 0;
        foreach (char c in line)
        {
            if (c == ' ' || c == '\t') continue;

            if (ch == 0)
            {
                if (c != '-' && c != '*' && c != '_')
                    return false;
                ch = c;
                i++;
            }
            else if (c == ch)
            {
                i++;
            }
            else
            {
                return false;
            }
        }
        return i >= 3;
    }

    private bool IsBlockquoteLine(string line)
    {
        // Recognizes link reference definitions and stores them in htLinkDefinitions. After a
        // fixed prefix, the label is the text from index 1 up to the position q found by
        // TextUtil.wks, and the URL is everything from q + 2 on, trimmed. A later definition with
        // the same label replaces the earlier one.
        if (line.StartsWith(StringTable.xjd(-301393983)))
        {
            int q = TextUtil.wks(line, StringTable.xjd(-301284708));
            if (q > 2)
            {
                if (htLinkDefinitions == null)
                {
                    htLinkDefinitions = new Hashtable();
                }
                string key = line.Substring(1, q - 1).Trim();
                string url = line.Substring(q + 2).Trim();
                htLinkDefinitions[key] = url;
                return true;
            }
        }
        return false;
    }

    private string CheckFootnote(string line)
    {
        // Footnote definition: the key runs from index 2 up to the found position, and the note
        // starts two characters past it. An empty key is rejected. The key is returned so
        // ParseLines can append continuation lines, and a repeated key replaces the earlier note.
        if ((!line.StartsWith(StringTable.xjd(-301281830))))
        {
            return null;
        }
        int q = TextUtil.wks(line, StringTable.xjd(-301284708));
        if ((q > 2))
        {
            string text5 = line.Substring(2, q - 2).Trim();
            if (text5.Length == 0) return null;

            string text6 = line.Substring(q + 2).Trim();
            if (htFootnotes == null)
            {
                htFootnotes = new Hashtable();
            }
            htFootnotes[text5] = text6;
            return text5;
        }
        return null;
    }
    #endregion

    #region Text Format
    internal FontSetting[] ParseInlineFormatting(ref string text, double iFont)
    {
        // Replaces text with its visible characters and returns FontSetting runs indexed into that
        // result; the result is an empty array, never null. iT is the current output position that
        // runs start from. fontBuilder shares sbText and the run list, so HTML tags add runs to
        // the same array. PendingHyperlinks is cleared first, so only a link in this text can
        // reach the cell.
        int iT;
        StringBuilder sbText;
        int ascci;

        List<FontSetting> _bC = new List<FontSetting>();

        sbText = new StringBuilder();
        iT = 0;

        bool isEscape = false;
        Cell cell = ws.Cells[RowIndex, ColumnIndex];
        PendingHyperlinks.Clear();
        fontBuilder.Begin(sbText, _bC, iFont);

        Stack<int> italicStack = new Stack<int>();
        Stack<int> boldStack = new Stack<int>();
        Stack<int> strikethrough = new Stack<int>();
        FontSetting prec;
        while (text.Length > 0)
        {
            // A backslash makes the next character literal, including markers and backticks.
            if (isEscape)
            {
                sbText.Append(text[0]);
                text = text.Substring(1);
                isEscape = false;
                iT++;
                continue;
            }
            if (text[0] == '\\')
            {
                isEscape = true;
                text = text.Substring(1);
                continue;
            }
            // The closing delimiter of a code span is the same number of backticks as the opening
            // run, so '``x`y``' gives 'x`y'. One leading and one trailing space are removed only
            // when both are there. Without a closing run, the backticks are dropped and the rest
            // is parsed as normal text.
            if (text[0] == '`')
            {
                int codePrefixLength = 0;
                for (; codePrefixLength < text.Length && text[codePrefixLength] == '`'; codePrefixLength++)
                {
                }
                string codeSpanStr = new string('`', codePrefixLength);
                int startIndex = text.IndexOf(codeSpanStr, codePrefixLength);
                if (startIndex > codePrefixLength)
                {
                    string c = text.Substring(codePrefixLength, startIndex - codePrefixLength);
                    if (c.Length >= 2 && c[0] == ' ' && c[c.Length - 1] == ' ')
                    {
                        c = c.Substring(1, c.Length - 2);
                    }
                    int pos = sbText.Length;
                    sbText.Append(c);
                    iT = sbText.Length;
                    if (c.Length > 0)
                    {
                        prec = CreateFontSetting(pos, c.Length, false, false, iFont);
                        prec.Font.Name = StringTable.xjd(-301281954);
                        _bC.Add(prec);
                    }
                    text = text.Substring(startIndex + codePrefixLength);
                    continue;
                }
                else
                {
                    text = text.Substring(codePrefixLength);
                    continue;
                }
            }
            if (text[0] == '<' && HtmlFontBuilder.IsTagStart(text))
            {
                int tagLength = fontBuilder.ParseTagAt(text, ref iT);
                if (tagLength > 0)
                {
                    text = text.Substring(tagLength);
                    continue;
                }
            }
            // Bold, italic and strikethrough markers toggle. The first one pushes the output
            // position, and the next emits a run from there to the current position. A marker
            // still open at the end gives no run, so its text stays plain.
            if (text.StartsWith(StringTable.xjd(-301451801)))
            {
                if (boldStack.Count > 0)
                {
                    int num1 = boldStack.Pop();
                    _bC.Add(CreateFontSetting(num1, iT - num1, true, false, iFont));
                }
                else
                {
                    boldStack.Push(iT);
                }
                text = text.Substring(2);
            }
            else if ((text.StartsWith(StringTable.xjd(-301358173))) || (text.StartsWith(StringTable.xjd(-301353922))))
            {
                if (italicStack.Count > 0)
                {
                    int err = italicStack.Pop();
                    // In a table header row the italic run is bold as well, because WriteParagraph
                    // skips whole-cell bold when runs exist.
                    _bC.Add(CreateFontSetting(err, iT - err, IsTableBorderLineUsed(), true, iFont));
                }
                else
                {
                    italicStack.Push(iT);

                }
                text = text.Substring(1);
            }
            else if ((text.StartsWith(StringTable.xjd(-301284725))))
            {
                if ((strikethrough.Count > 0))
                {
                    int @for = strikethrough.Pop();
                    var fs = CreateFontSetting(@for, iT - @for, false, false, iFont);
                    fs.Font.IsStrikeout = true;
                    _bC.Add(fs);
                }
                else
                {
                    strikethrough.Push(iT);
                }
                text = text.Substring(2);
            }
            else
            {
                // Footnote reference: the key between index 2 and the closing position is tied to
                // the current cell, joined to earlier keys of that cell with a separator, and
                // removed from the visible text.
                if (text.StartsWith(StringTable.xjd(-301281830)))
                {
                    int halfIndex = TextUtil.wks(text, StringTable.xjd(-301353972));
                    if (halfIndex > 1)
                    {
                        if (htFootnoteRefs == null)
                        {
                            htFootnoteRefs = new Hashtable();
                        }
                        string key1 = text.Substring(2, halfIndex - 2);
                        if (htFootnoteRefs.ContainsKey(GetCurrentCell()))
                        {
                            htFootnoteRefs[GetCurrentCell()] = htFootnoteRefs[GetCurrentCell()]?.ToString() + StringTable.xjd(-301367945) + key1;
                        }
                        else
                        {
                            htFootnoteRefs[GetCurrentCell()] = key1;
                        }
                        text = text.Substring(halfIndex + 1);
                        continue;
                    }
                }
                // Links and images. In the inline form the label text stays visible, and a title
                // between double quotes is split from the URL. An image becomes a picture at the
                // cursor, titled with that text. A link's URL waits in PendingHyperlinks, so a
                // later link in the same text replaces it. In the reference form the label is
                // stored per cell in htImageRefs or htLinkRefs for ApplyReferences.
                if (text.Contains(StringTable.xjd(-301393983)))
                {
                    int endIndex = TextUtil.wks(text, StringTable.xjd(-301393983)) + 1;
                    int index2 = TextUtil.wks(text, StringTable.xjd(-301353972));
                    int img = endIndex < 1 ? -1 : TextUtil.wks(text, StringTable.xjd(-301284734)) + 2;
                    int formulaIndex = img < 2 ? -1 : TextUtil.wks(text, StringTable.xjd(-301355198), img);
                    int starTag = endIndex < 1 ? -1 : TextUtil.wks(text, StringTable.xjd(-301284615)) + 2;
                    int refEnd = starTag < 2 ? -1 : TextUtil.wks(text, StringTable.xjd(-301353972), starTag);
                    bool flag = (endIndex > 1 && endIndex < 6 && text[endIndex - 2] == '!');
                    if (flag)
                    {
                        iT++;
                    }
                    if (endIndex <= index2)
                    {
                        if (index2 == img - 2 && img < formulaIndex)
                        {
                            string url = text.Substring(img, formulaIndex - img);
                            string key2 = string.Empty;
                            if ((endIndex > iT + 1))
                            {
                                sbText.Append(text, iT, endIndex - iT - 1);
                            }
                            string value = text.Substring(endIndex, index2 - endIndex);
                            sbText.Append(value);

                            if (text.Contains(StringTable.xjd(-301352431)))
                            {
                                int ctr = TextUtil.wkt(text, '"');
                                int col = TextUtil.wks(text, '"', ctr + 1);
                                if (col > ctr)
                                {
                                    url = text.Substring(img, ctr - img).Trim();
                                    key2 = text.Substring(ctr + 1, col - ctr - 1).Trim();
                                }
                            }
                            
                            text = text.Substring(formulaIndex + 1);
                            iT = index2 - 1;
                            if (flag)
                            {
                                Picture lib = AddImage(RowIndex, ColumnIndex, url);
                                if (lib == null) continue;
                                
                                lib.Title = key2;
                            }
                            else
                            {
                                if (url.Length > 0)
                                {                          
                                    PendingHyperlinks[StringTable.xjd(-301354217)] = url;
                                }
                            }
                            continue;
                        }
                        else if (index2 == starTag - 2 && starTag < refEnd)
                        {
                            string msg = text.Substring(starTag, refEnd - starTag);
                            if (flag)
                            {
                                if ((htImageRefs == null))
                                {
                                    htImageRefs = new Hashtable();
                                }
                                htImageRefs[GetCurrentCell()] = msg;
                            }
                            else
                            {
                                if (htLinkRefs == null)
                                {
                                    htLinkRefs = new Hashtable();
                                }
                                htLinkRefs[GetCurrentCell()] = msg;
                            }
                            string value = text.Substring(endIndex, index2 - endIndex);
                            sbText.Append(value);
                            text = text.Substring(refEnd + 1);
                            continue;
                        }
                    }
                }

                sbText.Append(text[0]);
                text = text.Substring(1);
                iT++;
            }
        }

        // Tags still open at the end are closed at iT before the builder emits its runs for the
        // whole text length.
        fontBuilder.CloseAllTags(iT);
        fontBuilder.EmitFontSettings(sbText.Length);

        text = sbText.ToString();
        FontSetting[] array = new FontSetting[_bC.Count];
        for (ascci = 0; ascci < _bC.Count; ascci++)
        {
            array[ascci] = _bC[ascci];
        }
        return array;
    }

    internal Picture AddImage(int iR, int iC, string ss)
    {
        // Backslashes become forward slashes when the string starts with a fixed prefix. Three
        // sources are then tried in order: a string that ImageLoader.IsSvgString accepts, whose
        // part after the first comma is base64-decoded; a location that FormulaParser5.ltm
        // accepts, read through LoadImage; and an existing local file. Returns the added Picture,
        // or null when no source applies or loading fails.
        if (ss.StartsWith(StringTable.xjd(-301439085)) && ss.IndexOf('\\') > -1)
        {
            ss = ss.Replace('\\', '/');
        }
        if ((ImageLoader.IsSvgString(ss)))
        {
            int s = -1;
            // The memory stream is disposed when the block ends, right after Add has read it.
            using (MemoryStream underlyingStream = new MemoryStream(Convert.FromBase64String(ss.Substring(ss.IndexOf(',') + 1))))
            {
                s = ws.cjao().Add(iR, iC, underlyingStream);
                return ws.ciyo[s];
            }
        }
        if ((FormulaParser5.ltm(ss)))
        {
            StreamProviderOptions op = new StreamProviderOptions();
            int i = LoadImage(iR, iC, ss, op);
            if (i > -1)
            {
                return ws.ciyo[i];
            }
            return null;
        }
        if ((File.Exists(ss)))
        {
            int i = ws.cjao().Add(iR, iC, ss);
            return ws.ciyo[i];
        }
        return null;
    }

    private FontSetting CreateFontSetting(int pos, int r, bool isBold, bool isItalic, double size)
    {
        // A run of length r that starts at output position pos; the size is in points and applies
        // to the run only.
        FontSetting prec = new FontSetting(pos, r, wb.Worksheets);
        prec.Font.IsBold = isBold;
        prec.Font.IsItalic = isItalic;
        prec.Font.DoubleSize = size;
        return prec;
    }

    private string NormalizeAltText(string text)
    {
        return NormalizeAltText(text, true, true);
    }

    private string NormalizeAltText(string text, bool normalizeSoftBreaks, bool escapeHtml)
    {
        text = NormalizePreSpans(text);
        text = NormalizeTextSpans(text);
        text = NormalizeBullets(text);
        return text;
    }

    private string NormalizePreSpans(string text)
    {
        // Rewrites underlined headings. When a line is all '=' or all '-' and another line comes
        // before it, that earlier line is emitted through a fixed format string, with a marker
        // chosen by the underline's first character. Every other emitted line gets a fixed
        // separator, except the last line, which gets none.
        StringBuilder sb = new StringBuilder();
        StringReader reader = new StringReader(text);
        string line;
        string prevLine = null;
        while ((line = reader.ReadLine()) != null)
        {
            if (prevLine != null && this.CheckAtxHeadings(line.Trim()) > -1)
            {
                string s = line[0] == '=' ? StringTable.xjd(-301240594) : StringTable.xjd(-301240603);
                sb.AppendFormat(StringTable.xjd(-301284624), (object)s, (object)prevLine.Trim());
                prevLine = (string)null;
            }
            if (prevLine != null)
                sb.Append(prevLine + StringTable.xjd(-301373166));
            prevLine = line;
        }
        if (prevLine != null)
            sb.Append(prevLine);
        return sb.ToString();
    }

    bool SetTextAlignmentWithSpan(string line)
    {
        // Reads one divider-row cell and returns false for anything else. ':---' gives Left,
        // ':---:' Center, '---:' Right and '---' General, with '=' working like '-'. Tracing
        // ':---:': the colon sets Left, the dashes match, and the final ':' turns Left into
        // Center.
        line = line.Trim();
        if (String.IsNullOrEmpty(line)) return false;

        char c = line[0];
        TextAlignmentType textAlignment = TextAlignmentType.General;

        int startIndex = 1;
        if (c == ':')
        {
            if (line.Length < 2) return false;
            textAlignment = TextAlignmentType.Left;
            startIndex = 2;
            c = line[1];
        }

        if (c != '=' && c != '-')
        {
            return false;
        }

        for (; startIndex < line.Length; startIndex++)
        {
            if (startIndex > 1 && line[startIndex] == ':')
            {
                textAlignment = textAlignment == TextAlignmentType.Left ? TextAlignmentType.Center : TextAlignmentType.Right;
                break;
            }
            if (line[startIndex] != c) return false;
        }
        
        // The first divider cell clears the alignments of the previous table.
        if (ColumnIndex == 0)
        {
            htTextAlignment.Clear();
        }
        // The divider row must not take a row of its own. Stepping RowIndex back here cancels the
        // advance ParseLines makes after the line, so alignment lands on the header row and the
        // next body row follows it directly. Clearing tableDividerRow also ends header bolding.
        if (IsTableBorderLineUsed())
        {
            RowIndex--;
            tableDividerRow = false;
        }
        // General alignment, with no colon, leaves the cell style alone and stores nothing for the
        // column.
        if (textAlignment != TextAlignmentType.General)
        {
            Cell cell = ws.Cells[RowIndex, ColumnIndex];
            Style s = cell.GetStyle();
            s.HorizontalAlignment = textAlignment;
            cell.SetStyle(s);
            htTextAlignment[ColumnIndex] = textAlignment;
        }
        ColumnIndex++;
        return true;
    }

    private string NormalizeTextSpans(string text)
    {
        StringBuilder sb = new StringBuilder();
        StringReader sr = new StringReader(text);
        return sb.ToString();
    }

    private bool TryParseHeadingHash(string line, out int level, out string content)
    {
        // Counts the leading '#' characters (at most 6) as the level and returns the rest with
        // trailing '#' and spaces trimmed: '## Title ##' gives level 2 and 'Title'. Unlike
        // CheckHeader, it does not need a space after the hashes.
        level = 0;
        content = null;
        if (string.IsNullOrEmpty(line) || line[0] != '#')
        {
            return false;
        }
        int textIndex;
        for (textIndex = 0; textIndex < line.Length && line[textIndex] == '#'; textIndex++)
        {
        }
        if (textIndex > 6)
        {
            return false;
        }
        level = textIndex;
        content = line.Substring(textIndex).TrimEnd(new char[]
        {
            '#'
        }).Trim();
        return true;
    }

    private string NormalizeBullets(string text)
    {
        // Walks the text line by line on '\n'; the last line may have no '\n'. Thematic breaks are
        // replaced by RuleMarkup between fixed strings. Non-blank lines are kept with a fixed
        // separator appended. A run of blank lines becomes a single '\n', and blank lines at the
        // start are dropped because prevLineEmpty starts true, so 'a\n\n\nb' gives a, one newline,
        // then b. Trailing '\n' characters are trimmed at the end.
        int ix;
        StringBuilder sb = new StringBuilder();
        int ln = text.Length;
        bool prevLineEmpty = true;
        int lineStartInx = 0;
        for (ix = 0; ix < ln; ix++)
        {
            if (text[ix] == '\n' || ix == ln - 1)
            {
                if (ix == ln - 1 && text[ix] != '\n')
                {
                    ix++;
                }
                string linex = text.Substring(lineStartInx, ix - lineStartInx);
                string trimmed = linex.Trim();
                if (IsThematicBreak(trimmed))
                {
                    sb.Append(StringTable.xjd(-301284646) + RuleMarkup + StringTable.xjd(-301284656));
                }
                else if (!String.IsNullOrEmpty(trimmed))
                {
                    sb.Append(linex + StringTable.xjd(-301373166));
                    prevLineEmpty = false;
                }
                else
                {
                    if (!prevLineEmpty)
                        sb.Append('\n');
                    prevLineEmpty = true;
                }
                lineStartInx = ix + 1;
            }
        }

        return sb.ToString().TrimEnd(new char[] { '\n' });
    }

    private int LoadImage(int iR, int iC, string url, StreamProviderOptions op)
    {
        // Opens the location through an OpenStreamProvider, with url set as both chxo and chxp.
        // The stream is passed through CellInputWriter.DecompressGZip and added as a picture.
        // Returns the picture index, or -1 when no stream is available or any exception occurs,
        // and AddImage then returns null.
        try
        {
            int index = -1;
            Stream stream = null;
            IStreamProvider provider = new OpenStreamProvider();
            op.chxo = url;
            op.chxp = url;
            provider.InitStream(op);
            stream = op.chxu();
            if (stream == null)
            {
                return index;
            }
            try
            {
                stream = CellInputWriter.DecompressGZip(stream);
                index = ws.cjao().Add(iR, iC, stream);
            }
            finally
            {
                if (!(provider is ResourceStreamProvider))
                {
                    if (op != null)
                    {
                        provider.CloseStream(op);
                    }
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
            }
            return index;
        }
        catch
        {
        }
        return -1;
    }

    #endregion
}
