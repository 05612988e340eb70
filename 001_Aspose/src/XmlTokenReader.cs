using System;
using System.IO;
using System.Text;

/// <summary>
/// Allows you to read XML text.
/// </summary>
internal class XmlTokenReader
{
    /// <summary>
    /// Names from tags go through this table's Add, and every attribute lookup passes its query
    /// name through Add as well. The lookups then compare what Add returned for both sides with
    /// StringHelper.AreEqual.
    /// </summary>
    private NameTable nameTable;
    /// <summary>
    /// Shared ContextState that collects element text for ReadContentText and ReadElementNode, and
    /// so for every method built on them. Each of those calls clears it first, so the node returned
    /// by ReadElementNode holds its text only until the next such call.
    /// </summary>
    private ContextState textNode;
    /// <summary>
    /// Incremented once for each text token that Read produces.
    /// </summary>
    private int textNodeCount;
    /// <summary>
    /// Stack of inTextMode values used by BuildTree, indexed by open element depth. It is allocated
    /// on the first BuildTree call and reused afterwards.
    /// </summary>
    protected bool[] savedFlags;
    /// <summary>
    /// When true, ReadText decodes _xHHHH_ escapes in element text. Element names decode such
    /// escapes whether or not this is set.
    /// </summary>
    internal bool decodeEscapes;
    /// <summary>
    /// When true, _xHHHH_ escapes are decoded inside attribute values as well; ReadTag checks only
    /// this flag while scanning a value.
    /// </summary>
    internal bool decodeEscapesInValues;
    /// <summary>
    /// When true, Read does not skip whitespace between tags, and ReadText keeps leading
    /// whitespace. Whitespace-only runs then come back as text tokens instead of being dropped.
    /// </summary>
    internal bool inTextMode;
    /// <summary>
    /// Character window over the input. In stream mode it is one slot longer than chunkSize, and
    /// reads never fill that last slot. A '\0' therefore always follows the valid data, and the
    /// scanning loops use that '\0' to notice they have reached the end of what is loaded.
    /// </summary>
    internal char[] buffer;
    /// <summary>
    /// Number of valid characters in buffer; index bufferLength holds the '\0' terminator.
    /// </summary>
    internal int bufferLength;
    /// <summary>
    /// Index where the token being scanned began. RefillKeepingToken and RefillKeepingText preserve
    /// the characters from here to position when new data is read. The entity decoders move this
    /// index forward when they shift the token to close up a replaced escape.
    /// </summary>
    internal int tokenStart;
    /// <summary>
    /// Slot 0 holds the current element, end tag or text token. Slots 1 through attributeCount hold
    /// that element's attributes. Slots are reused from tag to tag and the array doubles when a tag
    /// has more attributes than it can hold.
    /// </summary>
    internal ContextState[] nodeStack;
    [FieldFlag]
    internal ContextState currentNode;
    /// <summary>
    /// Number of attributes parsed for the current tag. Read and ReadTag reset it to 0 for every
    /// new token.
    /// </summary>
    internal int attributeCount;
    /// <summary>
    /// Null when the reader was built from a string. In that case the refill methods either throw
    /// or report the end of input.
    /// </summary>
    private System.IO.StreamReader reader;
    /// <summary>
    /// When false, ReadTag skips an end tag up to '&gt;' without recording its name. When true, it
    /// stores the prefix and local part of the end tag's name.
    /// </summary>
    internal bool parseClosingTags;
    /// <summary>
    /// Largest number of characters requested per read; it stays one less than buffer.Length so the
    /// terminator fits. RefillKeepingToken and EnsureBuffered double it when a single token
    /// outgrows the buffer.
    /// </summary>
    private int chunkSize = 4096;
    /// <summary>
    /// Sentinel parent for the trees that BuildTree produces. Its child list is reset at the start
    /// of each call.
    /// </summary>
    private Node root = new ChartSheetTree();
    /// <summary>
    /// Holds the part of a text run that was already scanned when a refill replaced the buffer.
    /// ReadText, ReadCData and ReadInnerXml append the rest of the run to it and then clear it.
    /// </summary>
    protected readonly CharBuffer textBuffer = new CharBuffer(16, 0);
    /// <summary>
    /// Starts at -1 so that the first pre-increment in Read lands on index 0.
    /// </summary>
    internal int position = -1;
    /// <summary>
    /// Index of the attribute the current node points at; -1 means the element itself.
    /// </summary>
    internal int attributeIndex = -1;


    /// <summary>
    /// Skips Initialize, so nodeStack, textNode, nameTable and buffer stay null; Read and ReadTag
    /// dereference them directly.
    /// </summary>
    public XmlTokenReader()
    {

    }

    /// <summary>
    /// Decodes the stream as UTF-8 and loads the first chunk through Initialize.
    /// </summary>
    public XmlTokenReader(System.IO.Stream stream)
    {
        this.reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
        Initialize();
    }

    /// <summary>
    /// Parses XML streams.
    /// </summary>
    public XmlTokenReader(System.IO.Stream stream, System.Text.Encoding encoding)
    {
        // A null encoding falls back to UTF-8; otherwise this matches the stream constructor.
        this.reader = new System.IO.StreamReader(stream, encoding == null ? System.Text.Encoding.UTF8 : encoding);
        Initialize();
    }


    /// <summary>
    /// Parses XML from a file or from text.
    /// </summary>
    public XmlTokenReader(System.String source, bool isFile)
    {
        // With isFile set, source is a path. The file is opened for reading and decoded as UTF-8,
        // and the resulting StreamReader owns the FileStream, so Close releases it.
        if (isFile)
        {
            System.IO.FileStream file = System.IO.File.OpenRead(source);
            this.reader = new System.IO.StreamReader(file, System.Text.Encoding.UTF8);
        }
        else
        {
            // The extra slot stays '\0' and acts as the end marker. Because reader is left null,
            // the whole document must be in this one buffer: any attempt to refill throws, or
            // makes Read return false.
            this.buffer = new char[source.Length + 1];
            source.CopyTo(0, this.buffer, 0, source.Length);
            this.bufferLength = source.Length;
            // Left at -1 so the first Read starts at index 0. In string mode, Initialize does not
            // skip ahead to the first '<', so leading non-whitespace text becomes a text token.
            this.position = -1;
        }


        // Runs after the buffer or reader is set up, because Initialize decides on its stream-only
        // work by checking whether reader is null.
        Initialize();
    }


    /// <summary>
    /// Same as the stream constructor: UTF-8 decoding, with the first chunk read immediately.
    /// </summary>
    public static XmlTokenReader Create(System.IO.Stream stream)
    {
        return new XmlTokenReader(stream);
    }


    /// <summary>
    /// Same as the two-argument constructor: a path when isFile is true, otherwise the XML text
    /// itself.
    /// </summary>
    public static XmlTokenReader Create(System.String source, bool isFile)
    {
        return new XmlTokenReader(source, isFile);
    }


    /// <summary>
    /// Closes the reader and the underlying stream.
    /// </summary>
    public void Close()
    {
        // Closing the StreamReader also closes the stream it wraps. In string mode there is
        // nothing to release and the call does nothing.
        if (this.reader != null)
        {
            this.reader.Close();
        }
    }


    /// <summary>
    /// Gets the buffer size by the stream.
    /// </summary>
    public static int GetChunkSize(System.IO.Stream stream)
    {
        // Sizes the buffer from the stream length. Lengths that are unknown or fall between 4095
        // and 65535 use 4096; longer streams use 8192; short streams use their length plus one.
        // For example, a 100-byte stream gives 101, a 100000-byte stream gives 8192, and a
        // non-seekable stream gives 4096.
        int size = 4096;

        if (stream.CanSeek)
        {
            // The extra 1 is the terminator slot. Initialize reads at most one less than this
            // value, so a 100-byte stream gets a 101-char buffer and requests up to 100 chars.
            long length = stream.Length + 1;
            if (length < size)
            {
                return (int)length;
            }
            else if (length > 65536)
            {
                size = 8192;
            }
        }

        return size;
    }


    /// <summary>
    /// In stream mode this is the byte length of the underlying stream. In string mode it is the
    /// number of characters loaded, so the two modes measure different units.
    /// </summary>
    internal long GetSourceLength()
    {
        if (this.reader != null)
        {
            return this.reader.BaseStream.Length;
        }
        else
        {
            return bufferLength;
        }
    }


    /// <summary>
    /// Builds the per-document state: the shared text node, an 8-slot node stack with slot 0
    /// filled, and a fresh name table. In stream mode it also sizes and fills the first chunk.
    /// Every constructor except the parameterless one calls this exactly once.
    /// </summary>
    internal void Initialize()
    {
        this.textNode = new ContextState();
        // Slot 0 exists from the start; attribute slots 1 and up are created lazily by ReadTag the
        // first time a tag needs them.
        this.nodeStack = new ContextState[8];
        this.nodeStack[0] = new ContextState();
        this.currentNode = nodeStack[0];
        this.attributeIndex = -1;
        this.attributeCount = 0;

        this.nameTable = new NameTable();
        if (this.reader != null)
        {
            // The buffer gets the full size and chunkSize is then lowered by one, so buffer.Length
            // equals chunkSize + 1 and the last slot stays free for '\0'.
            this.chunkSize = GetChunkSize(this.reader.BaseStream);
            this.buffer = new char[this.chunkSize];
            this.chunkSize--;
            this.bufferLength = this.reader.Read(buffer, 0, chunkSize);

            // Skips everything before the first '<', such as leading whitespace or other
            // characters decoded ahead of the markup. If no '<' is in the first chunk, index stops
            // at bufferLength.
            int index = 0;
            for (; index < bufferLength; index++)
            {
                if (this.buffer[index] == '<')
                {
                    break;
                }
            }

            // Set one before the '<' because Read pre-increments. With '<' at index 3, position
            // becomes 2 and the first Read examines index 3.
            this.position = index - 1;
        }
    }


    /// <summary>
    /// Advances to the next token and fills nodeStack[0] with it. A '&lt;' hands control to
    /// ReadTag; anything else is read as text by ReadText. Returns false only when input runs out
    /// before a new token starts; in that case the node kind becomes None and position is stepped
    /// back so a repeated call sees the same end.
    /// </summary>
    public bool Read()
    {
        // In text mode, whitespace is significant, so only a single step is taken and whatever
        // follows is taken as the start of the next token.
        if (inTextMode)
        {
            position++;
            if (position >= bufferLength)
            {
                if (!TryRefillBuffer())
                {
                    // End of input. Slot 0 becomes the current node with kind None, which is what
                    // MoveToContent and BuildTree test for.
                    currentNode = this.nodeStack[0];
                    currentNode.SetKind(NodeKind2.None);
                    position--;
                    return false;
                }
            }
        }
        else
        {
            // Outside text mode, whitespace between tokens is skipped. A whitespace-only run
            // therefore never produces a text token here.
            bool skipping = true;
            while (skipping)
            {
                position++;
                switch (this.buffer[position])
                {
                    // A '\0' inside the loaded data is skipped like whitespace. One at
                    // bufferLength is the terminator and triggers a refill.
                    case '\0':
                        if (position < bufferLength)
                        {
                            break;
                        }

                        if (!TryRefillBuffer())
                        {
                            currentNode = this.nodeStack[0];
                            currentNode.SetKind(NodeKind2.None);
                            position--;
                            return false;
                        }
                        // TryRefillBuffer leaves position at 0. Stepping back to -1 lets the
                        // loop's next increment examine the first new character.
                        position--; break;
                    case '\t':
                        break;
                    case '\n':
                        break;
                    case '\r':
                        break;
                    // These two control characters are skipped along with the usual whitespace.
                    case '\u0010':
                        break;
                    case '\u0013':
                        break;
                    case ' ':
                        break;
                    default:
                        skipping = false;
                        break;
                }
            }
        }

        // Position is on the '<' here, which is the precondition ReadTag expects.
        if (this.buffer[position] == '<')
        {
            ReadTag();
            return true;
        }

        // Text starts at the current character. ReadText stops on the next '<' and stores the run
        // in slot 0.
        this.tokenStart = this.position;
        this.nodeStack[0].ClearValue();
        this.ReadText(this.nodeStack[0]);
        this.currentNode = this.nodeStack[0];
        // Clears the name parts and attributes left over from the previous tag, so getters on a
        // text token do not report the earlier element's name.
        this.currentNode.SetSuffix(null);
        this.currentNode.SetPrefix(null);
        this.currentNode.SetCombined(null);
        this.attributeIndex = -1;
        this.attributeCount = 0;
        this.currentNode.SetKind(NodeKind2.Text);
        // ReadText stops on '<'. Stepping back one lets the next Read's increment land on that
        // '<', so the tag is read by the next call.
        this.position--;
        this.textNodeCount++;
        return true;
    }

