/*
 * Reads XML text one node at a time from a char buffer that it fills from a stream, a file or a
 * string, and can also build a tree of nodes from it. Read is the central step: it skips white
 * space, then hands a '<' to ReadTag (which in turn uses ReadBangTag or SkipProcessingInstruction)
 * or plain text to ReadText, and stores the result in nodeStack, with slot 0 for the node and
 * slots 1..depth for its attributes. All scanning shares position, tokenStart, bufferLength and a
 * '\0' written just past the data, which the read helpers write and the loops test. Character and
 * escape references are decoded in place by shifting either the token's prefix or the buffer's
 * tail. Accessors such as Name, Value, GetAttribute and MoveToNextAttribute read the slots filled
 * by the last Read, so they must follow it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal class PullParser
{
    /// <summary>
    /// Identifiers passed to StringTable.GetString2 to build the entity-name table on first use.
    /// The position of an identifier in this array is the index that table returns, which
    /// BasicEntityCodes or the index plus 155 turns into a character code; the 101 entries match
    /// the table's initial capacity.
    /// </summary>
    private static readonly int[] EntityNameIds =
    {
        -231431388, -231469901, -231438978, -231431409, -231431422, -231470009, -231303892, -231303902, -231303881, -231303931,
        -231303916, -231303704, -231303681, -231303732, -231303744, -231303723, -231303766, -231303752, -231303796, -231303808,
        -231303788, -231304087, -231304067, -231304116, -231304127, -231304106, -231304156, -231304134, -231304177, -231304162,
        -231303956, -231303967, -231303946, -231303996, -231303973, -231304022, -231304007, -231304056, -231304033, -231304338,
        -231304324, -231304333, -231304384, -231304362, -231304412, -231304389, -231304438, -231304423, -231304209, -231304196,
        -231304205, -231304254, -231304240, -231304283, -231304263, -231304312, -231304289, -231304594, -231304580, -231304589,
        -231304640, -231304618, -231304667, -231304652, -231304693, -231304679, -231304466, -231304451, -231304461, -231304511,
        -231304496, -231304537, -231304523, -231304572, -231304551, -231304849, -231304835, -231304884, -231304893, -231304878,
        -231304928, -231304907, -231304956, -231304933, -231304727, -231304706, -231304718, -231304767, -231304752, -231304793,
        -231304779, -231304828, -231304807, -231305112, -231305089, -231305138, -231305123, -231305133, -231305184, -231305161,
        -231305211
    };

    // Character codes of the first named entities; the later ones map to 161..255 in order.
    private static readonly int[] BasicEntityCodes = { 34, 39, 38, 60, 62, 32 };

    /// <summary>
    /// Interns the names read from tags so that GetAttribute can compare them by reference; Reset
    /// creates a fresh one.
    /// </summary>
    private StringInterner interner;
    /// <summary>
    /// Counts the text nodes produced by Read.
    /// </summary>
    private int textNodeCount;
    /// <summary>
    /// Saved literalText values for BuildTree, one per open non-empty element, indexed by nesting
    /// level; created with 256 slots on first use and doubled when a deeper level is reached.
    /// </summary>
    protected bool[] literalStack;
    /// <summary>
    /// When set, ReadText decodes _xHHHH_ escapes found in text.
    /// </summary>
    internal bool decodeNamesInText;
    /// <summary>
    /// When set, attribute values have their _xHHHH_ escapes decoded as they are scanned.
    /// </summary>
    internal bool decodeNamesInTags;
    /// <summary>
    /// When set, Read does not skip white space before a node and ReadText keeps the leading white
    /// space of text.
    /// </summary>
    internal bool literalText;
    /// <summary>
    /// Input characters: slots 0 to bufferLength-1 hold data and the slot at bufferLength holds
    /// '\0', which the scanning loops use to notice the end of the data. For stream input the array
    /// is one longer than bufferCapacity so that slot exists even when a read fills the capacity.
    /// </summary>
    internal char[] buffer;
    /// <summary>
    /// Number of valid characters in buffer.
    /// </summary>
    internal int bufferLength;
    /// <summary>
    /// Start of the token being scanned. The refill and decode helpers move it together with the
    /// data, so the characters from tokenStart to position stay one contiguous token; callers must
    /// set it before scanning a token.
    /// </summary>
    internal int tokenStart;
    /// <summary>
    /// Slot 0 holds the element, end tag, text or other node just read, and slots 1..depth hold its
    /// attributes. Slots are reused from tag to tag, and the array starts with 8 and doubles when a
    /// tag has more attributes than it holds.
    /// </summary>
    internal NamePair2[] nodeStack;
    /// <summary>
    /// Node the accessors report: slot 0, or an attribute slot after MoveToNextAttribute.
    /// </summary>
    internal NamePair2 currentNode;
    /// <summary>
    /// Number of attributes of the current tag, which sit in nodeStack[1..depth]; set to 0 for text
    /// and before every tag is read.
    /// </summary>
    internal int depth;
    private StreamReader reader;
    /// <summary>
    /// Set to true when ReadTag reads an end tag.
    /// </summary>
    internal bool inEndTag;
    /// <summary>
    /// Number of characters one read may store. Reset replaces the default with GetBufferSize minus
    /// one; RefillBufferKeepToken and ReserveCharacters double it when they grow the buffer.
    /// </summary>
    private int bufferCapacity = 4096;
    /// <summary>
    /// Root under which BuildTree hangs the nodes it parses.
    /// </summary>
    private TreeNode2 document = new ContainerNode();
    /// <summary>
    /// Holds the start of a token whose characters were read before RefillBuffer replaced the
    /// block; ReadText, ReadBangTag and the raw readers put it in front of the rest and then clear
    /// it.
    /// </summary>
    protected readonly StringBuilder textBuffer = new StringBuilder(16);
    /// <summary>
    /// Index of the last character examined; starts at -1 so the first increment lands on 0. Most
    /// scanners increment first and then test the character.
    /// </summary>
    internal int position = -1;
    /// <summary>
    /// Index of the attribute that MoveToNextAttribute last moved to, counting from 0; -1 means
    /// none yet.
    /// </summary>
    internal int attributeIndex = -1;

    /// <summary>
    /// Constructs a new parser instance with the specified stream and no validation.
    /// </summary>
    /// <param name="stream">the data stream to be parsed.</param>
    public PullParser(Stream stream)
    {
        // Initialize the input stream.
        reader = new StreamReader(stream, Encoding.UTF8);
        // Reset sizes the buffer from the stream length and reads the first block, so the
        // constructor returns with data ready for Read.
        this.Reset();
    }

    /// <summary>
    /// Constructs a new parser instance with the specified stream and no validation.
    /// </summary>
    /// <param name="stream">the data stream to be parsed.</param>
    /// <param name="encoding">the encoding to be used.</param>
    public PullParser(Stream stream, Encoding encoding)
    {
        // Initialize the input stream.
        reader = new StreamReader(stream, encoding == null ? Encoding.UTF8 : encoding);
        // Whatever encoding was chosen, Reset reads the first block through it right away.
        this.Reset();
    }

    /// <summary>
    /// Constructs a new parser instance with a path and flag to indentify
    /// whether its a file path or xml string.
    /// </summary>
    /// <param name="source">the file path or xml string to be parsed.</param>
    /// <param name="isFile">true means file path, false an xml string</param>
    public PullParser(string source, bool isFile)
    {
        // Initialize the input stream.
        if (isFile)
        {
            // FileShare.ReadWrite lets other handles keep reading and writing the file while it is
            // parsed.
            FileStream fileStream = File.Open(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                reader = new StreamReader(fileStream, Encoding.UTF8);
            }
            catch
            {
            }
        }
        else
        {
            // A string source is copied into a buffer one char longer than the string; the extra
            // slot stays '\0' and marks the end. With no reader, FillBuffer and RefillBuffer throw
            // and TryFillBuffer returns false, so parsing stops at that sentinel.
            buffer = new char[source.Length + 1];
            source.CopyTo(0, buffer, 0, source.Length);
            bufferLength = source.Length;
            position = -1;
        }
        // For a file the reader is set and Reset reads its first block; for a string Reset leaves
        // the copied buffer as it is.
        this.Reset();
    }

    /// <summary>
    /// Returns a new parser instance for the specified data stream.
    /// </summary>
    /// <param name="stream">the data stream to be parsed.</param>
    /// <returns>a new parser instance.</returns>
    public static PullParser Open(Stream stream)
    {
        // Same as the one-argument constructor, so the stream is read as UTF-8.
        return new PullParser(stream);
    }

    /// <summary>
    /// Returns a new parser instance for the specified path.
    /// </summary>
    /// <param name="source">the path to be parsed.</param>
    /// <param name="isFile">flag for whether path is file or xml string.</param>
    /// <returns>a new parser instance.</returns>
    public static PullParser Open(string source, bool isFile)
    {
        // For a file path the file is opened at once; for a string the text is copied into the
        // buffer.
        return new PullParser(source, isFile);
    }

    /// <summary>
    /// Close the input stream handled by this parser.
    /// </summary>
    public void Close()
    {
        // A parser built from a string has no reader, so Close does nothing for it. Closing a
        // StreamReader also closes the stream under it.
        if (reader != null)
        {
            reader.Close();
        }
    }

    /// <summary>
    /// Utility method to determine that read-ahead buffer
    /// size for streams. Returns the length of a seekable stream
    /// shorter than 4096, 8192 for one longer than 65536, else 4096.
    /// </summary>
    /// <param name="stream"> the stream to evaluate. </param>
    /// <returns> a read-ahead buffer size. </returns>
    public static int GetBufferSize(Stream stream)
    {
        // For example, a seekable stream of 1000 bytes gives 1000, one of 30000 bytes gives 4096
        // and one of 100000 bytes gives 8192; a stream that cannot seek gives 4096.
        int size = 4096;

        if (stream.CanSeek)
        {
            long length = stream.Length;
            if (length < size)
            {
                // A short stream returns its own length, so small inputs get a small buffer.
                return (int) length;
            }
            if (length > 65536L)
            {
                size = 8192;
            }
        }

        return size;
    }

    /// <summary>
    /// Resets this parser.
    /// </summary>
    private void Reset()
    {
        // Slot 0 is created up front; attribute slots are created by ReadTag as tags need them.
        nodeStack = new NamePair2[8];
        nodeStack[0] = new NamePair2();
        currentNode = nodeStack[0];

        attributeIndex = -1;
        depth = 0;

        interner = new StringInterner();

        // Only a stream or file source has a reader; for a string the buffer set by the
        // constructor is kept.
        if (reader != null)
        {
            // take into account file size.
            bufferCapacity = GetBufferSize(reader.BaseStream);
            buffer = new char[bufferCapacity];
            // One slot is held back so the '\0' at buffer[bufferLength] fits even when a read
            // fills the capacity. For a 4096-char array, at most 4095 chars are read.
            bufferCapacity--;
            bufferLength = reader.Read(buffer, 0, bufferCapacity);
            // -1 so that Read's first increment lands on index 0.
            position = -1;
        }
    }

    /// <summary>
    /// Simple interface to step through sequence of XML tags.
    /// By repeatedly calling this method you can easily iterate through all XML tags
    /// and text in an XML document.
    /// </summary>
    /// <seealso cref="MoveToContent" />
    /// <returns> false when the end of the input has been reached. </returns>
    public bool Read()
    {
        // In literal mode white space belongs to the text, so the next character is taken as it
        // is.
        if (literalText)
        {
            position++;
            if (position >= bufferLength)
            {
                // At the end of the block a new one is read; when the input is exhausted slot 0
                // becomes None and false is returned.
                if (!this.TryFillBuffer())
                {
                    currentNode = nodeStack[0];
                    currentNode.SetCategory(XmlNodeType.None);
                    // Stepping back keeps position where the next call's increment reaches this
                    // end check again, so later calls keep returning false.
                    position--;
                    return false;
                }
            }
        }
        else
        {
            // Outside literal mode, white space and '\0' characters before the next node are
            // passed over.
            bool skipping = true;
            while (skipping)
            {
                position++;
                switch (buffer[position])
                {
                    default:
                        skipping = false;
                        break;

                    // A '\0' inside the data is passed over; at bufferLength it is the sentinel
                    // and a new block is read.
                    case '\0':
                        if (position >= bufferLength)
                        {
                            if (!this.TryFillBuffer())
                            {
                                currentNode = nodeStack[0];
                                currentNode.SetCategory(XmlNodeType.None);
                                position--;
                                return false;
                            }
                            else
                            {
                                // After a refill position is 0; stepping back to -1 lets the
                                // loop's increment land on the first new character.
                                position--;
                            }
                        }
                        break;

                    case '\t':
                    case '\n':
                    case '\u0010':
                    case '\u0013':
                    case '\r':
                    case ' ':
                        break;
                }
            }
        }

        // A '<' starts markup; anything else starts a text node.
        switch (buffer[position])
        {
            case '<':
                this.ReadTag();
                break;

            default:
                // Text starts here; ReadText may move tokenStart past leading white space or past
                // decoded references.
                tokenStart = position;
                string text = this.ReadText();
                // The text node reuses slot 0, clears its names and sets depth to 0, so no
                // attributes of the previous tag are reported with it.
                currentNode = nodeStack[0];
                currentNode.SetSecond((string) null);
                currentNode.SetFirst((string) null);
                currentNode.SetFullName((string) null);
                attributeIndex = -1;
                depth = 0;
                currentNode.SetThird(text);
                currentNode.SetCategory(XmlNodeType.Text);
                // ReadText stops on the '<' of the next tag; stepping back makes the next Read
                // land on that '<' again.
                position--;
                textNodeCount++;
                break;
        }

        return true;
    }

    /// <summary>
    /// Reads the tag whose '&lt;' is at position and fills slot 0 and the attribute slots; in the
    /// element and end-tag paths below position is left on the tag's final '&gt;', so the next Read
    /// starts after it.
    /// </summary>
    private void ReadTag()
    {
        // Slot 0 is cleared of the previous node's names, value and empty flag, and depth 0 drops
        // the previous tag's attributes, before anything new is read.
        currentNode = nodeStack[0];
        currentNode.SetSecond((string) null);
        currentNode.SetThird((string) null);
        currentNode.SetFirst((string) null);
        currentNode.SetFullName((string) null);
        currentNode.SetFlagged(false);
        attributeIndex = -1;
        depth = 0;

        // FillBuffer may discard the block here because no token has started yet.
        position++;
        if (position >= bufferLength)
        {
            this.FillBuffer();
        }

        switch (buffer[position])
        {
            case '!':
                this.ReadBangTag();
                return;

            case '?':
                currentNode.SetCategory(XmlNodeType.ProcessingInstruction);
                this.SkipProcessingInstruction();
                return;

            // End tag: the name runs from after the '/' to the '>', and a ':' splits off the
            // prefix into the first field.
            case '/':
                currentNode.SetCategory(XmlNodeType.EndElement);

                inEndTag = true;
                tokenStart = position + 1;
                bool inName = true;
                while (inName)
                {
                    position++;
                    switch (buffer[position])
                    {
                        case '>':
                            inName = false;
                            break;

                        case ':':
                            currentNode.SetFirst(interner.InternSpan(buffer, tokenStart, position - tokenStart));
                            tokenStart = position + 1;
                            break;

                        // RefillBufferKeepToken moves the partly read name to the front or grows
                        // the buffer; position is then set back one so the loop's increment lands
                        // on the first new character.
                        case '\0':
                            this.RefillBufferKeepToken();
                            position--;
                            break;

                        case '&':
                            this.DecodeCharacterReference();
                            break;
                    }
                }

                // White space before the '>' is left out of the name. For '</a >', tokenStart is
                // at 'a', the backward scan skips the space and takes one character, giving 'a'.
                // For '</>' the loop does not run and the name stays null.
                for (int end = position - 1; end >= tokenStart; end--)
                {
                    switch (buffer[end])
                    {
                        case ' ':
                        case '\t':
                        case '\n':
                        case '\r':
                            continue;
                        default:
                            currentNode.SetSecond(interner.InternSpan(buffer, tokenStart, end - tokenStart + 1));
                            return;
                    }
                }
                return;

            // A name that begins with '&' or '_' is decoded first; the name scan then starts on
            // the decoded character, because tokenStart is set to position below.
            case '&':
                this.DecodeCharacterReference();
                break;

            case '_':
                this.DecodeEscapedChar();
                break;
        }

        // Any other character starts an element.
        currentNode.SetCategory(XmlNodeType.Element);

        // We now know the tag is an element tag, parse the tag name and
        // attributes now.
        bool scanning = true;
        bool tagEnded = false;
        // Element name: runs until white space, '/' or '>'. For '<a:b c="1">', the ':' stores 'a'
        // as the prefix, tokenStart moves past it, and the space ends the name 'b'.
        tokenStart = position;
        while (scanning)
        {
            position++;
            char c = buffer[position];
            switch (c)
            {
                case ':':
                    currentNode.SetFirst(interner.InternSpan(buffer, tokenStart, position - tokenStart));
                    tokenStart = position + 1;
                    break;

                case ' ':
                case '\t':
                case '\n':
                case '\r':
                    scanning = false;
                    break;

                case '\0':
                    this.RefillBufferKeepToken();
                    position--;
                    break;

                case '&':
                    this.DecodeCharacterReference();
                    break;

                case '_':
                    this.DecodeEscapedChar();
                    break;

                // A '/' right after the name marks a self-closing tag such as '<br/>'; this flag
                // is what IsEmpty reports.
                case '/':
                    scanning = false;
                    tagEnded = true;
                    currentNode.SetFlagged(true);
                    break;

                case '>':
                    scanning = false;
                    tagEnded = true;
                    break;
            }
        }
        // The name is the characters from tokenStart up to the terminator, which is left out.
        currentNode.SetSecond(interner.InternSpan(buffer, tokenStart, position - tokenStart));

        // With no attributes, a '>' terminator leaves position on it; after a '/' position moves
        // one ahead, onto the '>' that follows.
        if (tagEnded)
        {
            if (currentNode.IsFlagged())
            {
                position++;
                if (position >= bufferLength)
                {
                    this.FillBuffer();
                }
            }
            return;
        }

        // Attribute loop: tokenStart marks the start of the next attribute name and moves over
        // leading white space as long as nothing else has been seen.
        tokenStart = position + 1;
        scanning = true;
        NamePair2 attribute = null;
        while (scanning)
        {
            position++;
            switch (buffer[position])
            {
                case '\0':
                    this.RefillBufferKeepToken();
                    position--;
                    break;

                case ' ':
                case '\t':
                case '\n':
                case '\r':
                    if (position == tokenStart)
                    {
                        tokenStart++;
                    }
                    break;

                case '&':
                    this.DecodeCharacterReference();
                    break;

                // A ':' in an attribute name opens the next attribute slot and stores the prefix
                // in it; the '=' that follows finds this slot already in attribute and does not
                // open another.
                case ':':
                    depth++;
                    // Example: with 8 slots, the eighth attribute makes depth 8 and the array
                    // grows to 16 before slot 8 is used.
                    if (depth >= nodeStack.Length)
                    {
                        NamePair2[] grown = new NamePair2[nodeStack.Length << 1];
                        Array.Copy(nodeStack, grown, nodeStack.Length);
                        nodeStack = grown;
                    }
                    if (nodeStack[depth] == null)
                    {
                        attribute = new NamePair2();
                        attribute.SetCategory(XmlNodeType.Attribute);
                        nodeStack[depth] = attribute;
                    }
                    else
                    {
                        // A reused slot keeps data from an earlier tag, so its stale fields are
                        // cleared before the prefix, name and value are written.
                        attribute = nodeStack[depth];
                        attribute.SetFullName((string) null);
                        attribute.SetThird((string) null);
                    }
                    attribute.SetFirst(interner.InternSpan(buffer, tokenStart, position - tokenStart));
                    tokenStart = position + 1;
                    break;

                case '=':
                    {
                        // An attribute without a prefix gets its slot here; depth + 1 > Length is
                        // the same bound as depth >= Length above.
                        if (attribute == null)
                        {
                            depth++;
                            if (depth + 1 > nodeStack.Length)
                            {
                                NamePair2[] enlarged = new NamePair2[nodeStack.Length << 1];
                                Array.Copy(nodeStack, enlarged, nodeStack.Length);
                                nodeStack = enlarged;
                            }
                            if (nodeStack[depth] == null)
                            {
                                attribute = new NamePair2();
                                attribute.SetCategory(XmlNodeType.Attribute);
                                nodeStack[depth] = attribute;
                            }
                            else
                            {
                                attribute = nodeStack[depth];
                                attribute.SetFirst((string) null);
                                attribute.SetFullName((string) null);
                            }
                        }

                        // The name is the text from tokenStart to the '=', without white space
                        // before the '='. For 'c = "1"' the scan skips the space and stores 'c'.
                        bool searching = true;
                        for (int k = position - 1; k >= tokenStart && searching != false; k--)
                        {
                            switch (buffer[k])
                            {
                                case ' ':
                                case '\t':
                                case '\n':
                                case '\r':
                                    continue;
                                default:
                                    attribute.SetSecond(interner.InternSpan(buffer, tokenStart, k - tokenStart + 1));
                                    searching = false;
                                    break;
                            }
                        }

                        // White space after the '=' is skipped; a quote opens a quoted value that
                        // starts after it, and any other character starts an unquoted value at
                        // itself.
                        bool inValue = true;
                        bool unquoted = true;
                        while (inValue)
                        {
                            position++;
                            switch (buffer[position])
                            {
                                // FillBuffer may replace the block here because the attribute name
                                // is already stored and the value has not started yet.
                                case '\0':
                                    this.FillBuffer();
                                    position--;
                                    break;

                                case ' ':
                                case '\t':
                                case '\n':
                                case '\r':
                                    break;

                                default:
                                    inValue = false;
                                    tokenStart = position;
                                    break;

                                case '"':
                                case '\'':
                                    unquoted = false;
                                    inValue = false;
                                    tokenStart = position + 1;
                                    break;
                            }
                        }

                        // The opening quote, or for an unquoted value its first character, which
                        // the scan below never matches because unquoted is set.
                        char quote = buffer[position];
                        inValue = true;
                        // Value scan: a quoted value ends only at the same quote, so "it's" keeps
                        // its apostrophe; an unquoted value ends at white space, '/' or '>', and
                        // the last two also end the tag.
                        while (inValue)
                        {
                            position++;
                            switch (buffer[position])
                            {
                                case '\0':
                                    this.RefillBufferKeepToken();
                                    position--;
                                    break;

                                default:
                                    break;

                                case ' ':
                                case '\t':
                                case '\n':
                                case '\r':
                                    if (unquoted)
                                    {
                                        inValue = false;
                                    }
                                    break;

                                case '\'':
                                case '"':
                                    if (quote == buffer[position])
                                    {
                                        if (!unquoted)
                                        {
                                            inValue = false;
                                        }
                                    }
                                    break;

                                // DecodeCharacterReference leaves position on the decoded
                                // character and the increment steps past it, so '&#34;' inside a
                                // quoted value yields '"' without closing the value.
                                case '&':
                                    this.DecodeCharacterReference();
                                    break;

                                // Escapes in attribute values are decoded only when
                                // decodeNamesInTags is set.
                                case '_':
                                    if (decodeNamesInTags)
                                    {
                                        this.DecodeEscapedChar();
                                    }
                                    break;

                                // An unquoted value directly followed by '/' ends both the value
                                // and the tag, and marks the element empty.
                                case '/':
                                    if (unquoted)
                                    {
                                        inValue = false;
                                        scanning = false;
                                        currentNode.SetFlagged(true);
                                    }
                                    break;

                                case '>':
                                    if (unquoted)
                                    {
                                        inValue = false;
                                        scanning = false;
                                    }
                                    break;
                            }
                        }

                        // The value runs from tokenStart to position-1, so the closing quote or
                        // the terminating character is left out: for c='1' the value is '1'.
                        attribute.SetThird(new string(buffer, tokenStart, position - tokenStart));
                        // Clearing attribute makes the next '=' open a fresh slot unless a ':'
                        // opens one first.
                        tokenStart = position + 1;
                        attribute = null;
                        break;
                    }

                // A '/' between attributes, as in '<a b="1"/>', marks the element as empty.
                case '/':
                    scanning = false;
                    currentNode.SetFlagged(true);
                    break;

                case '>':
                    scanning = false;
                    break;
            }
        }

        // For an empty element position moves from the '/' to the '>' after it, so this path also
        // ends on the tag's last character.
        if (currentNode.IsFlagged())
        {
            position++;
            if (position >= bufferLength)
            {
                this.FillBuffer();
            }
        }
    }

    /// <summary>
    /// Skips any special content enclosed in &lt;? and ?&gt; encountered in the document.
    /// </summary>
    public void SkipProcessingInstruction()
    {
        // Scans until a '?' directly followed by '>' and leaves position on that '>'. No
        // characters are kept, so FillBuffer may discard blocks freely; if the input runs out
        // first, FillBuffer throws.
        while (true)
        {
            position++;
            if (position >= bufferLength)
            {
                this.FillBuffer();
            }
            if (buffer[position] == '?')
            {
                position++;
                if (position >= bufferLength)
                {
                    this.FillBuffer();
                }
                if (buffer[position] == '>')
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Skips any special tags enclosed and &lt;! and &gt; sequence encountered in
    /// the document. Examples for such content are comments,
    /// CDATA's and DTD's.
    /// </summary>
    /// <returns> type of special content enclosed in the tags. </returns>
    public XmlNodeType SkipDeclaration()
    {
        // Called with position on the '!'; returns the kind of markup skipped. ReadBangTag repeats
        // these scans but records the node in slot 0 instead of only returning its type.
        XmlNodeType type = XmlNodeType.Comment;

        position++;
        if (position >= bufferLength)
        {
            this.FillBuffer();
        }

        switch (buffer[position])
        {
            // A comment must begin with two dashes; '<!-x' throws a RenderException.
            case '-':
                {
                    bool inComment = true;
                    type = XmlNodeType.Comment;

                    position++;
                    if (position >= bufferLength)
                    {
                        this.FillBuffer();
                    }
                    if (buffer[position] != '-')
                    {
                        throw new RenderException(StringTable.GetString2(-231305024));
                    }
                    else
                    {
                        // Eat comment.
                        while (inComment)
                        {
                            position++;
                            if (position >= bufferLength)
                            {
                                this.FillBuffer();
                            }
                            // A run of dashes is counted, and the comment ends only where two or
                            // more dashes are followed by '>'. In '<!-- a - b -->' the single dash
                            // is passed over and the final '-->' ends it.
                            if (buffer[position] == '-')
                            {
                                int dashes = 0;
                                do
                                {
                                    dashes++;
                                    position++;
                                    if (position >= bufferLength)
                                    {
                                        this.FillBuffer();
                                    }
                                } while (buffer[position] == '-');

                                if (dashes >= 2)
                                {
                                    inComment = (buffer[position] != '>');
                                }
                            }
                        }
                    }
                }
                break;

            // A CDATA section ends at two or more ']' followed by '>', so ']]]>' ends it too.
            case '[':
                {
                    type = XmlNodeType.CData;

                    bool inSection = true;

                    while (inSection)
                    {
                        position++;
                        if (position >= bufferLength)
                        {
                            this.FillBuffer();
                        }
                        if (buffer[position] == ']')
                        {
                            int brackets = 0;
                            do
                            {
                                brackets++;
                                position++;
                                if (position >= bufferLength)
                                {
                                    this.FillBuffer();
                                }
                            } while (buffer[position] == ']');

                            if (brackets >= 2)
                            {
                                inSection = (buffer[position] != '>');
                            }
                        }
                    }
                }
                break;

            // Anything else is read as a document type declaration, scanned to its '>' with quoted
            // strings skipped whole so a '>' inside quotes does not end it.
            default:
                {
                    type = XmlNodeType.DocumentType;

                    bool inDeclaration = true;
                    while (inDeclaration)
                    {
                        position++;
                        switch (buffer[position])
                        {
                            case '>':
                                inDeclaration = false;
                                break;

                            case '\0':
                                this.FillBuffer();
                                position--;
                                break;

                            case '\'':
                            case '"':
                                char quote = buffer[position];
                                do
                                {
                                    position++;
                                    if (position >= bufferLength)
                                    {
                                        this.FillBuffer();
                                    }
                                } while (buffer[position] != quote);
                                break;

                            // An internal subset in brackets is scanned for ']', and the character
                            // after it must be '>' or a RenderException is thrown. Declarations
                            // and processing instructions inside it are skipped by recursive
                            // calls.
                            case '[':
                                bool inSubset = true;
                                while (inSubset)
                                {
                                    position++;
                                    char inner = buffer[position];
                                    switch (inner)
                                    {
                                        case ']':
                                            position++;
                                            if (position >= bufferLength)
                                            {
                                                this.FillBuffer();
                                            }
                                            if (buffer[position] != '>')
                                            {
                                                throw new RenderException(StringTable.GetString2(-231305046));
                                            }
                                            inSubset = false;
                                            break;

                                        case '\0':
                                            this.FillBuffer();
                                            position--;
                                            break;

                                        case '\'':
                                        case '"':
                                            char innerQuote = buffer[position];
                                            do
                                            {
                                                position++;
                                                if (position >= bufferLength)
                                                {
                                                    this.FillBuffer();
                                                }
                                            } while (buffer[position] != innerQuote);
                                            break;

                                        case '<':
                                            position++;
                                            if (position >= bufferLength)
                                            {
                                                this.FillBuffer();
                                            }
                                            switch (buffer[position])
                                            {
                                                case '!':
                                                    this.SkipDeclaration();
                                                    break;

                                                case '?':
                                                    this.SkipProcessingInstruction();
                                                    break;
                                            }
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                }
                break;
        }

        return type;
    }

    /// <summary>
    /// This method is for the lower level XML tokenizing. We are
    /// already within an XML tag, but don't know which type of
    /// token we've seen, so we must check for each of the special types.
    /// </summary>
    public void ReadBangTag()
    {
        // Reads the markup after '<!' for ReadTag. Comments and document type declarations are
        // skipped with only their type recorded in slot 0, while a CDATA section's content becomes
        // the node's value.
        position++;
        if (position >= bufferLength)
        {
            this.FillBuffer();
        }

        switch (buffer[position])
        {
            case '-':
                {
                    currentNode.SetCategory(XmlNodeType.Comment);

                    bool inComment = true;

                    position++;
                    if (position >= bufferLength)
                    {
                        this.FillBuffer();
                    }
                    if (buffer[position] != '-')
                    {
                        throw new RenderException(StringTable.GetString2(-231305024));
                    }
                    else
                    {
                        // Eat comment.
                        while (inComment)
                        {
                            position++;
                            if (position >= bufferLength)
                            {
                                this.FillBuffer();
                            }
                            if (buffer[position] == '-')
                            {
                                int dashes = 0;
                                do
                                {
                                    dashes++;
                                    position++;
                                    if (position >= bufferLength)
                                    {
                                        this.FillBuffer();
                                    }
                                } while (buffer[position] == '-');

                                if (dashes >= 2)
                                {
                                    inComment = (buffer[position] != '>');
                                }
                            }
                        }
                    }
                    return;
                }

            // CDATA: the scan first runs to the '[' after the keyword, so the content starts right
            // after '<![CDATA['.
            case '[':
                {
                    currentNode.SetCategory(XmlNodeType.CData);

                    do
                    {
                        position++;
                        if (position >= bufferLength)
                        {
                            this.FillBuffer();
                        }
                    } while (buffer[position] != '[');

                    tokenStart = position + 1;

                    // RefillBuffer is used instead of FillBuffer because it saves the content read
                    // so far into textBuffer before a new block replaces it.
                    while (true)
                    {
                        position++;
                        if (position >= bufferLength)
                        {
                            this.RefillBuffer();
                        }
                        if (buffer[position] == ']')
                        {
                            int brackets = 0;
                            do
                            {
                                brackets++;
                                position++;
                                if (position >= bufferLength)
                                {
                                    this.RefillBuffer();
                                }
                            } while (buffer[position] == ']');

                            // The loop stops with position on the '>' of ']]>'.
                            if (brackets >= 2 && buffer[position] == '>')
                            {
                                break;
                            }
                        }
                    }
                    // The value spans tokenStart to the '>' less the two closing brackets: for
                    // '<![CDATA[ab]]>' that is 4 characters minus 2, giving 'ab', and with ']]]>'
                    // one ']' stays in the value. After a refill textBuffer holds the earlier
                    // part, and the two brackets are cut from the joined text, since they may lie
                    // on both sides of the block boundary.
                    if (textBuffer.Length != 0)
                    {
                        textBuffer.Append(buffer, tokenStart, position - tokenStart);
                        currentNode.SetThird(textBuffer.ToString(0, textBuffer.Length - 2));
                        textBuffer.Remove(0, textBuffer.Length);
                    }
                    else
                    {
                        currentNode.SetThird(new string(buffer, tokenStart, position - tokenStart - 2));
                    }
                    return;
                }

            default:
                {
                    // Same scan as the default case of SkipDeclaration, with the category stored
                    // in slot 0.
                    currentNode.SetCategory(XmlNodeType.DocumentType);

                    bool inDeclaration = true;
                    while (inDeclaration)
                    {
                        position++;
                        char c = buffer[position];
                        switch (c)
                        {
                            case '>':
                                inDeclaration = false;
                                break;

                            case '\0':
                                this.FillBuffer();
                                position--;
                                break;

                            case '\'':
                            case '"':
                                char quote = buffer[position];
                                do
                                {
                                    position++;
                                    if (position >= bufferLength)
                                    {
                                        this.FillBuffer();
                                    }
                                } while (buffer[position] != quote);
                                break;

                            case '[':
                                bool inSubset = true;
                                while (inSubset)
                                {
                                    position++;
                                    char inner = buffer[position];
                                    switch (inner)
                                    {
                                        case ']':
                                            position++;
                                            if (position >= bufferLength)
                                            {
                                                this.FillBuffer();
                                            }
                                            if (buffer[position] != '>')
                                            {
                                                throw new RenderException(StringTable.GetString2(-231305046));
                                            }
                                            inSubset = false;
                                            break;

                                        case '\0':
                                            this.FillBuffer();
                                            position--;
                                            break;

                                        case '\'':
                                        case '"':
                                            char innerQuote = buffer[position];
                                            do
                                            {
                                                position++;
                                                if (position >= bufferLength)
                                                {
                                                    this.FillBuffer();
                                                }
                                            } while (buffer[position] != innerQuote);
                                            break;

                                        case '<':
                                            position++;
                                            if (position >= bufferLength)
                                            {
                                                this.FillBuffer();
                                            }
                                            switch (buffer[position])
                                            {
                                                case '!':
                                                    this.SkipDeclaration();
                                                    break;

                                                case '?':
                                                    this.SkipProcessingInstruction();
                                                    break;
                                            }
                                            break;
                                    }
                                }
                                break;
                        }
                    } // while.

                    return;
                } // default.
        } // final switch.
    }

    /// <summary>
    /// Skips the rest of the current element, including all of its children,
    /// and reads the next node.
    /// </summary>
    public virtual void SkipElement()
    {
        // Only a start tag with content has children to skip; for any other node this just reads
        // the next one. level counts open elements, starting at 1 for the current element.
        if (nodeStack[0].GetCategory() == XmlNodeType.Element && !nodeStack[0].IsFlagged())
        {
            int level = 1;
            while (level > 0)
            {
                position++;
                switch (buffer[position])
                {
                    // After '<', comments, declarations and processing instructions are skipped
                    // without changing level, an end tag lowers it and is skipped to its '>', and
                    // anything else is a start tag that raises it.
                    case '<':
                        position++;
                        if (position >= bufferLength)
                        {
                            this.FillBuffer();
                        }
                        char c;
                        char next = buffer[position];
                        switch (next)
                        {
                            case '!':
                                this.SkipDeclaration();
                                continue;

                            case '?':
                                this.SkipProcessingInstruction();
                                continue;

                            case '/':
                                level--;
                                do
                                {
                                    position++;
                                    if (position >= bufferLength)
                                    {
                                        this.FillBuffer();
                                    }
                                } while (buffer[position] != '>');
                                continue;
                        }
                        // A start tag is scanned to its '>' with quoted values skipped; a '/' in
                        // it lowers level again, so '<b/>' leaves level unchanged.
                        level++;
                        bool inTag = true;
                        while (inTag)
                        {
                            position++;
                            c = buffer[position];
                            switch (c)
                            {
                                case '>':
                                    inTag = false;
                                    break;

                                case '\0':
                                    this.FillBuffer();
                                    position--;
                                    break;

                                case '\'':
                                case '"':
                                    char quote = buffer[position];
                                    do
                                    {
                                        position++;
                                        if (position >= bufferLength)
                                        {
                                            this.FillBuffer();
                                        }
                                    } while (buffer[position] != quote);
                                    break;

                                case '/':
                                    level--;
                                    break;
                            }
                        }
                        break;

                    case '\0':
                        this.FillBuffer();
                        position--;
                        break;
                }
            }
        }

        // When level reaches 0, position is on the '>' of the matching end tag, so Read moves on
        // to the node after the element.
        this.Read();
    }

    /// <summary>
    /// Reads the next node.
    /// </summary>
    public void ReadNext()
    {
        // Same as Read with its result dropped.
        this.Read();
    }

    /// <summary>
    /// Appends all parsed characters from the saved buffer position up to the next tag.
    /// Characters kept in the text buffer after a refill are put in front of them.
    /// </summary>
    /// <returns> the characters parsed from the saved character buffer position. </returns>
    private string ReadText()
    {
        // Scans from tokenStart to the next '<', decoding references on the way, and leaves
        // position on that '<'. Outside literal mode leading white space is dropped by moving
        // tokenStart, but only while nothing has been kept and no refill has saved characters;
        // trailing white space stays in the text.
        while (true)
        {
            switch (buffer[position])
            {
                case '<':
                    // When a refill happened, the start saved in textBuffer is joined with the
                    // rest from this block, and textBuffer is cleared for the next token.
                    if (textBuffer.Length != 0)
                    {
                        textBuffer.Append(buffer, tokenStart, position - tokenStart);
                        string text = textBuffer.ToString();
                        textBuffer.Remove(0, textBuffer.Length);
                        return text;
                    }
                    return new string(buffer, tokenStart, position - tokenStart);

                // The '\0' at the end of a block triggers RefillBuffer, which moves the pending
                // text into textBuffer and starts a new block at 0; stepping back to -1 lets the
                // increment below land on 0. RefillBuffer throws at the end of the input, so the
                // text has to be followed by a '<'.
                case '\0':
                    this.RefillBuffer();
                    position--;
                    break;

                // A decoded character is not examined again, so '&#60;' in text yields '<' without
                // starting a tag.
                case '&':
                    this.DecodeCharacterReference();
                    break;

                case '_':
                    if (decodeNamesInText)
                    {
                        this.DecodeEscapedChar();
                    }
                    break;

                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    // Example: for '  hi <' outside literal mode, tokenStart moves over both
                    // spaces and the text is 'hi '.
                    if (!literalText && position == tokenStart && textBuffer.Length == 0)
                    {
                        tokenStart++;
                    }
                    break;
            }
            position++;
        }
    }

    /// <summary>
    /// Reads the text that follows the current start tag and then reads the next tag.
    /// </summary>
    /// <returns> the text after the start tag, or an empty string for an empty element. </returns>
    public string ReadTagName()
    {
        // An empty element has no content, so nothing is read and position stays where it is.
        if (nodeStack[0].IsFlagged())
        {
            return string.Empty;
        }

        // The text starts right after the '>' of the current tag, and ReadText's white space rules
        // apply from there.
        tokenStart = position + 1;

        string text = ReadText();

        // ReadText stops on a '<', which is what ReadTag expects; the next tag, often the end tag,
        // becomes the current node.
        this.ReadTag();

        return text;
    }

    /// <summary>
    /// Get the text content of the current element if it contains no elements.
    /// </summary>
    /// <param name="literal"> keep the white space of the text. </param>
    /// <returns> the text of the current element. </returns>
    public string ReadElementContent(bool literal)
    {
        // literalText is switched only for this call and restored afterwards, so the caller's mode
        // is left as it was.
        bool saved = literalText;
        literalText = literal;

        string text = this.ReadElementContent();

        literalText = saved;

        return text;
    }

    /// <summary>
    /// Reads the text and CDATA content of the current element up to its end tag.
    /// </summary>
    /// <returns> value parsed. </returns>
    public string ReadElementContent()
    {
        // An empty element has no content; Read moves on past it.
        if (nodeStack[0].IsFlagged())
        {
            this.Read();
            return string.Empty;
        }

        // The first run of text is read straight from after the start tag; ReadTag then reads the
        // markup that stopped it.
        tokenStart = position + 1;

        string text = ReadText();

        // Read and skip past the closing tag.
        this.ReadTag();

        // Read until we see the closing tag.
        while (currentNode.GetCategory() != XmlNodeType.EndElement)
        {
            // Text and CDATA values after it are appended until the end tag; a child element
            // throws a RenderException, and other kinds are passed over.
            switch (currentNode.GetCategory())
            {
                case XmlNodeType.Text:
                    text += currentNode.GetThird();
                    break;

                case XmlNodeType.CData:
                    text += currentNode.GetThird();
                    break;

                case XmlNodeType.Element:
                    throw new RenderException(StringTable.GetString2(-231305074));

                case XmlNodeType.Attribute:
                    break;
            }
            this.Read();
        }

        // Reads past the end tag so the caller is on the next node.
        this.Read();

        return text;
    }

    /// <summary>
    /// Skips comments, declarations, processing instructions and CDATA until an element,
    /// end tag or text is reached.
    /// </summary>
    /// <returns> type of the node reached. </returns>
    public XmlNodeType MoveToContent()
    {
        bool skipping = true;
        while (skipping)
        {
            // A None node is read past as well. When Read reports the end of input, the loop
            // returns the category, which Read has set to None.
            switch (nodeStack[0].GetCategory())
            {
                default:
                    skipping = false;
                    break;

                case XmlNodeType.None:
                case XmlNodeType.DocumentType:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                case XmlNodeType.CData:
                    if (!this.Read())
                    {
                        return nodeStack[0].GetCategory();
                    }
                    break;
            }
        }

        return nodeStack[0].GetCategory();
    }

    /// <summary>
    /// Moves back from the attributes to the element itself.
    /// </summary>
    /// <returns> always true. </returns>
    public bool MoveToRoot()
    {
        // Resets attribute iteration, so MoveToNextAttribute starts again from the first
        // attribute.
        attributeIndex = -1;
        currentNode = nodeStack[0];
        return true;
    }

    /// <summary>
    /// Steps to the next attributes found within an XML element.  Use
    /// when looping through the attributes of an element.
    /// </summary>
    /// <returns> true if moved to attribute. </returns>
    public bool MoveToNextAttribute()
    {
        // Attribute i, counting from 0, sits in nodeStack[i+1]. With 2 attributes the first two
        // calls move to slots 1 and 2 and the third returns false; attributeIndex keeps growing
        // until MoveToRoot or the next tag or text node resets it.
        attributeIndex++;
        if (attributeIndex < depth)
        {
            currentNode = nodeStack[attributeIndex + 1];
            return true;
        }
        return false;
    }

    /// <summary>
    /// Check if current element has attributes to step through.
    /// </summary>
    /// <returns> true if element has attributes. </returns>
    public bool HasAttributes()
    {
        // depth counts the attributes of the last tag read and is 0 after text.
        return depth > 0;
    }

    /// <summary>
    /// Check if current element is an empty element.
    /// </summary>
    /// <returns> true if the element closes itself. </returns>
    public bool IsEmpty()
    {
        // True when ReadTag saw a '/' closing the current tag.
        return nodeStack[0].IsFlagged();
    }

    /// <summary>
    /// Finds the value of a named attribute.  The value will only be returned if it is found
    /// within the specified elements attributes.
    /// </summary>
    /// <param name="name"> attribute to retireve value for. </param>
    /// <param name="namespaceUri"> the namespace of the element. </param>
    /// <returns> value of attribute when named attribute. </returns>
    public string GetAttribute(string name, string namespaceUri)
    {
        // ReadTag interns the names it stores, so after interning the argument a reference
        // comparison finds the match, provided the interner returns one instance per distinct
        // name. Only local names are compared; prefixes are not checked.
        name = interner.Intern(name);

        // Returns the value of the first attribute with that local name, or null when there is
        // none.
        for (int k = 1; k <= depth; k++)
        {
            if (object.ReferenceEquals(nodeStack[k].GetSecond(), name))
            {
                return nodeStack[k].GetThird();
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the value of a named attribute.  The value will only be returned if it is found
    /// within the specified elements attributes.
    /// </summary>
    /// <param name="name"> The name of the attribute to retireve value for. </param>
    /// <returns> value of attribute when named attribute. </returns>
    public string GetAttribute(string name)
    {
        // A prefix in the argument is dropped, so 'x:id' matches an attribute whose local name is
        // 'id', whatever its prefix.
        int colon = name.IndexOf(':');
        if (colon != -1)
        {
            name = interner.InternSpan(name.ToCharArray(), colon + 1, name.Length - colon - 1);
        }
        else
        {
            name = interner.Intern(name);
        }

        for (int k = 1; k <= depth; k++)
        {
            if (object.ReferenceEquals(nodeStack[k].GetSecond(), name))
            {
                return nodeStack[k].GetThird();
            }
        }

        return null;
    }

    /// <summary>
    /// Gets the prefix for the current element name.
    /// </summary>
    /// <returns> prefix of current XML element. </returns>
    public string Prefix()
    {
        // Returns the full-name field of the current node.
        return currentNode.GetFullName();
    }

    /// <summary>
    /// Gets the local name for the current element name.
    /// </summary>
    /// <returns> local name of current XML element. </returns>
    public string Name()
    {
        // The second field holds the local name: the part after any ':' for elements, end tags and
        // attributes.
        return currentNode.GetSecond();
    }

    /// <summary>
    /// Returns the current element value.
    /// </summary>
    /// <returns> current XML element. </returns>
    public string LocalName()
    {
        // The first field holds the part of the name before a ':'; ReadTag clears it for slot 0
        // and for reused attribute slots when there is none.
        return currentNode.GetFirst();
    }

    /// <summary>
    /// Returns the node type.
    /// </summary>
    /// <returns> type of the current node. </returns>
    public XmlNodeType NodeType()
    {
        // Category of the current node: slot 0's kind, or Attribute for an attribute slot.
        return currentNode.GetCategory();
    }

    /// <summary>
    /// Returns current value parsed.
    /// </summary>
    /// <returns> current token parsed. </returns>
    public string Value()
    {
        // The third field holds the text of a text node, the content of a CDATA section or an
        // attribute's value; ReadTag clears it for slot 0 before each tag.
        return currentNode.GetThird();
    }

    /// <summary>
    /// No line count is kept, so this returns 0.
    /// </summary>
    public int LineNumber()
    {
        return 0;
    }

    /// <summary>
    /// Turns the current element into a string.  The string contains all of the inner content of an element as well
    /// as the elements entire value.  Namespaces and attributes are parsed from the xml document and placed
    /// into the xml string.
    /// </summary>
    /// <returns> entire XML region. </returns>
    public string GetOuterXml()
    {
        // Writes slot 0's start tag with its attributes, the raw content from ReadElementRaw and
        // the closing, and leaves the parser on the node after the element. The element is written
        // only when slot 0 has a name, so for a CDATA node only its raw markup is written and for
        // a text node nothing.
        StringBuilder sb = new StringBuilder();
        XmlStreamWriter writer = new XmlStreamWriter(sb);
        bool hasElement = false;

        if (nodeStack[0].GetSecond() != null)
        {
            hasElement = true;
            // The prefix and the local name go to StartElement, and no namespace is given.
            writer.StartElement(nodeStack[0].GetFirst(), nodeStack[0].GetSecond(), (string) null);
        }

        if (depth > 0)
        {
            for (int k = 1; k <= depth; k++)
            {
                writer.WriteQualifiedAttribute(nodeStack[k].GetFirst(), nodeStack[k].GetSecond(), (string) null, nodeStack[k].GetThird());
            }
        }

        string content = this.ReadElementRaw();

        writer.WriteRawMarkup(content);

        if (hasElement)
        {
            writer.EndEmptyOrFullElement();
        }

        return sb.ToString();
    }

    /// <summary>
    /// Writes the current element with its attributes and its raw content.
    /// </summary>
    /// <returns> contents of current XML element. </returns>
    public string GetInnerXml()
    {
        // Like GetOuterXml, but the element is always written and ReadContentRaw supplies the
        // content, so a CDATA node contributes nothing.
        StringBuilder sb = new StringBuilder();
        XmlStreamWriter writer = new XmlStreamWriter(sb);

        writer.StartElement(nodeStack[0].GetFirst(), nodeStack[0].GetSecond(), (string) null);

        if (depth > 0)
        {
            for (int k = 1; k <= depth; k++)
            {
                writer.WriteQualifiedAttribute(nodeStack[k].GetFirst(), nodeStack[k].GetSecond(), (string) null, nodeStack[k].GetThird());
            }
        }

        string content = this.ReadContentRaw();

        writer.WriteRawMarkup(content);
        writer.EndEmptyOrFullElement();

        return sb.ToString();
    }

    /// <summary>
    /// Used by GetOuterXml. Returns the raw inner markup of the current element, without
    /// comments and processing instructions, and reads past its end tag.
    /// A CDATA node is returned whole.
    /// </summary>
    /// <returns> entire XML region. </returns>
    public virtual string ReadElementRaw()
    {
        int level;
        string result = null;

        // Nodes without content return an empty string after moving on. A CDATA node returns its
        // markup from the '<' of '<![CDATA[', whose nine characters are why 9 is subtracted from
        // tokenStart, through the final '>'.
        switch (currentNode.GetCategory())
        {
            case XmlNodeType.Text:
            case XmlNodeType.EndElement:
            case XmlNodeType.DocumentType:
            case XmlNodeType.ProcessingInstruction:
            case XmlNodeType.Comment:
                this.Read();
                return string.Empty;

            case XmlNodeType.CData:
                result = new string(buffer, tokenStart - 9, position - (tokenStart - 9) + 1);
                this.Read();
                return result;
        }

        // An empty element has no content; Read moves past it.
        if (nodeStack[0].IsFlagged())
        {
            this.Read();
            return string.Empty;
        }

        // Slot 0 is marked EndElement before the scan, since position ends on the '>' of the end
        // tag.
        currentNode = nodeStack[0];
        currentNode.SetCategory(XmlNodeType.EndElement);

        // tokenStart marks the start of the next stretch of content to keep; level counts open
        // elements including the current one.
        tokenStart = position + 1;
        level = 1;

        while (level > 0)
        {
            position++;
            switch (buffer[position])
            {
                case '<':
                    position++;
                    if (position >= bufferLength)
                    {
                        this.RefillBuffer();
                    }
                    char c;
                    char next = buffer[position];
                    switch (next)
                    {
                        // Comments, declarations and processing instructions are cut out: the kept
                        // text up to the '<' goes into textBuffer and tokenStart moves past the
                        // skipped markup. position - tokenStart - 1 stops before the '<', which
                        // sits just before position.
                        case '!':
                            // position 0 means RefillBuffer ran right after the '<' and had
                            // already copied that '<' to the end of textBuffer, so it is removed
                            // there instead.
                            if (position == 0)
                            {
                                textBuffer.Remove(textBuffer.Length - 1, 1);
                            }
                            else
                            {
                                textBuffer.Append(buffer, tokenStart, position - tokenStart - 1);
                            }
                            this.SkipDeclaration();
                            tokenStart = position + 1;
                            continue;

                        case '?':
                            if (position == 0)
                            {
                                textBuffer.Remove(textBuffer.Length - 1, 1);
                            }
                            else
                            {
                                textBuffer.Append(buffer, tokenStart, position - tokenStart - 1);
                            }
                            this.SkipProcessingInstruction();
                            tokenStart = position + 1;
                            continue;

                        // At the matching end tag the result is the kept text up to its '<',
                        // joined with textBuffer when earlier stretches were saved; when the '<'
                        // already went into textBuffer through a refill, its last character is
                        // dropped instead.
                        case '/':
                            level--;
                            if (level == 0)
                            {
                                if (position == 0)
                                {
                                    if (textBuffer.Length != 0)
                                    {
                                        result = textBuffer.ToString(0, textBuffer.Length - 1);
                                        textBuffer.Remove(0, textBuffer.Length);
                                    }
                                }
                                else
                                {
                                    if (textBuffer.Length != 0)
                                    {
                                        textBuffer.Append(buffer, tokenStart, position - tokenStart - 1);
                                        result = textBuffer.ToString();
                                        textBuffer.Remove(0, textBuffer.Length);
                                    }
                                    else
                                    {
                                        result = new string(buffer, tokenStart, position - tokenStart - 1);
                                    }
                                }
                            }
                            // The rest of the end tag is skipped to its '>'; for a nested end tag
                            // only this happens.
                            do
                            {
                                position++;
                                if (position >= bufferLength)
                                {
                                    this.RefillBuffer();
                                }
                            } while (buffer[position] != '>');
                            continue;
                    }
                    // A start tag raises level and is scanned to its '>' with quoted values
                    // skipped; a '/' in it lowers level again for a self-closing tag. Its text
                    // stays part of the kept content.
                    level++;
                    bool inTag = true;
                    while (inTag)
                    {
                        position++;
                        c = buffer[position];
                        switch (c)
                        {
                            case '>':
                                inTag = false;
                                break;

                            case '\0':
                                this.RefillBuffer();
                                position--;
                                break;

                            case '\'':
                            case '"':
                                char quote = buffer[position];
                                do
                                {
                                    position++;
                                    if (position >= bufferLength)
                                    {
                                        this.RefillBuffer();
                                    }
                                } while (buffer[position] != quote);
                                break;

                            case '/':
                                level--;
                                break;
                        }
                    }
                    break;

                case '\0':
                    this.RefillBuffer();
                    position--;
                    break;
            }
        }

        // Read moves from the end tag's '>' on to the next node.
        this.Read();

        return result;
    }

    /// <summary>
    /// Same scan as ReadElementRaw, used by GetInnerXml; the only difference is that a current
    /// CDATA node gives an empty string here.
    /// </summary>
    public virtual string ReadContentRaw()
    {
        int level;
        char c;
        string result = null;

        switch (currentNode.GetCategory())
        {
            case XmlNodeType.Text:
            case XmlNodeType.EndElement:
            case XmlNodeType.DocumentType:
            case XmlNodeType.ProcessingInstruction:
            case XmlNodeType.Comment:
            case XmlNodeType.CData:
                this.Read();
                return string.Empty;
        }

        if (nodeStack[0].IsFlagged())
        {
            this.Read();
            return string.Empty;
        }

        // As in ReadElementRaw, slot 0 becomes EndElement because the scan ends on the element's
        // end tag.
        currentNode = nodeStack[0];
        currentNode.SetCategory(XmlNodeType.EndElement);

        tokenStart = position + 1;
        level = 1;

        while (level > 0)
        {
            position++;
            switch (buffer[position])
            {
                case '<':
                    position++;
                    if (position >= bufferLength)
                    {
                        this.RefillBuffer();
                    }
                    char next = buffer[position];
                    switch (next)
                    {
                        case '!':
                            if (position == 0)
                            {
                                textBuffer.Remove(textBuffer.Length - 1, 1);
                            }
                            else
                            {
                                textBuffer.Append(buffer, tokenStart, position - tokenStart - 1);
                            }
                            this.SkipDeclaration();
                            tokenStart = position + 1;
                            continue;

                        case '?':
                            if (position == 0)
                            {
                                textBuffer.Remove(textBuffer.Length - 1, 1);
                            }
                            else
                            {
                                textBuffer.Append(buffer, tokenStart, position - tokenStart - 1);
                            }
                            this.SkipProcessingInstruction();
                            tokenStart = position + 1;
                            continue;

                        case '/':
                            level--;
                            if (level == 0)
                            {
                                if (position == 0)
                                {
                                    if (textBuffer.Length != 0)
                                    {
                                        result = textBuffer.ToString(0, textBuffer.Length - 1);
                                        textBuffer.Remove(0, textBuffer.Length);
                                    }
                                }
                                else
                                {
                                    if (textBuffer.Length != 0)
                                    {
                                        textBuffer.Append(buffer, tokenStart, position - tokenStart - 1);
                                        result = textBuffer.ToString();
                                        textBuffer.Remove(0, textBuffer.Length);
                                    }
                                    else
                                    {
                                        result = new string(buffer, tokenStart, position - tokenStart - 1);
                                    }
                                }
                            }
                            do
                            {
                                position++;
                                if (position >= bufferLength)
                                {
                                    this.RefillBuffer();
                                }
                            } while (buffer[position] != '>');
                            continue;
                    }
                    level++;
                    bool inTag = true;
                    while (inTag)
                    {
                        position++;
                        c = buffer[position];
                        switch (c)
                        {
                            case '>':
                                inTag = false;
                                break;

                            case '\0':
                                this.RefillBuffer();
                                position--;
                                break;

                            case '\'':
                            case '"':
                                char quote = buffer[position];
                                do
                                {
                                    position++;
                                    if (position >= bufferLength)
                                    {
                                        this.RefillBuffer();
                                    }
                                } while (buffer[position] != quote);
                                break;

                            case '/':
                                level--;
                                break;
                        }
                    }
                    break;

                case '\0':
                    this.RefillBuffer();
                    position--;
                    break;
            }
        }

        this.Read();

        return result;
    }

    /// <summary>
    /// Returns the root node that parsed trees are added to.
    /// </summary>
    /// <returns> the root node. </returns>
    public TreeNode2 GetDocument()
    {
        // The root keeps only the list from the latest BuildTree call, since BuildTree clears its
        // child links first.
        return document;
    }

    /// <summary>
    /// Replaces the root that BuildTree clears and fills.
    /// </summary>
    public void SetDocument(TreeNode2 root)
    {
        document = root;
    }

    /// <summary>
    /// Parses the current element with all of its children into a tree of nodes
    /// below the root node. The converter is told about each non-empty element
    /// and decides whether its content is read literally.
    /// </summary>
    /// <param name="converter"> handler for parsed elements, may be null. </param>
    /// <param name="returnRoot"> return the root node instead of the parsed element. </param>
    /// <returns> the root node or the parsed element. </returns>
    public virtual TreeNode2 BuildTree(IConverter converter, bool returnRoot)
    {
        // The stack of saved literal modes is created on first use with 256 levels.
        if (literalStack == null)
        {
            literalStack = new bool[256];
        }

        // Skips leading comments, declarations, processing instructions and CDATA, so the loop
        // starts on an element, text, end tag or None.
        this.MoveToContent();

        // Each child list is kept as a ring: LastChild points at the newest child and its
        // NextSibling at the first. Clearing the root's links starts a new list, so afterwards
        // LastChild is the node parsed by this call.
        document.NextSibling = document.LastChild = null;

        // level counts non-empty elements still open; the loop ends whenever it is back at 0, so
        // one top-level node, with all its children, is parsed per call.
        int level = 0; // element level.
        TreeNode2 parent = document; // current parent node in hierarchy.

        // literalText may be changed by the converter for each element and is restored after the
        // loop.
        bool savedLiteral = literalText;

        while (true)
        {
            switch (currentNode.GetCategory())
            {
                case XmlNodeType.Element:
                    // The element node copies slot 0, and each attribute slot becomes a
                    // PropertyNode added to an attribute collection sized by depth.
                    AttributeNode element = new AttributeNode(parent);
                    element.LoadFields(nodeStack[0]);
                    if (depth > 0)
                    {
                        element.AttributeItems = new NamedItemCollection4(element, depth);
                        for (int k = 1; k <= depth; k++)
                        {
                            PropertyNode property = new PropertyNode(element);
                            property.LoadFields(nodeStack[k]);
                            element.AttributeItems.AddOwned(property);
                        }
                    }
                    // Appending to the ring: the new node points at the old first child and the
                    // old last node points at the new one. With children A then B, B.NextSibling
                    // is A and A.NextSibling is B; a sole child points at itself.
                    if (parent.LastChild != null)
                    {
                        TreeNode2 first = parent.LastChild.NextSibling;
                        element.NextSibling = first;
                        parent.LastChild.NextSibling = element;
                        parent.LastChild = element;
                    }
                    else
                    {
                        element.NextSibling = element;
                        parent.LastChild = element;
                    }
                    // A non-empty element becomes the parent of the nodes that follow, and the
                    // current literal mode is pushed at this level.
                    if (!this.IsEmpty())
                    {
                        parent = element; // only a non-empty element takes children.
                        if (level >= literalStack.Length)
                        {
                            bool[] grownStack = new bool[literalStack.Length << 1];
                            Array.Copy(literalStack, grownStack, literalStack.Length);
                            literalStack = grownStack;
                        }
                        // The converter sees the element with its attributes before its children
                        // are read and chooses whether their text is read literally; without a
                        // converter the mode is inherited.
                        if (converter != null)
                        {
                            NodeContext context = converter.ConvertValue(element);
                            literalStack[level++] = literalText;
                            literalText = context.LiteralText;
                        }
                        else
                        {
                            literalStack[level++] = literalText;
                        }
                    }
                    break;

                // The end tag closes the current parent: the parent's Parent takes its place and
                // the literal mode saved for it is restored.
                case XmlNodeType.EndElement:
                    parent = parent.Parent;
                    level--;
                    literalText = literalStack[level];
                    break;

                // Text becomes a LabelValue child, appended to the ring in the same way as an
                // element.
                case XmlNodeType.Text:
                    TreeNode2 textNode = new LabelValue(parent);
                    textNode.TextValue = nodeStack[0].GetThird();

                    if (parent.LastChild != null)
                    {
                        TreeNode2 firstChild = parent.LastChild.NextSibling;
                        textNode.NextSibling = firstChild;
                        parent.LastChild.NextSibling = textNode;
                        parent.LastChild = textNode;
                    }
                    else
                    {
                        textNode.NextSibling = textNode;
                        parent.LastChild = textNode;
                    }
                    break;

                // At the end of input the loop stops even with elements still open.
                case XmlNodeType.None:
                    level = 0;
                    break;

                // These kinds add no node.
                case XmlNodeType.DocumentType:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                case XmlNodeType.CData:
                    break;
            }
            if (level == 0)
            {
                break;
            }
            this.Read();
        }

        // The caller's literal mode returns once the subtree is done, and Read moves past its last
        // node.
        literalText = savedLiteral;

        this.Read();

        if (returnRoot)
        {
            return document;
        }

        // Without returnRoot, the parsed top-level node is returned; it is the root's LastChild
        // because the list was cleared at the start.
        return this.GetDocument().LastChild;
    }

    /// <summary>
    /// Decodes an escaped character of the form _xHHHH_ at the current position in place.
    /// An escaped carriage return is removed.
    /// </summary>
    private void DecodeEscapedChar()
    {
        // Seven characters past the '_' are needed to see '_xHHHH_'; if the buffer cannot provide
        // them even after ReserveCharacters, the '_' is left as it is.
        if (position + 7 >= bufferLength)
        {
            this.ReserveCharacters(7);
        }

        if (position + 7 >= bufferLength)
        {
            return;
        }

        int code = -1;
        int removed;
        int start = position;

        // The form is '_', 'x' in either case (OR-ing with 32 lowers it), four hex digits and '_'.
        // For '_x0041_' code becomes 0x41, 'A'. Any other shape leaves code at -1 and nothing
        // changes; a non-hex digit returns at once.
        if ((char) (buffer[start + 1] | 32) == 'x' && buffer[start + 6] == '_')
        {
            code = 0;
            for (int k = 2; k < 6; k++)
            {
                int digit = EntityCodec.HexDigitValue(buffer[start + k]);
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
            // Six characters are dropped and the trailing '_' is overwritten with the decoded
            // character, so '_x0041_' becomes 'A' in one slot.
            removed = 6;
            // An escaped carriage return is removed completely, all seven characters.
            if (code == '\r')
            {
                removed = 7;
                // The shorter side is moved: either the token's characters before the escape shift
                // right over it and tokenStart follows, or the rest of the block shifts left and
                // bufferLength shrinks.
                if (start - tokenStart < bufferLength - position)
                {
                    // position lands on the escape's last character, which the shifted prefix now
                    // covers, so the caller's increment resumes right after the escape.
                    position += removed - 1;
                    Array.Copy(buffer, tokenStart, buffer, tokenStart + removed, start - tokenStart);
                    tokenStart += removed;
                    return;
                }
                // The characters after the escape, '\0' sentinel included, move left over it, and
                // position goes to the character before, so the caller's increment reaches the
                // first moved character.
                position = start - 1;
                start += removed;
                Array.Copy(buffer, start, buffer, position + 1, bufferLength - start + 1);
                bufferLength -= removed;
                buffer[bufferLength] = '\0';
            }
            else
            {
                // position moves onto the trailing '_', which receives the decoded character.
                position += removed;
                buffer[position] = (char) code;
                // Example of the prefix case: for token 'ab_x0041_' with tokenStart 0, 'ab' moves
                // six places right and tokenStart becomes 6, so the token reads 'abA' and ends at
                // position.
                if (start - tokenStart < bufferLength - position)
                {
                    Array.Copy(buffer, tokenStart, buffer, tokenStart + removed, start - tokenStart);
                    tokenStart += removed;
                    return;
                }
                // The decoded character and everything after it, sentinel included, move left to
                // where the '_' was, and position follows the decoded character.
                Array.Copy(buffer, position, buffer, start, bufferLength - position + 1);
                bufferLength -= removed;
                position = start;
                buffer[bufferLength] = '\0';
            }
        }
    }

    /// <summary>
    /// Decodes a numeric or named character reference at the current position in place.
    /// Unknown references are left as they are.
    /// </summary>
    public void DecodeCharacterReference()
    {
        // A reference of up to eight characters, '&' and ';' included, is handled, so eight are
        // reserved ahead; at the end of the input fewer may be present.
        if (position + 8 > bufferLength)
        {
            this.ReserveCharacters(8);
        }

        int start = position;
        // Looks at most seven characters past the '&' for the ';'. If none is found the reference
        // is left undecoded, with position on the last character looked at.
        for (int length = 1; length < 8; length++)
        {
            position++;
            switch (buffer[position])
            {
                case '=':
                    break;

                // A '<', '>' or '/' cannot be part of a reference, so position steps back and the
                // caller's next increment reaches that character itself.
                case '<':
                case '>':
                case '/':
                    position--;
                    return;

                case ';':
                    // After the increment, length counts the whole reference. For "&lt;" that is
                    // 4: the '&', two letters and the ';'.
                    length++;
                    int code = 0;

                    // '&;' holds nothing to decode.
                    if (length == 2)
                    {
                        return;
                    }

                    if (buffer[1 + start] == '#')
                    {
                        // OR-ing with 32 lowers the case of the letter, so both "&#x" and "&#X"
                        // are read as hex. For example, "&#x41;" has length 6, so only the digits
                        // at offsets 3 and 4 are read, which gives 0x41 = 65.
                        if ((char) (buffer[2 + start] | 32) == 'x')
                        {
                            for (int k = 3; k < length - 1; k++)
                            {
                                int digit = EntityCodec.HexDigitValue(buffer[k + start]);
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
                            for (int k = 2; k < length - 1; k++)
                            {
                                if (Char.IsDigit(buffer[k + start]))
                                {
                                    // Decimal digits are added up as code*10 + digit. For example,
                                    // "&#65;" gives 65. A digit check failing leaves the reference
                                    // undecoded.
                                    code = code*10 + buffer[k + start] - 48;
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
                        // Named references are looked up with the '&' and ';' included, in a table
                        // built on first use from the entity identifiers.
                        string name = new string(buffer, start, length);
                        if (LookupTables.LookupTable005 == null)
                        {
                            Dictionary<string, int> table = new Dictionary<string, int>(101);
                            for (int k = 0; k < EntityNameIds.Length; k++)
                            {
                                table.Add(StringTable.GetString2(EntityNameIds[k]), k);
                            }
                            LookupTables.LookupTable005 = table;
                        }
                        int index;
                        if (LookupTables.LookupTable005.TryGetValue(name, out index))
                        {
                            // The first six indexes map through BasicEntityCodes; index 6 and
                            // above give index plus 155, so index 6 is 161 and index 100 is 255.
                            // An unknown name leaves the reference as it is.
                            code = index < BasicEntityCodes.Length ? BasicEntityCodes[index] : index + 155;
                        }
                        else
                        {
                            code = -1;
                        }
                    }
                    if (code != -1)
                    {
                        // The decoded character replaces the ';', and length becomes the number of
                        // characters to drop: 3 for '&lt;'.
                        buffer[position] = (char) code;
                        length--;

                        // succeeded in converting
                        if (start - tokenStart < bufferLength - position)
                        {
                            // Prefix case, taken when the token's part before the '&' is shorter
                            // than the rest of the block. Example: for token 'a&#60;' with
                            // tokenStart 0, '&' at 1 and ';' at 5, the '<' goes into slot 5, 'a'
                            // moves four places to slot 4 and tokenStart becomes 4, so the token
                            // reads 'a<' and position stays on the decoded character.
                            Array.Copy(buffer, tokenStart, buffer, tokenStart + length, start - tokenStart);
                            tokenStart += length;
                            return;
                        }
                        // Tail case: the decoded character and the rest of the block, with its
                        // '\0' sentinel, move left onto the '&', bufferLength shrinks by the
                        // dropped count, and position follows the decoded character.
                        Array.Copy(buffer, position, buffer, start, bufferLength - position + 1);
                        bufferLength -= length;
                        position = start;
                        buffer[bufferLength] = '\0';
                    }
                    return;
            }
        }
    }

    /// <summary>
    /// Returns whether escaped characters are decoded both in text and in tags.
    /// </summary>
    /// <returns> true if escaped characters are decoded. </returns>
    public bool AreNamesDecoded()
    {
        // True only when both text and tag decoding are on; SetDecodeNames sets them together, but
        // the fields can differ when set directly.
        return decodeNamesInText & decodeNamesInTags;
    }

    /// <summary>
    /// Turns decoding of escaped characters in text and tags on or off.
    /// </summary>
    /// <param name="decode"> true to decode escaped characters. </param>
    public void SetDecodeNames(bool decode)
    {
        decodeNamesInText = decodeNamesInTags = decode;
    }

    /// <summary>
    /// Returns whether text is read literally or with white space trimmed.
    /// </summary>
    /// <returns> the literal mode. </returns>
    public LiteralState GetLiteralMode()
    {
        if (!literalText)
        {
            return LiteralState.Normal;
        }

        return LiteralState.Literal;
    }

    /// <summary>
    /// Sets whether text is read literally or with white space trimmed.
    /// </summary>
    /// <param name="mode"> the literal mode. </param>
    public void SetLiteralMode(LiteralState mode)
    {
        // Any mode other than Normal turns literal reading on.
        literalText = !(mode == LiteralState.Normal);
    }

    /// <summary>
    /// Returns whether text is read literally, keeping white space.
    /// </summary>
    /// <returns> true if keeping white space. </returns>
    public bool IsLiteralText()
    {
        return literalText;
    }

    /// <summary>
    /// Sets whether text is read literally, keeping white space.
    /// </summary>
    /// <param name="literal"> true to keep white space. </param>
    public void SetLiteralText(bool literal)
    {
        literalText = literal;
    }

    /// <summary>
    /// Keeps the pending characters of the current token in the text buffer
    /// and reads a full new block from the input source.
    /// Throws at the end of the input.
    /// </summary>
    public void RefillBuffer()
    {
        // A string source has nothing more to read, so reaching the end of its buffer here throws.
        if (reader == null)
        {
            throw new RenderException(StringTable.GetString2(-231305384));
        }
        // The token so far, tokenStart to position-1, is saved in textBuffer before the block is
        // overwritten; callers must join it with what follows and then clear textBuffer.
        textBuffer.Append(buffer, tokenStart, position - tokenStart);
        position = 0;
        tokenStart = 0;
        // The new block starts at 0, and both indexes point at its start.
        bufferLength = reader.Read(buffer, 0, bufferCapacity);

        if (bufferLength <= 0)
        {
            throw new RenderException(StringTable.GetString2(-231305384));
        }

        // When the read fills the capacity, the slot after it keeps its '\0', since reads never
        // write past index bufferCapacity-1.
        if (bufferLength < bufferCapacity)
        {
            buffer[bufferLength] = '\0';
        }
    }

    /// <summary>
    /// Reads more input while keeping the current token in the buffer, moving it
    /// to the front or growing the buffer when the token fills it.
    /// Throws at the end of the input.
    /// </summary>
    public void RefillBufferKeepToken()
    {
        if (reader == null)
        {
            throw new RenderException(StringTable.GetString2(-231305384));
        }

        // When the token starts at or past the end of the data, nothing needs keeping and a fresh
        // block is read at 0.
        if (tokenStart >= bufferLength)
        {
            bufferLength = reader.Read(buffer, 0, bufferCapacity);

            if (bufferLength <= 0)
            {
                throw new RenderException(StringTable.GetString2(-231305384));
            }
            position = 0;
            tokenStart = 0;
            buffer[bufferLength] = '\0';
            return;
        }

        int kept, read;
        // Otherwise the token moves to the front and the rest of the block is filled after it.
        // Example: with 4095 characters and tokenStart 4090, the 5 token characters go to slots
        // 0..4, up to 4090 new ones are read after them, and position moves from 4095 to 5.
        if (tokenStart != 0)
        {
            kept = bufferLength - tokenStart;
            Array.Copy(buffer, tokenStart, buffer, 0, kept);
            read = reader.Read(buffer, kept, bufferCapacity - kept);
            if (read <= 0)
            {
                throw new RenderException(StringTable.GetString2(-231305384));
            }

            bufferLength = kept + read;
            position -= tokenStart;
            tokenStart = 0;
            buffer[bufferLength] = '\0';
            return;
        }

        // A token that starts at 0 fills the whole buffer, so the capacity doubles, for example
        // from 4095 to 8190, the array gets one extra slot for the sentinel, and reading continues
        // at position, where the '\0' was.
        bufferCapacity <<= 1;
        char[] grown = new char[bufferCapacity + 1];
        Array.Copy(buffer, 0, grown, 0, position);
        buffer = grown;

        int added = reader.Read(buffer, position, bufferCapacity - position);

        if (added <= 0)
        {
            throw new RenderException(StringTable.GetString2(-231305384));
        }

        bufferLength = position + added;
        buffer[bufferLength] = '\0';
    }

    /// <summary>
    /// Make sure we have at least 'count' characters ahead of us,
    /// moving the current token to the front or expanding the buffer
    /// and pulling in more data. Does nothing at the end of the input.
    /// </summary>
    /// <param name="count"> number of characters. </param>
    public void ReserveCharacters(int count)
    {
        // Without a reader there is nothing to add, so the decoders work with what is already in
        // the buffer.
        if (reader == null)
        {
            return;
        }

        // When the token starts at or past the end of the data, a fresh block is read at 0; at the
        // end of the input the buffer is left as it was.
        if (tokenStart >= bufferLength)
        {
            bufferLength = reader.Read(buffer, 0, bufferCapacity);

            if (bufferLength <= 0)
            {
                return;
            }

            position = 0;
            tokenStart = 0;
            buffer[bufferLength] = '\0';
            return;
        }

        // If fewer than count slots are free after the data and the token does not start at 0, the
        // token and everything after it move to the front. Example: capacity 4095, 4093 characters
        // and tokenStart 4000 leave 2 free; moving the 93 kept characters frees 4002.
        int free = bufferCapacity - bufferLength;
        int kept;
        if (free < count && tokenStart != 0)
        {
            kept = bufferLength - tokenStart;
            Array.Copy(buffer, tokenStart, buffer, 0, kept);
            position -= tokenStart;
            tokenStart = 0;
            bufferLength = kept;
            buffer[bufferLength] = '\0';
        }

        // If that still is not enough, the capacity doubles and the new array has one extra slot
        // for the sentinel.
        if (bufferCapacity - bufferLength < count)
        {
            bufferCapacity <<= 1;
            char[] grown = new char[bufferCapacity + 1];
            Array.Copy(buffer, 0, grown, 0, bufferLength);
            buffer = grown;
        }

        // One read fills as much of the free space as it can; at the end of the input nothing is
        // added and the sentinel is rewritten in place, so the caller may get fewer characters
        // than it asked for.
        int read = reader.Read(buffer, bufferLength, bufferCapacity - bufferLength);

        if (read <= 0)
        {
            read = 0;
        }

        bufferLength += read;
        buffer[bufferLength] = '\0';
    }

    /// <summary>
    /// Read an entirely new buffer block of characters from the input source.
    /// Throws at the end of the input.
    /// </summary>
    public void FillBuffer()
    {
        // Used where the characters before position are no longer needed: the block is replaced
        // and position set to 0, while tokenStart is left as it was.
        if (reader == null)
        {
            throw new RenderException(StringTable.GetString2(-231305384));
        }

        bufferLength = reader.Read(buffer, 0, bufferCapacity);

        if (bufferLength <= 0)
        {
            throw new RenderException(StringTable.GetString2(-231305384));
        }

        position = 0;

        if (bufferLength < bufferCapacity)
        {
            buffer[bufferLength] = '\0';
        }
    }

    /// <summary>
    /// Read an entirely new buffer block of characters from the input source.
    /// </summary>
    /// <returns> false at the end of the input. </returns>
    private bool TryFillBuffer()
    {
        // Read uses this between nodes, where running out of input is the normal end of parsing
        // rather than an error.
        if (reader == null)
        {
            return false;
        }

        bufferLength = reader.Read(buffer, 0, bufferCapacity);

        if (bufferLength <= 0)
        {
            return false;
        }

        position = 0;

        if (bufferLength < bufferCapacity)
        {
            buffer[bufferLength] = '\0';
        }
        return true;
    }
}
