/*
 * Renders a document tree as Markdown text into a caller-supplied buffer, acting as the visitor
 * that each node calls back through its Accept method. Container handlers (headings, table cells,
 * shapes) forward to their children, and text-bearing nodes end in ProcessInlineText, which wraps
 * the text in strikeout, emphasis and superscript/subscript markers taken from the node's owning
 * FontStyleState. Tables are written either as pipe rows or as lines of decoded markup strings,
 * chosen by an option. The emphasis character is fixed once at construction, and disposing the
 * writer closes the shared buffer.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

internal sealed class MarkdownWriter : IMarkdownRenderer, IVisitor8, IEventSink2, IDisposable
{
    private bool disposed = false;
    private readonly MarkdownSaveOptions _options;
    private readonly INameResolver _resolver;
    private readonly ITextBuffer _buffer;
    /// <summary>
    /// Set once in the constructor from the options, so a later change to EmphasisStyle has no
    /// effect on this writer.
    /// </summary>
    private readonly char _emphasisChar;

    public MarkdownWriter(MarkdownSaveOptions options, INameResolver resolver, ITextBuffer buffer)
    {
        _options = options;
        _resolver = resolver;
        _buffer = buffer;
        _emphasisChar = GetEmphasisChar();
    }

    /// <summary>
    /// Called from the constructor, so an EmphasisStyle other than Asterisk or Underscore makes
    /// construction throw an ArgumentException naming "options".
    /// </summary>
    private char GetEmphasisChar()
    {
        switch (_options.EmphasisStyle)
        {
            case EmphasisStyle.Asterisk: return '*';
            case EmphasisStyle.Underscore: return '_';
            default: throw new ArgumentException(string.Format(StringDecoder2.GetString(1580942444), _options.EmphasisStyle), "options");
        }
    }

    /// <summary>
    /// When both name and URL are empty, only a single decoded string is written and no link markup
    /// is produced.
    /// </summary>
    public void VisitHyperlink(HyperlinkNode o)
    {
        if (string.IsNullOrEmpty(o.GetName()) && string.IsNullOrEmpty(o.GetUrl()))
        {
            _buffer.Write(StringDecoder2.GetString(1580706615));
            return;
        }
        string markupText = _resolver.Resolve(o.GetName());
        // A space is written before the link when the following named node's text does not end
        // with a space.
        if (o.GetNext() != null && o.GetNext() is INamedNode)
        {
            INamedNode nextNode = o.GetNext() as INamedNode;
            if (!IsEndWith(nextNode.GetName(), ' '))
            {
                _buffer.Write(' ');
            }
        }
        _buffer.Write(StringDecoder2.GetString(1580709942));
        ProcessInlineText(o, markupText.Trim());
        _buffer.Write(string.Format(StringDecoder2.GetString(1580943170), o.GetUrl()));
        // A trailing space is added when the preceding named node's text does not start with a
        // space; IsEndWithBlank tests the first character.
        if (o.GetPrevious() != null && o.GetPrevious() is INamedNode)
        {
            INamedNode previousNode = o.GetPrevious() as INamedNode;
            if (!IsEndWithBlank(previousNode.GetName(), ' '))
            {
                _buffer.Write(' ');
            }
        }
    }
    /// <summary>
    /// False for an empty string, because Length - 1 is then -1.
    /// </summary>
    private bool IsEndWith(string str, char a)
    {
        return str.Length - 1 >= 0 && str[str.Length - 1] == a;
    }
    /// <summary>
    /// Returns true only when the first character of value equals blank; empty input gives false.
    /// </summary>
    private bool IsEndWithBlank(string value, char blank)
    {
        return value.Length == 0 ? false : value[0] == blank;
    }
    public void VisitAutoLink(VisitableNode o)
    {
        string text = o.GetName();
        // The option prefix is split off only for text that is neither superscript nor subscript.
        if (!(o.GetOwner().GetSuperscript() || o.GetOwner().GetSubscript()) && ArgumentScanner.HasOptionPrefix(o.GetName()))
        {
            text = WrapTextIntoHtmlTag(o);
        }
        string markupText = _resolver.Resolve(text);
        ProcessInlineText(o, markupText);
    }

    /// <summary>
    /// The prefix is written straight to the buffer and the remainder is returned. Splitting
    /// happens only when there is no next node or the next VisitableNode's name ends with
    /// "&lt;sup&gt;"; in every other case nothing is written and an empty string is returned.
    /// </summary>
    private string WrapTextIntoHtmlTag(VisitableNode o)
    {
        string nText = string.Empty;
        string nTag = string.Empty;
        if (o.GetNext() == null)
        {
            nTag = ExtractNumbericText(o.GetName(), out nText);
        }
        else if (o.GetNext() is VisitableNode && ((VisitableNode)o.GetNext()).GetName().EndsWith("<sup>"))
        {
            nTag = ExtractNumbericText(o.GetName(), out nText);
        }

        if (nTag != string.Empty)
        {
            _buffer.Write(nTag);
        }

        return nText;
    }

    /// <summary>
    /// Chooses the table layout from the UseImageHtmlTag option.
    /// </summary>
    public void VisitTable(ColumnGrid o)
    {
        if (_options.UseImageHtmlTag)
        {
            ProcessImageWithHtmlTag(o);
            return;
        }
        ProcessImageWithMarkdownSyntax(o);
    }

    public void VisitRawText(TreeNode14 o)
    {
        _buffer.Write(o.Label());
    }

    /// <summary>
    /// The first row becomes the header, followed by a separator row with one run of dashes per
    /// column taken from GetFirstRowWidths, then each remaining row. For example, widths [3, 5]
    /// give "| --- | ----- |". The width list is indexed by the first row's cell count, so it needs
    /// at least that many entries. A grid with no rows writes only the leading line break.
    /// </summary>
    private void ProcessImageWithMarkdownSyntax(ColumnGrid o)
    {
        _buffer.WriteLineBreak();
        if (o.GetRows().Count == 0)
        {
            return;
        }
        foreach (ColumnGrid.Cell2 data in o.GetRows()[0].GetCells())
        {
            _buffer.Write('|');
            _buffer.Write(' ');
            data.Accept(this);
            _buffer.Write(' ');
        }
        _buffer.Write('|');
        _buffer.WriteLineBreak();
        List<int> maxColumnWidth = o.GetFirstRowWidths();
        int columnCount = o.GetRows()[0].GetCells().Count;
        for (int i = 0; i < columnCount; ++i)
        {
            _buffer.Write('|');
            _buffer.Write(' ');
            for (int j = 0; j < maxColumnWidth[i]; ++j)
            {
                _buffer.Write('-');
            }
            _buffer.Write(' ');
        }
        _buffer.Write('|');
        _buffer.WriteLineBreak();
        for (int i = 1; i < o.GetRows().Count; i++)
        {
            foreach (ColumnGrid.Cell2 data in o.GetRows()[i].GetCells())
            {
                _buffer.Write('|');
                _buffer.Write(' ');
                data.Accept(this);
                _buffer.Write(' ');
            }
            _buffer.Write('|');
            _buffer.WriteLineBreak();
        }
        _buffer.WriteLineBreak();
    }

    /// <summary>
    /// Writes a row-opening line, then each cell wrapped between its own opening and closing lines,
    /// then a row-closing line. Header cells (row 0) and body cells use different wrapper strings.
    /// </summary>
    private void ProcessImageWithHtmlTag(ColumnGrid o)
    {
        _buffer.WriteLineBreak();
        if (o.GetRows().Count == 0)
        {
            return;
        }
        _buffer.WriteLine(StringDecoder2.GetString(1580943185));
        _buffer.WriteLine(StringDecoder2.GetString(1580694000));
        foreach (ColumnGrid.Cell2 data in o.GetRows()[0].GetCells())
        {
            _buffer.WriteLine(StringDecoder2.GetString(1580943207));
            data.Accept(this);
            _buffer.WriteLine(StringDecoder2.GetString(1580943224));
        }
        _buffer.WriteLine(StringDecoder2.GetString(1580693893));

        for (int i = 1; i < o.GetRows().Count; i++)
        {
            ColumnGrid.Row2 row = o.GetRows()[i];
            _buffer.WriteLine(StringDecoder2.GetString(1580694000));
            foreach (ColumnGrid.Cell2 data in row.GetCells())
            {
                _buffer.WriteLine(StringDecoder2.GetString(1580693581));
                data.Accept(this);
                _buffer.WriteLine(StringDecoder2.GetString(1580693574));
            }
            _buffer.WriteLine(StringDecoder2.GetString(1580693893));
        }

        _buffer.WriteLineBreak();
    }

    public void Accept(ColumnGrid.Cell2 o)
    {
        foreach (ILinkedNode item in o.GetItems())
        {
            item.Accept(this);
        }
    }

    /// <summary>
    /// The heading level is clamped to 1 through 6, so an index of 0 writes one marker and an index
    /// of 9 writes six.
    /// </summary>
    public void Accept(OutlineItem o)
    {
        int level;
        if (o.GetIndex() < 1)
        {
            level = 1;
        }
        else if (o.GetIndex() > 6)
        {
            level = 6;
        }
        else
        {
            level = o.GetIndex();
        }
        _buffer.WriteLineBreak();
        // Index values above 2 always take this branch, even in underline style, because
        // underlining only distinguishes levels 1 and 2.
        if (_options.HeadingStyle == HeadingStyle.Atx || o.GetIndex() > 2)
        {
            for (int i = 0; i < level; i++)
            {
                _buffer.Write(StringDecoder2.GetString(1580711850));
            }
            _buffer.Write(StringDecoder2.GetString(1580706615));
            foreach (ILinkedNode item in o.GetItems())
            {
                item.Accept(this);
            }
        }
        else
        {
            // In underline style an index of 1 underlines with '=' and any other index (2, or a
            // value below 1) uses '-'.
            char underlineChar = o.GetIndex() == 1 ? '=' : '-';
            // The column is marked before the children are written, so GetMarkedWidth gives the
            // width of the heading text and the underline matches it.
            _buffer.MarkColumn();
            foreach (ILinkedNode item in o.GetItems())
            {
                item.Accept(this);
            }
            string underline = new string(underlineChar, _buffer.GetMarkedWidth());
            _buffer.WriteLine(underline);
        }
        _buffer.WriteLineBreak();
    }

    public void Accept(EmptyShape2 o)
    {
        _buffer.WriteLineBreak();
        foreach (ILinkedNode item in o.GetItems())
        {
            item.Accept(this);
        }
        _buffer.WriteLineBreak();
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Closes the buffer the first time only; the disposed flag turns repeated calls into no-ops.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!disposed)
        {
            _buffer.Close();
            disposed = true;
        }
    }
    /// <summary>
    /// Output order is: leading whitespace, "~~" for strikeout, the emphasis characters, the
    /// superscript/subscript opener, the trimmed text, then the same markers in reverse and finally
    /// any trailing caret run. For example, bold plus strikeout on "x" with Asterisk style gives
    /// "~~**x**~~".
    /// </summary>
    private void ProcessInlineText(INamedNode fragment, string markupText)
    {
        FontStyleState textState = fragment.GetOwner();
        int sub = 0;

        // Equality tests, so a style carrying any further flag besides Bold and Italic gets no
        // emphasis characters.
        if (textState.GetStyle() == FontStyles.Italic)
        {
            sub = 1;
        }
        else if (textState.GetStyle() == FontStyles.Bold)
        {
            sub = 2;
        }
        else if (textState.GetStyle() == (FontStyles.Bold | FontStyles.Italic))
        {
            sub = 3;
        }

        int leadingSpaceCount;
        int i;
        int j;
        // The original leading whitespace is counted and written as plain spaces outside the
        // markers, because the text itself is written trimmed.
        if (markupText.StartsWith(StringDecoder2.GetString(1580706615)))
        {
            leadingSpaceCount = GetLeadingBlankCount(markupText);
            for (i = 0; i < leadingSpaceCount; ++i)
            {
                _buffer.Write(' ');
            }
        }
        if (textState.GetStrikeOut())
        {
            _buffer.Write('~');
            _buffer.Write('~');
        }
        for (j = 0; j < sub; j++)
        {
            _buffer.Write(_emphasisChar);
        }
        WriteHtmlTagSuperscriptOrSubscript(fragment);
        _buffer.Write(markupText.Trim());
        WriteHtmlTagSuperscriptOrSubscriptClosed(fragment);

        for (int k = 0; k < sub; k++)
        {
            _buffer.Write(_emphasisChar);
        }
        if (textState.GetStrikeOut())
        {
            _buffer.Write('~');
            _buffer.Write('~');
        }
        string str;
        // Because the text was trimmed, the trailing caret characters are written again after the
        // closing markers so they sit outside the emphasis.
        if (ContentEndsWithCaret(markupText, out str))
        {
            _buffer.Write(str);
        }
    }
    /// <summary>
    /// The opening marker is written only when conversion is enabled and the fragment is
    /// superscript or subscript. It also requires either no next node or a next named node without
    /// the same style. A next node that is not an INamedNode suppresses the marker.
    /// </summary>
    private void WriteHtmlTagSuperscriptOrSubscript(INamedNode htmlFragment)
    {
        if (!_options.SubscriptAndSuperscriptConversion)
        {
            return;
        }
        if (!htmlFragment.GetOwner().GetSubscript() && !htmlFragment.GetOwner().GetSuperscript())
        {
            return;
        }

        bool isSuperscript = htmlFragment.GetOwner().GetSuperscript();
        bool findTag = false;
        if (htmlFragment.GetNext() == null)
        {
            findTag = true;
        }
        else if (htmlFragment.GetNext() is INamedNode)
        {
            FontStyleState neighbourStyle = ((INamedNode)htmlFragment.GetNext()).GetOwner();
            if (isSuperscript)
            {
                findTag = !neighbourStyle.GetSuperscript();
            }
            else
            {
                findTag = !neighbourStyle.GetSubscript();
            }
        }

        if (findTag)
        {
            _buffer.Write(isSuperscript ? '^' : '~');
        }
    }
    /// <summary>
    /// Mirrors the opening check, but looks at the previous node instead of the next one.
    /// </summary>
    private void WriteHtmlTagSuperscriptOrSubscriptClosed(INamedNode htmlFragment)
    {
        if (!_options.SubscriptAndSuperscriptConversion)
        {
            return;
        }
        if (!htmlFragment.GetOwner().GetSubscript() && !htmlFragment.GetOwner().GetSuperscript())
        {
            return;
        }

        bool isSuperscript = htmlFragment.GetOwner().GetSuperscript();
        bool findTag = false;
        if (htmlFragment.GetPrevious() == null)
        {
            findTag = true;
        }
        else if (htmlFragment.GetPrevious() is INamedNode)
        {
            FontStyleState neighbourStyle = ((INamedNode)htmlFragment.GetPrevious()).GetOwner();
            if (isSuperscript)
            {
                findTag = !neighbourStyle.GetSuperscript();
            }
            else
            {
                findTag = !neighbourStyle.GetSubscript();
            }
        }

        if (findTag)
        {
            _buffer.Write(isSuperscript ? '^' : '~');
        }
    }
    /// <summary>
    /// Walks backwards from the last character, collecting characters found in
    /// PdfUtility.CaretChars, and stops at the first character that is not in the list. The
    /// collected run is reversed back into original order. For example, if the last two characters
    /// are in the list and the third from last is not, match is those two characters.
    /// </summary>
    private bool ContentEndsWithCaret(string content, out string match)
    {
        if (string.IsNullOrEmpty(content))
        {
            match = string.Empty;
            return false;
        }
        bool is_Valid = false;
        List<char> matchedCaretChars = new List<char>();
        for (int i = content.Length - 1; i >= 0; i--)
        {
            char ch = content[i];
            // Entry 3 is tested on its own before the full scan; the outcome is the same because
            // the loop also covers index 3.
            if (PdfUtility.CaretChars[3].Equals(ch))
            {
                matchedCaretChars.Add(ch);
                is_Valid = true;
            }
            else
            {
                int caretCount = PdfUtility.CaretChars.Length;
                for (int j = 0; j < caretCount; j++)
                {
                    if (PdfUtility.CaretChars[j].Equals(ch))
                    {
                        matchedCaretChars.Add(ch);
                        is_Valid = true;
                        break;
                    }
                }
            }
            if (!is_Valid)
            {
                break;
            }
            is_Valid = false;
        }
        if (matchedCaretChars.Count == 0)
        {
            match = string.Empty;
            return false;
        }
        char[] chars = new char[matchedCaretChars.Count];
        for (int i = 0, j = matchedCaretChars.Count - 1; j >= 0; j--, i++)
        {
            chars[i] = matchedCaretChars[j];
        }
        match = new string(chars);
        return true;
    }
    /// <summary>
    /// Counts every whitespace character the string starts with, not only spaces.
    /// </summary>
    private int GetLeadingBlankCount(string nText)
    {
        int count = 0;
        foreach (char c in nText)
        {
            if (!char.IsWhiteSpace(c))
                break;
            count++;
        }
        return count;
    }
    /// <summary>
    /// HasOptionPrefix reports the prefix length n. The first n characters become the returned tag
    /// and the rest goes to nText, which is empty when the prefix covers the whole string. If there
    /// is no prefix, both results are empty.
    /// </summary>
    private string ExtractNumbericText(string str, out string nText)
    {
        if (ArgumentScanner.HasOptionPrefix(str, out int n))
        {
            string nTag = str.Substring(0, n);
            if (n < str.Length)
            {
                nText = str.Substring(n);
                return nTag;
            }
            else
            {
                nText = string.Empty;
                return nTag;
            }
        }
        else
        {
            nText = string.Empty;
            return string.Empty;
        }
    }
}
