/*
 * Turns blocks of HTML found in Markdown-style text into content on the workbook's first
 * worksheet. TryReadTag looks at a line that opens a tag and classifies it as a CellRefInfo
 * holding a TagKind, the marker that closes it and whether a blank line ends it. ReadTagContent
 * then pulls more lines from the text until the element's nesting depth falls back to zero, and
 * WriteTag sends the gathered HTML to a writer for its kind. The writers share the loader's
 * RowIndex, ColumnIndex, IndentLevel and BaseIndent as one cursor, and pass text back to the
 * loader for inline formatting and paragraph output. Tables and lists are scanned tag by tag with
 * their own local state, and nested lists recurse.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class HtmlToCellsConverter
{
    /// <summary>
    /// Holds the shared cursor and the text writers. Methods below move its RowIndex and
    /// ColumnIndex instead of keeping positions of their own.
    /// </summary>
    private readonly MarkdownWorkbookLoader loader;

    /// <summary>
    /// Fixed at construction to the sheet at index 0. Table merges and the direct cell styling for
    /// preformatted blocks and table cells go here.
    /// </summary>
    private readonly Worksheet worksheet;

    /// <summary>
    /// Expects the workbook to have a worksheet at index 0.
    /// </summary>
    internal HtmlToCellsConverter(MarkdownWorkbookLoader loader, Workbook workbook)
    {
        this.loader = loader;
        this.worksheet = workbook.Worksheets[0];
    }

    /// <summary>
    /// Expects line[0] to be the character that opens the tag, since index 0 is never checked.
    /// Returns false for closing tags, for empty names, for names followed by anything but end of
    /// line, space, tab, '&gt;' or '/', and for names not in the table below. On true, tag holds
    /// the kind, the name in Label, the closing marker in Tag and the blank-line rule.
    /// </summary>
    internal bool TryReadTag(string line, out CellRefInfo tag)
    {
        tag = null;
        // Characters 1 to 3 being "!--" mark a comment. Its Tag is the string table entry that
        // ReadTagContent and the scanners below search for to find the comment's end.
        if (line.Length > 3 && line[1] == '!' && line[2] == '-' && line[3] == '-')
        {
            tag = new CellRefInfo
            {
                Source = TagKind.Comment,
                Tag = StringTable.GetString(-301229472)
            };
            return true;
        }
        // The name starts at index 1. A '/' there is a closing tag, which never starts a block.
        int pos = 1;
        if (pos >= line.Length || line[pos] == '/')
        {
            return false;
        }
        int start = pos;
        // The name runs over letters, digits and hyphens.
        while (pos < line.Length && (char.IsLetterOrDigit(line[pos]) || line[pos] == '-'))
        {
            pos++;
        }
        if (pos == start)
        {
            return false;
        }
        // A name that reaches the end of the line is accepted. Otherwise the next character must
        // end the name, so a name followed by, for example, '.' is rejected.
        if (pos < line.Length)
        {
            char next = line[pos];
            if (next != ' ' && next != '\t' && next != '>' && next != '/')
            {
                return false;
            }
        }
        // Lower-casing makes every comparison below case-insensitive.
        string name = line.Substring(start, pos - start).ToLower();
        TagKind? closedKind = null;
        // The length and one character only choose which string table entry to compare against.
        // The full string comparison decides the match, so a name that passes the switch but
        // differs still gives no kind.
        switch (name.Length)
        {
        case 1:
            if (name == StringTable.GetString(-301225878))
            {
                closedKind = TagKind.Paragraph;
            }
            break;
        case 2:
            // For two-character names the second character chooses the candidate. The digits 1 to
            // 6 lead to Heading.
            switch (name[1])
            {
            case '1':
                if (name == StringTable.GetString(-301240594))
                {
                    closedKind = TagKind.Heading;
                }
                break;
            case '2':
                if (name == StringTable.GetString(-301240603))
                {
                    closedKind = TagKind.Heading;
                }
                break;
            case '3':
                if (name == StringTable.GetString(-301240612))
                {
                    closedKind = TagKind.Heading;
                }
                break;
            case '4':
                if (name == StringTable.GetString(-301240629))
                {
                    closedKind = TagKind.Heading;
                }
                break;
            case '5':
                if (name == StringTable.GetString(-301240638))
                {
                    closedKind = TagKind.Heading;
                }
                break;
            case '6':
                if (name == StringTable.GetString(-301240775))
                {
                    closedKind = TagKind.Heading;
                }
                break;
            case 'd':
                if (name == StringTable.GetString(-301416365))
                {
                    closedKind = TagKind.Paragraph;
                }
                break;
            case 't':
                if (name == StringTable.GetString(-301240584))
                {
                    closedKind = TagKind.Paragraph;
                }
                break;
            case 'l':
                if (name == StringTable.GetString(-301240694))
                {
                    closedKind = TagKind.Block;
                }
                else if (name == StringTable.GetString(-301357943))
                {
                    // List kinds return at once with their own closing marker and StopAtBlankLine
                    // true.
                    tag = CreateTag(TagKind.UnorderedList, name, StringTable.GetString(-301281853), true);
                    return true;
                }
                else if (name == StringTable.GetString(-301240703))
                {
                    tag = CreateTag(TagKind.OrderedList, name, StringTable.GetString(-301281992), true);
                    return true;
                }
                break;
            case 'r':
                if (name == StringTable.GetString(-301409078))
                {
                    // LineBreak has a null closing marker, so ReadTagContent returns only the
                    // first line for it.
                    tag = CreateTag(TagKind.LineBreak, name, null, false);
                    return true;
                }
                if (name == StringTable.GetString(-301455098))
                {
                    // HorizontalRule likewise has a null closing marker and no content beyond its
                    // line.
                    tag = CreateTag(TagKind.HorizontalRule, name, null, false);
                    return true;
                }
                break;
            }
            break;
        case 3:
            switch (name[0])
            {
            case 'd':
                if (name == StringTable.GetString(-301351522))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 'i':
                if (name == StringTable.GetString(-301242108))
                {
                    // Image also has a null closing marker. WriteTag reads its attributes from the
                    // first line alone.
                    tag = CreateTag(TagKind.Image, name, null, false);
                    return true;
                }
                break;
            case 'n':
                if (name == StringTable.GetString(-301426273))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 'p':
                if (name == StringTable.GetString(-301354184))
                {
                    // StopAtBlankLine is false here, so blank lines inside the block are kept and
                    // do not end the read.
                    tag = CreateTag(TagKind.Preformatted, name, StringTable.GetString(-301282022), false);
                    return true;
                }
                break;
            }
            break;
        case 4:
            switch (name[2])
            {
            case 'a':
                if (name == StringTable.GetString(-301357924))
                {
                    // Ignored kinds still get a closing marker, so their whole content is consumed
                    // before WriteTag drops it.
                    tag = CreateTag(TagKind.Ignored, name, StringTable.GetString(-301281935), false);
                    return true;
                }
                break;
            case 'd':
                if (name == StringTable.GetString(-301426270))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 'i':
                if (name == StringTable.GetString(-301241750))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 'm':
                if (name == StringTable.GetString(-301426606))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 'r':
                if (name == StringTable.GetString(-301241845))
                {
                    closedKind = TagKind.Block;
                }
                break;
            }
            break;
        case 5:
            switch (name[1])
            {
            case 'a':
                if (name == StringTable.GetString(-301234788))
                {
                    tag = CreateTag(TagKind.Table, name, StringTable.GetString(-301281839), true);
                    return true;
                }
                break;
            case 'i':
                if (name == StringTable.GetString(-301426609))
                {
                    tag = CreateTag(TagKind.Ignored, name, StringTable.GetString(-301281940), false);
                    return true;
                }
                break;
            case 's':
                if (name == StringTable.GetString(-301242123))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 't':
                if (name == StringTable.GetString(-301208447))
                {
                    // Style content is read up to its closing marker with blank lines kept, and
                    // WriteTag then drops it.
                    tag = CreateTag(TagKind.Style, name, StringTable.GetString(-301282041), false);
                    return true;
                }
                break;
            }
            break;
        case 6:
            switch (name[1])
            {
            case 'c':
                if (name == StringTable.GetString(-301242207))
                {
                    tag = CreateTag(TagKind.Ignored, name, StringTable.GetString(-301282026), false);
                    return true;
                }
                break;
            case 'e':
                if (name == StringTable.GetString(-301241481))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 'i':
                if (name == StringTable.GetString(-301241596))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 'o':
                if (name == StringTable.GetString(-301241570))
                {
                    closedKind = TagKind.Block;
                }
                break;
            }
            break;
        case 7:
            switch (name[3])
            {
            case 'a':
                if (name == StringTable.GetString(-301241347))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 'i':
                if (name == StringTable.GetString(-301241419))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 'm':
                if (name == StringTable.GetString(-301241397))
                {
                    closedKind = TagKind.Block;
                }
                break;
            case 't':
                if (name == StringTable.GetString(-301241361))
                {
                    closedKind = TagKind.Block;
                }
                break;
            }
            break;
        case 8:
            if (name == StringTable.GetString(-301241981))
            {
                closedKind = TagKind.Block;
            }
            break;
        case 10:
            switch (name[0])
            {
            case 'b':
                if (name == StringTable.GetString(-301354075))
                {
                    tag = CreateTag(TagKind.Blockquote, name, StringTable.GetString(-301281995), true);
                    return true;
                }
                break;
            case 'f':
                if (name == StringTable.GetString(-301240652))
                {
                    closedKind = TagKind.Block;
                }
                break;
            }
            break;
        }
        // An unknown name is not treated as a block tag.
        if (closedKind == null)
        {
            return false;
        }
        // The kinds that reach this point share one rule: the closing marker is a string table
        // prefix followed by the name, and a blank line ends the read.
        tag = CreateTag(closedKind.Value, name, StringTable.GetString(-301352406) + name, true);
        if (closedKind.Value == TagKind.Heading)
        {
            // Only the length-2 branch sets Heading, and only for names whose second character is
            // a digit. For example, '3' minus '0' gives level 3.
            tag.Offset = name[1] - '0';
        }
        return true;
    }

    /// <summary>
    /// A null closing marker means the element has no content past its first line. stopAtBlankLine
    /// ends the read at a blank line even when the element never closes.
    /// </summary>
    private static CellRefInfo CreateTag(TagKind kind, string name, string closing, bool stopAtBlankLine)
    {
        return new CellRefInfo
        {
            Source = kind,
            Label = name,
            Tag = closing,
            StopAtBlankLine = stopAtBlankLine
        };
    }

    /// <summary>
    /// position indexes text just past firstLine and is advanced by MarkdownWorkbookLoader.ReadLine
    /// as lines are consumed. Returns the first line plus the following lines joined with '\n'.
    /// Reading stops when the depth returns to zero, at a blank line when StopAtBlankLine is set,
    /// or at the end of text. Example for a block element: an opening line gives depth 1; a line
    /// with one open and one close keeps it at 1; a line with one close brings it to 0, and that
    /// line is the last one included.
    /// </summary>
    internal string ReadTagContent(ref int position, string text, string firstLine, CellRefInfo tag)
    {
        if (tag.Tag == null)
        {
            return firstLine;
        }
        int depth;
        if (tag.Source == TagKind.Comment)
        {
            // The search starts at index 4, just past the opening "!--". Depth is 0 when the
            // closing marker appears on the first line and 1 otherwise. Comments do not nest, so
            // each later line either leaves the depth alone or subtracts 1.
            depth = ((firstLine.IndexOf(StringTable.GetString(-301229472), 4) >= 0) ? 0 : 1);
        }
        else
        {
            depth = HtmlToCellsConverter.CountTagDepth(firstLine, tag.Label);
        }
        // A single-line element returns only firstLine and leaves position unchanged.
        if (depth <= 0)
        {
            return firstLine;
        }
        StringBuilder stringBuilder = new StringBuilder(firstLine);
        while (position < text.Length)
        {
            string line = MarkdownWorkbookLoader.ReadLine(ref position, text);
            // The blank line has already been consumed by ReadLine, so it is dropped and not
            // handed back to the caller.
            if (tag.StopAtBlankLine && line.Trim().Length == 0)
            {
                break;
            }
            stringBuilder.Append('\n').Append(line);
            if (tag.Source == TagKind.Comment)
            {
                depth += ((line.IndexOf(StringTable.GetString(-301229472)) >= 0) ? (-1) : 0);
            }
            else
            {
                depth += HtmlToCellsConverter.CountTagDepth(line, tag.Label);
            }
            // Stopping right after the balancing line leaves every later line for the caller.
            if (depth <= 0)
            {
                break;
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns opens minus closes of the named element on one line, ignoring case. A match counts
    /// only when followed by end of line, space, tab, '&gt;' or '/', so a longer name that merely
    /// starts with name is not counted. For example, one open and two closes on a line give -1.
    /// </summary>
    private static int CountTagDepth(string line, string name)
    {
        string text = line.ToLower();
        string openTag = StringTable.GetString(-301382652) + name;
        string closeTag = StringTable.GetString(-301352406) + name;
        int depth = 0;
        int i = 0;
        while (i < text.Length)
        {
            int openIndex = text.IndexOf(openTag, i);
            int closeIndex = text.IndexOf(closeTag, i);
            if (openIndex < 0 && closeIndex < 0)
            {
                break;
            }
            // Whichever of the two markers comes first is handled. The other is found again on the
            // next pass, since the searches restart from i.
            if (closeIndex >= 0 && (openIndex < 0 || closeIndex < openIndex))
            {
                int after = closeIndex + closeTag.Length;
                if (after >= text.Length || text[after] == ' ' || text[after] == '\t' || text[after] == '>' || text[after] == '/')
                {
                    depth--;
                }
                // i moves past the match whether or not it counted, so each pass advances and the
                // loop ends.
                i = after;
            }
            else
            {
                int after = openIndex + openTag.Length;
                if (after >= text.Length || text[after] == ' ' || text[after] == '\t' || text[after] == '>' || text[after] == '/')
                {
                    depth++;
                }
                i = after;
            }
        }
        return depth;
    }

    /// <summary>
    /// Ignored, Style and Comment write nothing and leave the cursor in place. The kinds not listed
    /// here (Paragraph, Block and Blockquote) fall through to WriteBlock.
    /// </summary>
    internal void WriteTag(string html, CellRefInfo tag)
    {
        switch (tag.Source)
        {
        case TagKind.Ignored:
        case TagKind.Style:
        case TagKind.Comment:
            return;
        case TagKind.LineBreak:
        case TagKind.HorizontalRule:
            // A line break or rule leaves one empty row.
            this.loader.RowIndex++;
            return;
        case TagKind.Image:
            {
                // The image source comes from an attribute of the first tag. The row advances even
                // when no source is found, so an empty row is left.
                HtmlNode node = HtmlFontBuilder.ParseFirstTag(html);
                if (node != null)
                {
                    string source = node.GetAttribute(StringTable.GetString(-301426371));
                    if (!string.IsNullOrEmpty(source))
                    {
                        this.loader.AddImage(this.loader.RowIndex, this.loader.ColumnIndex, source);
                    }
                }
                this.loader.RowIndex++;
                return;
            }
        case TagKind.Heading:
            {
                // The heading size comes from the level in Offset. Markdown prefixes are stripped
                // before inline formatting is parsed at that size.
                string text = HtmlToCellsConverter.GetInnerContent(html, tag.Label).Trim();
                double size = MarkdownWorkbookLoader.GetHeadingSize(tag.Offset);
                text = HtmlToCellsConverter.StripMarkdownPrefixes(text);
                FontSetting[] settings = this.loader.ParseInlineFormatting(ref text, size);
                this.loader.WriteHeadingText(tag.Offset, text, settings);
                this.loader.RowIndex++;
                return;
            }
        case TagKind.Preformatted:
            {
                string text = HtmlToCellsConverter.ReadPreformattedText(html);
                this.loader.WriteParagraph(text, null);
                // WriteParagraph writes at the cursor, and this same cell is then restyled with a
                // fixed font, size 10 and wrapping. This must happen before RowIndex moves, while
                // the cursor still points at that cell.
                Cell cell = this.worksheet.Cells[this.loader.RowIndex, this.loader.ColumnIndex];
                Style style = cell.GetStyle();
                style.Font.Name = StringTable.GetString(-301281954);
                style.Font.Size = 10;
                style.IsTextWrapped = true;
                cell.SetStyle(style);
                this.loader.RowIndex++;
                return;
            }
        case TagKind.Table:
            // WriteTable leaves RowIndex on the row after the table and ColumnIndex at 0.
            this.WriteTable(html);
            return;
        case TagKind.UnorderedList:
        case TagKind.OrderedList:
            // Both list kinds start at nesting level 0. WriteList tells them apart from the tag
            // itself.
            this.WriteList(html, 0);
            return;
        }
        this.WriteBlock(html, tag);
    }

    /// <summary>
    /// Hands the element's inner content back to the loader, which parses it again as Markdown
    /// lines. Whitespace-only content writes nothing and leaves the indent untouched.
    /// </summary>
    private void WriteBlock(string html, CellRefInfo tag)
    {
        string text = HtmlToCellsConverter.GetInnerContent(html, tag.Label);
        if (text.Trim().Length == 0)
        {
            return;
        }
        this.loader.ColumnIndex = 0;
        if (tag.Source == TagKind.Blockquote)
        {
            // A blockquote raises BaseIndent for the nested parse. The finally block lowers it
            // again even if ParseLines throws, so the extra indent does not carry over to later
            // blocks.
            this.loader.BaseIndent++;
        }
        try
        {
            this.loader.ParseLines(text);
        }
        finally
        {
            if (tag.Source == TagKind.Blockquote)
            {
                this.loader.BaseIndent--;
            }
        }
    }

    /// <summary>
    /// Returns the text after the first tag's end, up to the first case-insensitive closing marker
    /// for name, or to the end when there is none. When html has no '&lt;' or the first tag never
    /// ends, the whole string is returned.
    /// </summary>
    private static string GetInnerContent(string html, string name)
    {
        int tagStart = html.IndexOf('<');
        if (tagStart < 0)
        {
            return html;
        }
        int tagEnd = HtmlFontBuilder.FindTagEnd(html, tagStart + 1);
        if (tagEnd < 0)
        {
            return html;
        }
        string text = html.Substring(tagEnd + 1);
        string closeTag = StringTable.GetString(-301352406) + name;
        int closeIndex = StringHelper.IndexOfIgnoreCase(text, closeTag);
        if (closeIndex >= 0)
        {
            text = text.Substring(0, closeIndex);
        }
        return text;
    }

    /// <summary>
    /// Encodes the string as UTF-8 and reads it back through MarkupTokenizer with the same
    /// encoding, so every character survives the round trip.
    /// </summary>
    private static MarkupTokenizer CreateTokenizer(string html)
    {
        MarkupTokenizer tokenizer = new MarkupTokenizer(new MemoryStream(Encoding.UTF8.GetBytes(html)), Encoding.UTF8);
        tokenizer.Rewind();
        return tokenizer;
    }

    /// <summary>
    /// Turns each run of spaces, tabs, CRs and LFs into one space, so "a \n\t b" becomes "a b". A
    /// leading or trailing run stays as a single space.
    /// </summary>
    private static string CollapseWhitespace(string text)
    {
        StringBuilder stringBuilder = new StringBuilder(text.Length);
        bool lastWasSpace = false;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (ch == ' ' || ch == '\t' || ch == '\r' || ch == '\n')
            {
                if (!lastWasSpace)
                {
                    stringBuilder.Append(' ');
                    lastWasSpace = true;
                }
            }
            else
            {
                stringBuilder.Append(ch);
                lastWasSpace = false;
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Collapses whitespace, decodes character entities and appends the result to target. Decoded
    /// characters get the backslash escaping of AppendEscaped, while text that was literal in the
    /// HTML keeps its characters unescaped. Null or empty text adds nothing.
    /// </summary>
    private static void AppendText(StringBuilder target, string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        text = HtmlToCellsConverter.CollapseWhitespace(text);
        StringBuilder stringBuilder = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (ch == '&')
            {
                // The semicolon is searched for within the next 34 characters, capped at the last
                // index. With i = 0 and a length of 10, the limit is 9.
                int limit = Math.Min(i + 34, text.Length - 1);
                int semicolon = -1;
                for (int j = i + 1; j <= limit; j++)
                {
                    if (text[j] == ';')
                    {
                        semicolon = j;
                        break;
                    }
                }
                // semicolon > i + 1 requires at least one character between '&' and ';', so "&;"
                // is never decoded.
                if (semicolon > i + 1)
                {
                    string entity = text.Substring(i, semicolon - i + 1);
                    string decoded = EntityDecoder.DecodeEntities(entity);
                    // The text is replaced only when decoding changed it. Otherwise the '&' is
                    // appended as is, and the scan goes on from the next character.
                    if (decoded != entity)
                    {
                        HtmlToCellsConverter.AppendEscaped(stringBuilder, decoded);
                        i = semicolon;
                        continue;
                    }
                }
            }
            stringBuilder.Append(ch);
        }
        if (stringBuilder.Length == 0)
        {
            return;
        }
        // Drops a leading space when target is empty or already ends in a space or newline, so
        // consecutive appends never give a doubled space. For example, "a " followed by " b"
        // becomes "a b".
        if (stringBuilder[0] == ' ' && (target.Length == 0 || target[target.Length - 1] == ' ' || target[target.Length - 1] == '\n'))
        {
            stringBuilder.Remove(0, 1);
        }
        target.Append(stringBuilder);
    }

    /// <summary>
    /// Puts a backslash before each listed character, so "a*b" becomes "a\*b".
    /// </summary>
    private static void AppendEscaped(StringBuilder target, string text)
    {
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (ch == '\\' || ch == '<' || ch == '*' || ch == '_' || ch == '~' || ch == '[' || ch == ']' || ch == '`')
            {
                target.Append('\\');
            }
            target.Append(ch);
        }
    }

    /// <summary>
    /// Cleans each trimmed line: empty and rule lines are dropped; a 1 to 6 hash heading prefix and
    /// any closing hash run are removed; then every leading quote marker goes, then one bullet or
    /// number marker. The remaining non-empty lines are rejoined with '\n'. "## Title ##" becomes
    /// "Title", "&gt; &gt; - item" becomes "item", and "3) x" becomes "x".
    /// </summary>
    private static string StripMarkdownPrefixes(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        // Splitting on both CR and LF turns a CRLF into an extra empty piece, which is dropped
        // below.
        string[] lines = text.Split(new char[]
        {
            '\r',
            '\n'
        });
        StringBuilder stringBuilder = new StringBuilder(text.Length);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            if (line.Length != 0 && !HtmlToCellsConverter.IsHorizontalRule(line))
            {
                int hashes = 0;
                // At most 6 hashes are counted. "####### x" stops at 6 with '#' next instead of a
                // space, so the line is kept as is.
                while (hashes < line.Length && line[hashes] == '#' && hashes < 6)
                {
                    hashes++;
                }
                if (hashes > 0 && hashes < line.Length && line[hashes] == ' ')
                {
                    line = line.Substring(hashes + 1);
                    int end = line.Length;
                    // The trailing hash run is removed only when it is the whole rest of the line
                    // or follows a space. So "## C#" keeps "C#".
                    while (end > 0 && line[end - 1] == '#')
                    {
                        end--;
                    }
                    if (end < line.Length && (end == 0 || line[end - 1] == ' '))
                    {
                        line = line.Substring(0, end).TrimEnd(Array.Empty<char>());
                    }
                }
                // Removes each leading '>' that stands alone or is followed by a space, which also
                // handles nested quotes.
                while (line.Length > 0 && line[0] == '>' && (line.Length == 1 || line[1] == ' '))
                {
                    line = line.Substring((line.Length == 1) ? 1 : 2).TrimStart(Array.Empty<char>());
                }
                // Removes one bullet of '-', '*' or '+' followed by a space. Only when there is
                // none is a numbered marker tried.
                if (line.Length >= 2 && (line[0] == '-' || line[0] == '*' || line[0] == '+') && line[1] == ' ')
                {
                    line = line.Substring(2).TrimStart(Array.Empty<char>());
                }
                else
                {
                    int digits = 0;
                    while (digits < line.Length && char.IsDigit(line[digits]))
                    {
                        digits++;
                    }
                    if (digits > 0 && digits < line.Length)
                    {
                        char marker = line[digits];
                        // A digit run followed by '.' or ')' and a space is removed, so "12. x"
                        // becomes "x". "12.x" and "2024" are left unchanged.
                        if ((marker == '.' || marker == ')') && digits + 1 < line.Length && line[digits + 1] == ' ')
                        {
                            line = line.Substring(digits + 2).TrimStart(Array.Empty<char>());
                        }
                    }
                }
                if (line.Length != 0)
                {
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append('\n');
                    }
                    stringBuilder.Append(line);
                }
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// True for 3 or more copies of one of '=', '-', '*' or '_' with nothing else. "- - -" is false
    /// because of the spaces.
    /// </summary>
    private static bool IsHorizontalRule(string line)
    {
        if (line.Length < 3)
        {
            return false;
        }
        char first = line[0];
        if (first != '=' && first != '-' && first != '*' && first != '_')
        {
            return false;
        }
        for (int i = 1; i < line.Length; i++)
        {
            if (line[i] != first)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Keeps only text tokens, with entities decoded and whitespace left as it is. Element tags are
    /// consumed and add nothing, and comments and CDATA are skipped. Only CR and LF are trimmed
    /// from the ends, so leading spaces on the first line stay.
    /// </summary>
    private static string ReadPreformattedText(string html)
    {
        MarkupTokenizer tokenizer = HtmlToCellsConverter.CreateTokenizer(html);
        HtmlNode node = new HtmlNode();
        StringBuilder stringBuilder = new StringBuilder();
        bool reading = true;
        while (reading)
        {
            switch (tokenizer.ReadNodeType())
            {
            case TokenKind3.EndOfStream:
                reading = false;
                break;
            case TokenKind3.Comment:
                tokenizer.SkipComment();
                break;
            case TokenKind3.CData:
                tokenizer.SkipCdata();
                break;
            case TokenKind3.Text:
            {
                string text = tokenizer.ReadText(false);
                if (text != null)
                {
                    stringBuilder.Append(EntityDecoder.DecodeEntities(text));
                }
                break;
            }
            case TokenKind3.Element:
                // The element is read so the tokenizer moves past it. Its returned node is reused
                // for the next element.
                node = tokenizer.ReadElement(node, true);
                break;
            case TokenKind3.EndElement:
                break;
            }
        }
        return stringBuilder.ToString().Trim(new char[]
        {
            '\r',
            '\n'
        });
    }

    /// <summary>
    /// html starts with a list's opening tag, and level is the nesting depth, 0 at the top. The
    /// text between item tags is collected and each item is written through WriteListItem. A nested
    /// list is measured with FindListEnd and written recursively at level + 1.
    /// </summary>
    private void WriteList(string html, int level)
    {
        // Starting at 1 assumes html[0] opens the list tag.
        int tagEnd = HtmlFontBuilder.FindTagEnd(html, 1);
        if (tagEnd < 0)
        {
            return;
        }
        HtmlNode listNode = HtmlFontBuilder.ParseTag(html.Substring(0, tagEnd + 1));
        if (listNode == null)
        {
            return;
        }
        bool ordered = listNode.Kind == ElementKind.Ol;
        int counter = 0;
        if (ordered)
        {
            // With a start attribute of 5, counter becomes 4, so the first item is numbered 5. A
            // start that is missing or below 1 leaves numbering at 1.
            string startText = listNode.GetAttribute(StringTable.GetString(-301266941));
            if (!string.IsNullOrEmpty(startText))
            {
                int start = NumberFormatter.ParseInt(startText);
                if (start > 0)
                {
                    counter = start - 1;
                }
            }
        }
        int pos = tagEnd + 1;
        StringBuilder item = null;
        int itemNumber = 0;
        while (pos < html.Length)
        {
            int tagStart = html.IndexOf('<', pos);
            if (tagStart < 0)
            {
                // Trailing text is kept only when an item is open.
                if (item == null)
                {
                    break;
                }
                HtmlToCellsConverter.AppendText(item, html.Substring(pos));
                break;
            }
            // Text between tags goes only into an open item. Text outside any item is dropped.
            if (item != null && tagStart > pos)
            {
                HtmlToCellsConverter.AppendText(item, html.Substring(pos, tagStart - pos));
            }
            // Comments are skipped. A comment that never closes ends the scan.
            if (tagStart + 3 < html.Length && html[tagStart + 1] == '!' && html[tagStart + 2] == '-' && html[tagStart + 3] == '-')
            {
                int commentEnd = html.IndexOf(StringTable.GetString(-301229472), tagStart + 4);
                pos = ((commentEnd < 0) ? html.Length : (commentEnd + 3));
                continue;
            }
            tagEnd = HtmlFontBuilder.FindTagEnd(html, tagStart + 1);
            if (tagEnd < 0)
            {
                break;
            }
            string tagText = html.Substring(tagStart, tagEnd - tagStart + 1);
            pos = tagEnd + 1;
            HtmlNode node = HtmlFontBuilder.ParseTag(tagText);
            // A tag ParseTag cannot read stays in the item as literal text.
            if (node == null)
            {
                if (item != null)
                {
                    item.Append(tagText);
                }
                continue;
            }
            switch (node.Kind)
            {
            case ElementKind.Li:
                if (node.TagType == ContentKind2.StartTag)
                {
                    // A new item start flushes the previous item even when it had no end tag.
                    if (item != null)
                    {
                        this.WriteListItem(item, ordered, itemNumber, level);
                    }
                    // The counter goes up for every item start, in unordered lists too, but
                    // WriteListItem only shows it when ordered.
                    counter++;
                    itemNumber = counter;
                    item = new StringBuilder();
                    continue;
                }
                if (node.TagType == ContentKind2.EndTag && item != null)
                {
                    this.WriteListItem(item, ordered, itemNumber, level);
                    item = null;
                }
                continue;
            case ElementKind.Ol:
            case ElementKind.Ul:
                if (node.TagType == ContentKind2.StartTag)
                {
                    // The open parent item is written first, so its row comes before the rows of
                    // its nested list.
                    if (item != null)
                    {
                        this.WriteListItem(item, ordered, itemNumber, level);
                        item = null;
                    }
                    int listEnd = HtmlToCellsConverter.FindListEnd(html, tagStart);
                    if (listEnd < 0)
                    {
                        // When the nested list never balances, the rest of html goes to it and
                        // this list ends.
                        this.WriteList(html.Substring(tagStart), level + 1);
                        return;
                    }
                    this.WriteList(html.Substring(tagStart, listEnd - tagStart), level + 1);
                    // pos jumps past the nested list so its tags are not scanned again here.
                    pos = listEnd;
                    continue;
                }
                // Any list end tag at this level ends the list, after flushing the open item.
                if (node.TagType == ContentKind2.EndTag)
                {
                    if (item != null)
                    {
                        this.WriteListItem(item, ordered, itemNumber, level);
                    }
                    return;
                }
                continue;
            }
            if (item != null)
            {
                // Block elements become a single line break in the item. Other tags stay in the
                // text and go to ParseInlineFormatting with it.
                if (HtmlToCellsConverter.IsBlockElement(node.Kind))
                {
                    if (item.Length > 0 && item[item.Length - 1] != '\n')
                    {
                        item.Append('\n');
                    }
                }
                else
                {
                    item.Append(tagText);
                }
            }
        }
        // A list with no closing tag still writes its last item.
        if (item != null)
        {
            this.WriteListItem(item, ordered, itemNumber, level);
        }
    }

    /// <summary>
    /// start is the '&lt;' of a list opening tag. Nested opens and closes of either list kind are
    /// counted, and the index just past the close that brings the depth back to 0 is returned.
    /// Returns -1 when the lists never balance or when a comment or tag never ends.
    /// </summary>
    private static int FindListEnd(string html, int start)
    {
        int depth = 0;
        int pos = start;
        while (pos < html.Length)
        {
            int tagStart = html.IndexOf('<', pos);
            if (tagStart < 0)
            {
                return -1;
            }
            if (tagStart + 3 < html.Length && html[tagStart + 1] == '!' && html[tagStart + 2] == '-' && html[tagStart + 3] == '-')
            {
                int commentEnd = html.IndexOf(StringTable.GetString(-301229472), tagStart + 4);
                if (commentEnd < 0)
                {
                    return -1;
                }
                pos = commentEnd + 3;
            }
            else
            {
                int tagEnd = HtmlFontBuilder.FindTagEnd(html, tagStart + 1);
                if (tagEnd < 0)
                {
                    return -1;
                }
                int nameStart = tagStart + 1;
                // Only letters are read into the name here, so a '/' right after '<' marks a
                // closing tag.
                bool isClosing = nameStart < html.Length && html[nameStart] == '/';
                if (isClosing)
                {
                    nameStart++;
                }
                int nameEnd = nameStart;
                while (nameEnd < html.Length && char.IsLetter(html[nameEnd]))
                {
                    nameEnd++;
                }
                string name = html.Substring(nameStart, nameEnd - nameStart).ToLower();
                if (name == StringTable.GetString(-301357943) || name == StringTable.GetString(-301240703))
                {
                    // A list opening tag whose last character before the end is '/' is not
                    // counted.
                    if (isClosing || html[tagEnd - 1] != '/')
                    {
                        depth += (isClosing ? (-1) : 1);
                        if (depth == 0)
                        {
                            return tagEnd + 1;
                        }
                    }
                }
                pos = tagEnd + 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// The item text is stripped of Markdown prefixes and trimmed, then given a prefix: the number
    /// plus a string table suffix when ordered, or one of two string table markers depending on
    /// whether level is above 0. The item is written at column 0 with IndentLevel set to BaseIndent
    /// + level + 1, so BaseIndent 1 at level 0 gives 2. Inline formatting is parsed at size 10, and
    /// null is passed when there are no settings.
    /// </summary>
    private void WriteListItem(StringBuilder item, bool ordered, int number, int level)
    {
        string text = HtmlToCellsConverter.StripMarkdownPrefixes(item.ToString()).Trim();
        text = ((ordered ? (number.ToString() + StringTable.GetString(-301374024)) : ((level > 0) ? StringTable.GetString(-301281980) : StringTable.GetString(-301281969)))) + text;
        this.loader.ColumnIndex = 0;
        this.loader.IndentLevel = this.loader.BaseIndent + level + 1;
        FontSetting[] settings = this.loader.ParseInlineFormatting(ref text, 10.0);
        this.loader.WriteParagraph(text, (settings.Length != 0) ? settings : null);
        this.loader.RowIndex++;
        // Restoring IndentLevel to BaseIndent keeps the list indent from reaching later writers.
        this.loader.IndentLevel = this.loader.BaseIndent;
    }

    /// <summary>
    /// Walks the tags of one table and writes each cell at the row and column it lands on. Only row
    /// and cell tags at depth 1 count, so a nested table's tags are skipped while its text, if
    /// inside a cell, joins the outer cell. A cell's text is written when the next cell or row
    /// starts, when its end tag comes, or at the end of the input.
    /// </summary>
    private void WriteTable(string html)
    {
        // The table starts at the current RowIndex and always at column 0.
        int row = this.loader.RowIndex;
        int column = 0;
        int depth = 0;
        bool inCell = false;
        bool isHeader = false;
        int colSpan = 1;
        int rowSpan = 1;
        string align = null;
        string cssText = null;
        StringBuilder text = new StringBuilder();
        // Maps a column index to the number of rows, counting the current one, that a row span
        // still covers. New cells skip these columns.
        Hashtable spans = new Hashtable();
        int pos = 0;
        while (pos < html.Length)
        {
            int tagStart = html.IndexOf('<', pos);
            if (tagStart < 0)
            {
                if (!inCell)
                {
                    break;
                }
                HtmlToCellsConverter.AppendText(text, html.Substring(pos));
                break;
            }
            if (inCell && tagStart > pos)
            {
                HtmlToCellsConverter.AppendText(text, html.Substring(pos, tagStart - pos));
            }
            if (tagStart + 3 < html.Length && html[tagStart + 1] == '!' && html[tagStart + 2] == '-' && html[tagStart + 3] == '-')
            {
                int commentEnd = html.IndexOf(StringTable.GetString(-301229472), tagStart + 4);
                pos = ((commentEnd < 0) ? html.Length : (commentEnd + 3));
                continue;
            }
            int tagEnd = HtmlFontBuilder.FindTagEnd(html, tagStart + 1);
            if (tagEnd < 0)
            {
                break;
            }
            string tagText = html.Substring(tagStart, tagEnd - tagStart + 1);
            pos = tagEnd + 1;
            HtmlNode node = HtmlFontBuilder.ParseTag(tagText);
            if (node == null)
            {
                if (inCell)
                {
                    text.Append(tagText);
                }
                continue;
            }
            ElementKind kind = node.Kind;
            // These tags have no effect. Text between them is kept only when it falls inside a
            // cell.
            if (kind == ElementKind.Caption || kind == ElementKind.Col || kind == ElementKind.Colgroup)
            {
                continue;
            }
            switch (kind)
            {
            case ElementKind.Tbody:
            case ElementKind.Tfoot:
            case ElementKind.Thead:
                continue;
            case ElementKind.Table:
                if (node.TagType == ContentKind2.StartTag)
                {
                    depth++;
                    continue;
                }
                // The end of the outermost table moves pos to the end, which stops the scan.
                if (node.TagType == ContentKind2.EndTag && depth > 0)
                {
                    depth--;
                    if (depth == 0)
                    {
                        pos = html.Length;
                    }
                }
                continue;
            case ElementKind.Tr:
                // Rows of nested tables are ignored.
                if (depth != 1)
                {
                    continue;
                }
                if (node.TagType == ContentKind2.StartTag)
                {
                    if (inCell)
                    {
                        this.WriteTableCell(row, column, rowSpan, colSpan, isHeader, align, cssText, text.ToString(), spans);
                        column += colSpan;
                        inCell = false;
                    }
                    // A row start with column above 0 means the previous row had no end tag, so
                    // the row moves on here. After a proper row end, column is already 0 and no
                    // extra row is added.
                    if (column > 0)
                    {
                        row++;
                    }
                    column = 0;
                    // Each row start counts every active span down by one. A rowspan of 3 recorded
                    // on row r gives 2 at row r + 1 and 1 at row r + 2, where the column is still
                    // skipped, and is removed at row r + 3.
                    HtmlToCellsConverter.AdvanceRowSpans(spans);
                    continue;
                }
                if (node.TagType == ContentKind2.EndTag)
                {
                    if (inCell)
                    {
                        this.WriteTableCell(row, column, rowSpan, colSpan, isHeader, align, cssText, text.ToString(), spans);
                        column += colSpan;
                        inCell = false;
                    }
                    // Every row end advances the row, so an empty row still leaves an empty
                    // worksheet row.
                    row++;
                    column = 0;
                }
                continue;
            case ElementKind.Td:
            case ElementKind.Th:
                if (depth != 1)
                {
                    continue;
                }
                if (node.TagType == ContentKind2.StartTag)
                {
                    // A cell start while a cell is still open writes the open cell first, which
                    // covers a missing cell end tag.
                    if (inCell)
                    {
                        this.WriteTableCell(row, column, rowSpan, colSpan, isHeader, align, cssText, text.ToString(), spans);
                        column += colSpan;
                    }
                    // Columns still covered by a rowspan from an earlier row are skipped.
                    while (spans.ContainsKey(column))
                    {
                        column++;
                    }
                    inCell = true;
                    isHeader = (node.Kind == ElementKind.Th);
                    // Colspan and rowspan are clipped to the columns and rows left before the
                    // workbook's limits. Values that are missing or not numeric become 1.
                    colSpan = HtmlToCellsConverter.LimitSpan(HtmlToCellsConverter.ParseSpan(node.GetAttribute(StringTable.GetString(-301255116))), column, this.worksheet.Workbook.Settings.MaxColumn);
                    rowSpan = HtmlToCellsConverter.LimitSpan(HtmlToCellsConverter.ParseSpan(node.GetAttribute(StringTable.GetString(-301255130))), row, this.worksheet.Workbook.Settings.MaxRow);
                    align = node.GetAttribute(StringTable.GetString(-301254737));
                    cssText = node.InlineStyle;
                    // Clears the text buffer so this cell starts empty.
                    text.Length = 0;
                    continue;
                }
                if (node.TagType == ContentKind2.EndTag && inCell)
                {
                    this.WriteTableCell(row, column, rowSpan, colSpan, isHeader, align, cssText, text.ToString(), spans);
                    column += colSpan;
                    inCell = false;
                }
                continue;
            }
            if (inCell)
            {
                // Inside a cell, block elements become one line break, while other tags stay in
                // the text.
                if (HtmlToCellsConverter.IsBlockElement(node.Kind))
                {
                    if (text.Length > 0 && text[text.Length - 1] != '\n')
                    {
                        text.Append('\n');
                    }
                }
                else
                {
                    text.Append(tagText);
                }
            }
        }
        // A cell still open at the end of the input is written.
        if (inCell)
        {
            this.WriteTableCell(row, column, rowSpan, colSpan, isHeader, align, cssText, text.ToString(), spans);
        }
        // row now points at the row after the last one that ended, which is where the next block
        // goes.
        this.loader.RowIndex = row;
        this.loader.ColumnIndex = 0;
    }

    private static bool IsBlockElement(ElementKind kind)
    {
        switch (kind)
        {
        case ElementKind.Br:
        case ElementKind.Hr:
        case ElementKind.Div:
        case ElementKind.H1:
        case ElementKind.H2:
        case ElementKind.H3:
        case ElementKind.H4:
        case ElementKind.H5:
        case ElementKind.H6:
        case ElementKind.Li:
        case ElementKind.Ol:
        case ElementKind.P:
        case ElementKind.Ul:
            return true;
        default:
            return false;
        }
    }

    /// <summary>
    /// Records the spans, merges the covered range, then writes the text through the loader at the
    /// top-left cell. Bold for header cells, inline CSS and the align attribute are applied to that
    /// same cell. align is applied after the CSS, so it overrides a horizontal alignment the CSS
    /// set.
    /// </summary>
    private void WriteTableCell(int row, int column, int rowSpan, int colSpan, bool isHeader, string align, string cssText, string content, Hashtable spans)
    {
        if (rowSpan > 1)
        {
            for (int i = 0; i < colSpan; i++)
            {
                // Every column covered by the span records rowSpan, so following rows skip
                // them. For example, rowspan 3 by colspan 2 marks two columns with 3.
                spans[column + i] = rowSpan;
            }
        }
        // Cells are merged only when they span more than one row or column.
        if (colSpan > 1 || rowSpan > 1)
        {
            this.worksheet.Cells.Merge(row, column, rowSpan, colSpan);
        }
        this.loader.RowIndex = row;
        this.loader.ColumnIndex = column;
        string text = HtmlToCellsConverter.StripMarkdownPrefixes(content).Trim();
        FontSetting[] settings = this.loader.ParseInlineFormatting(ref text, 10.0);
        if (text.IndexOf('\n') >= 0)
        {
            // WrapNext is set before WriteParagraph whenever the content has more than one line.
            this.loader.WrapNext = true;
        }
        this.loader.WriteParagraph(text, (settings.Length != 0) ? settings : null);
        if (isHeader || align != null || cssText != null)
        {
            Cell cell = this.worksheet.Cells[row, column];
            Style style = cell.GetStyle();
            if (isHeader)
            {
                style.Font.IsBold = true;
            }
            if (cssText != null)
            {
                HtmlToCellsConverter.ApplyCssStyle(cssText, style);
            }
            if (align != null)
            {
                HtmlToCellsConverter.ApplyHorizontalAlignment(align, style);
            }
            cell.SetStyle(style);
        }
    }

    /// <summary>
    /// Counts every recorded span down by one and removes those that reach 0. The keys are copied
    /// into an ArrayList first, because a Hashtable cannot be changed while its Keys are being
    /// enumerated.
    /// </summary>
    private static void AdvanceRowSpans(Hashtable spans)
    {
        if (spans.Count == 0)
        {
            return;
        }
        foreach (int column in new ArrayList(spans.Keys))
        {
            int remaining = (int)spans[column] - 1;
            if (remaining <= 0)
            {
                spans.Remove(column);
            }
            else
            {
                spans[column] = remaining;
            }
        }
    }

    /// <summary>
    /// available is the number of indexes from start up to maxIndex inclusive. With maxIndex 16383
    /// and start 16380, available is 4, so a span of 10 becomes 4. When start is past maxIndex the
    /// result is 1.
    /// </summary>
    private static int LimitSpan(int span, int start, int maxIndex)
    {
        int available = maxIndex - start + 1;
        if (span > available)
        {
            return Math.Max(1, available);
        }
        return span;
    }

    /// <summary>
    /// Null or non-numeric text gives a span of 1.
    /// </summary>
    private static int ParseSpan(string text)
    {
        if (text != null && DoubleFormatter.IsNumeric(text))
        {
            return NumberFormatter.ParseInt(text);
        }
        return 1;
    }

    /// <summary>
    /// Parses the inline style and handles three declaration names itself: one sets a solid fill
    /// color, one sets horizontal alignment, and one sets a script or vertical alignment. Every
    /// other declaration goes to StyleApplier2.ApplyDeclaration with one AlignmentRule shared
    /// across the loop. Names are trimmed and lower-cased before they are compared.
    /// </summary>
    private static void ApplyCssStyle(string cssText, Style style)
    {
        SettingsParser parser = new SettingsParser();
        parser.SetSourceText(cssText);
        AlignmentRule rule = new AlignmentRule(null);
        foreach (CssDeclaration declaration in parser.ParseAll())
        {
            string name = declaration.GetName().Trim().ToLower();
            string value = declaration.GetValue().Trim();
            if (name == StringTable.GetString(-301351662))
            {
                style.ForegroundColor = StyleParser.ParseColor(value);
                style.Pattern = BackgroundType.Solid;
            }
            else if (name == StringTable.GetString(-301256264))
            {
                HtmlToCellsConverter.ApplyHorizontalAlignment(value, style);
            }
            else if (name == StringTable.GetString(-301351458))
            {
                // The value is tried as a script setting on the font first. Vertical alignment is
                // set only when that does not apply.
                if (!StyleApplier2.TryApplyScript(value.ToLower(), style.Font))
                {
                    HtmlToCellsConverter.ApplyVerticalAlignment(value, style);
                }
            }
            else
            {
                StyleApplier2.ApplyDeclaration(declaration, name, style, rule);
            }
        }
    }

    /// <summary>
    /// Compares the trimmed value without regard to case. Values it does not recognize leave the
    /// alignment unchanged.
    /// </summary>
    private static void ApplyHorizontalAlignment(string text, Style style)
    {
        string value = text.Trim().ToLower();
        if (value == StringTable.GetString(-301364575))
        {
            style.HorizontalAlignment = TextAlignmentType.Left;
        }
        else if (value == StringTable.GetString(-301417452))
        {
            style.HorizontalAlignment = TextAlignmentType.Center;
        }
        else if (value == StringTable.GetString(-301364588))
        {
            style.HorizontalAlignment = TextAlignmentType.Right;
        }
        else if (value == StringTable.GetString(-301253104))
        {
            style.HorizontalAlignment = TextAlignmentType.Justify;
        }
    }

    /// <summary>
    /// Values it does not recognize leave the alignment unchanged. Two values map to Center, and
    /// one of them is the same entry that ApplyHorizontalAlignment maps to Center.
    /// </summary>
    private static void ApplyVerticalAlignment(string text, Style style)
    {
        string value = text.Trim().ToLower();
        if (value == StringTable.GetString(-301364578))
        {
            style.VerticalAlignment = TextAlignmentType.Top;
        }
        else if (value == StringTable.GetString(-301253055) || value == StringTable.GetString(-301417452))
        {
            style.VerticalAlignment = TextAlignmentType.Center;
        }
        else if (value == StringTable.GetString(-301364608))
        {
            style.VerticalAlignment = TextAlignmentType.Bottom;
        }
    }
}
