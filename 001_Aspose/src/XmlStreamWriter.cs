/// <summary>
/// Writes XML text to a TextWriter while tracking open elements. Each start call writes the tag
/// name and leaves the start tag open, so attribute writers must follow before any content; the
/// next content, child, end call or comment closes it. Open names sit in a 384-slot stack indexed
/// by depth, with a per-depth flag that moves an end tag to its own indented line once a child
/// element was written. Text and attribute values pass through EscapeChars, which uses a shared
/// character-flag table, the escapeTabs and keepLineBreaks switches and ooxml mode to choose
/// replacements.
/// </summary>
internal sealed class XmlStreamWriter
{
    /// <summary>
    /// True after a start tag's name and attributes are written but before its '&gt;' is, so
    /// attributes can still be added or the tag self-closed.
    /// </summary>
    private bool startTagOpen;
    /// <summary>
    /// Per depth, whether the element open there got a child element, so that its end tag starts on
    /// a new indented line.
    /// </summary>
    private bool[] hasChildren;
    /// <summary>
    /// Qualified names of open elements, indexed by depth so that end tags can repeat them.
    /// </summary>
    private string[] elementNames;
    private int depth;
    private System.IO.TextWriter writer;
    private IndentMode formatting;
    /// <summary>
    /// When set, tabs inside attribute values are replaced; text content keeps them.
    /// </summary>
    internal bool escapeTabs;
    /// <summary>
    /// When set, EscapeChars leaves carriage returns and line feeds as they are.
    /// </summary>
    internal bool keepLineBreaks;
    /// <summary>
    /// Reused per instance by EscapeString for strings of up to 4096 chars, so shorter strings need
    /// no new array.
    /// </summary>
    private char[] charBuffer;
    /// <summary>
    /// Filled with spaces by default. Each nesting level indents by one of these, so depth must
    /// stay within the array.
    /// </summary>
    private char[] indentChars;
    /// <summary>
    /// Selects the alternate escape forms in EscapeChars and WriteEncodedName, including the
    /// handling of underscore, x, four hex digits, underscore runs.
    /// </summary>
    private bool ooxmlMode;
    public XmlStreamWriter(System.IO.Stream stream, System.Text.Encoding encoding)
    {
        // The StreamWriter wraps the stream, so Close also closes the stream.
        writer = new System.IO.StreamWriter(stream, encoding);
        Initialize();
    }
    public XmlStreamWriter(System.Text.StringBuilder builder)
    {
        // Output accumulates in the caller's StringBuilder.
        writer = new System.IO.StringWriter(builder);
        Initialize();
    }
    public XmlStreamWriter(System.IO.StreamWriter streamWriter)
    {
        // The given writer is used as is, so its encoding stays as the caller set it, and Close
        // closes it.
        writer = streamWriter;
        Initialize();
    }
    private static char[] selfClosingTag = new char[]
    {
        ' ',
        '/',
        '>'
    };
    private static char[] endTagStart = new char[]
    {
        '<',
        '/'
    };
    /// <summary>
    /// Shared by all instances and loaded once in Initialize; a character whose entry has bit 128
    /// set is written unescaped.
    /// </summary>
    private static byte[] charFlags = new byte[65536];
    public void WriteRawAttribute(string name, string value)
    {
        // Starts with a table string instead of a single space, and neither name nor value is
        // escaped.
        writer.Write(StringTable.GetString(-301926479));
        writer.Write(name);
        writer.Write('=');
        writer.Write('"');
        writer.Write(value);
        writer.Write('"');
    }
    /// <summary>
    /// A null value writes an empty pair of quotes; other values are escaped for attribute context.
    /// </summary>
    public void WriteEscapedAttribute(string name, string value)
    {
        writer.Write(' ');
        writer.Write(name);
        writer.Write('=');
        writer.Write('"');
        if (value != null)
        {
            EscapeString(value, true);
        }
        writer.Write('"');
    }
    /// <summary>
    /// The value is written unescaped, so it must already be valid attribute text.
    /// </summary>
    public void WriteAttributeValue(string name, string value)
    {
        writer.Write(' ');
        writer.Write(name);
        writer.Write('=');
        writer.Write('"');
        writer.Write(value);
        writer.Write('"');
    }
    /// <summary>
    /// Integers need no escaping, so the number is written directly.
    /// </summary>
    public void WriteIntAttribute(string name, int value)
    {
        writer.Write(' ');
        writer.Write(name);
        writer.Write('=');
        writer.Write('"');
        writer.Write(value);
        writer.Write('"');
    }
    public void WriteRaw(string text)
    {
        writer.Write(text);
    }
    public void WriteAttributeWithNamespace(string name, string namespaceUri, string value)
    {
        writer.Write(' ');
        writer.Write(name);
        writer.Write('=');
        writer.Write('"');
        if (value != null)
        {
            EscapeString(value, true);
        }
        writer.Write('"');
    }
    public void WriteAttribute(ContextState state)
    {
        // ContextState supplies the name parts and a slice of its character buffer as the value.
        WriteCharAttribute(state.GetPrefix(), state.GetSuffix(), null, state.ValueChars, state.ValueStart, state.ValueLength);
    }
    public void WriteCharAttribute(string prefix, string localName, string namespaceUri, char[] chars, int start, int length)
    {
        writer.Write(' ');
        // Name shape: a null prefix gives the local name alone, a null local name gives the prefix
        // alone, and both together give prefix:local. For example, prefix xmlns with no local name
        // yields xmlns="...".
        if (prefix == null)
        {
            writer.Write(localName);
        }
        else if (localName == null)
        {
            writer.Write(prefix);
        }
        else
        {
            writer.Write(prefix);
            writer.Write(':');
            writer.Write(localName);
        }
        writer.Write('=');
        writer.Write('"');
        // A null array or a zero length leaves the quotes empty.
        if (chars != null && length != 0)
        {
            EscapeChars(chars, start, length, true);
        }
        writer.Write('"');
    }
    public void WriteQualifiedAttribute(string prefix, string localName, string namespaceUri, string value)
    {
        writer.Write(' ');
        if (prefix == null)
        {
            writer.Write(localName);
        }
        else if (localName == null)
        {
            writer.Write(prefix);
        }
        else
        {
            writer.Write(prefix);
            writer.Write(':');
            writer.Write(localName);
        }
        writer.Write('=');
        writer.Write('"');
        if (value != null)
        {
            EscapeString(value, true);
        }
        writer.Write('"');
    }
    public void WriteQualifiedAttributeChecked(string prefix, string localName, string namespaceUri, string value, bool escape)
    {
        writer.Write(' ');
        if (prefix == null)
        {
            writer.Write(localName);
        }
        else if (localName == null)
        {
            writer.Write(prefix);
        }
        else
        {
            writer.Write(prefix);
            writer.Write(':');
            writer.Write(localName);
        }
        writer.Write('=');
        writer.Write('"');
        if (value != null)
        {
            if (escape)
            {
                EscapeString(value, true);
            }
            else
            {
                writer.Write(value);
            }
        }
        writer.Write('"');
    }
    /// <summary>
    /// Writes the pending '&gt;' and, when indenting, a line break plus one indent char per level.
    /// At depth 0 nothing is added, so a root element does not start with an empty line.
    /// </summary>
    private void CloseStartTagAndIndent(bool ignored)
    {
        if (startTagOpen)
        {
            writer.Write('>');
            startTagOpen = false;
        }
        if (formatting == IndentMode.Indented && depth > 0)
        {
            writer.WriteLine();
            writer.Write(indentChars, 0, depth);
        }
    }
    /// <summary>
    /// Unlike CloseStartTagAndIndent, it breaks the line even at depth 0, so a root end tag still
    /// gets its own line.
    /// </summary>
    private void CloseStartTagOnNewLine(bool ignored)
    {
        if (startTagOpen)
        {
            writer.Write('>');
            startTagOpen = false;
        }
        if (formatting == IndentMode.Indented)
        {
            writer.WriteLine();
            if (depth > 0)
            {
                writer.Write(indentChars, 0, depth);
            }
        }
    }
    public void WriteText(string text)
    {
        // Empty text leaves the start tag open, so the element can still be self-closed.
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        if (startTagOpen)
        {
            writer.Write('>');
            startTagOpen = false;
        }
        EscapeString(text, false);
    }
    public void WriteRawText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        if (startTagOpen)
        {
            writer.Write('>');
            startTagOpen = false;
        }
        writer.Write(text);
    }
    /// <summary>
    /// Closes the start tag even when the text is empty.
    /// </summary>
    public void WriteTextOrRaw(string text, bool escape)
    {
        if (startTagOpen)
        {
            writer.Write('>');
            startTagOpen = false;
        }
        if (escape)
        {
            EscapeString(text, false);
            return;
        }
        // A null text writes nothing in either branch.
        writer.Write(text);
    }
    public void WriteElement(string localName, string value)
    {
        WriteFullElementChecked(null, localName, null, value, true);
    }
    public void WriteElementWithValue(string localName, string namespaceUri, string value)
    {
        WriteFullElementChecked(null, localName, namespaceUri, value, true);
    }
    public void WriteElementEscaped(string localName, string value, bool escape)
    {
        WriteFullElementChecked(null, localName, null, value, escape);
    }
    public void WriteFullElementChecked(string prefix, string localName, string namespaceUri, string value, bool escape)
    {
        // The element is written complete and depth is unchanged, but the parent is still marked
        // as having a child.
        CloseStartTagAndIndent(true);
        if (depth > 0)
        {
            hasChildren[depth - 1] = true;
        }
        string qualifiedName = localName;
        if (prefix != null)
        {
            qualifiedName = prefix + StringTable.GetString(-301351153) + localName;
        }
        writer.Write('<');
        writer.Write(qualifiedName);
        // A null or empty value gives <name />; otherwise the output is <name>value</name>.
        if (value == null || value == string.Empty)
        {
            writer.Write(selfClosingTag, 0, selfClosingTag.Length);
            return;
        }
        writer.Write('>');
        if (escape)
        {
            EscapeString(value, false);
        }
        else
        {
            writer.Write(value);
        }
        writer.Write(endTagStart, 0, 2);
        writer.Write(qualifiedName);
        writer.Write('>');
    }
    public void WriteFullElement(string prefix, string localName, string namespaceUri, string value)
    {
        WriteFullElementChecked(prefix, localName, namespaceUri, value, true);
    }
    public void WriteSimpleElement(string localName)
    {
        WriteStartQualifiedElement(null, localName, null);
    }
    public void WriteStartElement(string localName, string namespaceUri)
    {
        WriteStartQualifiedElement(null, localName, namespaceUri);
    }
    /// <summary>
    /// Pushes the name and raises depth. The start tag stays open for attributes until content, a
    /// child or the end call follows.
    /// </summary>
    public void WriteStartQualifiedElement(string prefix, string localName, string namespaceUri)
    {
        CloseStartTagAndIndent(true);
        writer.Write('<');
        string qualifiedName = localName;
        if (prefix != null)
        {
            qualifiedName = prefix + StringTable.GetString(-301351153) + localName;
        }
        writer.Write(qualifiedName);
        if (depth > 0)
        {
            hasChildren[depth - 1] = true;
        }
        // Depth must stay below 384, the size of the stack arrays.
        elementNames[depth++] = qualifiedName;
        startTagOpen = true;
    }
    public void WriteStartElementRaw(string prefix, string localName, bool encodeName)
    {
        CloseStartTagAndIndent(true);
        writer.Write('<');
        string qualifiedName = localName;
        if (prefix != null)
        {
            qualifiedName = prefix + StringTable.GetString(-301351153) + localName;
        }
        // elementNames keeps the unencoded name, so to match, the end tag must encode it again, as
        // WriteEndElementEx(true) does.
        if (encodeName)
        {
            WriteEncodedName(qualifiedName, 0);
        }
        else
        {
            writer.Write(qualifiedName);
        }
        if (depth > 0)
        {
            hasChildren[depth - 1] = true;
        }
        elementNames[depth++] = qualifiedName;
        startTagOpen = true;
    }
    public void WriteStartElementIndented(string prefix, string localName, bool encodeName, int flags)
    {
        CloseStartTagAndIndent(true);
        writer.Write('<');
        string qualifiedName = localName;
        if (prefix != null)
        {
            qualifiedName = prefix + StringTable.GetString(-301351153) + localName;
        }
        if (encodeName)
        {
            WriteEncodedName(qualifiedName, flags);
        }
        else
        {
            writer.Write(qualifiedName);
        }
        if (depth > 0)
        {
            hasChildren[depth - 1] = true;
        }
        elementNames[depth++] = qualifiedName;
        startTagOpen = true;
    }
    /// <summary>
    /// Always writes a separate end tag, so an element with no content becomes
    /// &lt;name&gt;&lt;/name&gt;, unlike with WriteFullEndElement.
    /// </summary>
    public void WriteEndElement()
    {
        // Decrementing first makes the indexes address the element being closed. Trace with
        // indenting: start a, WriteElement b, then end gives <a>, a break and one indent before <b
        // />, then a break and </a>.
        depth--;
        if (startTagOpen)
        {
            writer.Write('>');
            startTagOpen = false;
        }
        else if (hasChildren[depth])
        {
            CloseStartTagOnNewLine(true);
            hasChildren[depth] = false;
        }
        string qualifiedName = elementNames[depth];
        writer.Write(endTagStart, 0, 2);
        writer.Write(qualifiedName);
        writer.Write('>');
    }
    public void WriteComment(string text)
    {
        // Comments close the start tag and indent but do not mark the parent as having children,
        // and the text is not escaped.
        CloseStartTagAndIndent(true);
        writer.Write(StringTable.GetString(-301229461));
        writer.Write(text);
        writer.Write(StringTable.GetString(-301229472));
    }
    /// <summary>
    /// An element with nothing written after its start tag closes as &lt;name /&gt;.
    /// </summary>
    public void WriteFullEndElement()
    {
        depth--;
        if (startTagOpen)
        {
            writer.Write(selfClosingTag, 0, selfClosingTag.Length);
            startTagOpen = false;
            return;
        }
        // hasChildren is reset so that the slot is clean for the next element opened at this
        // depth.
        if (hasChildren[depth])
        {
            CloseStartTagOnNewLine(true);
            hasChildren[depth] = false;
        }
        string qualifiedName = elementNames[depth];
        writer.Write(endTagStart, 0, 2);
        writer.Write(qualifiedName);
        writer.Write('>');
    }
    /// <summary>
    /// Same closing rules as WriteFullEndElement, but it can encode the stored name to match a
    /// start tag written with encoding by WriteStartElementRaw or WriteStartElementIndented.
    /// </summary>
    public void WriteEndElementEx(bool encodeName)
    {
        depth--;
        if (startTagOpen)
        {
            writer.Write(selfClosingTag, 0, selfClosingTag.Length);
            startTagOpen = false;
            return;
        }
        if (hasChildren[depth])
        {
            CloseStartTagOnNewLine(true);
            hasChildren[depth] = false;
        }
        string qualifiedName = elementNames[depth];
        writer.Write(endTagStart, 0, 2);
        if (encodeName)
        {
            WriteEncodedName(qualifiedName, 0);
        }
        else
        {
            writer.Write(qualifiedName);
        }
        writer.Write('>');
    }
    public void WriteDeclaration()
    {
        writer.Write(StringTable.GetString(-301926482));
    }
    /// <summary>
    /// Writes one of two table strings for the flag, then a line break when indenting.
    /// </summary>
    public void WriteStandalone(bool standalone)
    {
        if (standalone)
        {
            writer.Write(StringTable.GetString(-301412461));
        }
        else
        {
            writer.Write(StringTable.GetString(-301382615));
        }
        if (formatting == IndentMode.Indented)
        {
            writer.WriteLine();
        }
    }
    public void WriteNewLineIfIndented()
    {
        if (formatting == IndentMode.Indented)
        {
            writer.WriteLine();
        }
    }
    public void WriteRawString(string text)
    {
        // Closes any open start tag and indents before the raw text, which is not escaped.
        CloseStartTagAndIndent(text != null && !(text == string.Empty) && text[0] == '<');
        writer.Write(text);
    }
    public void Flush()
    {
        writer.Flush();
    }
    public void Close()
    {
        writer.Close();
    }
    /// <summary>
    /// Writes a table string, the name, a space, the value when it is not null, and a closing table
    /// string; nothing is escaped.
    /// </summary>
    public void WriteDocumentTypeEntry(string name, string value)
    {
        writer.Write(StringTable.GetString(-301352397));
        writer.Write(name);
        writer.Write(' ');
        if (value != null)
        {
            writer.Write(value);
        }
        writer.Write(StringTable.GetString(-301926407));
    }
    /// <summary>
    /// Copies plain runs with one write each. pending marks the first character not yet written,
    /// and every replacement first flushes chars[pending..index) before moving pending past the
    /// replaced character.
    /// </summary>
    private void WriteEncodedName(string name, int flags)
    {
        if (name == null)
        {
            return;
        }
        char[] chars = name.ToCharArray();
        int pending = 0;
        char ch = '\0';
        for (int index = 0; index < chars.Length; index++)
        {
            ch = chars[index];
            switch (ch)
            {
                case '_':
                    // In ooxml mode, an underscore that opens a run of _x, four hex digits and _
                    // is replaced by a table string. The remaining characters of the run go
                    // through the normal checks.
                    if (!ooxmlMode || index + 6 >= chars.Length || chars[index + 1] != 'x' || chars[index + 6] != '_')
                    {
                        continue;
                    }
                    bool isHexEscape = true;
                    for (int hexIndex = index + 2; hexIndex < index + 6; hexIndex++)
                    {
                        if (!HtmlEntityCodec.IsHexDigit(chars[hexIndex]))
                        {
                            isHexEscape = false;
                            break;
                        }
                    }
                    if (!isHexEscape)
                    {
                        continue;
                    }
                    if (index - pending > 0)
                    {
                        writer.Write(chars, pending, index - pending);
                    }
                    writer.Write(StringTable.GetString(-301926416));
                    pending = index + 1;
                    continue;
                // These punctuation and whitespace characters are always replaced by a table
                // string, the hex code from NumberFormatter.ToHex and a closing underscore.
                case '\n':
                case '\r':
                case ' ':
                case '"':
                case '&':
                case '\'':
                case '(':
                case ')':
                case '.':
                case '/':
                case '<':
                case '>':
                case '?':
                case '\\':
                    if (index - pending > 0)
                    {
                        writer.Write(chars, pending, index - pending);
                    }
                    writer.Write(StringTable.GetString(-301926430));
                    writer.Write(NumberFormatter.ToHex(ch));
                    writer.Write('_');
                    pending = index + 1;
                    continue;
                case ':':
                    // A colon is encoded only as the last character, so prefix:local names keep
                    // their separator.
                    if (index != chars.Length - 1)
                    {
                        continue;
                    }
                    if (index - pending > 0)
                    {
                        writer.Write(chars, pending, index - pending);
                    }
                    writer.Write(StringTable.GetString(-301926430));
                    writer.Write(NumberFormatter.ToHex(ch));
                    writer.Write('_');
                    pending = index + 1;
                    continue;
            }
            // Any other character lacking flag 128 gets the same hex form in ooxml mode.
            // Otherwise, a high surrogate (0xD800 to 0xDBFF) with a following char is copied as a
            // pair, and a lone character becomes a table string, its hex code and ';'.
            if ((charFlags[ch] & 128) == 0)
            {
                if (index - pending > 0)
                {
                    writer.Write(chars, pending, index - pending);
                }
                if (ooxmlMode)
                {
                    writer.Write(StringTable.GetString(-301926430));
                    writer.Write(NumberFormatter.ToHex(ch));
                    writer.Write('_');
                }
                else if (index + 1 < chars.Length && ch >= 55296 && ch <= 56319)
                {
                    writer.Write(ch);
                    index++;
                    writer.Write(chars[index]);
                }
                else
                {
                    writer.Write(StringTable.GetString(-301943031));
                    writer.Write(NumberFormatter.ToHex(ch));
                    writer.Write(';');
                }
                pending = index + 1;
            }
        }
        // Writes the trailing plain run, if any.
        if (pending < chars.Length)
        {
            writer.Write(chars, pending, chars.Length - pending);
        }
    }
    /// <summary>
    /// Escapes chars[start..start+length) with the same pending-run scheme as WriteEncodedName;
    /// inAttribute selects the attribute rules.
    /// </summary>
    private void EscapeChars(char[] chars, int start, int length, bool inAttribute)
    {
        int pending = start;
        char ch = '\0';
        int end = start + length;
        for (int index = start; index < end; index++)
        {
            ch = chars[index];
            // Characters with flag 128 pass through; only the rest reach the switch.
            if ((charFlags[ch] & 128) == 0)
            {
                switch (ch)
                {
                    // Apostrophes are never replaced, and every attribute writer here quotes
                    // values with double quotes.
                    case '\'':
                        continue;
                    case '\t':
                        if (!(escapeTabs & inAttribute))
                        {
                            continue;
                        }
                        if (index - pending > 0)
                        {
                            writer.Write(chars, pending, index - pending);
                        }
                        if (ooxmlMode)
                        {
                            writer.Write(StringTable.GetString(-301926439));
                        }
                        else
                        {
                            writer.Write(StringTable.GetString(-301926453));
                        }
                        pending = index + 1;
                        continue;
                    case '_':
                        if (!ooxmlMode || index + 6 >= end || chars[index + 1] != 'x' || chars[index + 6] != '_')
                        {
                            continue;
                        }
                        bool isHexEscape = true;
                        for (int hexIndex = index + 2; hexIndex < index + 6; hexIndex++)
                        {
                            if (!HtmlEntityCodec.IsHexDigit(chars[hexIndex]))
                            {
                                isHexEscape = false;
                                break;
                            }
                        }
                        if (!isHexEscape)
                        {
                            continue;
                        }
                        if (index - pending > 0)
                        {
                            writer.Write(chars, pending, index - pending);
                        }
                        writer.Write(StringTable.GetString(-301926416));
                        pending = index + 1;
                        continue;
                    case '\n':
                        // Line feeds are replaced only in attribute values, and only when
                        // keepLineBreaks is off.
                        if (keepLineBreaks || !inAttribute)
                        {
                            continue;
                        }
                        if (index - pending > 0)
                        {
                            writer.Write(chars, pending, index - pending);
                        }
                        if (ooxmlMode)
                        {
                            writer.Write(StringTable.GetString(-301926460));
                        }
                        else
                        {
                            writer.Write(StringTable.GetString(-301926602));
                        }
                        pending = index + 1;
                        continue;
                    case '\r':
                        // Carriage returns are replaced in text as well as in attributes whenever
                        // keepLineBreaks is off.
                        if (keepLineBreaks)
                        {
                            continue;
                        }
                        if (index - pending > 0)
                        {
                            writer.Write(chars, pending, index - pending);
                        }
                        if (ooxmlMode)
                        {
                            writer.Write(StringTable.GetString(-301926617));
                        }
                        else
                        {
                            writer.Write(StringTable.GetString(-301926639));
                        }
                        pending = index + 1;
                        continue;
                    case '"':
                        // Double quotes are replaced only inside attribute values.
                        if (!inAttribute)
                        {
                            continue;
                        }
                        if (index - pending > 0)
                        {
                            writer.Write(chars, pending, index - pending);
                        }
                        writer.Write(StringTable.GetString(-301353985));
                        pending = index + 1;
                        continue;
                    // Ampersand, less-than and greater-than are replaced in every context.
                    case '&':
                        if (index - pending > 0)
                        {
                            writer.Write(chars, pending, index - pending);
                        }
                        writer.Write(StringTable.GetString(-301382472));
                        pending = index + 1;
                        continue;
                    case '<':
                        if (index - pending > 0)
                        {
                            writer.Write(chars, pending, index - pending);
                        }
                        writer.Write(StringTable.GetString(-301224762));
                        pending = index + 1;
                        continue;
                    case '>':
                        if (index - pending > 0)
                        {
                            writer.Write(chars, pending, index - pending);
                        }
                        writer.Write(StringTable.GetString(-301224920));
                        pending = index + 1;
                        continue;
                }
                if (index - pending > 0)
                {
                    writer.Write(chars, pending, index - pending);
                }
                // Unlike in WriteEncodedName, a high surrogate pair is copied intact even in ooxml
                // mode; a lone character uses the hex form that ooxmlMode selects.
                if (index + 1 < end && ch >= 55296 && ch <= 56319)
                {
                    writer.Write(ch);
                    index++;
                    writer.Write(chars[index]);
                }
                else if (ooxmlMode)
                {
                    writer.Write(StringTable.GetString(-301926430));
                    writer.Write(NumberFormatter.ToHex(ch));
                    writer.Write('_');
                }
                else
                {
                    writer.Write(StringTable.GetString(-301943031));
                    writer.Write(NumberFormatter.ToHex(ch));
                    writer.Write(';');
                }
                pending = index + 1;
            }
        }
        if (pending < end)
        {
            writer.Write(chars, pending, end - pending);
        }
    }
    private void EscapeString(string text, bool inAttribute)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        // charBuffer is shared per instance, so a value longer than 4096 chars gets its own array
        // instead; only text.Length chars are passed on.
        char[] chars = charBuffer;
        if (text.Length <= 4096)
        {
            text.CopyTo(0, chars, 0, text.Length);
        }
        else
        {
            chars = text.ToCharArray();
        }
        EscapeChars(chars, 0, text.Length, inAttribute);
    }
    private void Initialize()
    {
        // All three stack arrays have 384 slots, which caps nesting depth and indent width.
        indentChars = new char[384];
        ArrayUtil.FillChars(indentChars, 0, 384, ' ');
        startTagOpen = false;
        hasChildren = new bool[384];
        elementNames = new string[384];
        formatting = IndentMode.None;
        // Double-checked load of the shared table. Entry 97 is copied last with a volatile write
        // and serves as the ready marker, so a thread that reads it as nonzero sees the rest
        // filled. If the loaded entry 97 were zero, every construction would load the table again.
        if (System.Threading.Volatile.Read(ref charFlags[97]) == 0)
        {
            lock (charFlags)
            {
                if (charFlags[97] == 0)
                {
                    // The loaded table must not exceed 65536 entries, the size of charFlags.
                    byte[] flags = ResourceLoader3.LoadCharFlags();
                    System.Array.Copy(flags, 0, charFlags, 0, 97);
                    System.Array.Copy(flags, 98, charFlags, 98, flags.Length - 98);
                    System.Threading.Volatile.Write(ref charFlags[97], flags[97]);
                }
            }
        }
        charBuffer = new char[4096];
    }
    public IndentMode GetFormatting()
    {
        return formatting;
    }
    public void SetFormatting(IndentMode mode)
    {
        formatting = mode;
    }
    public char GetIndentChar()
    {
        return indentChars[0];
    }
    public void SetIndentChar(char indentChar)
    {
        ArrayUtil.FillChars(indentChars, 0, 256, indentChar);
    }
    public bool GetOoxmlMode()
    {
        return ooxmlMode;
    }
    public void SetOoxmlMode(bool enabled)
    {
        ooxmlMode = enabled;
    }
    /// <summary>
    /// Each level of depth indents by exactly one character.
    /// </summary>
    public int GetIndentWidth()
    {
        return 1;
    }
    public bool IsIndentSupported()
    {
        return true;
    }
}
