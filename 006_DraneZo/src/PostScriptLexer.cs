/// <summary>
/// Splits a PostScript byte stream into tokens: numbers, names, strings, comments and bracket,
/// dictionary and procedure delimiters. ReadObject drives ReadToken; while a '{' is open, tokens go
/// onto a shared stack until the matching '}' pops them into one list object, so callers receive
/// whole procedures. All helpers share one pushback stream, a character buffer reset per token, and
/// a line counter that treats LF, CR and CRLF as one break. ESC followed by '%' always skips input
/// to the next '%'; a '@' that begins the marker string does the same unless a comment has set the
/// data-block flag.
/// </summary>
internal sealed class PostScriptLexer {
    private PushbackBufferStream stream;
    private CharBuffer buffer;
    /// <summary>
    /// One-based; bumped by every helper that consumes a line break and quoted in errors and
    /// warnings.
    /// </summary>
    private int lineNumber;
    /// <summary>
    /// procedureDepth counts open '{' and keeps ReadObject stacking tokens while positive;
    /// arrayDepth counts open '[' and never drops below zero.
    /// </summary>
    private int procedureDepth;
    private int arrayDepth;
    private ObjectStack stack;
    private bool lenient;
    /// <summary>
    /// Set and cleared by comments starting with the two prefixes checked in ReadComment; while
    /// set, '@' is read as an ordinary keyword.
    /// </summary>
    private bool inDataBlock;
    /// <summary>
    /// Optional; null with the two-argument constructor, and then a stray '&gt;' is dropped without
    /// a warning.
    /// </summary>
    private CanvasState canvasState;
    public PostScriptLexer(BufferedStreamBase source, int length, CanvasState state) {
        Initialize(source, length);
        canvasState = state;
    }
    public PostScriptLexer(BufferedStreamBase source, int length) {
        Initialize(source, length);
    }
    private void Initialize(BufferedStreamBase source, int length) {
        // A length of 0 means the whole source, so source.Length is passed instead.
        if (length == 0) {
            stream = new PushbackBufferStream(source, (int)source.Length, true);
        } else {
            stream = new PushbackBufferStream(source, length, true);
        }
        // MatchesMarker pushes back the matched part of the marker and the mismatching byte, so
        // the pushback buffer must hold more than the single byte the constructor gives it.
        stream.buffer = new byte[StringTable5.Lookup(-844232892).Length + 1];
        stream.position = stream.buffer.Length;
        buffer = new CharBuffer(80);
        lineNumber = 1;
        procedureDepth = 0;
        arrayDepth = 0;
        stack = new ObjectStack();
    }
    public void Close() {
        stream.Close();
    }
    /// <summary>
    /// Returns the next token, but after a '{' every following non-comment token is pushed onto the
    /// stack until the depth falls back to zero, and the list built by that last '}' is returned.
    /// For '{ 1 { 2 } }' the inner list is pushed as one item and the caller gets a single list. A
    /// comment inside a procedure is returned at once, with the procedure still open. Null means
    /// end of input.
    /// </summary>
    public DocumentItem ReadObject(bool executable, ITransformer3 transformer) {
        DocumentItem item = ReadToken(executable, transformer);
        for (; item != null && procedureDepth > 0 && !(item is ImageCommand); item = ReadToken(executable, transformer)) {
            ((ObjectList)stack).Push(item);
        }
        return item;
    }
    private DocumentItem ReadToken(bool executable, ITransformer3 transformer) {
        buffer.Reset();
        int c = SkipWhitespace();
        switch (c) {
        case -1:
            return null;
        // ESC then '%' discards input up to the next '%', left unread so it starts a comment; ESC
        // before any other byte is dropped and that byte is read again.
        case 27:
            c = stream.ReadBufferedByte();
            if (c == 37) {
                SkipToPercent();
            } else {
                stream.UnreadByte(c);
            }
            return ReadToken(executable, transformer);
        case 37:
            return ReadComment();
        case 40:
            return ReadString();
        case 41:
            throw new ScriptErrorException(lineNumber, StringTable5.Lookup(-844233113));
        case 43:
        case 45:
        case 46:
        case 48:
        case 49:
        case 50:
        case 51:
        case 52:
        case 53:
        case 54:
        case 55:
        case 56:
        case 57:
            return ReadNumber(c);
        case 47:
            return ReadName(transformer);
        case 60:
            return ReadHexOrDictionary();
        // '>>' closes a dictionary; a lone '>' is dropped, with a warning carrying the line number
        // when a canvas state is present and not suppressing warnings.
        case 62:
            c = stream.ReadBufferedByte();
            if (c == 62) {
                return new NamedKey(StringTable5.Lookup(-845089176));
            }
            if (c > 0) {
                stream.UnreadByte(c);
            }
            if (canvasState != null) {
                string message = StringTable5.Lookup(-844233198) + lineNumber.ToString();
                if (!canvasState.IsWarningsSuppressed()) {
                    canvasState.GetWarnings().Add(new MessageException(message));
                }
            }
            return ReadToken(executable, transformer);
        case 64:
            // On a mismatch MatchesMarker has pushed the bytes back, so '@' begins a keyword.
            if (!inDataBlock && MatchesMarker()) {
                SkipToPercent();
                return ReadToken(executable, transformer);
            }
            return ReadKeyword(c, false);
        case 126:
            c = stream.ReadBufferedByte();
            if (c == 62) {
                throw new ScriptErrorException(lineNumber, StringTable5.Lookup(-844233094));
            }
            if (c > 0) {
                stream.UnreadByte(c);
            }
            return ReadKeyword(126, false);
        case 91:
            arrayDepth++;
            return new NamedKey(StringTable5.Lookup(-844752421));
        case 93:
            if (arrayDepth > 0) {
                arrayDepth--;
                return new NamedKey(StringTable5.Lookup(-844753667));
            }
            return new NamedKey(StringTable5.Lookup(-844753667));
        case 123:
            procedureDepth++;
            return new NamedValueNode();
        // Depth stops at zero; if CountToMarker then finds no marker it returns a negative count
        // and a ScriptErrorException is raised.
        case 125:
            if (procedureDepth > 0) {
                procedureDepth--;
            }
            int count = stack.CountToMarker();
            if (count < 0) {
                throw new ScriptErrorException(lineNumber, StringTable5.Lookup(-844233161));
            }
            int index;
            DocumentItem[] items = new DocumentItem[count];
            // Filling from the last slot down keeps source order: for '{ a b c }' c is popped into
            // index 2 and a into index 0, then the marker is removed.
            for (index = count - 1; index >= 0; index--) {
                items[index] = stack.PopItem();
            }
            stack.PopMarker();
            ValueList3 list;
            // An executable read yields ValueList3 and a literal read an ArrayNode; both get the
            // lenient flag and are disabled before return.
            if (executable) {
                list = new ValueList3(items, lenient);
            } else {
                list = new ArrayNode(items, lenient);
            }
            list.Disable();
            return list;
        default:
            return ReadKeyword(c, false);
        }
    }
    public int GetLineNumber() {
        return lineNumber;
    }
    /// <summary>
    /// Reads a string whose '(' is already consumed. Nested pairs are kept, so '(a(b)c)' yields
    /// a(b)c, and a CR or CRLF is stored as one newline. At end of input the text read so far is
    /// returned.
    /// </summary>
    private TextSegment6 ReadString() {
        int depth = 1;
        int c = stream.ReadBufferedByte();
        while (depth > 0 && c != -1) {
            switch (c) {
            case 92:
                ReadEscape();
                break;
            case 40:
                depth++;
                buffer.Append(c);
                break;
            case 41:
                depth--;
                if (depth > 0) {
                    buffer.Append(c);
                }
                break;
            case 13:
                c = stream.ReadBufferedByte();
                if (c != 10 && c > 0) {
                    stream.UnreadByte(c);
                }
                buffer.Append('\n');
                lineNumber++;
                break;
            case 10:
                buffer.Append(c);
                lineNumber++;
                break;
            default:
                buffer.Append(c);
                break;
            }
            c = stream.ReadBufferedByte();
        }
        // The loop reads one byte past the closing ')'; pushing it back lets the next token start
        // with it.
        if (depth == 0 && c > 0) {
            stream.UnreadByte(c);
        }
        return new TextSegment6(buffer.ToBytes(), lenient);
    }
    /// <summary>
    /// Handles the byte after a backslash: named escapes map to control characters and any other
    /// byte is kept as is. End of input here raises IOException.
    /// </summary>
    private void ReadEscape() {
        int c = stream.ReadBufferedByte();
        if (c == -1) {
            throw new System.IO.IOException(StringTable5.Lookup(-844233021));
        }
        switch (c) {
        case 110:
            buffer.Append('\n');
            return;
        case 114:
            buffer.Append('\r');
            return;
        case 116:
            buffer.Append('\t');
            return;
        case 98:
            buffer.Append('\u0008');
            return;
        case 102:
            buffer.Append('\u000C');
            return;
        case 92:
            buffer.Append('\\');
            return;
        case 48:
        case 49:
        case 50:
        case 51:
        case 52:
        case 53:
        case 54:
        case 55:
            // Gathers up to three octal digits; a non-digit ends the escape and is pushed back.
            // '\101' gives 65, and '\12x' gives 10 followed by x.
            System.Text.StringBuilder octal = new System.Text.StringBuilder(3);
            octal.Append(c - 48);
            c = stream.ReadBufferedByte();
            if (c == -1) {
                throw new System.IO.IOException(StringTable5.Lookup(-844233021));
            }
            if (48 <= c && c <= 55) {
                octal.Append(c - 48);
                c = stream.ReadBufferedByte();
                if (c == -1) {
                    throw new System.IO.IOException(StringTable5.Lookup(-844233021));
                }
                if (48 <= c && c <= 55) {
                    octal.Append(c - 48);
                } else if (c > 0) {
                    stream.UnreadByte(c);
                }
            } else if (c > 0) {
                stream.UnreadByte(c);
            }
            buffer.Append(System.Convert.ToInt32(octal.ToString(), 8));
            return;
        default:
            buffer.Append(c);
            return;
        }
    }
    /// <summary>
    /// Reads from after the '%' to the line end, so the '%' is not in the text; the line break is
    /// consumed and counted, CRLF once.
    /// </summary>
    private ImageCommand ReadComment() {
        int c = stream.ReadBufferedByte();
        while (c != -1 && (c != 13 && c != 10)) {
            buffer.Append(c);
            c = stream.ReadBufferedByte();
        }
        if (c == 13) {
            c = stream.ReadBufferedByte();
            if (c != 10 && c > 0) {
                stream.UnreadByte(c);
            }
            lineNumber++;
        } else if (c == 10) {
            lineNumber++;
        }
        string text = buffer.ToText();
        if (text.StartsWith(StringTable5.Lookup(-844232986))) {
            inDataBlock = true;
        }
        if (text.StartsWith(StringTable5.Lookup(-844232970))) {
            inDataBlock = false;
        }
        return new ImageCommand(text);
    }
    /// <summary>
    /// A second '/' reads the name and swaps it at once for what the transformer returns, throwing
    /// UndefinedNameException on null. Otherwise a literal name is returned.
    /// </summary>
    private DocumentItem ReadName(ITransformer3 transformer) {
        int c = stream.ReadBufferedByte();
        if (c == -1) {
            throw new System.IO.IOException(StringTable5.Lookup(-844232965));
        }
        if (c == 47) {
            c = stream.ReadBufferedByte();
            NamedKey key = ReadKeyword(c, true);
            DocumentItem item = transformer.Transform(key);
            if (item == null) {
                string prefix = StringTable5.Lookup(-844233058);
                string name;
                if (key == null) {
                    name = null;
                } else {
                    name = key.ToString();
                }
                throw new UndefinedNameException(prefix + name + StringTable5.Lookup(-844233034));
            }
            return item;
        }
        return ReadKeyword(c, true);
    }
    /// <summary>
    /// Appends bytes from c until whitespace, a line break or a delimiter. Whitespace is consumed
    /// but delimiters are pushed back, so 'abc[' yields abc and then '['. A delimiter as the first
    /// byte gives an empty name.
    /// </summary>
    private NamedKey ReadKeyword(int c, bool literal) {
        bool done = false;
        while (!done) {
            switch (c) {
            case -1:
            case 0:
            case 8:
            case 9:
            case 12:
            case 32:
                done = true;
                break;
            case 10:
                lineNumber++;
                done = true;
                break;
            case 13:
                c = stream.ReadBufferedByte();
                if (c != 10 && c > 0) {
                    stream.UnreadByte(c);
                }
                lineNumber++;
                done = true;
                break;
            case 41:
                throw new ScriptErrorException(lineNumber, StringTable5.Lookup(-844233113));
            case 37:
            case 40:
            case 47:
            case 60:
            case 62:
            case 91:
            case 93:
            case 123:
            case 125:
                done = true;
                stream.UnreadByte(c);
                break;
            default:
                buffer.Append(c);
                c = stream.ReadBufferedByte();
                break;
            }
        }
        return new NamedKey(buffer.ToText(), literal);
    }
    /// <summary>
    /// The token is read as a keyword and then parsed; a FormatException turns it back into a plain
    /// name.
    /// </summary>
    private DocumentItem ReadNumber(int c) {
        string text = ReadKeyword(c, false).Name();
        try {
            return ParseHelper.ParseValue(text);
        } catch (System.FormatException) {
        }
        return new NamedKey(text);
    }
    /// <summary>
    /// Called after '&lt;': '&lt;&lt;' yields a dictionary-open name, '&lt;~' reads through
    /// LzwDecoder, and anything else is pushed back and read through FlateDecoder. A
    /// DecodeException is rethrown as a ScriptErrorException at the current line, and the decoder's
    /// line count less one is added.
    /// </summary>
    private DocumentItem ReadHexOrDictionary() {
        int c = stream.ReadBufferedByte();
        if (c == 60) {
            return new NamedKey(StringTable5.Lookup(-845084146));
        }
        if (c == 126) {
            LzwDecoder decoder = new LzwDecoder(stream);
            try {
                c = decoder.ReadByte();
                while (c != -1) {
                    buffer.Append(c);
                    c = decoder.ReadByte();
                }
            } catch (DecodeException ex) {
                throw new ScriptErrorException(lineNumber, ex.Message);
            }
            lineNumber += decoder.GetLineNumber() - 1;
            return new TextSegment6(buffer.ToBytes(), lenient);
        }
        if (c > 0) {
            stream.UnreadByte(c);
        }
        FlateDecoder hexDecoder = new FlateDecoder((System.IO.Stream)stream);
        try {
            c = hexDecoder.ReadByte();
            while (c != -1) {
                buffer.Append(c);
                c = hexDecoder.ReadByte();
            }
        } catch (DecodeException ex) {
            throw new ScriptErrorException(lineNumber, ex.Message);
        }
        lineNumber += hexDecoder.GetLineNumber() - 1;
        return new TextSegment6(buffer.ToBytes(), lenient);
    }
    /// <summary>
    /// Discards bytes up to a '%' that is neither the first byte read nor preceded by ESC, and
    /// pushes it back; without one, all remaining input is consumed.
    /// </summary>
    private void SkipToPercent() {
        int c = -1;
        int previous = -1;
        while ((c = stream.ReadBufferedByte()) != -1) {
            if (c == 37 && previous != -1 && previous != 27) {
                stream.UnreadByte(c);
                return;
            }
            previous = c;
        }
    }
    /// <summary>
    /// On a mismatch the failing byte is pushed back, then the matched bytes in reverse, so they
    /// are read again in their original order.
    /// </summary>
    private bool MatchesMarker() {
        int c = -1;
        string marker = StringTable5.Lookup(-844232892);
        for (int i = 0; i < marker.Length; i++) {
            c = stream.ReadBufferedByte();
            if (c != marker[i]) {
                stream.UnreadByte(c);
                for (int j = i - 1; j >= 0; j--) {
                    stream.UnreadByte(marker[j]);
                }
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Returns the first non-blank byte, or -1 at end of input or at byte 4.
    /// </summary>
    private int SkipWhitespace() {
        int c;
        bool whitespace;
        do {
            c = stream.ReadBufferedByte();
            switch (c) {
            case 0:
            case 8:
            case 9:
            case 12:
            case 32:
                whitespace = true;
                break;
            case 13:
                c = stream.ReadBufferedByte();
                if (c != 10) {
                    if (c > 0) {
                        stream.UnreadByte(c);
                    }
                }
                lineNumber++;
                whitespace = true;
                break;
            case 10:
                lineNumber++;
                whitespace = true;
                break;
            case 4:
                return -1;
            default:
                whitespace = false;
                break;
            }
        } while (c != 4 && c != -1 && whitespace);
        if (!whitespace) {
            return c;
        }
        return -1;
    }
    public void SetLenient(bool value) {
        lenient = value;
    }
    /// <summary>
    /// Takes one file path, otherwise writes a message to standard error and exits with code 1. It
    /// then reads every token of the file, discarding each, and closes the lexer.
    /// </summary>
    public static void Main(string[] args) {
        if (args.Length != 1) {
            System.Console.Error.WriteLine(StringTable5.Lookup(-844232886));
            System.Environment.Exit(1);
        }
        BufferedStreamBase source = new BufferedStreamBase(new System.IO.FileStream(args[0], System.IO.FileMode.Open, System.IO.FileAccess.Read));
        PostScriptLexer lexer = new PostScriptLexer(new PushbackBufferStream(source), (int)source.Length);
        do {
        } while (lexer.ReadObject(true, null) != null);
        lexer.Close();
    }
}