    /// <summary>
    /// Reads one tag starting with position on its '&lt;' and stores it in slot 0. The character
    /// after '&lt;' selects the branch: declaration/comment/CDATA, processing instruction, end tag,
    /// or start tag with attributes. On return, position is on the tag's closing '&gt;' (or the
    /// last character the branch consumed), and Read steps past it.
    /// </summary>
    private void ReadTag()
    {
        this.currentNode = this.nodeStack[0];
        this.currentNode.SetSuffix(null);
        this.currentNode.ClearValue();
        this.currentNode.SetPrefix(null);
        this.currentNode.SetCombined(null);
        // The flag on slot 0 marks an empty element (one closed with '/'). It must be reset here
        // because IsEmptyElement and several readers test it for every element.
        this.currentNode.SetFlag(false);
        this.attributeIndex = -1;
        this.attributeCount = 0;
        // Steps past '<'. A plain refill is enough here because no part of this tag has been kept
        // yet.
        this.position++;
        if (this.position >= this.bufferLength)
        {
            this.RefillBuffer();
        }

        switch (this.buffer[position])
        {
            // ReadBang sets the node kind itself (comment, text for CDATA, or document type) and
            // consumes through the closing '>'.
            case '!': ReadBang(); return;
            case '?':
                this.currentNode.SetKind(NodeKind2.ProcessingInstruction);
                // The instruction is skipped up to "?>"; its content is not stored.
                SkipProcessingInstruction();
                return;
            case '/':
                this.currentNode.SetKind(NodeKind2.EndElement);
                // Without name parsing, the end tag is skipped up to its '>' and its name stays
                // null.
                if (this.parseClosingTags == false)
                {
                    do
                    {
                        this.position++;
                        if (this.position >= this.bufferLength)
                        {
                            this.RefillBuffer();
                        }
                    }
                    while (this.buffer[position] != '>');
                    return;
                }
                // The name starts right after '/'. The part before a ':' becomes the prefix, and
                // tokenStart then moves past the colon so the rest becomes the suffix. For
                // "</x:row>" this gives prefix "x" and suffix "row".
                this.tokenStart = this.position + 1;


                bool scanning = true;
                while (scanning)
                {
                    this.position++;
                    switch (this.buffer[position])
                    {
                        // The buffer ran out in the middle of the name. RefillKeepingToken keeps
                        // the characters from tokenStart onward, and the step back lets the loop
                        // re-examine the first new character.
                        case '\0':
                            this.RefillKeepingToken();
                            this.position--;
                            break;
                        case '>': scanning = false; break;
                        case ':':
                            this.currentNode.SetPrefix(this.nameTable.Add(this.buffer, tokenStart, position - tokenStart));
                            this.tokenStart = this.position + 1;
                            break;
                        case '&':
                            // An entity in an end tag's name is decoded in place before the name
                            // is stored.
                            this.DecodeEntity();
                            break;
                    }
                }
                // Trims trailing tab, LF, CR and space before the '>'. For "</row  >" the search
                // walks back over the two spaces and stores "row". Only those four characters are
                // skipped; any other character, including the vertical-tab and form-feed cases,
                // ends the search there. If the name is entirely whitespace, nothing is stored.
                for (int end = position - 1; end >= this.tokenStart; end--)
                {
                    switch (this.buffer[end])
                    {
                        case '\t': continue;
                        case '\n': continue;
                        case '\u000B': break;
                        case '\u000C': break;
                        case '\r': continue;
                        case ' ': continue;
                    }
                    this.currentNode.SetSuffix(this.nameTable.Add(this.buffer, tokenStart, end - tokenStart + 1));
                    break;
                }
                return;
            case '&':
                // An entity as the first name character is decoded before the element name scan
                // starts. Control then falls through to the start-tag handling below.
                this.DecodeEntity();
                break;
            case '_':
                // Likewise, a leading _xHHHH_ escape is decoded, whatever decodeEscapes says.
                this.DecodeHexEscape();
                break;
        }

        // A start tag. The element name runs from tokenStart up to the first whitespace, '/' or
        // '>'. A colon splits it into prefix and suffix, as in end tags.
        this.currentNode.SetKind(NodeKind2.Element);
        bool reading = true;
        bool selfClosing = false;
        this.tokenStart = this.position;

        while (reading)
        {
            this.position++;
            switch (this.buffer[position])
            {
                case '\0':
                    this.RefillKeepingToken();
                    this.position--;
                    break;
                case ':':
                    this.currentNode.SetPrefix(this.nameTable.Add(this.buffer, tokenStart, position - tokenStart));
                    tokenStart = this.position + 1;
                    break;
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    reading = false; break;
                case '&':
                    this.DecodeEntity();
                    break;
                // Names decode _xHHHH_ escapes unconditionally, unlike text and attribute values,
                // which depend on the two flags.
                case '_':
                    this.DecodeHexEscape();
                    break;
                // "<br/>" ends the name and marks the element empty. The name scan's end-of-tag
                // flag tells the code below to skip the attribute loop.
                case '/':
                    reading = false;
                    selfClosing = true;
                    this.currentNode.SetFlag(true);
                    break;
                // "<row>" ends with no attributes. The same end-of-tag flag is set, but the
                // empty-element flag is not.
                case '>':
                    reading = false;
                    selfClosing = true;
                    break;
            }
        }
        // Stores the local part; with no colon in the name, this is the whole name.
        this.currentNode.SetSuffix(this.nameTable.Add(this.buffer, tokenStart, position - tokenStart));
        // The tag finished right after the name, so there are no attributes to read.
        if (selfClosing)
        {
            // For "/>" the position is moved from '/' onto '>', so Read's next step lands after
            // the tag.
            if (this.currentNode.GetFlag())
            {
                this.position++;
                if (this.position >= this.bufferLength)
                {
                    this.RefillBuffer();
                }
            }
            return;
        }
        // Attribute scanning begins after the whitespace that ended the name. Each attribute
        // becomes one slot in nodeStack, starting at slot 1.
        this.tokenStart = this.position + 1;
        reading = true;
        ContextState attribute = null;
        while (reading)
        {
            this.position++;
            switch (this.buffer[position])
            {
                case '\0':
                    this.RefillKeepingToken();
                    this.position--;
                    break;
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    // Whitespace at the very start of a pending name moves tokenStart forward, so
                    // the stored name does not begin with spaces.
                    if (this.position == this.tokenStart)
                    {
                        this.tokenStart++;
                    }
                    break;
                case '&':
                    this.DecodeEntity();
                    break;
                // A colon in an attribute name opens a new slot, and the text before the colon
                // becomes that slot's prefix. The following '=' sees a non-null attribute and
                // reuses that slot instead of opening another.
                case ':':
                    this.attributeCount++;
                    // Doubling keeps index attributeCount in range. With 8 slots, the eighth
                    // attribute makes attributeCount 8, and the array grows to 16 before slot 8 is
                    // touched.
                    if (this.attributeCount >= this.nodeStack.Length)
                    {
                        ContextState[] larger = new ContextState[this.nodeStack.Length << 1];
                        Array.Copy(this.nodeStack, larger, nodeStack.Length);
                        this.nodeStack = larger;
                    }

                    // Slots are created once and then reused. A reused slot has its value and
                    // combined name cleared so nothing from an earlier tag leaks through.
                    if (this.nodeStack[this.attributeCount] == null)
                    {
                        attribute = new ContextState();
                        attribute.SetKind(NodeKind2.Attribute);
                        this.nodeStack[this.attributeCount] = attribute;
                    }
                    else
                    {
                        attribute = this.nodeStack[this.attributeCount];
                        attribute.SetCombined(null);
                        attribute.ClearValue();
                    }

                    attribute.SetPrefix(this.nameTable.Add(this.buffer, tokenStart, position - tokenStart));
                    this.tokenStart = this.position + 1;
                    break;
                // An '=' ends the attribute name. If no colon created a slot for it, one is opened
                // here in the same way, and a reused slot has its prefix cleared because this name
                // has none.
                case '=':
                    {
                        if (attribute == null)
                        {
                            this.attributeCount++;

                            // Same doubling rule as the colon branch, written as attributeCount +
                            // 1 > Length.
                            if (this.attributeCount + 1 > this.nodeStack.Length)
                            {
                                ContextState[] enlarged = new ContextState[this.nodeStack.Length << 1];
                                Array.Copy(this.nodeStack, enlarged, nodeStack.Length);
                                this.nodeStack = enlarged;
                            }

                            if (this.nodeStack[this.attributeCount] == null)
                            {
                                attribute = new ContextState();
                                attribute.SetKind(NodeKind2.Attribute);
                                this.nodeStack[this.attributeCount] = attribute;
                            }
                            else
                            {
                                attribute = this.nodeStack[this.attributeCount];
                                attribute.SetPrefix(null);
                                attribute.SetCombined(null);
                            }
                        }

                        // Stores the name with trailing whitespace removed, so "r = " yields "r".
                        // As in end tags, only tab, LF, CR and space are trimmed.
                        bool searching = true;
                        for (int end = position - 1; end >= tokenStart && searching; end--)
                        {
                            switch (buffer[end])
                            {
                                case '\t': continue;
                                case '\n': continue;
                                case '\u000B': break;
                                case '\u000C': break;
                                case '\r': continue;
                                case ' ': continue;
                            }
                            attribute.SetSuffix(this.nameTable.Add(buffer, tokenStart, end - tokenStart + 1));
                            searching = false;
                            break;
                        }

                        // Skips whitespace after '='. A single or double quote starts a quoted
                        // value that begins after it. Any other character starts an unquoted value
                        // that begins at that character.
                        bool seeking = true;
                        bool unquoted = true;

                        while (seeking)
                        {
                            this.position++;
                            switch (this.buffer[position])
                            {
                                case '\0':
                                    this.RefillBuffer();
                                    this.position--;
                                    break;
                                case '"':
                                case '\'':
                                    unquoted = false;
                                    seeking = false;
                                    this.tokenStart = this.position + 1;
                                    break;
                                case '\t':
                                    break;
                                case '\n':
                                    break;
                                case '\r':
                                    break;
                                case ' ':
                                    break;
                                default:
                                    seeking = false;
                                    this.tokenStart = this.position;
                                    break;
                            }
                        }

                        // For quoted values this is the opening quote, and only the same character
                        // closes the value, so "it's" inside double quotes stays intact.
                        char quote = buffer[position];
                        seeking = true;
                        // Scans the value. Quoted values end only at the matching quote. Unquoted
                        // values end at whitespace, '/' or '>', and the last two also end the
                        // whole tag.
                        while (seeking)
                        {
                            this.position++;

                            switch (this.buffer[position])
                            {
                                case '\0':
                                    // Refilling keeps the value from tokenStart, so a value split
                                    // across chunks stays contiguous in the buffer.
                                    this.RefillKeepingToken();
                                    this.position--;
                                    break;
                                case '\t':
                                case '\n':
                                case '\r':
                                case ' ':
                                    if (unquoted)
                                    {
                                        seeking = false;
                                    }
                                    break;
                                case '_':
                                    {
                                        // Escapes inside values are decoded only when
                                        // decodeEscapesInValues is set; otherwise an underscore is
                                        // ordinary data.
                                        if (this.decodeEscapesInValues)
                                        {
                                            this.DecodeHexEscape();
                                        }
                                        break;
                                    }

                                case '&':
                                    // Entities in values are always decoded in place. The decoded
                                    // character sits at position, so the loop steps past it and a
                                    // decoded quote or '>' cannot end the value.
                                    this.DecodeEntity();
                                    break;
                                case '/':
                                    // In an unquoted value, '/' ends both the value and the tag
                                    // and marks the element empty; inside quotes it is ordinary
                                    // data.
                                    if (unquoted)
                                    {
                                        seeking = false;
                                        reading = false;
                                        this.currentNode.SetFlag(true);
                                    }
                                    break;
                                case '>':
                                    if (unquoted)
                                    {
                                        seeking = false;
                                        reading = false;
                                    }
                                    break;
                                case '"':
                                case '\'':
                                    if (quote == buffer[position])
                                    {
                                        if (!unquoted)
                                        {
                                            seeking = false;
                                        }
                                    }
                                    break;
                            }
                        }

                        // The value excludes its terminator. For r="A1", tokenStart is on 'A' and
                        // position is on the closing quote, giving length 2.
                        attribute.SetValue(this.buffer, tokenStart, position - tokenStart, false);
                        this.tokenStart = this.position + 1;
                        // Clearing this makes the next '=' open a new slot unless a colon opens
                        // one first.
                        attribute = null;
                    }
                    break;

                // A '/' outside any value ends the tag as empty, as in '<c r="1"/>'.
                case '/':
                    reading = false;
                    this.currentNode.SetFlag(true);
                    break;
                case '>':
                    reading = false;
                    break;

            }
        }

        // As in the no-attribute case, the position moves from '/' onto '>' so Read resumes after
        // the tag.
        if (this.currentNode.GetFlag())
        {
            this.position++;
            if (this.position >= this.bufferLength)
            {
                this.RefillBuffer();
            }
        }


    }

