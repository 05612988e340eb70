/*
 * Tokenizes HTML-like markup from a stream one character at a time. A non-seekable stream is first
 * copied into a MemoryStream the reader owns, and Rewind opens a StreamReader at the start. All
 * reads then share one lookahead character, CurrentChar. A caller asks ReadNodeType what follows,
 * then calls ReadElement, ReadText, ReadComment or SkipCData, each of which leaves CurrentChar
 * where the next call expects it. ReadElement reads attributes through ReadTagName and
 * ReadAttributeValue, and names are lowercased for ASCII letters only.
 */
using System.IO;
using System.Text;
internal sealed class MarkupReader2
{
    /// <summary>
    /// Scratch buffer reused by ReadText, ReadElement and ReadComment. Each clears it first and
    /// returns a ToString copy, so returned strings are not changed by later reuse.
    /// </summary>
    private StringBuilder buffer = new StringBuilder();
    internal Stream BaseStream;
    private Encoding encoding;
    internal StreamReader Reader;
    /// <summary>
    /// Last character read, kept as lookahead. Most methods inspect it before reading, so where
    /// each method leaves it is part of the contract between them.
    /// </summary>
    internal char CurrentChar;
    /// <summary>
    /// True only for the constructor's own MemoryStream copy, which is the only stream Close
    /// closes.
    /// </summary>
    private bool ownsStream;
    public MarkupReader2(Stream stream, Encoding streamEncoding)
    {
        BaseStream = stream;
        if (BaseStream.CanSeek)
        {
            long position = BaseStream.Position;
        }
        else
        {
            // The whole non-seekable stream is read into memory so that Rewind can seek. The
            // caller's stream is never closed here.
            MemoryStream copy = new MemoryStream();
            DataConversionHelper.CopyStream(BaseStream, copy);
            copy.Flush();
            copy.Seek(0L, SeekOrigin.Begin);
            ownsStream = true;
            BaseStream = copy;
        }
        encoding = streamEncoding;
    }
    /// <summary>
    /// Skip blank
    /// </summary>
    public char SkipWhitespace()
    {
        // Returns the first non-whitespace character, which is also in CurrentChar. If the stream
        // ends first, it returns the last character read, or ' ' when nothing was left.
        char c = ' ';
        while (!IsEndOfStream())
        {
            c = ReadChar();
            if (!DiagramHelpers2.IsWhiteSpaceChar(c))
            {
                break;
            }
        }
        return c;
    }
    /// <summary>
    /// Peeks through Reader, which this class creates only in Rewind, so Rewind must run before any
    /// read.
    /// </summary>
    private bool IsEndOfStream()
    {
        if (Reader.Peek() == -1)
        {
            return true;
        }
        return false;
    }
    private char ReadChar()
    {
        CurrentChar = DiagramHelpers2.MapCharCode(Reader.Read());
        return CurrentChar;
    }
    /// <summary>
    /// Reads one attribute name for ReadElement, starting from CurrentChar. On '=' it returns the
    /// name and leaves '=' for ReadAttributeValue. On '&gt;' it stores the pending name as an
    /// empty-valued attribute and returns null. A leading '/' marks an empty tag and skips to
    /// '&gt;'. Capitals are lowered by OR-ing 0x20, so 'H' (0x48) becomes 'h' (0x68).
    /// </summary>
    public string ReadTagName(DocumentNode2 node)
    {
        StringBuilder name = new StringBuilder();
        bool pendingSpace;
        bool afterColon;
        char c;
        if (CurrentChar == '/')
        {
            node.category = RecordKind2.EmptyTag;
            while (!IsEndOfStream())
            {
                char next = ReadChar();
                if (next == '>')
                {
                    CurrentChar = next;
                    break;
                }
            }
            return null;
        }
        if (CurrentChar >= 'A' && CurrentChar <= 'Z')
        {
            name.Append((char) (CurrentChar | 0x20));
        }
        else if (!DiagramHelpers2.IsWhiteSpaceChar(CurrentChar))
        {
            name.Append(CurrentChar);
        }
        // Whitespace ends a name. The next ordinary character stores the current name as an
        // empty-valued attribute and starts a new one, so "checked selected=1" stores checked and
        // returns selected.
        pendingSpace = false;
        afterColon = false;
        while (!IsEndOfStream())
        {
            c = ReadChar();
            switch (c)
            {
                case '\t':case '\n':case '\r':case ' ':case '\x0085':case '\x00a0':case '\u3000':
                    if (!afterColon)
                    {
                        pendingSpace = true;
                    }

                    break;
                case '=':
                    CurrentChar = c;
                    return name.ToString();
                case '>':
                    CurrentChar = c;
                    node.SetAttribute(name.ToString(), string.Empty);
                    return null;
                case '/':
                    afterColon = false;
                    node.category = RecordKind2.EmptyTag;
                    break;
                // A colon joins names across whitespace on either side, so "xml :lang" and "xml:
                // lang" both yield "xml:lang". The colon clears pendingSpace, and afterColon stops
                // the next whitespace from setting it again.
                case ':':
                    name.Append(':');
                    if (pendingSpace)
                    {
                        pendingSpace = false;
                    }

                    afterColon = true;
                    break;
                default:
                    afterColon = false;
                    if (pendingSpace)
                    {
                        node.SetAttribute(name.ToString(), string.Empty);
                        name.Remove(0, name.Length);
                        pendingSpace = false;
                    }

                    if (c >= 'A' && c <= 'Z')
                    {
                        name.Append((char) (c | 0x20));
                    }
                    else
                    {
                        name.Append(c);
                    }

                    break;
            }
        }
        return name.ToString().Trim();
    }
    /// <summary>
    /// Does nothing unless CurrentChar is '='. Whitespace after '=' is skipped, and a quoted value
    /// is kept verbatim up to the matching quote, so 'a"b' keeps its double quote. CurrentChar then
    /// holds the next non-whitespace character: the next attribute name's first character or
    /// '&gt;'.
    /// </summary>
    public string ReadAttributeValue(DocumentNode2 node)
    {
        StringBuilder value = new StringBuilder();
        if (CurrentChar == '=')
        {
            char c = ReadChar();
            if (DiagramHelpers2.IsWhiteSpaceChar(c))
            {
                c = SkipWhitespace();
            }

            if (c == '\'' || c == '\"')
            {
                char quote = c;
                while (!IsEndOfStream())
                {
                    c = ReadChar();
                    if (c == quote)
                    {
                        break;
                    }

                    value.Append(c);
                }
            }
            else
            {
                // An unquoted value starts with the character already read and ends at whitespace
                // or '>'. Inside it, a double quote is stored as a single quote, and a '/' is left
                // out but marks the node as an empty tag.
                value.Append(c);
                while (!IsEndOfStream())
                {
                    c = ReadChar();
                    switch (c)
                    {
                        case '\t':case '\n':case '\r':case ' ':case '\x0085':case '\x00a0':case '\u3000':
                            CurrentChar = SkipWhitespace();
                            return value.ToString().Trim();
                        case '>':
                            CurrentChar = c;
                            return value.ToString().Trim();
                        case '/':
                            node.category = RecordKind2.EmptyTag;
                            break;
                        case '\"':
                            value.Append('\'');
                            break;
                        default:
                            value.Append(c);
                            break;
                    }
                }
            }

            CurrentChar = SkipWhitespace();
        }

        return value.ToString().Trim();
    }
    internal void SkipToTagEnd()
    {
        SkipUntilChar('>');
    }
    /// <summary>
    /// Returns at once if CurrentChar is already the target. Otherwise it stops on the first match,
    /// leaving CurrentChar on the target unless the stream ran out.
    /// </summary>
    internal void SkipUntilChar(char target)
    {
        if (CurrentChar == target)
        {
            return;
        }

        while (!IsEndOfStream())
        {
            ReadChar();
            if (CurrentChar == target)
            {
                break;
            }
        }
    }
    /// <summary>
    /// Starts over at position 0 with a new StreamReader in the constructor's encoding. CurrentChar
    /// keeps its previous value.
    /// </summary>
    internal void Rewind()
    {
        BaseStream.Seek(0L, SeekOrigin.Begin);
        Reader = new StreamReader(BaseStream, encoding);
    }
    internal void Close()
    {
        if (ownsStream)
        {
            BaseStream.Close();
        }
    }
    internal string ReadToEnd()
    {
        return Reader.ReadToEnd();
    }
    /// <summary>
    /// Reads one character first unless CurrentChar already holds '&lt;', as ReadText leaves it, so
    /// that '&lt;' is not lost. After '&lt;': '&gt;' gives Empty, "!--" gives Comment, "![" gives
    /// CData, and anything else gives Element with CurrentChar on the last character read. Any
    /// other start gives Text, with the first character in CurrentChar.
    /// </summary>
    internal ReadToken ReadNodeType()
    {
        char second = ' ';
        if (CurrentChar != '<')
        {
            CurrentChar = ReadChar();
        }

        if (IsEndOfStream())
        {
            return ReadToken.None;
        }

        if (CurrentChar == '<')
        {
            char first = ReadChar();
            if (first == '>')
            {
                return ReadToken.Empty;
            }
            else if (first == '!')
            {
                second = ReadChar();
                if (second == '-')
                {
                    if (ReadChar() == '-')
                    {
                        return ReadToken.Comment;
                    }
                }
            }

            if (first == '!' && second == '[')
            {
                return ReadToken.CData;
            }

            return ReadToken.Element;
        }

        return ReadToken.Text;
    }
    /// <summary>
    /// Copies characters into text until a '&lt;' followed by the tag's characters. Letters are
    /// compared after OR-ing 0x20, so the tag must be lowercase to match. With removeTag, the
    /// '&lt;' and the tag come off the end, so a 7-character tag removes 8 characters. The '&gt;'
    /// after the tag is not read.
    /// </summary>
    internal void ReadUntilEndTag(StringBuilder text, char[] tag, bool removeTag)
    {
        while (Reader.Peek() != -1)
        {
            CurrentChar = ReadChar();
            text.Append(CurrentChar);
            if (CurrentChar == '<')
            {
                bool matched = true;
                for (int index = 0; index < tag.Length; index++)
                {
                    CurrentChar = ReadChar();
                    text.Append(CurrentChar);
                    if (char.IsLetter(CurrentChar))
                    {
                        if ((CurrentChar | 0x20) != tag[index])
                        {
                            matched = false;
                            break;
                        }

                        continue;
                    }

                    if (CurrentChar != tag[index])
                    {
                        matched = false;
                        break;
                    }
                }

                if (matched)
                {
                    if (removeTag)
                    {
                        text.Remove(text.Length - tag.Length - 1, tag.Length + 1);
                    }

                    break;
                }
            }
        }
    }
    internal void SkipToEndTag(char[] tag)
    {
        while (Reader.Peek() != -1)
        {
            CurrentChar = ReadChar();
            if (CurrentChar == '<')
            {
                bool matched = true;
                for (int index = 0; index < tag.Length; index++)
                {
                    CurrentChar = ReadChar();
                    if (char.IsLetter(CurrentChar))
                    {
                        if ((CurrentChar | 0x20) != tag[index])
                        {
                            matched = false;
                            break;
                        }

                        continue;
                    }

                    if (CurrentChar != tag[index])
                    {
                        matched = false;
                        break;
                    }
                }

                if (matched)
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Entered with the first text character in CurrentChar. If that character is CR, LF or '&lt;',
    /// the buffer is cleared and null is returned. Otherwise text is collected up to the next
    /// '&lt;', which stays in CurrentChar for ReadNodeType.
    /// </summary>
    internal string ReadText(bool replaceNonBreakingSpace)
    {
        if (CurrentChar == '\r' || CurrentChar == '\n' || CurrentChar == '<')
        {
            if (this.buffer.Length > 0)
            {
                this.buffer.Remove(0, this.buffer.Length);
            }

            return null;
        }

        if (this.buffer.Length > 0)
        {
            this.buffer.Remove(0, this.buffer.Length);
        }

        // Only the first character is checked. A leading U+00A0 (160) becomes a string-table text,
        // while later ones are copied as they are.
        if (replaceNonBreakingSpace && CurrentChar == 160)
        {
            this.buffer.Append(StringTable.GetString2(-231470009));
        }
        else
        {
            this.buffer.Append(CurrentChar);
        }

        while (!IsEndOfStream())
        {
            char c = ReadChar();
            if (c == '<')
            {
                CurrentChar = c;
                break;
            }

            this.buffer.Append(c);
        }

        return this.buffer.ToString();
    }
    /// <summary>
    /// Fills name from first onward. A first '/' sets EndTag and is not kept. It stops on '&gt;' or
    /// whitespace, leaving that character in CurrentChar, and a later '/' switches the category to
    /// EmptyTag.
    /// </summary>
    private void ReadTagNameCore(DocumentNode2 node, char first, StringBuilder name)
    {
        node.category = (first == '/' ? RecordKind2.EndTag : RecordKind2.StartTag);
        if (first >= 'A' && first <= 'Z')
        {
            name.Append((char) (first | 0x20));
        }
        else if (!DiagramHelpers2.IsWhiteSpaceChar(first) && first != '/')
        {
            name.Append(first);
        }

        while (!IsEndOfStream())
        {
            char c = ReadChar();
            switch (c)
            {
                case '>':
                    CurrentChar = c;
                    return;
                case '\t':case '\n':case '\r':case ' ':case '\x0085':case '\x00a0':case '\u3000':
                    return;
                case '/':
                    node.category = RecordKind2.EmptyTag;
                    break;
                default:
                    if (c >= 'A' && c <= 'Z')
                    {
                        name.Append((char) (c | 0x20));
                    }
                    else
                    {
                        name.Append(c);
                    }

                    break;
            }
        }
    }
    /// <summary>
    /// Entered with CurrentChar on the character after '&lt;'. The lowercased name is set on node.
    /// For a start tag with createNew set and node.CanSerialize() true, a new node is built from
    /// node's category, type code and name; otherwise node itself is reset and returned.
    /// </summary>
    internal DocumentNode2 ReadElement(DocumentNode2 node, bool createNew)
    {
        char first = CurrentChar;
        if (this.buffer.Length > 0)
        {
            this.buffer.Remove(0, this.buffer.Length);
        }

        ReadTagNameCore(node, first, this.buffer);
        DocumentNode2 result = node;
        result.SetName(this.buffer.ToString());
        if (createNew && node.category == RecordKind2.StartTag && node.CanSerialize())
        {
            result = DocumentNode2.Create(node.category, node.typeCode, node.name);
        }
        else
        {
            result.Reset();
        }

        if (CurrentChar != '>')
        {
            CurrentChar = SkipWhitespace();
        }

        // Attributes are parsed for start tags only. With createNew they are parsed for container,
        // style, script or attributed type codes, and without it for attributed ones only. In
        // every other case the rest of the tag up to '>' is skipped.
        bool readAttributes = false;
        if (result.category == RecordKind2.StartTag)
        {
            if (createNew)
            {
                if ((node.typeCode & ElementKind2.Container) != 0 || node.typeCode == ElementKind2.Style || node.typeCode == ElementKind2.Script || (node.typeCode & ElementKind2.Attributed) != 0)
                {
                    readAttributes = true;
                }
            }
            else if ((node.typeCode & ElementKind2.Attributed) != 0)
            {
                readAttributes = true;
            }
        }

        if (readAttributes)
        {
            while (CurrentChar != '>' && !IsEndOfStream())
            {
                string attributeName = ReadTagName(result);
                if (CurrentChar == '>')
                {
                    break;
                }

                string attributeValue = ReadAttributeValue(result);
                result.SetAttribute(attributeName, attributeValue);
            }

            return result;
        }
        else
        {
            SkipUntilChar('>');
            return result;
        }
    }
    /// <summary>
    /// Entered just after "&lt;!--". Characters are collected until two or more dashes are followed
    /// by '&gt;', and then the last three are dropped, so " note --&gt;" returns " note " and
    /// "x---&gt;" returns "x-". A lone "-&gt;" does not end the comment.
    /// </summary>
    internal string ReadComment()
    {
        if (this.buffer.Length > 0)
        {
            this.buffer.Remove(0, this.buffer.Length);
        }

        while (!IsEndOfStream())
        {
            char c = ReadChar();
            this.buffer.Append(c);
            if (c == '-')
            {
                int dashes = 1;
                while (!IsEndOfStream())
                {
                    c = ReadChar();
                    this.buffer.Append(c);
                    if (c != '-')
                    {
                        break;
                    }

                    dashes++;
                }

                if (dashes > 1 && c == '>')
                {
                    this.buffer.Remove(this.buffer.Length - 3, 3);
                    break;
                }
            }
        }

        return this.buffer.ToString();
    }
    internal void SkipComment()
    {
        while (!IsEndOfStream())
        {
            char c = ReadChar();
            if (c == '-')
            {
                int dashes = 1;
                while (!IsEndOfStream())
                {
                    c = ReadChar();
                    if (c != '-')
                    {
                        break;
                    }

                    dashes++;
                }

                if (dashes > 1 && c == '>')
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Skips to "]&gt;" or "]]&gt;", leaving CurrentChar on '&gt;'.
    /// </summary>
    internal void SkipCData()
    {
        char last = ' ';
        while (!IsEndOfStream())
        {
            char c = ReadChar();
            if (c == ']')
            {
                char next = ReadChar();
                last = next;
                if (next == '>' || (last == ']' && ReadChar() == '>'))
                {
                    break;
                }
            }
        }
    }
}
