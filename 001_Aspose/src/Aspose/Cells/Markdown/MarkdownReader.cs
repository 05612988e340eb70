/*
 * Converts Markdown text into cells of the workbook's first worksheet, mostly one row per source
 * line in column 0, with table lines spread across columns. Read normalizes the stream's text with
 * MarkdownUtil.Normalize and hands it to ParseMarkdown, which classifies each line as a table row,
 * list item, heading, code fence, footnote definition or plain text and sends it to a handler.
 * Most handlers call ParseRichText to strip inline markers into FontSetting runs, a pending
 * hyperlink and images, then call WriteRichTextCell to store the text and formatting at currentRow
 * and currentCol. Those counters, the table flags, the column alignment map and the footnote
 * tables are instance state shared across calls, and currentRow is never reset. Footnote
 * references and definitions are collected during the pass and become cell comments after the last
 * line.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.HTML;
using Aspose.Cells.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Aspose.Cells.Markdown
{
    internal class MarkdownReader
    {
        /// <summary>
        /// Key under which ParseRichText leaves a link target in extList for WriteRichTextCell to
        /// consume.
        /// </summary>
        private const string HREF = "HREF";

        private Workbook _book = null;
        private Worksheet _sheet = null;
        private LoadOptions _LoadOptions = null;
        /// <summary>
        /// Set by IsListItem as a side effect; ParseMarkdown reads it right after a true result and
        /// clears it at the start of each line.
        /// </summary>
        private ListData listData;
        /// <summary>
        /// Maps each cell holding footnote references to their keys joined with '|', in order of
        /// appearance; filled by ParseRichText.
        /// </summary>
        private Hashtable _footNoteCells;
        /// <summary>
        /// Maps footnote keys to the text of their '[^key]: text' definition lines; a later
        /// definition of the same key replaces an earlier one.
        /// </summary>
        private Hashtable _footNodeMap;

        /// <summary>
        /// Output always goes to the first worksheet of the given workbook.
        /// </summary>
        public MarkdownReader(Workbook book, LoadOptions loadOptions)
        {
            _book = book;
            _sheet = book.Worksheets[0];
            _LoadOptions = loadOptions;
        }

        /// <summary>
        /// Recomputed on each access from currentRow and currentCol, so it follows every change to
        /// those counters.
        /// </summary>
        private Cell CurrentCell => _sheet.Cells[currentRow, currentCol];


        /// <summary>
        /// The stream is read to its end with StreamReader's default UTF-8 decoding and byte order
        /// mark detection, and it is not closed here.
        /// </summary>
        public void Read(Stream stream)
        {
            //读取文件内容
            StreamReader streamReader = new StreamReader(stream);
            string text = streamReader.ReadToEnd();
            text = MarkdownUtil.Normalize(text);
            ParseMarkdown(text);
        }

        /// <summary>
        /// A separate string-to-string path that does not go through ParseMarkdown: null or empty
        /// input returns an empty string, otherwise the text is normalized and sent through
        /// ProcessBlock's passes, which still reach the sheet through IsSetextHeaderUnderline.
        /// </summary>
        public string Parse(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            text = MarkdownUtil.Normalize(text);
            text = ProcessBlock(text);
            return text;
        }


        /// <summary>
        /// Ending used for the self-closing &lt;hr /&gt; tag written by DoHorizontalRules.
        /// </summary>
        internal string EmptyElementSuffix = " />";
        //解析读取的内容
        public void ParseMarkdown(string markdown)
        {
            // ReadLine advances pos; sb collects the body of a fenced code block until its closing
            // fence.
            int pos = 0;
            bool inCodeBlock = false;
            string lastLine = string.Empty;
            StringBuilder sb = new StringBuilder();
            while (pos < markdown.Length)
            {
                //判断行类型
                string rawLine = ReadLine(ref pos, markdown);
                // The trimmed copy is used for classification, while rawLine keeps its leading
                // spaces, which list detection needs for indentation and code blocks keep
                // verbatim.
                string line = rawLine.Trim();

                string content = null;
                // Indent and list data belong to one line, so they are cleared before
                // classification; otherwise WriteRichTextCell would indent later cells too.
                _IndentLevel = 0;
                listData = null;

                // Inside a fence, every line except one starting with ``` is kept unparsed with
                // its original indentation and uses no row of its own.
                if (inCodeBlock && !line.StartsWith("```"))
                {
                    sb.Append(rawLine).Append('\n');
                    continue;
                }

                //处理表格
                if (MarkdownUtil.IsTableRow(line))
                {
                    // A table row writes one cell per column in the same row. The next non-table
                    // line calls ResetTable, so the next table starts at column 0 with a bold
                    // header again.
                    _isTable = true;
                    ParseTable(line);
                    currentRow++;
                }
                else
                {
                    ResetTable();
                    //处理列表
                    if (IsListItem(rawLine))
                    {
                        // Example: '  - item' gives indent level 2 and the cell text '○item'.
                        _IndentLevel = listData.IndentLevel;
                        content = listData.Content;
                        FontSetting[] formattings = ParseRichText(ref content, 10.0);
                        WriteRichTextCell(content, formattings);
                    }
                    //处理标题
                    else if (IsHeading(line))
                    {
                        ProcessHeading(line);
                    }
                    //处理代码块
                    else if (line.StartsWith("```"))
                    {
                        // Closing fence: the collected lines go into one cell with the final
                        // newline removed, so lines 'a' and 'b' become 'a\nb', shown in wrapped 10
                        // pt Consolas. An empty block writes nothing and uses no row.
                        if (inCodeBlock)
                        {
                            inCodeBlock = false;
                            if (sb.Length > 0)
                            {
                                string text = sb.ToString();
                                if (text[text.Length - 1] == '\n')
                                {
                                    text = text.Substring(0, text.Length - 1);
                                }
                                WriteRichTextCell(text, null);
                                var cell = CurrentCell;
                                var style = cell.GetStyle();
                                style.Font.Name = "Consolas";
                                style.Font.Size = 10;
                                style.IsTextWrapped = true;
                                cell.SetStyle(style);
                                currentRow++;
                                sb.Length = 0;
                            }
                        }
                        else
                        {
                            int idx = line.IndexOf('\n');
                            //判断```包含在单行内
                            int idxSecond = line.LastIndexOf("```");
                            // A fence that closes on the same line, such as '```x = 1```', becomes
                            // a one-cell code row with the text 'x = 1' and does not enter block
                            // mode. For a line holding only '```', idxSecond is 0.
                            if (idxSecond > 3)
                            {

                                string txt = line.Substring(3, idxSecond - 3);//忽略语法高亮
                                WriteRichTextCell(txt, null);
                                var cell = CurrentCell;
                                var style = cell.GetStyle();
                                style.Font.Name = "Consolas";
                                style.Font.Size = 10;
                                cell.SetStyle(style);
                                currentRow++;
                                continue;
                            }

                            // Opening fence: the rest of the line is not written, and the fence
                            // line itself uses no row.
                            inCodeBlock = true;
                            if (idx > -1)
                            {
                                lastLine = lastLine.Substring(0, idx);//忽略语法高亮
                            }
                        }

                        continue;
                    }
                    //处理脚注
                    else if (IsFootNote(line))
                    {
                        // A definition is only stored; the row counter still advances below, so
                        // the line leaves an empty row.
                        ProcessFootNote(line);
                    }
                    else
                    {
                        if (inCodeBlock)
                        {
                            sb.Append(line).Append('\n');
                            continue;
                        }
                        //判断富文本
                        FontSetting[] formattings = ParseRichText(ref line, 10.0);
                        // Any other line, including a blank one, becomes one cell with inline
                        // formatting, so blank lines produce empty rows.
                        WriteRichTextCell(line, formattings);

                    }
                    if (inCodeBlock) continue;
                    currentRow++;
                }

            }

            //处理脚注
            if (_footNoteCells != null && _footNodeMap != null && _footNoteCells.Count > 0)
            {
                // This runs after all lines, so a definition may come before or after its
                // references. Each referencing cell gets one comment whose note lists its
                // definitions in reference order, separated by newlines; a key with no definition
                // adds no text.
                foreach (DictionaryEntry item in _footNoteCells)
                {
                    Cell cell = (Cell)item.Key;
                    string[] temp = ((string)item.Value).Split('|');
                    if (temp.Length == 0)
                    {

                    }
                    else
                    {
                        // Comments.Add returns the index of the new comment, which is then looked
                        // up so its note can be set.
                        int count = cell.Worksheet.Comments.Add(cell.Row, cell.Column);
                        Comment comment = cell.Worksheet.Comments[count];
                        for (int i = 0; i < temp.Length; i++)
                        {
                            string key = temp[i];
                            string co = (string)_footNodeMap[key];
                            comment.Note += co;
                            if (i < temp.Length - 1)
                            {
                                comment.Note += "\n";
                            }
                        }
                    }

                }
            }
        }



        /// <summary>
        /// Puts text in the cell at currentRow/currentCol, then applies the list indent, then
        /// either the rich-text runs or, for a header cell without runs, whole-cell bold, and
        /// finally a pending hyperlink.
        /// </summary>
        private void WriteRichTextCell(string text, FontSetting[] fontSettings)
        {
            var cell = CurrentCell;
            cell.PutValue(text);
            Style style = null;
            //缩进
            if (_IndentLevel > 0)
            {
                style = cell.GetStyle();
                style.IndentLevel = _IndentLevel;
            }
            //富文本
            if (fontSettings != null && fontSettings.Length > 0)
            {
                // Runs carry their own bold, italic and size, so a header cell with any run does
                // not get whole-cell bold.
                cell.SetCharacters(fontSettings);
            }
            else
            {
                //表格标题栏
                if (IsTableHeader)
                {
                    style = cell.GetStyle();
                    style.Font.IsBold = true;
                }
            }

            if (style != null) cell.SetStyle(style);

            //超链接
            if (extList[HREF] != null)
            {
                _sheet.m_Hyperlinks.Add(cell.Row, cell.Column, 1, 1, (string)extList[HREF]);
                extList[HREF] = null;
            }
        }

        /// <summary>
        /// Holds the pending hyperlink target under HREF between ParseRichText and
        /// WriteRichTextCell; ParseRichText clears it on entry.
        /// </summary>
        private Hashtable extList = new Hashtable();

        /// <summary>
        /// 读取一行字符串，并更新 pos 指针
        /// </summary>
        private static string ReadLine(ref int pos, string text)
        {
            // Scans from pos to the next line break and leaves pos just past it, with '\r\n' taken
            // as one break. Example: for 'ab\r\ncd' and pos 0, it returns 'ab' and sets pos to 4.
            int i;
            int n = text.Length;
            for (i = pos; i < n; i++)
            {
                char c = text[i];

                // 处理 \r\n, \r 或 \n 作为行尾
                if (c == '\r' || c == '\n')
                {
                    string line = text.Substring(pos, i - pos);
                    pos = i + 1;

                    // 如果是 \r，检查是否是 "\r\n"
                    if (c == '\r' && pos < n && text[pos] == '\n')
                    {
                        pos++; // 跳过 \n
                    }

                    return line;
                }
            }

            // 如果到达文件结尾但没有换行符，返回剩余部分
            if (i > pos)
            {
                string line = text.Substring(pos, i - pos);
                pos = i;
                return line;
            }

            return text;
        }

        /// <summary>
        /// Indent of the current list item, 0 for other lines; WriteRichTextCell applies it to the
        /// cell.
        /// </summary>
        private int _IndentLevel = 0;
        /// <summary>
        /// The output position. A setext underline or a table separator row steps currentRow back
        /// by one before the caller's increment, so such lines use no row.
        /// </summary>
        private int currentRow = 0;
        private int currentCol = 0;
        /// <summary>
        /// True while consecutive table lines are being read.
        /// </summary>
        private bool _isTable = false;
        /// <summary>
        /// Stays true until the current table's separator row is seen, so cells written before it
        /// count as the header.
        /// </summary>
        private bool _isTableHeader = true;
        /// <summary>
        /// Maps a column index to the alignment read from the table's separator row. Body cells in
        /// that column take it, and the next separator row starting at column 0 clears the map.
        /// </summary>
        private Hashtable colAlignMap = new Hashtable();

        private bool IsTableHeader => _isTable && _isTableHeader;


        /// <summary>
        /// Called for every non-table line; the alignment map is kept until the next separator row
        /// clears it.
        /// </summary>
        void ResetTable()
        {
            _isTable = false;
            _isTableHeader = true;
            currentCol = 0;
        }

        /// <summary>
        /// Splits the row on unescaped '|' with MarkdownUtil.ReadUntil and writes each piece
        /// through the rich-text path into successive columns. For '|a|b|', the empty piece before
        /// the first pipe is skipped and the trailing pipe adds no cell, so a goes to column 0 and
        /// b to column 1.
        /// </summary>
        private void ParseTable(string line)
        {
            currentCol = 0;
            int index = 0;
            line = line.Trim();
            while (index < line.Length)
            {
                string txt = MarkdownUtil.ReadUntil(ref index, line, '|');
                ++index;
                // index is 1 only when the line starts with '|', whose empty leading piece is
                // dropped; for 'a|b', index is 2 and 'a' is kept.
                if (index == 1) continue;
                // Separator cells such as '---' or ':-:' write nothing. IsSetextHeaderUnderline
                // itself records the alignment, steps back to the header row and advances
                // currentCol.
                if (IsSetextHeaderUnderline(txt)) continue;

                //判断富文本


                FontSetting[] formattings = ParseRichText(ref txt, 10.0);
                WriteRichTextCell(txt, formattings);

                //处理单元格的对齐方式
                if (colAlignMap.ContainsKey(currentCol))
                {
                    // Body cells take the alignment recorded for their column by the separator
                    // row.
                    TextAlignmentType textAlign = (TextAlignmentType)colAlignMap[currentCol];
                    var cell = CurrentCell;
                    var style = cell.GetStyle();
                    style.HorizontalAlignment = textAlign;
                    cell.SetStyle(style);
                    colAlignMap[currentCol] = textAlign;
                }

                currentCol++;
            }
        }

        /// <summary>
        /// 处理无序列表
        /// </summary>
        private bool IsListItem(string line)
        {
            // Only spaces count toward indentation, because Normalize has already expanded tabs.
            // The level is spaces/2 + 1, so 0, 2 and 4 spaces give levels 1, 2 and 3, and 3 spaces
            // also gives 2.
            int indentLevel = 0;
            string content = "";

            // 计算缩进空格数
            int i = 0;
            while (i < line.Length && line[i] == ' ') i++;
            indentLevel = (i / 2) + 1;

            // A bullet needs '-', '*' or '+' followed by whitespace, so '**bold**' and '---' are
            // not list items. The bullet is replaced by '○' for exactly two leading spaces and by
            // '●' otherwise.
            if (i < line.Length && (line[i] == '-' || line[i] == '*' || line[i] == '+') && i + 1 < line.Length && char.IsWhiteSpace(line[i + 1]))
            {
                content = line.Substring(i + 1).Trim();
                // 默认无序列表类型
                content = (i == 2 ? "○" : "●") + content;

                listData = new ListData(indentLevel, content);
                return true;
            }
            //处理带序号的有序列表
            else if (i < line.Length && char.IsDigit(line[i]))
            {
                while (i < line.Length && char.IsDigit(line[i])) i++;
                // Ordered items need digits followed directly by '.', as in '3. x' or '3.x'. The
                // number stays in the cell text and is not renumbered.
                if (i < line.Length && line[i] == '.')
                {
                    content = line.Trim();
                    listData = new ListData(indentLevel, content);
                    return true;
                }

            }

            // Cleared on failure so ParseMarkdown never sees data left from an earlier line.
            listData = null;
            return false;
        }

        //处理标题
        private bool IsHeading(string line)
        {
            // A leading '#' counts with or without a following space. Underlines match only as
            // exactly '===' or '---' after trimming, so '====' is treated as plain text.
            return line.StartsWith("#") || line == "===" || line == "---";
        }

        private bool IsFootNote(string line)
        {
            // Matches definitions of the form '[^key]: text' whose ']:' is not escaped;
            // ProcessFootNote also ignores an empty key.
            return line.StartsWith("[^") && MarkdownUtil.IndexOf(line, "]:") > 1;
        }

        private void ProcessFootNote(string line)
        {
            // For '[^1]: See here', idx is 3, the key is '1' and the text is 'See here'.
            int idx = MarkdownUtil.IndexOf(line, "]:");
            if (idx > 2)
            {
                string key = line.Substring(2, idx - 2).Trim();
                string text = line.Substring(idx + 2).Trim();
                if (_footNodeMap == null)
                {
                    _footNodeMap = new Hashtable();
                }
                _footNodeMap[key] = text;
            }
        }

        private void ProcessHeading(string line)
        {
            // The level is the number of leading '#', or 1 for '===' and 2 for '---'. Levels above
            // 6 keep the default size of 24.
            int headingLevel = line.StartsWith("#") ? MarkdownUtil.CountLeadingChars(line, '#') : (line[0] == '=' ? 1 : 2);

            double fontSize = 24;
            switch (headingLevel)
            {
                case 1:
                    fontSize = 24;
                    break;
                case 2:
                    fontSize = 18;
                    break;
                case 3:
                    fontSize = 13.5;
                    break;
                case 4:
                    fontSize = 12;
                    break;
                case 5:
                    fontSize = 10;
                    break;
                case 6:
                    fontSize = 7.5;
                    break;
            }
            // Setext underline: the previous row's cell is made bold at the heading size and
            // currentRow steps back, so ParseMarkdown's increment returns to the same row and the
            // underline uses none. On the first row there is no previous line, so the underline
            // text itself is written as a heading.
            if (!line.StartsWith("#") && currentRow > 0)
            {
                currentRow--;
                var headingCell = CurrentCell;
                var headingStyle = headingCell.GetStyle();
                headingStyle.Font.IsBold = true;
                headingStyle.Font.DoubleSize = fontSize;
                headingCell.SetStyle(headingStyle);
                return;
            }
            string lineText = line.TrimStart('#').Trim();
            var cell = CurrentCell;
            //判断富文本
            FontSetting[] formattings = ParseRichText(ref lineText, fontSize);
            // Without inline runs, the whole cell gets bold and the heading size. With runs, only
            // the marked spans get the heading size, because ParseRichText gives it to each run.
            if (formattings.Length == 0)
            {
                WriteRichTextCell(lineText, formattings);
                var style = cell.GetStyle();
                style.Font.IsBold = true;
                style.Font.DoubleSize = fontSize;
                cell.SetStyle(style);
            }
            else
            {
                WriteRichTextCell(lineText, formattings);
            }
        }


        /// <summary>
        /// Removes the markers from text and hands back, through ref, the plain text; it returns
        /// the formatting runs, whose offsets count characters of that plain text. It also leaves a
        /// link target in extList, records footnote keys for the current cell and places images
        /// there, so currentRow and currentCol must already point at the target cell. Example: 'a
        /// **b** c' becomes 'a b c' with one bold run at start 2, length 1.
        /// </summary>
        private FontSetting[] ParseRichText(ref string text, double fontSize)
        {
            List<FontSetting> result = new List<FontSetting>();
            StringBuilder builder = new StringBuilder();
            // i is the length of the plain text built so far, which is the offset of the next
            // output character.
            int i = 0;
            bool isEscape = false;
            ArrayList links = new ArrayList();
            Cell cell = _sheet.Cells[currentRow, currentCol];
            extList.Clear();

            //处理富文本
            Stack<int> italicStack = new Stack<int>();
            Stack<int> boldStack = new Stack<int>();
            Stack<int> strikeOutStack = new Stack<int>();

            while (text.Length > 0)
            {
                // The character after a backslash is copied literally and cannot open or close a
                // span; a lone backslash at the very end is dropped.
                if (isEscape)
                {
                    builder.Append(text[0]);
                    text = text.Substring(1);
                    isEscape = false;
                    i++;
                    continue;
                }
                if (text[0] == '\\')
                {
                    isEscape = true;
                    text = text.Substring(1);
                    continue;
                }

                //处理**粗体**格式
                if (text.StartsWith("**"))
                {
                    // Markers pair up through a stack: the first pushes the current offset, and
                    // the next pops it and emits a run up to the current offset. An unmatched
                    // opener produces no run, but its marker is still removed. '**' is tested
                    // before '*' so that it is never read as two italic markers.
                    if (boldStack.Count > 0)
                    {
                        int index = boldStack.Pop();

                        result.Add(CreateFontSetting(index, i - index, true, false, fontSize));
                    }
                    else
                    {
                        boldStack.Push(i);
                    }
                    text = text.Substring(2);
                    continue;

                }

                //处理*斜体*格式
                if (text.StartsWith("*") || text.StartsWith("_"))
                {
                    // '*' and '_' toggle the same italic stack, so any single one, even inside a
                    // word, counts as a marker. In a table header row, italic runs are bold as
                    // well.
                    if (italicStack.Count > 0)
                    {
                        int index = italicStack.Pop();

                        result.Add(CreateFontSetting(index, i - index, IsTableHeader, true, fontSize));
                    }
                    else
                    {
                        italicStack.Push(i);
                    }
                    text = text.Substring(1);
                    continue;

                }

                //处理~~删除线格式
                if (text.StartsWith("~~"))
                {
                    if (strikeOutStack.Count > 0)
                    {
                        int index = strikeOutStack.Pop();
                        // '~~' spans are emitted as strikeout, with bold and italic explicitly
                        // off.
                        FontSetting setting = CreateFontSetting(index, i - index, false, false, fontSize);
                        setting.Font.IsStrikeout = true;
                        result.Add(setting);
                    }
                    else
                    {
                        strikeOutStack.Push(i);
                    }
                    text = text.Substring(2);
                    continue;
                }

                //脚注
                if (text.StartsWith("[^"))
                {
                    // A footnote reference '[^key]' appends the key to the current cell's entry in
                    // _footNoteCells and is dropped from the text. Without a closing ']', it falls
                    // through to the link check.
                    int idx = MarkdownUtil.IndexOf(text, "]");
                    if (idx > 1)
                    {
                        if (_footNoteCells == null)
                        {
                            _footNoteCells = new Hashtable();
                        }
                        string key = text.Substring(2, idx - 2);
                        //首先判断该单元格是否已经存在key
                        if (_footNoteCells.ContainsKey(CurrentCell))
                        {
                            _footNoteCells[CurrentCell] = _footNoteCells[CurrentCell]?.ToString() + "|" + key;
                        }
                        else
                        {
                            _footNoteCells[CurrentCell] = key;
                        }

                        text = text.Substring(idx + 1);
                        continue;
                    }

                }

                //检查超链接或者图片
                if (text.Contains("["))
                {
                    // Indices are searched from the start of the remaining text, so a link is
                    // recognized only when it begins here: '[text](href)' gives idx 1, and
                    // '![alt](src)' gives idx 2 with '!' first. The ']' must be followed directly
                    // by '(', and a ')' must come later; otherwise the characters pass through one
                    // at a time as plain text.
                    int idx = MarkdownUtil.IndexOf(text, "[") + 1;
                    int idx1 = MarkdownUtil.IndexOf(text, "]");
                    int idx2 = MarkdownUtil.IndexOf(text, "](") + 2;
                    int idx3 = MarkdownUtil.IndexOf(text, ")", idx2);

                    //图片
                    bool isPic = idx == 2 && text[0] == '!' && idx < idx1 && idx1 == idx2 - 2 && idx2 < idx3;
                    if (isPic)
                    {
                        i++;
                    }

                    if ((isPic || idx == 1) && idx < idx1 && idx1 == idx2 - 2 && idx2 < idx3)
                    {
                        string href = text.Substring(idx2, idx3 - idx2);
                        string title = string.Empty;
                        if (idx > i + 1)
                        {
                            builder.Append(text.Substring(i, idx - i - 1));
                        }
                        string linkText = text.Substring(idx, idx1 - idx);
                        builder.Append(linkText);

                        if (text.Contains("\""))
                        {
                            //处理特定的格式
                            int idxa = MarkdownUtil.IndexOf(text, '\"', idx2);
                            int idxb = MarkdownUtil.IndexOf(text, '\"', idxa + 1);
                            // A quoted title inside the parentheses is split off: for '[a](u.png
                            // "Logo")', href becomes 'u.png' and title becomes 'Logo'. Only images
                            // use the title.
                            if (idxa > -1 && idxb > idxa && idxb < idx3)
                            {
                                href = text.Substring(idx2, idxa - idx2).Trim();
                                title = text.Substring(idxa + 1, idxb - idxa - 1).Trim();
                            }
                        }



                        // The link text was appended in one piece, so i is resynchronized with the
                        // plain text length.
                        text = text.Substring(idx3 + 1);
                        i = builder.Length;

                        // A link always sets the hyperlink, but an image does so only when it has
                        // alt text. So '![logo](a.png)' gives a picture plus the text 'logo'
                        // linked to a.png, and '![](a.png)' gives only the picture.
                        if (!isPic || linkText.Length > 0)
                        {
                            extList[HREF] = href;
                        }

                        //展示图片
                        if (isPic)
                        {
                            // The picture is anchored at the current cell; when loading fails it
                            // returns null and only the title step is skipped.
                            Picture anchor = CreateImage(href);
                            if (anchor != null)
                            {
                                anchor.Title = title;
                            }

                        }
                        continue;
                    }

                }

                //处理其他
                builder.Append(text[0]);
                text = text.Substring(1);
                i++;
            }


            // Returned through ref; callers write this stripped text, not the original.
            text = builder.ToString();

            FontSetting[] formattingArray = new FontSetting[result.Count];
            for (int j = 0; j < result.Count; j++)
            {
                formattingArray[j] = result[j];
            }

            return formattingArray;
        }

        /// <summary>
        /// Loads an image from a base64 data source, a URL or a local file path and anchors it at
        /// currentRow/currentCol. It returns the new Picture, or null when the URL gives no picture
        /// or the local file does not exist.
        /// </summary>
        private Picture CreateImage(string picSrc)
        {
            //预处理：去掉类似于这样的格式 file:///D:\\doc\\book1s\\image\\bold.png, 其中"\\"->"/"
            if (picSrc.StartsWith("file:///") && picSrc.IndexOf('\\') > -1)
            {
                picSrc = picSrc.Replace("\\", "/");
            }

            Picture picture = null;
            //是base64编码格式
            if (ImageHelper.IsBase64Image(picSrc))
            {
                // Only the part after the first comma is decoded. Convert.FromBase64String throws
                // FormatException on invalid data, and nothing in this method catches it.
                byte[] data = Convert.FromBase64String(picSrc.Substring(picSrc.IndexOf(',') + 1));
                using (MemoryStream ms = new MemoryStream(data))
                {
                    int p = _sheet.InitPictures().Add(currentRow, currentCol, ms);
                    return _sheet.m_Pictures[p];
                }
            }
            //web图片
            else if (UrlHelper.IsHRef(picSrc))
            {
                // The options object carries the URL into ParseUnconventionalPicPath and brings
                // the fetched stream back out.
                StreamProviderOptions options = new StreamProviderOptions();

                int index = ParseUnconventionalPicPath(picSrc, options);
                if (index > -1)
                {
                    return _sheet.m_Pictures[index];
                }
                return null;

            }
            else
            {
                //本地图片
                if (File.Exists(picSrc))
                {
                    // A relative path resolves against the process's current directory, as it does
                    // for File.Exists.
                    int p = _sheet.InitPictures().Add(currentRow, currentCol, picSrc);
                    return _sheet.m_Pictures[p];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// start and length are character offsets into the cell's final text; every run sets bold,
        /// italic and size explicitly.
        /// </summary>
        private FontSetting CreateFontSetting(int start, int length, bool isBold, bool isItalic, double fontSize)
        {
            var fs = new FontSetting(start, length, _book.Worksheets);

            fs.Font.IsBold = isBold;
            fs.Font.IsItalic = isItalic;
            fs.Font.DoubleSize = fontSize;
            return fs;
        }

        private string ProcessBlock(string text)
        {
            return ProcessBlock(text, true, true);
        }

        /// <summary>
        /// The passes run in this order: setext headings become &lt;h1&gt;/&lt;h2&gt; lines, then
        /// the ATX heading pass, then horizontal rules.
        /// </summary>
        private string ProcessBlock(string text, bool unhash, bool createParagraphs)
        {
            //Setext标题
            text = ProcessSetextHeaders(text);

            //ATX标题
            text = ProcessAtxHeaders(text);

            //    Horizontal rules
            text = DoHorizontalRules(text);

            return text;
        }

        /// <summary>
        /// Holds back one line so an underline can turn it into a heading: 'Title' followed by
        /// '===' becomes '&lt;h1&gt;Title&lt;/h1&gt;', and '---' gives h2. Every line after the
        /// first is passed to IsSetextHeaderUnderline, which can also change table state and sheet
        /// cells.
        /// </summary>
        private string ProcessSetextHeaders(string text)
        {
            var output = new StringBuilder();
            var reader = new System.IO.StringReader(text);

            string line;
            string lastLine = null;
            Worksheet ws = _book.Worksheets[0];
            int r = 0;
            while ((line = reader.ReadLine()) != null)
            {
                if (lastLine != null && IsSetextHeaderUnderline(line))
                {
                    string level = (line[0] == '=') ? "h1" : "h2";
                    output.AppendFormat("<{0}>{1}</{0}>\n", level, lastLine.Trim());
                    lastLine = null;
                    continue;
                }

                if (lastLine != null)
                    output.Append(lastLine + '\n');

                lastLine = line;
            }

            if (lastLine != null)
                output.Append(lastLine + '\n');

            return output.ToString();
        }
        private bool IsSetextHeaderUnderline(string line)
        {
            // After trimming, accepts one or more '=' or '-', with an optional leading ':' and a
            // closing ':', and reads a table alignment from the colons: ':--' is left, '--:' is
            // right, ':-:' is center, and no colon is general. A single '-' also matches.
            line = line.Trim();
            if (string.IsNullOrEmpty(line))
                return false;

            char firstChar = line[0];
            TextAlignmentType textAlign = TextAlignmentType.General;
            int i = 1;
            if (firstChar == ':')
            {
                if (line.Length < 2) return false;
                textAlign = TextAlignmentType.Left;
                i = 2;
                firstChar = line[1];
            }

            // 标题行以 '=' 或 '-' 开始
            if (firstChar != '=' && firstChar != '-')
                return false;

            for (; i < line.Length; i++)
            {
                if (i > 1 && line[i] == ':')
                {
                    textAlign = textAlign == TextAlignmentType.Left ? TextAlignmentType.Center : TextAlignmentType.Right;
                    break;
                }
                // 检查每个字符是否都是相同的符号
                if (line[i] != firstChar)
                    return false;
            }

            // Side effects on a match: the alignment map is cleared when currentCol is 0; the
            // first match in a table steps currentRow back to the header row and ends header mode;
            // a non-general alignment is set on the cell at currentRow/currentCol and stored for
            // that column; and currentCol advances.
            if (currentCol == 0) colAlignMap.Clear();
            if (IsTableHeader)
            {
                currentRow--;
                _isTableHeader = false;
            }
            if (textAlign != TextAlignmentType.General)
            {
                var cell = _sheet.Cells[currentRow, currentCol];
                var style = cell.GetStyle();
                style.HorizontalAlignment = textAlign;
                cell.SetStyle(style);
                colAlignMap[currentCol] = textAlign;
            }
            currentCol++;
            return true;
        }

        private string ProcessAtxHeaders(string text)
        {
            var output = new StringBuilder();
            var reader = new System.IO.StringReader(text);

            return output.ToString();
        }

        /// <summary>
        /// '## Title ##' gives level 2 and the text 'Title'. Seven or more '#' are rejected, and no
        /// space is required after the markers.
        /// </summary>
        private bool IsAtxHeader(string line, out int headerLevel, out string headerText)
        {
            headerLevel = 0;
            headerText = null;

            if (string.IsNullOrEmpty(line) || line[0] != '#')
                return false;

            // 计算标题级别：以 '#' 开头的数量
            int i = 0;
            while (i < line.Length && line[i] == '#')
            {
                i++;
            }

            if (i > 6) return false; // 只支持 1 到 6 级标题

            headerLevel = i;

            // 去除开头的 '#' 和所有结尾的 '#'，并修剪空白
            headerText = line.Substring(i).TrimEnd('#').Trim();

            return true;
        }

        /// <summary>
        /// Rewrites line by line: rule lines become '&lt;hr /&gt;', other non-blank lines are
        /// copied, leading blank lines are dropped, each run of blank lines shrinks to one, and
        /// trailing newlines are trimmed. Example: 'a\n\n\nb' becomes 'a\n\nb'.
        /// </summary>
        private string DoHorizontalRules(string text)
        {
            StringBuilder result = new StringBuilder();
            int length = text.Length;
            bool lastHadBlankLine = true;
            int startIndex = 0;

            for (int pos = 0; pos < length; pos++)
            {
                if (text[pos] == '\n' || pos == length - 1)
                {
                    // The final line has no '\n' to stop on, so pos moves one past the end to
                    // include its last character.
                    if (pos == length - 1 && text[pos] != '\n') pos++; // 包含末尾行

                    string currentLine = text.Substring(startIndex, pos - startIndex);
                    string trimmedLine = currentLine.Trim();

                    if (IsHorizontalRule(trimmedLine))
                    {
                        result.Append("<hr" + EmptyElementSuffix + "\n");
                    }
                    else if (!string.IsNullOrEmpty(trimmedLine))
                    {
                        result.Append(currentLine + "\n");
                        lastHadBlankLine = false;
                    }
                    else
                    {
                        if (!lastHadBlankLine) result.Append("\n");
                        lastHadBlankLine = true;
                    }

                    startIndex = pos + 1;
                }
            }

            return result.ToString().TrimEnd('\n');
        }

        /// <summary>
        /// '* * *' and '---' match, but '-*-' and '--' do not: every non-space character must equal
        /// the first, and there must be at least three.
        /// </summary>
        private bool IsHorizontalRule(string line)
        {
            // 规则要求至少 3 个相同的分隔符（- 或 *）且只允许空格
            if (string.IsNullOrEmpty(line)) return false;

            char delimiter = line[0];
            if (delimiter != '-' && delimiter != '*') return false;

            int count = 0;
            foreach (char c in line)
            {
                if (c == delimiter)
                    count++;
                else if (!char.IsWhiteSpace(c))
                    return false;
            }

            return count >= 3;
        }

        /// <summary>
        /// Fetches the picture through StreamProviderImportHtmlFile, with the URL as both the
        /// default and the custom path, passes the stream through
        /// HTMLImpElementsReader.GetGZipStream and adds it at the current cell. Returns the picture
        /// index, or -1 when no stream is produced or any exception is thrown; the exception is
        /// swallowed.
        /// </summary>
        private int ParseUnconventionalPicPath(string picPath, StreamProviderOptions options)
        {
            int result = -1;
            try
            {
                Stream stream = null;
                IStreamProvider provider = new StreamProviderImportHtmlFile();
                options.defaultPath = picPath;
                options.customPath = picPath;
                provider.InitStream(options);
                stream = options.ResultStream;
                if (stream == null)
                {
                    return result;
                }
                stream = HTMLImpElementsReader.GetGZipStream(stream);


                try
                {
                    result = _sheet.InitPictures().Add(currentRow, currentCol, stream);
                }
                finally
                {
                    // The provider's stream and the wrapped stream are closed after the add
                    // attempt, whether or not it succeeded.
                    if (!(provider is StreamProviderZip))
                    {
                        if (options != null)
                        {
                            provider.CloseStream(options);
                        }
                        if (stream != null)
                        {
                            stream.Close();
                        }
                    }
                }
                return result;
            }
            catch
            {
            }
            return -1;
        }
    }
}