    /// <summary>
    /// Advances until a '?' is directly followed by '&gt;', leaving position on that '&gt;'.
    /// ReadTag, ReadDeclaration, SkipElementContent and ReadInnerXml all rely on this. The text is
    /// not kept, so plain refills are enough.
    /// </summary>
    public void SkipProcessingInstruction()
    {
        do
        {
            this.position++;
            if (this.position >= this.bufferLength)
            {
                this.RefillBuffer();
            }

            if (this.buffer[position] == '?')
            {
                this.position++;
                if (this.position >= this.bufferLength)
                {
                    this.RefillBuffer();
                }

                if (this.buffer[position] == '>')
                {
                    break;
                }
            }
        }
        while (true);
    }


    /// <summary>
    /// Skips a CDATA section without storing it. It ends at two or more ']' followed by '&gt;', and
    /// position is left on that '&gt;'. The kind returned is always Text.
    /// </summary>
    public virtual NodeKind2 SkipCData()
    {
        NodeKind2 kind = NodeKind2.Text;

        bool inSection = true;
        while (inSection)
        {
            this.position++;
            if (this.position >= this.bufferLength)
            {
                this.RefillBuffer();
            }

            if (this.buffer[position] == ']')
            {
                int brackets = 0;
                do
                {
                    brackets++;
                    this.position++;
                    if (this.position >= this.bufferLength)
                    {
                        this.RefillBuffer();
                    }
                }
                while (this.buffer[position] == ']');

                // A run of three or more brackets before '>' also ends the section, since only the
                // count of at least two matters.
                if (brackets >= 2)
                {
                    inSection = this.buffer[position] != '>';
                }
            }
        }

        return kind;
    }


    /// <summary>
    /// Skips a "&lt;!" construct with position on the '!' and reports what kind it was, without
    /// touching the current node. "&lt;!--" runs to a dash run followed by '&gt;'. "&lt;![" is
    /// handled by SkipCData. Anything else is treated as a document type declaration.
    /// SkipElementContent, ReadInnerXml and internal subsets call this when the content is not
    /// needed.
    /// </summary>
    public NodeKind2 ReadDeclaration()
    {
        NodeKind2 kind = NodeKind2.Comment;

        this.position++;
        if (this.position >= this.bufferLength)
        {
            this.RefillBuffer();
        }

        switch (this.buffer[position])
        {
            case '-':
                bool inComment = true;
                kind = NodeKind2.Comment;

                this.position++;
                if (this.position >= this.bufferLength)
                {
                    this.RefillBuffer();
                }

                // A '-' not followed by a second '-' is rejected with XmlParseException.
                if (this.buffer[position] != '-')
                {

                    throw new XmlParseException(StringTable.GetString(-301926694));

                }

                do
                {
                    this.position++;

                    if (this.position >= this.bufferLength)
                    {
                        this.RefillBuffer();
                    }
                    // Counts each run of dashes. Only a run of two or more that is directly
                    // followed by '>' ends the comment, so a single '-' inside the text does not.
                    if (this.buffer[position] == '-')
                    {
                        int dashes = 0;
                        do
                        {
                            dashes++;
                            this.position++;
                            if (this.position >= this.bufferLength)
                            {
                                this.RefillBuffer();
                            }
                        }
                        while (this.buffer[position] == '-');

                        if (dashes >= 2)
                        {
                            inComment = this.buffer[position] != '>';
                        }
                    }
                }
                while (inComment);
                break;
            case '[':
                kind = this.SkipCData();
                break;

            // Document type: scans to the '>' that ends the declaration. Quoted strings and an
            // internal subset in brackets are skipped as units, so a '>' inside them does not end
            // it.
            default:
                kind = NodeKind2.DocumentType;
                bool inDeclaration = true;
                while (inDeclaration)
                {
                    this.position++;
                    char current = this.buffer[position];
                    switch (current)
                    {
                        // A '\0' here is taken as the end of the loaded data. After the refill,
                        // stepping back makes the loop re-read index 0.
                        case '\0':
                            this.RefillBuffer();
                            this.position--;

                            break;
                        case '>': inDeclaration = false; break;

                        // Skips to the matching quote of the same kind.
                        case '"':
                        case '\'':
                            char quote = this.buffer[position];

                            do
                            {
                                this.position++;
                                if (this.position >= this.bufferLength)
                                {
                                    this.RefillBuffer();
                                }
                            }
                            while (this.buffer[position] != quote);
                            break;
                        // Skips an internal subset up to its closing ']'. Nested "<!" constructs
                        // are skipped recursively and "<?" instructions through
                        // SkipProcessingInstruction.
                        case '[':

                            bool inSubset = true;
                            while (inSubset)
                            {
                                this.position++;
                                switch ((current = buffer[position]))
                                {
                                    case '\0':
                                        this.RefillBuffer();
                                        this.position--;
                                        break;

                                    case '"':
                                    case '\'':
                                        char subsetQuote = this.buffer[position];

                                        do
                                        {
                                            this.position++;
                                            if (this.position >= this.bufferLength)
                                            {
                                                this.RefillBuffer();
                                            }
                                        }
                                        while (this.buffer[position] != subsetQuote);
                                        break;

                                    case '<':
                                        this.position++;
                                        if (this.position >= this.bufferLength)
                                        {
                                            this.RefillBuffer();
                                        }

                                        switch (this.buffer[position])
                                        {
                                            case '!':
                                                this.ReadDeclaration();
                                                break;

                                            case '?':
                                                this.SkipProcessingInstruction();
                                                break;
                                        }

                                        break;
                                    // In this method a subset's ']' must be followed directly by
                                    // '>', or XmlParseException is thrown. The outer loop then
                                    // ends on that '>' only if another '>' follows; otherwise it
                                    // keeps scanning.
                                    case ']':
                                        this.position++;
                                        if (this.position >= this.bufferLength)
                                        {
                                            this.RefillBuffer();
                                        }

                                        if (this.buffer[position] != '>')
                                        {
                                            throw new XmlParseException(StringTable.GetString(-301926720));
                                        }
                                        inSubset = false;
                                        break;
                                }
                            }
                            break;

                    }
                }

                break;
        }

        return kind;
    }


    /// <summary>
    /// Reads a CDATA section into the current node as text. Position starts on the '[' after
    /// "&lt;!" and ends on the final '&gt;'. Unlike ReadText, entities and escapes are left as they
    /// are. Text that crosses a refill is gathered in textBuffer.
    /// </summary>
    public virtual void ReadCData()
    {
        this.currentNode.SetKind(NodeKind2.Text);
        // Steps over "CDATA" to the second '['; the content begins right after it.
        do
        {
            this.position++;
            if (this.position >= this.bufferLength)
            {
                this.RefillBuffer();
            }
        }
        while (this.buffer[position] != '[');

        this.tokenStart = this.position + 1;
        while (true)
        {
            this.position++;
            if (this.position >= this.bufferLength)
            {
                // Refills append the part already scanned to textBuffer so the section survives
                // chunk boundaries.
                this.RefillKeepingText();
            }
            if (this.buffer[position] == ']')
            {
                int brackets = 0;
                do
                {
                    brackets++;
                    this.position++;
                    if (this.position >= this.bufferLength)
                    {
                        this.RefillKeepingText();
                    }
                }
                while (this.buffer[position] == ']');

                // The section ends at two or more ']' directly followed by '>'; a lone ']' or "]]"
                // not followed by '>' is content.
                if (brackets >= 2 && this.buffer[position] == '>')
                {
                    break;
                }
            }
        }

        // If a refill happened, the content is the accumulated textBuffer plus the remaining part.
        // The last two characters, the closing "]]", are cut off.
        if (textBuffer.Used() != 0)
        {
            this.textBuffer.Append(this.buffer, tokenStart, position - tokenStart);
            this.currentNode.SetValue(this.textBuffer.Buffer, 0, this.textBuffer.Used() - 2, false);
            this.textBuffer.Clear();
            return;
        }

        // Without a refill the value comes straight from the buffer. For "<![CDATA[ab]]>",
        // tokenStart is on 'a' and position on '>', so 4 - 2 = 2 characters "ab" are kept. A run
        // of three brackets keeps the first as content.
        this.currentNode.SetValue(this.buffer, tokenStart, position - tokenStart - 2, false);
    }

    /// <summary>
    /// Handles "&lt;!" for ReadTag, with position on '!'. It sets the node kind, then consumes a
    /// comment, CDATA section or document type through its final '&gt;'. Only CDATA gets a value
    /// (through ReadCData); comments and declarations are skipped without storing their text.
    /// </summary>
    public void ReadBang()
    {
        this.position++;
        if (this.position >= this.bufferLength)
        {
            this.RefillBuffer();
        }

        switch (this.buffer[position])
        {
            case '-':
                // The comment body is not stored; only the kind is recorded.
                this.currentNode.SetKind(NodeKind2.Comment);


                bool inComment = true;
                this.position++;
                if (this.position >= this.bufferLength)
                {
                    this.RefillBuffer();
                }

                // Same check as in ReadDeclaration: "<!-" must continue with a second '-'.
                if (this.buffer[position] != '-')
                {
                    {

                        throw new XmlParseException(StringTable.GetString(-301926694));

                    }
                }

                do
                {
                    this.position++;
                    if (this.position >= this.bufferLength)
                    {
                        this.RefillBuffer();
                    }
                    if (this.buffer[position] == '-')
                    {
                        int dashes = 0;
                        do
                        {
                            dashes++;
                            this.position++;
                            if (this.position >= this.bufferLength)
                            {
                                this.RefillBuffer();
                            }
                        }
                        while (this.buffer[position] == '-');

                        if (dashes >= 2)
                        {
                            inComment = this.buffer[position] != '>';
                        }
                    }
                }
                while (inComment);
                return;
            // ReadCData stores the section as a text node, so callers see it like ordinary text.
            case '[':
                this.ReadCData();
                return;

            // Anything else after "<!" is recorded as a document type and skipped.
            default:
                char current;
                this.currentNode.SetKind(NodeKind2.DocumentType);


                bool inDeclaration = true;
                while (inDeclaration)
                {
                    this.position++;
                    current = this.buffer[position];
                    switch (current)
                    {
                        case '\0':
                            this.RefillBuffer();
                            this.position--;
                            break;
                        case '>':
                            inDeclaration = false;
                            break;
                        case '"':
                        case '\'':
                            char quote = this.buffer[position];
                            do
                            {
                                this.position++;
                                if (this.position >= this.bufferLength)
                                {
                                    this.RefillBuffer();
                                }
                            }
                            while (this.buffer[position] != quote);
                            break;
                        case '[':

                            bool inSubset = true;
                            while (inSubset)
                            {
                                this.position++;
                                char subsetChar = buffer[position];
                                switch (subsetChar)
                                {
                                    case '\0':
                                        this.RefillBuffer();
                                        this.position--;
                                        break;
                                    case '"':
                                    case '\'':
                                        char subsetQuote = this.buffer[position];
                                        do
                                        {
                                            this.position++;
                                            if (this.position >= this.bufferLength)
                                            {
                                                this.RefillBuffer();
                                            }
                                        }
                                        while (this.buffer[position] != subsetQuote);
                                        break;
                                    case '<':
                                        this.position++;
                                        if (this.position >= this.bufferLength)
                                        {
                                            this.RefillBuffer();
                                        }
                                        switch (this.buffer[position])
                                        {
                                            case '!':
                                                this.ReadDeclaration();
                                                break;
                                            case '?':
                                                this.SkipProcessingInstruction();
                                                break;
                                        }
                                        break;
                                    // Unlike ReadDeclaration, a ']' here just ends the subset with
                                    // no check of the next character. The outer loop then looks
                                    // for the '>'.
                                    case ']':
                                        inSubset = false;
                                        break;
                                }
                            }
                            break;
                    }
                }
                return;
        }
    }

    /// <summary>
    /// When the current node is a non-empty start element, this skips its whole content up to the
    /// matching end tag. In every case it finishes with Read, so the reader lands on the token
    /// after the element, or on the next token when there was nothing to skip.
    /// </summary>
    public virtual bool SkipElementContent()
    {
        if (this.nodeStack[0].GetKind() == NodeKind2.Element && !this.nodeStack[0].GetFlag())
        {
            // Tracks nesting depth, starting inside the element. For "<a><b/><c>x</c></a>"
            // starting after "<a>": "<b" raises depth to 2 and its '/' lowers it to 1; "<c>" gives
            // 2, "</c>" 1, and "</a>" 0, which ends the loop.
            int depth = 1;

            while (depth > 0)
            {
                this.position++;

                switch (this.buffer[position])
                {
                    // A '\0' before bufferLength is skipped as data; only the terminator triggers
                    // a refill.
                    case '\0':
                        if (this.position >= this.bufferLength)
                        {
                            this.RefillBuffer();
                            this.position--;
                        }
                        break;

                    case '<':
                        this.position++;

                        if (this.position >= this.bufferLength)
                        {
                            this.RefillBuffer();
                        }

                        switch (this.buffer[position])
                        {
                            case '!':
                                // Comments, CDATA and processing instructions do not affect depth.
                                // The continue restarts the depth loop after they are skipped.
                                this.ReadDeclaration();
                                continue;
                            case '?':
                                this.SkipProcessingInstruction();
                                continue;
                            // An end tag closes one level and is skipped to its '>'.
                            case '/':
                                --depth;
                                do
                                {
                                    this.position++;
                                    if (this.position >= this.bufferLength)
                                    {
                                        this.RefillBuffer();
                                    }
                                } while (this.buffer[position] != '>');
                                continue;
                        }

                        // Any other tag opens a level; the tag body is then scanned up to '>'.
                        ++depth;
                        bool flag = true;

                        while (flag)
                        {
                            this.position++;

                            switch (this.buffer[position])
                            {
                                case '\0':
                                    this.RefillBuffer();
                                    this.position--;
                                    break;
                                // Quoted attribute values are skipped whole, so a '/' or '>'
                                // inside them does not change depth.
                                case '"':
                                case '\'':
                                    char chDelim = this.buffer[position];
                                    do
                                    {
                                        this.position++;
                                        if (this.position >= this.bufferLength)
                                        {
                                            this.RefillBuffer();
                                        }
                                    } while (this.buffer[position] != chDelim);
                                    break;
                                // A '/' in the tag body is taken as an empty-element marker and
                                // closes the level just opened.
                                case '/':
                                    --depth;
                                    break;
                                // A '<' before the tag's '>' ends the tag early. The step back
                                // leaves the '<' to be read again, and the level is closed.
                                case '<':
                                    flag = false;
                                    this.position--;
                                    --depth;
                                    break;

                                case '>':
                                    flag = false;
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        // Reads the next token after the skipped content. For empty elements or non-elements this
        // is the only step taken.
        return Read();
    }


    /// <summary>
    /// Consumes exactly one token; it does not skip an element's content.
    /// </summary>
    public void SkipNode()
    {
        Read();
    }


    /// <summary>
    /// Scans text from position to the next '&lt;' and stores it in target, decoding entities and,
    /// when decodeEscapes is set, _xHHHH_ escapes in place. It leaves position on the '&lt;'.
    /// Outside text mode, leading whitespace is dropped by moving tokenStart forward; trailing
    /// whitespace is kept. A CR anywhere after the start is reported to SetValue.
    /// </summary>
    private void ReadText(ContextState target)
    {
        bool hasCarriageReturn = false;
        while (true)
        {
            switch (this.buffer[position])
            {
                // A '\0' within 128 characters of the end is treated as the end of the chunk. The
                // text so far goes to textBuffer and the step back re-reads index 0 of the fresh
                // data. A '\0' earlier in the data is skipped.
                case '\0':
                    if (this.position + 128 >= this.bufferLength)
                    {
                        this.RefillKeepingText();
                        this.position--;
                    }
                    break;

                case '<':

                    // If a refill happened, the full text is textBuffer plus the remaining part.
                    // textBuffer is then cleared for the next run.
                    if (this.textBuffer.Used() != 0)
                    {
                        this.textBuffer.Append(this.buffer, tokenStart, position - tokenStart);
                        target.SetValue(this.textBuffer.Buffer, 0, this.textBuffer.Length, hasCarriageReturn);
                        this.textBuffer.Clear();
                        return;
                    }

                    // Without a refill the value is the slice of buffer from tokenStart up to the
                    // '<'.
                    target.SetValue(this.buffer, tokenStart, position - tokenStart, hasCarriageReturn);
                    return;
                case '\r':
                    // A leading CR is trimmed like other leading whitespace and does not set the
                    // flag. A CR after real text, or any CR in text mode, sets it.
                    if (this.inTextMode == false && this.position == this.tokenStart && this.textBuffer.Used() == 0)
                    {
                        this.tokenStart++;
                    }
                    else
                    {
                        hasCarriageReturn = true;
                    }
                    break;
                case '\t':
                case '\n':
                case ' ':
                    // Leading whitespace moves tokenStart forward only while no text has been
                    // kept. For "\n  ab<" outside text mode, tokenStart moves past three
                    // characters and the value is "ab".
                    if (this.inTextMode == false && this.position == this.tokenStart && this.textBuffer.Used() == 0)
                    {
                        this.tokenStart++;
                    }
                    break;
                case '_':
                    {
                        if (this.decodeEscapes)
                        {
                            this.DecodeHexEscape();
                        }
                        break;
                    }
                case '&':
                    // Entities are always decoded. After decoding, the new character sits at
                    // position and the step below moves past it.
                    this.DecodeEntity();
                    break;
            }


            this.position++;
        }
    }

    /// <summary>
    /// Returns the text of the current element, assuming the current node is slot 0 and position is
    /// on its closing '&gt;'. After the text it calls ReadTag on the next '&lt;', so the current
    /// node becomes that tag, normally the end tag. An empty element returns "" without reading
    /// anything.
    /// </summary>
    public string ReadContentText()
    {
        if (this.nodeStack[0].GetFlag())
        {
            return string.Empty;
        }

        // The text starts right after the start tag's '>'.
        this.tokenStart = this.position + 1;
        textNode.ClearValue();
        this.ReadText(textNode);
        // ReadText stopped on '<', which is the precondition for ReadTag.
        this.ReadTag();
        string s = textNode.GetValueString();
        return s;
    }


    /// <summary>
    /// Like ReadContentText, but preserveText sets text mode for the first text run only, so its
    /// leading whitespace is kept. After that the method reads on to the matching end tag,
    /// collecting text and whitespace tokens and skipping comments, processing instructions and
    /// declarations. It then moves past the end tag. A child element throws XmlParseException.
    /// </summary>
    public string ReadContentText(bool preserveText)
    {
        this.textNode.ClearValue();
        bool previousMode = this.IsInTextMode();
        this.SetInTextMode(preserveText);

        // An empty element has no content. The previous mode is restored and Read moves past the
        // element.
        if (this.nodeStack[0].GetFlag())
        {
            this.SetInTextMode(previousMode);
            this.Read();
            return string.Empty;
        }

        this.tokenStart = this.position + 1;

        this.textNode.ClearValue();
        this.ReadText(textNode);
        // The earlier mode is restored before ReadTag, so tokens after the first run are read with
        // the caller's setting.
        this.SetInTextMode(previousMode);
        this.ReadTag();


        // Text split by comments or CDATA arrives as several tokens. Each one is appended to
        // textNode until the end tag is reached.
        while (this.currentNode.GetKind() != NodeKind2.EndElement)
        {
            switch (this.currentNode.GetKind())
            {
                case NodeKind2.Element:

                    throw new XmlParseException(StringTable.GetString(-301926868));

                case NodeKind2.Text:
                    this.textNode.AppendValue(this.buffer, this.currentNode);
                    break;
                case NodeKind2.DocumentType:
                case NodeKind2.ProcessingInstruction:
                case NodeKind2.Comment:
                    break;

                case NodeKind2.Whitespace:
                    this.textNode.AppendValue(this.buffer, this.currentNode);
                    break;
            }

            this.Read();
        }
        // Moves past the end tag so the reader is on the token after the element.
        this.Read();

        string b = textNode.GetValueString();
        return b;
    }


    /// <summary>
    /// Collects the element's text through ReadElementNode and then moves past the end tag, or past
    /// the element itself when it is empty.
    /// </summary>
    public string ReadElementText()
    {
        this.ReadElementNode();
        string s = textNode.GetValueString();
        this.Read();

        return s;
    }


    /// <summary>
    /// Like ReadElementText(), with text mode set from preserveText during collection. Text mode is
    /// turned off afterwards whatever it was before the call.
    /// </summary>
    public string ReadElementText(bool preserveText)
    {
        SetInTextMode(preserveText);
        ReadElementNode();

        string s = textNode.GetValueString();

        this.SetInTextMode(false);
        this.Read();

        return s;
    }

    /// <summary>
    /// Converts the collected text with ToInt, passing defaultValue. The reader is moved past the
    /// element before the conversion.
    /// </summary>
    public int ReadElementInt(int defaultValue)
    {
        this.ReadElementNode();
        this.Read();
        return this.textNode.ToInt(defaultValue);
    }


    /// <summary>
    /// Gathers all text inside the current element into textNode and leaves the end tag as the
    /// current node. A child element throws CellsException with ExceptionType.InvalidData. For an
    /// empty element it returns the cleared textNode at once and does not move. The returned node
    /// is the shared textNode, so its contents change on the next call.
    /// </summary>
    public ContextState ReadElementNode()
    {
        this.textNode.ClearValue();
        if (nodeStack[0].GetFlag())
        {
            return textNode;
        }

        this.tokenStart = this.position + 1;

        this.ReadText(textNode);
        this.ReadTag();


        while (this.currentNode.GetKind() != NodeKind2.EndElement)
        {
            NodeKind2 kind = this.currentNode.GetKind();
            switch (kind)
            {
                case NodeKind2.Text:
                    this.textNode.AppendValue(this.buffer, this.currentNode);
                    break;
                case NodeKind2.Element:
                    throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301926868));
                case NodeKind2.DocumentType:
                case NodeKind2.ProcessingInstruction:
                case NodeKind2.Comment:
                    break;

                case NodeKind2.Whitespace:
                    this.textNode.AppendValue(this.buffer, this.currentNode);
                    break;
            }

            this.Read();
        }

        return textNode;
    }


    /// <summary>
    /// Reads forward while the current token is None, document type, processing instruction or
    /// comment. It stops on the first element, end element, text or whitespace. Before the first
    /// Read the kind is None, so a new reader is moved to its first real token. At end of input it
    /// returns None.
    /// </summary>
    public NodeKind2 MoveToContent()
    {
        NodeKind2 kind = 0;

        bool skipping = true;
        while (skipping)
        {
            kind = nodeStack[0].GetKind();

            if (kind == NodeKind2.None || kind == NodeKind2.DocumentType || kind == NodeKind2.ProcessingInstruction || kind == NodeKind2.Comment)
            {
                if (this.Read() == false)
                {
                    return nodeStack[0].GetKind();
                }
            }
            else
            {
                skipping = false;
            }
        }


        return nodeStack[0].GetKind();
    }


    /// <summary>
    /// Moves the current node from an attribute back to slot 0. Attribute slots stay filled, and
    /// MoveToNextAttribute starts again at the first attribute.
    /// </summary>
    public bool ResetToRoot()
    {
        this.attributeIndex = -1;
        this.currentNode = this.nodeStack[0];


        return true;
    }

    /// <summary>
    /// Moves to the next attribute.
    /// </summary>
    public bool MoveToNextAttribute()
    {
        // attributeIndex 0 maps to nodeStack[1]. Past the last attribute this returns false and
        // leaves the current node on the last attribute visited.
        this.attributeIndex++;

        if (this.attributeIndex < this.attributeCount)
        {
            this.currentNode = this.nodeStack[this.attributeIndex + 1];
            return true;
        }
        return false;
    }
    /// <summary>
    /// Gets a value indicating whether the current node has any attributes.
    /// </summary>
    public bool HasAttributes()
    {
        // Counts attributes of the most recent tag; after a text token this is 0.
        return this.attributeCount > 0;
    }


    public bool IsEmptyElement()
    {
        // True when the tag ended with '/' (including after attributes), as recorded by ReadTag.
        return this.nodeStack[0].GetFlag();
    }


    /// <summary>
    /// Finds an attribute of the current tag by the part of its name after any colon. The
    /// namespaceUri argument is not consulted. Slots 1 through attributeCount are searched in
    /// order, so with duplicate names the first one wins. Returns null when none matches.
    /// </summary>
    public ContextState GetAttributeNode(string name, string namespaceUri)
    {
        name = this.nameTable.Add(name);

        for (int index = 1; index <= attributeCount; index++)
        {
            if (StringHelper.AreEqual(this.nodeStack[index].GetSuffix(), name))
            {
                return this.nodeStack[index];
            }
        }
        return null;
    }


    /// <summary>
    /// Same lookup as GetAttributeNode. The value is converted with ToInt, and defaultValue is
    /// returned when no attribute has this name.
    /// </summary>
    public int GetAttributeInt(string name, string namespaceUri, int defaultValue)
    {
        name = this.nameTable.Add(name);
        for (int index = 1; index <= this.attributeCount; index++)
        {
            if (StringHelper.AreEqual(this.nodeStack[index].GetSuffix(), name))
            {
                return this.nodeStack[index].ToInt(defaultValue);
            }
        }
        return defaultValue;
    }


    /// <summary>
    /// Same lookup; the value goes through ToBool, with defaultValue when the attribute is absent.
    /// </summary>
    public bool GetAttributeBool(string name, string namespaceUri, bool defaultValue)
    {
        name = this.nameTable.Add(name);
        for (int index = 1; index <= this.attributeCount; index++)
        {
            if (StringHelper.AreEqual(this.nodeStack[index].GetSuffix(), name))
            {
                return this.nodeStack[index].ToBool(defaultValue);
            }
        }
        return defaultValue;
    }


    public double GetAttributeDouble(string name, string namespaceUri, double defaultValue)
    {
        name = this.nameTable.Add(name);
        for (int index = 1; index <= this.attributeCount; index++)
        {
            if (StringHelper.AreEqual(this.nodeStack[index].GetSuffix(), name))
            {
                return this.nodeStack[index].ToDouble(defaultValue);
            }
        }

        return defaultValue;
    }


    /// <summary>
    /// Matches the local part through the name table and the prefix by string equality. A null
    /// prefix therefore matches only slots whose stored prefix is null. Returns the value of the
    /// first match, or null.
    /// </summary>
    public string GetAttributeValueByName(string name, string prefix)
    {
        name = this.nameTable.Add(name);
        for (int index = 1; index <= this.attributeCount; index++)
        {
            ContextState attribute = this.nodeStack[index];
            if (StringHelper.AreEqual(attribute.GetSuffix(), name) && attribute.GetPrefix() == prefix)
            {
                return attribute.GetValueString();
            }
        }
        return null;
    }



    /// <summary>
    /// Matches on the local part only; namespaceUri is not consulted. Returns null when the
    /// attribute is missing.
    /// </summary>
    public String GetAttributeValue(String name, String namespaceUri)
    {
        name = this.nameTable.Add(name);
        for (int index = 1; index <= this.attributeCount; index++)
        {
            if (StringHelper.AreEqual(this.nodeStack[index].GetSuffix(), name))
            {
                return this.nodeStack[index].GetValueString();
            }
        }

        return null;
    }


    /// <summary>
    /// Accepts a qualified name and drops everything up to the first colon before looking it up.
    /// For "r:id" only "id" is compared, so an attribute "id" with any prefix, or none, matches.
    /// </summary>
    public String GetAttributeValue(String name)
    {
        int colon = name.IndexOf(':');

        if (colon != -1)
        {
            name = this.nameTable.Add(name.ToCharArray(), colon + 1, name.Length - colon - 1);
        }
        else
        {
            name = this.nameTable.Add(name);
        }

        for (int index = 1; index <= attributeCount; index++)
        {
            if (StringHelper.AreEqual(this.nodeStack[index].GetSuffix(), name))
            {
                return this.nodeStack[index].GetValueString();
            }
        }

        return null;
    }


    public string GetPrefix()
    {
        return this.currentNode.GetCombined();
    }


    /// <summary>
    /// Returns the stored suffix: the part of the current node's name after a ':' as ReadTag splits
    /// it, or the whole name when there is no colon.
    /// </summary>
    public string GetQualifiedName()
    {
        return this.currentNode.GetSuffix();
    }


    /// <summary>
    /// Returns what ReadTag stored through SetPrefix: the text before ':' in the current node's
    /// name, or null when the name had no colon.
    /// </summary>
    public string GetLocalName()
    {
        return this.currentNode.GetPrefix();
    }


    public NodeKind2 GetNodeType()
    {
        return this.currentNode.GetKind();
    }

    /// <summary>
    /// Gets the value of the current node.
    /// </summary>
    public string GetValue()
    {
        return this.currentNode.GetValueString();
    }


    /// <summary>
    /// Decodes the current value as Base64 straight from the node's character range. Text that is
    /// not valid Base64 makes Convert.FromBase64CharArray throw FormatException.
    /// </summary>
    public byte[] GetValueBytes()
    {
        return System.Convert.FromBase64CharArray(this.currentNode.ValueChars, this.currentNode.ValueStart, this.currentNode.ValueLength);
    }


    public bool IsNil()
    {
        return this.currentNode.IsNil;
    }


    /// <summary>
    /// Tests the stored length only; a value of spaces is not empty.
    /// </summary>
    public bool IsValueEmpty()
    {
        return this.currentNode.ValueLength == 0;
    }


    public bool ValueEquals(string text)
    {
        return (currentNode.ValueEquals(text));
    }


    public bool ValueContains(string text)
    {
        return currentNode.ValueContains(text);
    }


    public int ReadValueInt(int defaultValue)
    {
        return currentNode.ToInt(defaultValue);
    }


    /// <summary>
    /// Passes the radix through to ToInt, so values in other bases can be converted.
    /// </summary>
    public int ReadValueInt(int defaultValue, int radix)
    {
        return this.currentNode.ToInt(defaultValue, radix);
    }


    public bool ReadValueBool(bool defaultValue)
    {
        return currentNode.ToBool(defaultValue);
    }


    public double ReadValueDouble(double defaultValue)
    {
        return currentNode.ToDouble(defaultValue);
    }


    public System.Guid ReadValueGuid()
    {
        return currentNode.ToGuid();
    }

    public string ReadValueString()
    {
        return currentNode.GetValueString();
    }

    public char ReadValueChar(char defaultValue)
    {
        // Returns the first character of the value, or defaultValue when the value has length 0.
        return currentNode.ValueLength == 0 ? defaultValue : currentNode.ValueChars[currentNode.ValueStart];
    }


    public ContextState GetCurrentNode()
    {
        return currentNode;
    }


    public int GetLineNumber()
    {
        return 0;
    }


    /// <summary>
    /// Rebuilds the current element as markup. The start tag and attributes are written from the
    /// node slots, followed by the raw inner markup from ReadInnerXml and a full end tag. Because
    /// ReadInnerXml consumes the content, the reader ends up past this element. It must be called
    /// while slot 0 and the attribute slots still describe the element.
    /// </summary>
    public string ToXmlString()
    {
        StringBuilder sb = new StringBuilder();
        XmlStreamWriter writer = new XmlStreamWriter(sb);

        writer.WriteStartQualifiedElement(this.nodeStack[0].GetPrefix(), this.nodeStack[0].GetSuffix(), null);

        int index;
        if (this.attributeCount > 0)
        {
            for (index = 1; index <= this.attributeCount; index++)
            {
                writer.WriteAttribute(this.nodeStack[index]);
            }
        }

        // Read before the end element is written, since ReadInnerXml advances the reader and
        // reuses slot 0.
        string inner = ReadInnerXml();

        writer.WriteRawString(inner);
        writer.WriteFullEndElement();
        return sb.ToString();
    }


    /// <summary>
    /// Returns the raw markup between the current start tag and its matching end tag, with
    /// comments, CDATA sections and processing instructions cut out. Entities are not decoded. For
    /// "&lt;a&gt;x&lt;!--c--&gt;&lt;b/&gt;y&lt;/a&gt;" the result is "x&lt;b/&gt;y". Non-elements
    /// and empty elements give "" after one Read. In every case the reader finishes on the token
    /// after the consumed part.
    /// </summary>
    public virtual string ReadInnerXml()
    {
        NodeKind2 kind = this.currentNode.GetKind();

        if (kind == NodeKind2.Text || kind == NodeKind2.EndElement || kind == NodeKind2.DocumentType || kind == NodeKind2.ProcessingInstruction || kind == NodeKind2.Comment || kind == NodeKind2.Whitespace)
        {
            this.Read();
            return string.Empty;
        }

        if (nodeStack[0].GetFlag())
        {
            this.Read();
            return string.Empty;
        }
        // Slot 0 is marked as an end element while the content is consumed, so a caller that
        // inspects the node mid-scan does not see a stale start tag.
        this.currentNode = this.nodeStack[0];
        this.currentNode.SetKind(NodeKind2.EndElement);
        this.tokenStart = this.position + 1;


        // Same depth counting as in SkipElementContent. Here, text is kept with RefillKeepingText
        // so markup that spans chunks is not lost.
        int depth = 1;
        string s = null;
        while (depth > 0)
        {
            this.position++;
            char current;
            switch (current = this.buffer[position])
            {
                case '\0':
                    {

                        this.RefillKeepingText();

                        this.position--;
                        break;
                    }
                case '<':
                    {

                        // If the '<' was the last character of the chunk, this refill appends it
                        // to textBuffer and position becomes 0. The branches below rely on that.
                        this.position++;
                        if (position >= bufferLength)
                            this.RefillKeepingText();

                        switch (current = this.buffer[position])
                        {
                            case '!':
                                // Text before a comment is saved, excluding its '<'. When the
                                // refill carried the '<' into textBuffer (position 0), it is
                                // removed from there instead. The text after the declaration
                                // starts right after its '>'.
                                if (position == 0)
                                {
                                    this.textBuffer.RemoveRange(this.textBuffer.Used() - 1, 1);
                                }
                                else
                                {
                                    this.textBuffer.Append(this.buffer, tokenStart, position - tokenStart - 1);
                                }
                                this.ReadDeclaration();
                                this.tokenStart = this.position + 1;
                                continue;
                            case '?':
                                // Same saving rule as for "<!", applied before the instruction is
                                // skipped.
                                if (position == 0)
                                {
                                    this.textBuffer.RemoveRange(this.textBuffer.Used() - 1, 1);
                                }
                                else
                                {
                                    this.textBuffer.Append(this.buffer, tokenStart, position - tokenStart - 1);
                                }
                                this.SkipProcessingInstruction();
                                this.tokenStart = this.position + 1;
                                continue;
                            case '/':
                                depth--;
                                // The matching end tag. The result is the kept text plus the part
                                // from tokenStart up to the '<'. At position 0, the '<' is the
                                // last character of textBuffer, so Used() - 1 drops it. A slice of
                                // the buffer is used when nothing was kept.
                                if (depth == 0)
                                {
                                    if (position == 0)
                                    {
                                        if (this.textBuffer.Used() != 0)
                                        {
                                            s = this.textBuffer.Substring(0, this.textBuffer.Used() - 1);
                                            this.textBuffer.Clear();
                                        }
                                    }
                                    else if (this.textBuffer.Used() != 0)
                                    {
                                        this.textBuffer.Append(this.buffer, tokenStart, position - tokenStart - 1);

                                        s = textBuffer.ToString();
                                        this.textBuffer.Clear();
                                    }
                                    else
                                    {
                                        s = new string(this.buffer, tokenStart, position - tokenStart - 1);
                                    }
                                }
                                // Skips to the end tag's '>'. Once the result is built, refills no
                                // longer need to keep text.
                                do
                                {
                                    this.position++;

                                    if (this.position >= this.bufferLength)
                                    {
                                        if (s != null)
                                        {
                                            this.RefillBuffer();
                                        }
                                        else
                                        {
                                            this.RefillKeepingText();
                                        }
                                    }
                                }
                                while (this.buffer[position] != '>');
                                continue;
                        }

                        // A nested start tag opens a level; its body is kept as part of the inner
                        // markup.
                        depth++;
                        bool inTag = true;
                        while (inTag)
                        {
                            this.position++;
                            switch (current = this.buffer[position])
                            {
                                case '\0':
                                    this.RefillKeepingText();
                                    this.position--;
                                    break;
                                // Quoted attribute values are skipped whole, so a '/' or '>'
                                // inside them affects neither depth nor the tag end.
                                case '"':
                                case '\'':
                                    char quote = this.buffer[position];
                                    do
                                    {
                                        this.position++;
                                        if (this.position >= this.bufferLength)
                                        {
                                            this.RefillKeepingText();
                                        }

                                    }
                                    while (this.buffer[this.position] != quote);
                                    break;
                                // A '/' inside a tag marks it empty and closes the level just
                                // opened.
                                case '/':
                                    depth--;
                                    break;
                                case '>':
                                    inTag = false;
                                    break;
                            }
                        }

                        break;
                    }
            }
        }

        // Moves past the end tag so the reader is on the next token.
        this.Read();
        return s;
    }

    /// <summary>
    /// Builds a Node tree from the current content node. The first element and everything up to its
    /// matching end tag are consumed, and the tree hangs under the root sentinel. A filter can
    /// switch text mode for each subtree through the IsHidden flag it returns. The previous text
    /// mode is restored at the end and the reader is left on the token after the element.
    /// </summary>
    public virtual Node BuildTree(NodeFilter filter, bool includeRoot)
    {
        if (savedFlags == null)
        {
            // One saved flag per open element level; the array is allocated once and reused on
            // later calls.
            savedFlags = new bool[384];
        }

        // Skips leading comments, declarations and processing instructions, so the loop starts on
        // the element, text or end of input.
        MoveToContent();
        // Clears the sentinel's links so the tree from an earlier call is not kept as a child.
        root.Next = root.LastChild = null;
        Node parent = root;


        bool previousTextMode = inTextMode;
        int depth = 0;

        do
        {

            switch (currentNode.GetKind())
            {
                case NodeKind2.Element:

                    NamedValueNode element = new NamedValueNode(parent);
                    // The element node is loaded from slot 0 and each attribute from slots 1
                    // through attributeCount. This must happen before the next Read reuses those
                    // slots.
                    element.Load(this.nodeStack[0]);
                    if (this.attributeCount > 0)
                    {
                        element.attributeList = new PropertyCollection(element, this.attributeCount);
                        int x;
                        for (x = 1; x <= attributeCount; x++)
                        {
                            TextAttribute attribute = new TextAttribute(element);
                            attribute.Load(this.nodeStack[x]);
                            element.attributeList.Append(attribute);
                        }
                    }

                    // Children form a circular singly linked list in which LastChild.Next is the
                    // first child. Appending B after A sets B.Next to A (the first child), A.Next
                    // to B, and LastChild to B.
                    if (parent.LastChild != null)
                    {
                        Node first = parent.LastChild.Next;
                        element.Next = first;
                        parent.LastChild.Next = element;
                        parent.LastChild = element;
                    }
                    else
                    {
                        element.Next = element;
                        parent.LastChild = element;
                    }

                    // Only non-empty elements become the new parent and push a saved flag. Empty
                    // elements are leaves and leave depth unchanged.
                    if (!this.IsEmptyElement())
                    {
                        parent = element;
                        if (filter != null)
                        {
                            // The filter decides for this subtree. A true IsHidden turns text mode
                            // on, so whitespace inside it becomes text tokens.
                            SheetFlags flags = filter.Apply(element);
                            savedFlags[depth++] = inTextMode;
                            inTextMode = flags.IsHidden;
                        }
                        else
                        {
                            savedFlags[depth++] = inTextMode;
                        }
                    }
                    break;


                // Returns to the enclosing parent and restores the text mode saved when this
                // element opened.
                case NodeKind2.EndElement:
                    parent = parent.Parent;

                    depth--;
                    inTextMode = savedFlags[depth];
                    break;
                case NodeKind2.Text:
                    NamedLabelRecord text = new NamedLabelRecord(parent);
                    // Text tokens become leaf nodes; whitespace tokens are ignored in this loop.
                    text.Text = nodeStack[0].GetValueString();
                    if (parent.LastChild != null)
                    {
                        Node firstSibling = parent.LastChild.Next;
                        text.Next = firstSibling;
                        parent.LastChild.Next = text;
                        parent.LastChild = text;
                    }
                    else
                    {
                        text.Next = text;
                        parent.LastChild = text;
                    }
                    break;
                case NodeKind2.None:
                    break;
                case NodeKind2.DocumentType:
                    break;
                case NodeKind2.ProcessingInstruction:
                    break;
                case NodeKind2.Comment:
                    break;
                case NodeKind2.Whitespace:
                    break;

            }
        }

        while (depth != 0 && Read());
        // The caller's text mode is restored. The following Read moves past the final end tag, or
        // past the single node when the start was an empty element or text.
        inTextMode = previousTextMode;
        Read();


        // The sentinel gives access to the whole child list. root.LastChild is the last top-level
        // node, which is the built element when the walk started on one.
        if (includeRoot == true)
        {
            return root;
        }

        return root.LastChild;
    }


    /// <summary>
    /// Decodes an _xHHHH_ escape in place, with position on the '_'. For "_x0041_", code becomes
    /// 0x41 (65), the character 'A' replaces the closing '_', and the six characters before it are
    /// removed. Position ends on the decoded character. Anything that does not fit the pattern is
    /// left untouched.
    /// </summary>
    private void DecodeHexEscape()
    {

        if (position + 7 >= bufferLength)
        {
            this.EnsureBuffered(7);
        }

        // If seven more characters still are not available, even after EnsureBuffered, the
        // underscore is left as plain data.
        if (this.position + 7 >= this.bufferLength)
        {
            return;
        }

        int start;
        int code = -1;
        start = position;

        // Needs a lowercase 'x' right after the underscore and a closing '_' five characters
        // later. Any non-hex digit among the four abandons the decode.
        if (buffer[start + 1] == 'x' && buffer[start + 6] == '_')
        {
            code = 0;
            for (int v = 2; v < 6; v++)
            {
                int digit = HtmlEntityCodec.HexDigitValue(this.buffer[start + v]);
                if (digit >= 0)
                {
                    code = (code << 4) + digit;
                }
                else
                {
                    return;
                }
            }
        }

        if (code != -1)
        {
            // The decoded character is written over the closing '_', so only the six characters
            // before it have to be removed.
            int skip = 6;

            this.position += skip;
            this.buffer[position] = (char)code;
            // The gap is closed from whichever side is shorter. If the token text before the
            // escape is shorter than what follows, that text is shifted right by six and
            // tokenStart follows it. Otherwise the rest of the buffer, including the terminator,
            // is shifted left and bufferLength shrinks by six.
            if (start >= this.tokenStart && (start - this.tokenStart) < (this.bufferLength - this.position))
            {
                Array.Copy(this.buffer, this.tokenStart, this.buffer, this.tokenStart + skip, start - this.tokenStart);
                this.tokenStart += skip;
            }
            else
            {
                // Copies bufferLength - position + 1 characters so the '\0' terminator moves with
                // the data. Position is then set back to the decoded character at start.
                Array.Copy(this.buffer, this.position, this.buffer, start, this.bufferLength - this.position + 1);
                this.bufferLength -= skip;
                this.position = start;
                this.buffer[bufferLength] = '\0';
            }
        }
    }

    /// <summary>
    /// Reads a numeric reference that DecodeEntity found, with start on '&amp;' and position on
    /// '#'. Up to seven more characters are read. An 'x' switches to hex; digits, and in hex mode
    /// letters a to f, build the code. A ';' ends the reference, and other characters stop it with
    /// position on the last accepted character. length counts the characters from '&amp;' through
    /// the last one consumed.
    /// </summary>
    public void ReadCharRef(int start)
    {
        int code = 0;
        bool done = false;
        bool isHex = false;

        int length;
        for (length = 2; length < 9; length++)
        {
            this.position++;

            switch (this.buffer[position])
            {
                case '/':
                case '<':
                case '>':
                    this.position--;
                    done = true;
                    break;
                case 'X':
                case 'x':
                    isHex = true;
                    break;
                case ';':
                    length++;
                    done = true;
                    break;
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    if (isHex)
                    {
                        // Decimal and hex digits share this case; the base depends on whether an
                        // 'x' was seen. For "&#x41;", code goes 4 then 4*16+1 = 65.
                        code = code * 16 + this.buffer[position] - 48;
                    }
                    else
                    {
                        code = code * 10 + this.buffer[position] - 48;
                    }
                    break;
                case 'A':
                case 'B':
                case 'C':
                case 'D':
                case 'E':
                case 'F':
                case 'a':
                case 'b':
                case 'c':
                case 'd':
                case 'e':
                case 'f': if (isHex)
                    {
                        // The | 32 folds upper case to lower, so 'F' and 'f' both give 102 - 97 +
                        // 10 = 15.
                        code = code * 16 + (this.buffer[position] | 32) - 97 + 10;
                    }
                    else
                    {
                        // Outside hex mode a letter ends the reference, and position steps back so
                        // the letter is scanned normally.
                        this.position--;
                        done = true;
                    }
                    break;
                default:
                    this.position--;
                    done = true;
                    break;
            }
            if (done)
            {
                break;
            }
        }

        // For "&#65;", code is 65 and length is 5, covering '&' through ';'.
        this.ApplyCharRef(code, start, length);
    }

    /// <summary>
    /// Writes the decoded character over the last consumed character and removes the rest, using
    /// the same shorter-side shifting as DecodeHexEscape. Codes above 65535 are written as a
    /// surrogate pair over the last two positions and keep two characters.
    /// </summary>
    private void ApplyCharRef(int code, int start, int length)
    {
        if (code != -1)
        {
            // For a supplementary code the pair takes the last two consumed slots, so two fewer
            // characters are removed.
            if (code > 65535)
            {
                char[] surChar = CharUtility.GetInstance().ToSurrogates(code);
                this.buffer[position - 1] = surChar[0];
                this.buffer[position] = surChar[1];
                length -= 2;
            }
            else
            {
                this.buffer[position] = (char)code;
                // For "&#65;" (length 5), 'A' replaces ';' and 4 characters are removed.
                length--;
            }

            // Closes the gap from the shorter side. If the token prefix is shorter than the data
            // after position, that prefix moves right by length and tokenStart follows; the
            // decoded character stays at position.
            if ((start - this.tokenStart) < (this.bufferLength - this.position))
            {

                Array.Copy(this.buffer, this.tokenStart, this.buffer, this.tokenStart + length, start - this.tokenStart);
                this.tokenStart += length;
            }
            else
            {
                if (code > 65535)
                {
                    // Steps back onto the high surrogate so the pair is moved together to start.
                    this.position--;
                }

                Array.Copy(this.buffer, this.position, this.buffer, start, this.bufferLength - this.position + 1);

                // The buffer shrinks by the number of removed characters, and the terminator is
                // rewritten at the new end.
                this.bufferLength -= length;
                this.position = start;
                this.buffer[bufferLength] = '\0';
            }
        }
    }


    /// <summary>
    /// Decodes an entity in place, with position on '&amp;'. "&amp;#" is passed to ReadCharRef. A
    /// named entity up to eight characters and ending in ';' is looked up by length and second
    /// character. On a match, the character replaces ';' and the rest is removed with the same
    /// shifting as ApplyCharRef. Unknown names are left as they are with position on the ';'.
    /// </summary>
    public void DecodeEntity()
    {
        // Makes sure the longest accepted entity, eight characters after '&', is in the buffer
        // when possible. This is best-effort and does not throw at the end of the input.
        if (((position + 9) > bufferLength))
        {
            this.EnsureBuffered(8);
        }

        int code;
        int length;
        int start = this.position;
        for (length = 1; length < 9; length++)
        {
            this.position++;

            switch (this.buffer[position])
            {
                // An '=' is passed over like an ordinary name character.
                case '=':
                    break;
                // Markup characters end the scan, and position steps back so the caller sees them.
                // The '&' and what followed stay as plain text.
                case '/':
                case '<':
                case '>':
                    this.position--;
                    return;

                // "&#" goes to the numeric reader. A '#' later in the name leaves everything
                // unchanged, with position on that '#'.
                case '#':
                    if (length == 1)
                    {
                        this.ReadCharRef(start);
                    }
                    return;

                case ';':
                    // length now counts '&' through ';'. For "&lt;" it is 4.
                    length++;
                    code = 0;
                    // "&;" has an empty name and is left as it is.
                    if (length == 2)
                    {
                        return;
                    }
                    if (this.buffer[1 + start] == '#')
                    {
                        if ((this.buffer[2 + start] | 32) == 'x')
                        {

                            for (int v = 3; v < length - 1; v++)
                            {
                                int digit = HtmlEntityCodec.HexDigitValue(this.buffer[v + start]);
                                if (digit >= 0)
                                {
                                    code = (code << 4) + digit;
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            for (int v = 2; v < length - 1; v++)
                            {
                                if (Char.IsDigit(this.buffer[v + start]))
                                {
                                    code = code * 10 + this.buffer[v + start] - 48;
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The candidate is the full text from '&' through ';'. Its length and
                        // second character narrow the comparison to a few table strings. For
                        // "&lt;" the length is 4 and s[1] is 'l', so only one string is compared,
                        // and a match yields '<'.
                        string s = new string(this.buffer, start, length);

                        if (s != null)
                        {

                            // Named entities of lengths 4 to 8 are handled. Any other length gives
                            // -1 and the text is left unchanged.
                            switch (s.Length)
                            {
                                case 6:
                                    switch (s[1])
                                    {
                                        case 'A':
                                            code = s == StringTable.GetString(-301224135) ? 'Ä' : -1;
                                            break;
                                        case 'E':
                                            code = s == StringTable.GetString(-301224140) ? 'Ë' : -1;
                                            break;
                                        case 'I':
                                            code = s == StringTable.GetString(-301224153) ? 'Ï' : -1;
                                            break;
                                        case 'O':
                                            code = s == StringTable.GetString(-301224174) ? 'Ö' : -1;
                                            break;
                                        case 'U':
                                            code = s == StringTable.GetString(-301224179) ? 'Ü' : -1;
                                            break;
                                        case 'a':
                                            if (s == (StringTable.GetString(-301224413)))
                                            {
                                                code = '\'';
                                            }
                                            else if (s == (StringTable.GetString(-301224418)))
                                            {
                                                code = 'ä';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'c':
                                            if (s == (StringTable.GetString(-301224355)))
                                            {
                                                code = '¢';
                                            }
                                            else if (s == (StringTable.GetString(-301224376)))
                                            {
                                                code = '©';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'e':
                                            code = s == StringTable.GetString(-301224329) ? 'ë' : -1;
                                            break;
                                        case 'i':
                                            code = s == StringTable.GetString(-301224072) ? 'ï' : -1;
                                            break;
                                        case 'm':
                                            code = s == StringTable.GetString(-301223981) ? '¯' : -1;
                                            break;
                                        case 'n':
                                            code = s == StringTable.GetString(-301351517) ? ' ' : -1;
                                            break;
                                        case 'o':
                                            if (s == (StringTable.GetString(-301223942)))
                                            {
                                                code = 'ª';
                                            }
                                            else if (s == (StringTable.GetString(-301223947)))
                                            {
                                                code = 'º';
                                            }
                                            else if (s == (StringTable.GetString(-301223968)))
                                            {
                                                code = 'ö';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'p':
                                            code = s == StringTable.GetString(-301223986) ? '¶' : -1;
                                            break;
                                        case 'q':
                                            code = s == StringTable.GetString(-301353985) ? '"' : -1;
                                            break;
                                        case 's':
                                            if (s == (StringTable.GetString(-301224010)))
                                            {
                                                code = '§';
                                            }
                                            else if (s == (StringTable.GetString(-301224031)))
                                            {
                                                code = '²';
                                            }
                                            else if (s == (StringTable.GetString(-301224036)))
                                            {
                                                code = '³';
                                            }
                                            else if (s == (StringTable.GetString(-301224049)))
                                            {
                                                code = '¹';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'u':
                                            code = s == StringTable.GetString(-301224085) ? 'ü' : -1;
                                            break;
                                        case 'y':
                                            code = s == StringTable.GetString(-301224090) ? 'ÿ' : -1;
                                            break;
                                        default: code = -1; break;
                                    }
                                    break;

                                case 5:
                                    switch (s[1])
                                    {
                                        case 'E':
                                            code = s == StringTable.GetString(-301224738) ? 'Ð' : -1;
                                            break;
                                        case 'a':
                                            code = s == StringTable.GetString(-301382472) ? '&' : -1;
                                            break;
                                        case 'd':
                                            code = s == StringTable.GetString(-301224734) ? '°' : -1;
                                            break;
                                        case 'e':
                                            code = s == StringTable.GetString(-301224758) ? 'ð' : -1;
                                            break;
                                        case 'n':
                                            code = s == StringTable.GetString(-301224794) ? '¬' : -1;
                                            break;
                                        case 'r':
                                            code = s == StringTable.GetString(-301224714) ? '®' : -1;
                                            break;
                                        case 's':
                                            code = s == StringTable.GetString(-301224710) ? '\u00AD' : -1;
                                            break;
                                        case 'u':
                                            code = s == StringTable.GetString(-301224818) ? '¨' : -1;
                                            break;
                                        case 'y':
                                            code = s == StringTable.GetString(-301224814) ? '¥' : -1;
                                            break;
                                        default: code = -1; break;
                                    }
                                    break;
                                case 4:
                                    switch (s[1])
                                    {
                                        case 'g':
                                            code = s == StringTable.GetString(-301224920) ? '>' : -1;
                                            break;
                                        case 'l':
                                            code = s == StringTable.GetString(-301224762) ? '<' : -1;
                                            break;
                                        default: code = -1; break;
                                    }
                                    break;
                                case 7:
                                    switch (s[1])
                                    {
                                        case 'A':
                                            if (s == (StringTable.GetString(-301224679)))
                                            {
                                                code = 'Â';
                                            }
                                            else if (s == (StringTable.GetString(-301224693)))
                                            {
                                                code = 'Å';
                                            }
                                            else if (s == (StringTable.GetString(-301224699)))
                                            {
                                                code = 'Æ';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'E':
                                            code = s == StringTable.GetString(-301224585) ? 'Ê' : -1;
                                            break;
                                        case 'I':
                                            code = s == StringTable.GetString(-301224607) ? 'Î' : -1;
                                            break;
                                        case 'O':
                                            code = s == StringTable.GetString(-301224621) ? 'Ô' : -1;
                                            break;
                                        case 'T':
                                            code = s == StringTable.GetString(-301227279) ? 'Þ' : -1;
                                            break;
                                        case 'U':
                                            code = s == StringTable.GetString(-301227385) ? 'Û' : -1;
                                            break;
                                        case 'a':
                                            if (s == (StringTable.GetString(-301224531)))
                                            {
                                                code = '´';
                                            }
                                            else if (s == (StringTable.GetString(-301224545)))
                                            {
                                                code = 'â';
                                            }
                                            else if (s == (StringTable.GetString(-301224567)))
                                            {
                                                code = 'å';
                                            }
                                            else if (s == (StringTable.GetString(-301224453)))
                                            {
                                                code = 'æ';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'c':
                                            code = s == StringTable.GetString(-301224495) ? '¸' : -1;
                                            break;
                                        case 'e':
                                            code = s == StringTable.GetString(-301227313) ? 'ê' : -1;
                                            break;
                                        case 'i':
                                            if (s == (StringTable.GetString(-301224945)))
                                            {
                                                code = '¡';
                                            }
                                            else if (s == (StringTable.GetString(-301224839)))
                                            {
                                                code = 'î';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'l':
                                            code = s == StringTable.GetString(-301224873) ? '«' : -1;
                                            break;
                                        case 'm':
                                            code = s == StringTable.GetString(-301224459) ? 'µ' : -1;
                                            break;
                                        case 'o':
                                            code = s == StringTable.GetString(-301227463) ? 'ô' : -1;
                                            break;
                                        case 'p':
                                            code = s == StringTable.GetString(-301224859) ? '£' : -1;
                                            break;
                                        case 'r':
                                            code = s == StringTable.GetString(-301224509) ? '»' : -1;
                                            break;
                                        case 's':
                                            code = s == StringTable.GetString(-301227293) ? 'ß' : -1;
                                            break;
                                        case 't':
                                            if (s == (StringTable.GetString(-301227329)))
                                            {
                                                code = '×';
                                            }
                                            else if (s == (StringTable.GetString(-301227351)))
                                            {
                                                code = 'þ';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'u':
                                            code = s == StringTable.GetString(-301227483) ? 'û' : -1;
                                            break;
                                        default: code = -1; break;
                                    }
                                    break;
                                case 8:
                                    switch (s[1])
                                    {
                                        case 'A':
                                            if (s == (StringTable.GetString(-301227065)))
                                            {
                                                code = 'À';
                                            }
                                            else if (s == (StringTable.GetString(-301227216)))
                                            {
                                                code = 'Á';
                                            }
                                            else if (s == (StringTable.GetString(-301227231)))
                                            {
                                                code = 'Ã';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'C':
                                            code = s == StringTable.GetString(-301227246) ? 'Ç' : -1;
                                            break;
                                        case 'E':
                                            if (s == (StringTable.GetString(-301227261)))
                                            {
                                                code = 'È';
                                            }
                                            else if (s == (StringTable.GetString(-301227140)))
                                            {
                                                code = 'É';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'I':
                                            if (s == (StringTable.GetString(-301227155)))
                                            {
                                                code = 'Ì';
                                            }
                                            else if (s == (StringTable.GetString(-301227170)))
                                            {
                                                code = 'Í';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'N':
                                            code = s == StringTable.GetString(-301227185) ? 'Ñ' : -1;
                                            break;
                                        case 'O':
                                            if (s == (StringTable.GetString(-301227848)))
                                            {
                                                code = 'Ò';
                                            }
                                            else if (s == (StringTable.GetString(-301227863)))
                                            {
                                                code = 'Ó';
                                            }
                                            else if (s == (StringTable.GetString(-301227878)))
                                            {
                                                code = 'Õ';
                                            }
                                            else if (s == (StringTable.GetString(-301227893)))
                                            {
                                                code = 'Ø';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'U':
                                            if (s == (StringTable.GetString(-301227900)))
                                            {
                                                code = 'Ù';
                                            }
                                            else if (s == (StringTable.GetString(-301227787)))
                                            {
                                                code = 'Ú';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'Y':
                                            code = s == StringTable.GetString(-301227802) ? 'Ý' : -1;
                                            break;
                                        case 'a':
                                            if (s == (StringTable.GetString(-301227817)))
                                            {
                                                code = 'à';
                                            }
                                            else if (s == (StringTable.GetString(-301227840)))
                                            {
                                                code = 'á';
                                            }
                                            else if (s == (StringTable.GetString(-301227983)))
                                            {
                                                code = 'ã';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'b':
                                            code = s == StringTable.GetString(-301227427) ? '¦' : -1;
                                            break;
                                        case 'c':
                                            if (s == (StringTable.GetString(-301227405)))
                                            {
                                                code = '¤';
                                            }
                                            else if (s == (StringTable.GetString(-301227412)))
                                            {
                                                code = 'ç';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'd':
                                            code = s == StringTable.GetString(-301227591) ? '÷' : -1;
                                            break;
                                        case 'e':
                                            if (s == (StringTable.GetString(-301227998)))
                                            {
                                                code = 'è';
                                            }
                                            else if (s == (StringTable.GetString(-301228013)))
                                            {
                                                code = 'é';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'f':
                                            if (s == (StringTable.GetString(-301227111)))
                                            {
                                                code = '¼';
                                            }
                                            else if (s == (StringTable.GetString(-301227126)))
                                            {
                                                code = '½';
                                            }
                                            else if (s == (StringTable.GetString(-301227013)))
                                            {
                                                code = '¾';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'i':
                                            if (s == (StringTable.GetString(-301227020)))
                                            {
                                                code = '¿';
                                            }
                                            else if (s == (StringTable.GetString(-301227035)))
                                            {
                                                code = 'ì';
                                            }
                                            else if (s == (StringTable.GetString(-301227050)))
                                            {
                                                code = 'í';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'm':
                                            code = s == StringTable.GetString(-301227096) ? '·' : -1;
                                            break;
                                        case 'n':
                                            code = s == StringTable.GetString(-301228020) ? 'ñ' : -1;
                                            break;
                                        case 'o':
                                            if (s == (StringTable.GetString(-301227907)))
                                            {
                                                code = 'ò';
                                            }
                                            else if (s == (StringTable.GetString(-301227922)))
                                            {
                                                code = 'ó';
                                            }
                                            else if (s == (StringTable.GetString(-301227937)))
                                            {
                                                code = 'õ';
                                            }
                                            else if (s == (StringTable.GetString(-301227960)))
                                            {
                                                code = 'ø';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'p':
                                            code = s == StringTable.GetString(-301227442) ? '±' : -1;
                                            break;
                                        case 'u':
                                            if (s == (StringTable.GetString(-301227621)))
                                            {
                                                code = 'ù';
                                            }
                                            else if (s == (StringTable.GetString(-301227628)))
                                            {
                                                code = 'ú';
                                            }
                                            else
                                            {
                                                code = -1;
                                            }
                                            break;
                                        case 'y':
                                            code = s == StringTable.GetString(-301227643) ? 'ý' : -1;
                                            break;
                                        default: code = -1; break;
                                    }
                                    break;
                                default:
                                    code = -1;
                                    break;
                            }
                        }

                        else
                        {
                            code = -1;
                        }

                    }

                    // A recognised entity is written over ';' and the characters before it are
                    // removed. An unrecognised one (code -1) returns with the text intact.
                    if (code != -1)
                    {

                        if (code > 65535)
                        {
                            char[] surChar = CharUtility.GetInstance().ToSurrogates(code);
                            this.buffer[position - 1] = surChar[0];
                            this.buffer[position] = surChar[1];
                            length -= 2;
                        }
                        else
                        {
                            this.buffer[position] = (char)code;
                            length--;
                        }
                        // For "a&lt;b" with tokenStart 0: start is 1, position is 4 and length 3
                        // after the decrement. The prefix "a" (1 char) is shorter than the rest,
                        // so it moves to index 3, tokenStart becomes 3, and the token reads "a<"
                        // followed by "b".
                        if ((start - this.tokenStart) < (this.bufferLength - this.position))
                        {
                            Array.Copy(this.buffer, this.tokenStart, this.buffer, this.tokenStart + length, start - this.tokenStart);
                            this.tokenStart += length;
                        }
                        else
                        {
                            if (code > 65535)
                            {
                                this.position--;
                            }
                            // Moves the decoded character, the rest of the data and the terminator
                            // left to start, and shrinks bufferLength by the removed count.
                            Array.Copy(this.buffer, this.position, this.buffer, start, this.bufferLength - this.position + 1);

                            this.bufferLength -= length;
                            this.position = start;
                            this.buffer[bufferLength] = '\0';
                        }
                    }

                    // Every ';' ends the method, whether or not a character was substituted. If no
                    // ';' appears within eight characters, the loop runs out and position stays on
                    // the last character examined.
                    return;
            }

        }
    }


    public bool ShouldDecodeEscapes()
    {
        // True only when escapes are decoded in both element text and attribute values.
        return this.decodeEscapes && this.decodeEscapesInValues;
    }


    public void SetEscapeDecoding(bool enabled)
    {


        // Turns both escape flags on or off together.
        this.decodeEscapes = this.decodeEscapesInValues = enabled;
    }


    public ReaderFlag GetTextMode()
    {
        // Maps text mode onto ReaderFlag: off is Normal, on is PreserveText.
        if (!inTextMode)
        {
            return ReaderFlag.Normal;
        }
        return ReaderFlag.PreserveText;
    }


    public void SetTextMode(ReaderFlag mode)
    {
        // Any mode other than Normal turns text mode on.
        inTextMode = mode != ReaderFlag.Normal;
    }


    public bool IsInTextMode()
    {
        return inTextMode;
    }

    public void SetInTextMode(bool enabled)
    {
        inTextMode = enabled;
    }


    public Node GetRoot()
    {
        return root;
    }


    public void SetRoot(Node node)
    {
        // Replaces the sentinel BuildTree attaches to. Its Next and LastChild are cleared at the
        // start of each BuildTree call.
        root = node;
    }


    /// <summary>
    /// Used while scanning text whose start may lie in the current chunk. The part from tokenStart
    /// to position is appended to textBuffer, and a fresh chunk is read from index 0. Callers step
    /// position back so their loop re-reads index 0. With no reader this throws XmlParseException;
    /// at end of stream it throws CellsException with ExceptionType.IO, since the text is
    /// unfinished.
    /// </summary>
    public void RefillKeepingText()
    {
        if (this.reader == null)
        {
            throw new XmlParseException(StringTable.GetString(-301153019));

        }
        // Runs before the buffer is overwritten, as on every refill path.
        DetachNodes();
        this.textBuffer.Append(this.buffer, tokenStart, position - tokenStart);
        this.position = 0;
        this.tokenStart = 0;
        this.bufferLength = this.reader.Read(this.buffer, 0, this.chunkSize);

        if (this.bufferLength <= 0)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.GetString(-301153019));
        }
        else
        {
            // A short read is terminated explicitly. A full read is already followed by '\0' in
            // the spare slot past chunkSize.
            if (bufferLength < chunkSize)
            {
                this.buffer[this.bufferLength] = '\0';
            }
        }
    }


    /// <summary>
    /// Refills while keeping the current token contiguous in the buffer, for names and attribute
    /// values split across chunks. Running out of input in the middle of a token throws
    /// CellsException with ExceptionType.IO.
    /// </summary>
    public void RefillKeepingToken()
    {
        if (reader == null)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.GetString(-301153019));
        }

        DetachNodes();

        // Nothing of the token is loaded yet, so a fresh chunk replaces the buffer.
        if (tokenStart >= bufferLength)
        {
            bufferLength = reader.Read(buffer, 0, chunkSize);

            if (bufferLength <= 0)
            {
                throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.GetString(-301153019));
            }

            this.position = 0;
            this.tokenStart = 0;
            this.buffer[this.bufferLength] = '\0';
        }
        else
        {
            // The token is moved to the front and new data is read after it; position moves by the
            // same amount. With tokenStart 4000 and bufferLength 4095, 95 characters are kept and
            // position drops by 4000.
            if (this.tokenStart != 0)
            {
                int kept = this.bufferLength - this.tokenStart;
                Array.Copy(this.buffer, tokenStart, this.buffer, 0, kept);
                int read = reader.Read(this.buffer, kept, this.chunkSize - kept);
                if (read <= 0)
                {
                    throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.GetString(-301926830));
                }
                else
                {
                    this.bufferLength = kept + read;
                    this.position -= tokenStart;
                    this.tokenStart = 0;
                    this.buffer[this.bufferLength] = '\0';
                }
            }
            else
            {
                // The token already starts at index 0 and fills the buffer, so the buffer is
                // doubled. With chunkSize 4095 it becomes 8190, in a buffer of 8191 slots, and
                // reading continues at position.
                this.chunkSize = this.chunkSize << 1;
                char[] larger = new char[chunkSize + 1];
                Array.Copy(this.buffer, 0, larger, 0, this.position);
                this.buffer = larger;
                int read = this.reader.Read(this.buffer, this.position, this.chunkSize - this.position);
                if (read <= 0)
                {
                    throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.GetString(-301153019));
                }
                else
                {
                    this.bufferLength = this.position + read;
                    this.buffer[bufferLength] = '\0';
                }
            }
        }
    }


    /// <summary>
    /// Best-effort top-up that tries to make count more characters available beyond the data. It
    /// never throws: in string mode, or at the end of the stream, it leaves things as they are. It
    /// may move the token to the front or double the buffer, and it adjusts position and tokenStart
    /// to match.
    /// </summary>
    public void EnsureBuffered(int count)
    {
        if (reader == null)
        {
            return;
        }

        DetachNodes();

        // The whole buffer is behind tokenStart, so a fresh chunk replaces it.
        if (tokenStart >= bufferLength)
        {
            bufferLength = reader.Read(buffer, 0, chunkSize);
            if (bufferLength <= 0)
            {
                return;
            }
            else
            {
                position = 0;
                tokenStart = 0;
                buffer[bufferLength] = '\0';
                return;
            }
        }
        else
        {
            // Not enough free space after the data: the token is moved to the front first. With
            // chunkSize 4095, bufferLength 4095, tokenStart 4000 and count 8, 95 characters move
            // down and 4000 slots become free.
            if (chunkSize - bufferLength < count && tokenStart != 0)
            {
                int kept = bufferLength - tokenStart;
                Array.Copy(buffer, tokenStart, buffer, 0, kept);

                position -= tokenStart;
                tokenStart = 0;
                bufferLength = kept;
                buffer[bufferLength] = '\0';
            }

            // Still too little room, which happens when the token starts at 0, so the buffer is
            // doubled while keeping its data.
            if (chunkSize - bufferLength < count)
            {
                this.chunkSize = this.chunkSize << 1;
                char[] larger = new char[chunkSize + 1];
                Array.Copy(this.buffer, 0, larger, 0, bufferLength);
                buffer = larger;
            }

            // Reads into the free tail. A failed or empty read adds nothing, but the terminator is
            // still rewritten after the data.
            int read = reader.Read(buffer, bufferLength, chunkSize - bufferLength);
            if (read <= 0)
            {
                read = 0;
            }

            bufferLength += read;
            buffer[bufferLength] = '\0';
        }
    }


    /// <summary>
    /// Discards the whole buffer and reads a fresh chunk from index 0. It is used only where none
    /// of the current text needs to be kept, such as skipping comments, instructions and closing
    /// tags. With no reader, or at end of stream, it throws CellsException with ExceptionType.IO.
    /// </summary>
    public void RefillBuffer()
    {
        if (reader == null)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.GetString(-301153019));
        }

        DetachNodes();

        bufferLength = this.reader.Read(this.buffer, 0, this.chunkSize);

        if (this.bufferLength <= 0)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.GetString(-301153019));
        }
        else
        {
            this.position = 0;

            if (bufferLength < chunkSize)
            {
                this.buffer[bufferLength] = '\0';
            }
        }
    }



    /// <summary>
    /// Same as RefillBuffer, but it returns false instead of throwing when there is no reader or no
    /// more input. Read uses this to report the end of the document normally.
    /// </summary>
    private bool TryRefillBuffer()
    {
        if (this.reader == null)
        {
            return false;
        }

        DetachNodes();

        bufferLength = this.reader.Read(this.buffer, 0, this.chunkSize);

        if (this.bufferLength <= 0)
        {
            return false;
        }

        this.position = 0;

        if (this.bufferLength < this.chunkSize)
        {
            this.buffer[bufferLength] = '\0';
        }

        return true;
    }


    /// <summary>
    /// Every refill path calls this before reading over the buffer. It hands the current buffer to
    /// textNode and to attribute slots 1 through attributeCount through DetachFrom; slot 0 is not
    /// included.
    /// </summary>
    private void DetachNodes()
    {
        textNode.DetachFrom(buffer);

        for (int i = attributeCount; i >= 1; i--)
        {
            nodeStack[i].DetachFrom(buffer);
        }
    }


}
