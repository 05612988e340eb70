/*
 * Pull-style XML reader: it scans a char buffer that holds either a whole string or one block of a
 * stream at a time, and exposes one node per Read call. Read skips blanks between tags unless
 * whitespace is preserved. ParseNode then fills nodes[0] with the element, end tag, comment,
 * declaration or DTD, and nodes[1..attrCount] with its attributes; for text, ParseText fills
 * nodes[0] instead. Names and values are slices of chars marked by startPos and charPos, so each
 * refill helper either keeps the open token in the buffer or first saves it into sb, and the
 * entity and _xHHHH_ decoders rewrite the buffer in place. A '\0' after the last read char is the
 * end-of-block sentinel that the scanning loops test before calling a refill method. The typed
 * readers, the GetAttribute lookups, Skip, ReadInnerXml and ReadDomNode are built on these
 * scanners; the subtree walkers work by counting nesting depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.Internal;

namespace Aspose.Cells.Xml
{
    /// <summary>
    /// xml data reader
    /// </summary>
    internal class XmlTextReader
    {
        /// <summary>
        /// Parsed names pass through NameTable.Add, and the GetAttribute lookups pass the requested
        /// name through it too, so a name can be matched by comparing references instead of
        /// characters.
        /// </summary>
        private XmlNameTable NameTable;

        /// <summary>
        /// Count of chars each stream read may fill. The chars array is kept one slot longer than
        /// num so that the slot after the last read char can hold the '\0' sentinel. Init sets num
        /// from CalcBufferSize minus one, and the node refill methods double it when a token
        /// outgrows the buffer.
        /// </summary>
        private int num = 4096; //0x1000;

        /// <summary>
        /// Same value as the '\0' sentinel that the scanning loops compare against; those loops
        /// write the literal rather than this constant.
        /// </summary>
        public const char EofChar = '\0';

        #region field

        /// <summary>
        /// Stack of whitespace-preserve settings, one entry per open element, filled by
        /// ReadDomNode. It starts at 384 entries there and doubles whenever the depth reaches its
        /// length.
        /// </summary>
        protected bool[] PreserveFlags = null;

        /// <summary>
        /// Scratch node reused by ReadString, ReadElementString and ReadValueElement to collect an
        /// element's text. ConvertToStringValue also updates it before every refill.
        /// </summary>
        private NodeData _NodeValue;

        /// <summary>
        /// Container under which ReadDomNode hangs the elements and text it builds. Its child links
        /// are cleared at the start of each ReadDomNode call.
        /// </summary>
        private XmlNode _documentNode = new XmlDocument();

        /// <summary>
        /// Holds text that has already scrolled out of chars. CharReadTextData appends the pending
        /// slice here before overwriting the buffer, and ParseText, ParseCDATA and ReadInnerXml
        /// join it with the rest of the text and then clear it.
        /// </summary>
        protected readonly CharArrayList sb = new CharArrayList(16, 0);

        /// <summary>
        /// Incremented once for each text node that Read returns.
        /// </summary>
        private int count;

        /// <summary>
        /// When true, Read looks at the very next char instead of skipping blanks, so whitespace
        /// between tags becomes a text node, and ParseText keeps leading blanks.
        /// </summary>
        internal bool _Preserve;

        // chars from the input buffer
        internal char[] chars;

        // number of characters in the buffer 
        internal int charsUsed;

        // nodes
        internal NodeData[] nodes;

        // current or "main" node
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal NodeData _currentNode;
        /// <summary>
        /// Index of the char most recently examined. Every scanning loop pre-increments it, so -1
        /// means nothing has been consumed yet. After ParseNode it rests on the tag's closing
        /// '&gt;'; after a text node it rests one char before the next '&lt;'.
        /// </summary>
        internal int charPos = -1;
        /// <summary>
        /// Start of the token being collected: the slice from startPos to charPos is what gets
        /// stored as a name or value. The refill and decode methods move startPos together with the
        /// chars it points at.
        /// </summary>
        internal int startPos = 0;
        /// <summary>
        /// -1 while the element itself is current; otherwise the attribute in nodes[attrIndex + 1]
        /// is current.
        /// </summary>
        internal int attrIndex = -1;
        /// <summary>
        /// Number of attributes of the last parsed tag, stored in nodes[1] through
        /// nodes[attrCount]; nodes[0] holds the element or other node.
        /// </summary>
        internal int attrCount = 0;

        /// <summary>
        /// Null when the reader was built over a string. The refill methods then throw or report
        /// end of input, because the whole text is already in chars.
        /// </summary>
        private StreamReader _streamReader;
        /// <summary>
        /// Decides whether ParseText rewrites _xHHHH_ sequences in element text.
        /// </summary>
        internal bool _IsDecodedValueMSChar = false;
        /// <summary>
        /// Same switch for attribute values parsed in ParseNode. Element names are decoded whatever
        /// either flag says.
        /// </summary>
        internal bool _IsDecodedAttrMSChar = false;

        /// <summary>
        /// When true, ParseNode records the prefix and local name of end tags; otherwise it only
        /// skips to their '&gt;'. ReadDomNode switches it on and leaves it on.
        /// </summary>
        internal bool ParseEndElement = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Init is not called here, so chars, nodes and the name table stay unset; the other
        /// constructors all call it.
        /// </summary>
        public XmlTextReader()
        {

        }

        /// <summary>
        /// Reads the stream as UTF-8.
        /// </summary>
        public static XmlTextReader CreateXmlReader(Stream s)
        {
            return new XmlTextReader(s);
        }

        /// <summary>
        /// isFile decides whether s is a path to open or the XML text itself.
        /// </summary>
        public static XmlTextReader CreateXmlReader(string s, bool isFile)
        {
            return new XmlTextReader(s, isFile);
        }

        /// <summary>
        /// The StreamReader is given UTF-8 as its encoding, and Init reads the first block.
        /// </summary>
        public XmlTextReader(System.IO.Stream s)
        {
            _streamReader = new System.IO.StreamReader(s, System.Text.Encoding.UTF8);
            Init();
        }

        public XmlTextReader(Stream s, System.Text.Encoding coding)
        {
            // A null encoding falls back to UTF-8.
            _streamReader = new System.IO.StreamReader(s, (coding == null ? System.Text.Encoding.UTF8 : coding));
            Init();
        }

        public XmlTextReader(string s, bool isFile)
        {
            if (isFile)
            {
                // The opened file stream belongs to the reader; Close releases it by closing the
                // StreamReader that wraps it.
                System.IO.FileStream f = System.IO.File.OpenRead(s);
                _streamReader = new System.IO.StreamReader(f, System.Text.Encoding.UTF8);
            }
            else
            {
                // The array is one char longer than the text, and that last slot keeps its default
                // '\0', so the scanners find the sentinel right after the input.
                chars = new char[s.Length + 1];
                s.CopyTo(0, chars, 0, s.Length);
                charsUsed = s.Length;

                charPos = -1; // position is set to -1
            }

            // Init keeps this buffer, because _streamReader is null on this path and Init reads
            // nothing.
            Init();
        }

        #endregion

        #region Method

        /// <summary>
        /// Closing the StreamReader also closes the stream under it. A reader built over a string
        /// has nothing to close.
        /// </summary>
        public void Close()
        {
            if (_streamReader != null)
            {
                _streamReader.Close();
            }
        }

        /// <summary>
        /// Chooses the block size for reading. The default is 4096 chars; a seekable stream shorter
        /// than that gets its length plus one, and a stream longer than 65535 bytes gets 8192.
        /// Example: a 100-byte stream gives 101, a 10000-byte stream gives 4096 and a 1 MB stream
        /// gives 8192. Non-seekable streams get 4096.
        /// </summary>
        public static int CalcBufferSize(Stream input)
        {
            // default
            int num = 0x1000;

            // Length is read only from seekable streams, since other streams cannot report it.
            if (input.CanSeek)
            {
                // The +1 leaves room for the sentinel after the last char: Init allocates this
                // many chars but reads one fewer.
                long length = input.Length + 1;

                if (length < num)
                {
                    // file length less than default buffer size
                    return (int)length;
                }

                if (length > 65536)
                {
                    num = 8192; //0x2000;
                }
            }

            return num;
        }

        /// <summary>
        /// For a stream, the full byte length of the underlying stream, not the part read so far;
        /// for a string, its char count.
        /// </summary>
        internal long OriginalSourceSize
        {
            get
            {
                if (_streamReader != null)
                    return _streamReader.BaseStream.Length;
                else
                    return charsUsed;
            }
        }

        /// <summary>
        /// Prepares the node slots, the name table and, for a stream, the first block of chars.
        /// charPos starts at -1 because Read increments it before looking at a char.
        /// </summary>
        internal void Init()
        {
            _NodeValue = new NodeData();
            // Slot 0 holds the current element, text or other node. Slots from 1 on hold
            // attributes; ParseNode creates them on demand and doubles the array when an element
            // has more attributes.
            nodes = new NodeData[8];
            nodes[0] = new NodeData();
            _currentNode = nodes[0];

            // init field
            attrIndex = -1;
            attrCount = 0;

            // init
            NameTable = new XmlNameTable();

            // init buffer
            if (_streamReader != null)
            {
                // The array gets CalcBufferSize chars but num is cut by one, so a read fills at
                // most num chars and chars[num] stays '\0'. Example: a 100-byte stream gives an
                // array of 101 and a first read of up to 100 chars.
                num = CalcBufferSize(_streamReader.BaseStream);
                chars = new char[num];
                num--;

                // charsUsed may be below num. The unread tail of the fresh array is still zero, so
                // chars[charsUsed] is already '\0' here.
                charsUsed = _streamReader.Read(chars, 0, num);
                charPos = -1; // position is set to -1
            }
        }

        /// <summary>
        /// Reads the next node from the stream.
        /// </summary>
        /// <returns></returns>
        public bool Read()
        {
            // In preserve mode blanks are not skipped, so spaces and line breaks after a tag start
            // a text node. When the block is used up, CharReadPrepareData loads the next one with
            // charPos at 0. If no input is left, the reader reports a None node and returns false.
            if (_Preserve)
            {
                charPos++;

                if (charPos >= charsUsed)
                {
                    // current line has been read

                    if (!CharReadPrepareData())
                    {
                        // file end was read
                        _currentNode = nodes[0];
                        _currentNode.Type = XmlNodeType.None;
                        // Undoes the increment, so a later Read call tries the refill again from
                        // the same place.
                        charPos--;

                        return false;
                    }
                }
            }

            else
            {
                // Skips blanks between tags. A '\0' inside the data is passed over like a blank;
                // only a '\0' at or past charsUsed means the block is finished.
                bool fetchNext = true;

                while (fetchNext)
                {
                    charPos++;

                    switch (chars[charPos])
                    {
                        case '\x0':
                            if (charPos >= charsUsed)
                            {
                                // current line has been read

                                if (!CharReadPrepareData())
                                {
                                    // file end was read
                                    _currentNode = nodes[0];
                                    _currentNode.Type = XmlNodeType.None;
                                    charPos--;

                                    return false;
                                }

                                // CharReadPrepareData put charPos at 0. Backing up to -1 lets the
                                // loop's increment land on the first new char.
                                charPos--;
                            }
                            break;

                        case '\t':
                        case '\r':
                        case '\n':
                        case '\x10': //VT
                        case '\x13': //DC3 
                        case ' ':
                            break;

                        default:
                            fetchNext = false;
                            break;
                    }
                }
            }

            // A '<' starts markup; anything else is text that runs up to the next '<'.
            if (chars[charPos] == '<')
            {
                ParseNode();
            }
            else
            {
                // Text starts at the current char. ParseText advances charPos to the next '<' and
                // may move startPos past leading blanks or past decoded references.
                startPos = charPos;

                // clear node data
                nodes[0].Clear();


                // parse text
                ParseText(nodes[0]);

                _currentNode = nodes[0];


                //current node's name is null, so set it.
                _currentNode.LocalName = null;
                _currentNode.Prefix = null;
                _currentNode.Name = null;
                // A text node has no attributes, so attribute navigation is reset as well.
                attrIndex = -1;
                attrCount = 0;
                _currentNode.Type = XmlNodeType.Text;


                // charPos now sits on the '<' that ended the text. Stepping back makes the next
                // Read's increment land on it, so that tag gets parsed.
                charPos--;
                count++;
            }

            return true;
        }

        /// <summary>
        /// Parses one tag, starting at the '&lt;' under charPos, into nodes[0]; for a start tag its
        /// attributes go into nodes[1..attrCount]. The char after '&lt;' selects the kind: '!' goes
        /// to ParseComment (comment, CDATA or DTD), '?' to a declaration that is skipped, '/' to an
        /// end tag, and anything else to a start tag. Start tags, end tags and declarations return
        /// with charPos on their final '&gt;', so the caller's next increment moves past the tag.
        /// </summary>
        private void ParseNode()
        {
            _currentNode = nodes[0];
            _currentNode.LocalName = null;
            _currentNode.Clear();
            _currentNode.Prefix = null;
            _currentNode.Name = null;
            _currentNode.IsEmptyNode = false;
            attrIndex = -1;
            attrCount = 0;

            // current char should be '<', skip it
            charPos++;

            // The '<' may be the last char of a block, and CharReadData loads the next one. No
            // part of the tag has been collected yet, so the old block need not be kept.
            if (charPos >= charsUsed)
            {
                CharReadData(); // current line has been read, fetch next line
            }



            switch (chars[charPos])
            {
                case '!':
                    // skip comment
                    ParseComment();
                    return;

                case '?':
                    _currentNode.Type = XmlNodeType.XmlDeclaration;
                    SkipXmlDeclaration();
                    return;

                case '/':
                    // parse end element

                    _currentNode.Type = XmlNodeType.EndElement;

                    // With ParseEndElement on, the tag's name is split at ':' into Prefix and
                    // LocalName, and blanks before the '>' are trimmed. With it off, only the
                    // position is advanced.
                    if (this.ParseEndElement)
                    {
                        // startPos marks the first name char after the '/'.
                        startPos = charPos + 1;
                        bool unfinished = true;

                        // find > processing & 
                        while (unfinished)
                        {
                            charPos++;

                            switch (chars[charPos])
                            {
                                case '\x0':
                                    // A '\0' here ends the block. CharReadNodeData keeps the
                                    // partial name together in the buffer, and the step back makes
                                    // the loop examine the same index again, which now holds the
                                    // next char.
                                    CharReadNodeData();
                                    charPos--;
                                    break;

                                case '>':
                                    unfinished = false;
                                    break;

                                case ':':
                                    // memory allocation once here.
                                    _currentNode.Prefix = NameTable.Add(chars, startPos, charPos - startPos);
                                    // Each ':' ends a prefix, so the local name starts after the
                                    // last ':'. Example: '</x:row>' gives Prefix 'x' and LocalName
                                    // 'row'.
                                    startPos = charPos + 1;
                                    break;

                                case '&':
                                    DecodeISOChar();
                                    break;
                            }
                        }

                        // Walks back from the char before '>' over blanks, so '</row  >' still
                        // yields LocalName 'row'.
                        for (int index = charPos - 1;
                            index >= startPos;
                            index--)
                        {
                            switch (chars[index])
                            {
                                case '\t':
                                case '\n':
                                case '\r':
                                case ' ':
                                    break;
                                default:
                                    _currentNode.LocalName = NameTable.Add(chars, startPos, index - startPos + 1);
                                    return;
                            }
                        }
                    }
                    else
                    {
                        // Only the position matters here: the loop scans to the '>' and leaves
                        // charPos on it.
                        do
                        {
                            charPos++;

                            if (charPos >= charsUsed)
                                CharReadData(); // current line has been read, fetch next line
                        }
                        while (chars[charPos] != '>');
                    }

                    return;

                case '&':
                    // A reference or an _xHHHH_ sequence at the very start of the name is decoded
                    // in place before startPos is set, so the name slice begins at the decoded
                    // char.
                    DecodeISOChar();
                    break;
                case '_':
                    DecodeMSChar();
                    break;

            }


            // current node is element start tag
            _currentNode.Type = XmlNodeType.Element;

            // declare char status flag
            bool fetchNext = true;

            // declare a flag to identifier if element is ended.
            bool tagEnded = false;
            // The name runs from here to the first blank, '/' or '>', and a ':' moves startPos
            // past the prefix. Example: '<x:c r="A1">' gives Prefix 'x' and LocalName 'c', and the
            // scan stops on the blank before 'r'.
            startPos = charPos;
            while (fetchNext)
            {
                charPos++;

                switch (chars[charPos])
                {
                    case '\x0':
                        // The block ended inside the name. CharReadNodeData keeps the partial name
                        // contiguous, and the same index is examined again.
                        CharReadNodeData();
                        charPos--;
                        break;

                    case ':':
                        // memory allocation once here.
                        _currentNode.Prefix = NameTable.Add(chars, startPos, charPos - startPos);
                        startPos = charPos + 1;
                        break;

                    case '\t':
                    case '\n':
                    case '\r':
                    case ' ':
                        fetchNext = false;
                        break;
                    case '&':
                        // ISO characters processing;
                        DecodeISOChar();
                        break;
                    case '_':
                        DecodeMSChar();
                        break;
                    case '/':
                        // empty element
                        fetchNext = false;
                        // '/' marks '<name/>' as empty. charPos stays on the '/' until the step
                        // further down moves it onto the '>'.
                        tagEnded = _currentNode.IsEmptyNode = true;
                        break;
                    case '>':
                        fetchNext = false;
                        tagEnded = true;
                        break;
                }
            }

            // The local name is everything from startPos to the terminating char, so '<br/>' gives
            // 'br' and '<c r="1">' gives 'c'.
            _currentNode.LocalName = NameTable.Add(chars, startPos, charPos - startPos);

            if (tagEnded)
            {
                if (_currentNode.IsEmptyNode)
                {
                    // Moves from the '/' to the '>' that follows it, so an empty tag also ends
                    // with charPos on '>'.
                    charPos++;

                    //if last char
                    if (charPos >= charsUsed)
                        CharReadData(); // current line has been read, fetch next line
                }
            }
            else
            {
                // Attributes are parsed one at a time. Blanks before a name move startPos forward;
                // a ':' takes a new slot and records the prefix; an '=' takes a slot if no prefix
                // did, trims the name and then reads the value. After each value attrData is
                // reset, so the next ':' or '=' starts a new attribute.
                startPos = charPos + 1;
                fetchNext = true;
                NodeData attrData = null;

                // parse attrs
                while (fetchNext)
                {
                    charPos++;

                    switch (chars[charPos])
                    {
                        case '\x0':
                            CharReadNodeData();
                            charPos--;
                            break;

                        case '\t':
                        case '\n':
                        case '\r':
                        case ' ':
                            // fetch next char as removing begin spaces
                            if (charPos == startPos)
                                startPos++;
                            break;
                        case '&':
                            DecodeISOChar();
                            break;
                        case ':':
                            attrCount++;
                            // Slots are numbered from 1, and the array doubles when attrCount
                            // reaches its length. The first 8 slots therefore hold up to 7
                            // attributes before the first growth.
                            if (attrCount >= nodes.Length)
                            {
                                NodeData[] tmpNodes = new NodeData[nodes.Length << 1];
                                System.Array.Copy(nodes, tmpNodes, nodes.Length);
                                nodes = tmpNodes;
                            }
                            // A slot left from an earlier tag is reused and cleared rather than
                            // allocated again; a new slot is typed as an attribute once, when it
                            // is created.
                            if (nodes[attrCount] == null)
                            {
                                attrData = new NodeData();
                                attrData.Type = XmlNodeType.Attribute;
                                nodes[attrCount] = attrData;
                            }
                            else
                            {
                                attrData = nodes[attrCount];
                                attrData.Name = null;
                                attrData.Clear();
                            }
                            // The prefix is the text from startPos up to this ':', for example 'r'
                            // in 'r:id="x"'.
                            attrData.Prefix =
                                 NameTable.Add(chars, startPos
                                                             , charPos - startPos);
                            startPos = charPos + 1;
                            break;
                        case '=':
                            // No ':' was seen for this attribute, so the slot is taken here.
                            // Prefix and Name are reset so that values left from an earlier tag do
                            // not carry over.
                            if (attrData == null)
                            {
                                attrCount++;
                                // Same growth test as in the ':' branch, written another way: the
                                // array grows when attrCount equals its length.
                                if (attrCount + 1 > nodes.Length)
                                {
                                    NodeData[] tmpNodes = new NodeData[nodes.Length << 1];
                                    System.Array.Copy(nodes, tmpNodes, nodes.Length);
                                    nodes = tmpNodes;
                                }
                                if (nodes[attrCount] == null)
                                {
                                    attrData = new NodeData();
                                    attrData.Type = XmlNodeType.Attribute;
                                    nodes[attrCount] = attrData;
                                }
                                else
                                {
                                    attrData = nodes[attrCount];
                                    attrData.Prefix = null;
                                    attrData.Name = null;
                                }
                            }

                            //set attr name
                            bool trimStart = true;

                            // Walks back from the char before '=' to the last non-blank char, so
                            // 'val  =' gives LocalName 'val'. The loop stops as soon as a name has
                            // been set.
                            for (int index = charPos - 1; index >= startPos
                                    && trimStart; index--)
                            {
                                switch (chars[index])
                                {
                                    case '\t':
                                    case '\n':
                                    case '\r':
                                    case ' ':
                                        break;
                                    default:
                                        attrData.LocalName =
                                          NameTable.Add(chars, startPos
                                                                    , index - startPos + 1);
                                        trimStart = false;
                                        break;
                                }
                            }

                            //skip any space char bewteen '=' and '"'
                            bool fetch = true;

                            // nospace stays true for an unquoted value, which then ends at the
                            // first blank, '/' or '>'. A quote char sets it to false, and the
                            // value then ends only at the same quote char.
                            bool nospace = true;

                            while (fetch)
                            {
                                charPos++;

                                switch (chars[charPos])
                                {
                                    case '\x0':
                                        // No part of the value has started yet, so this refill
                                        // uses CharReadData, which does not keep the current
                                        // block.
                                        CharReadData();
                                        charPos--;
                                        break;

                                    case '\t':
                                    case '\n':
                                    case '\r':
                                    case ' ':
                                        break;

                                    case '"':
                                    case '\'':
                                        nospace = false;
                                        fetch = false;
                                        // A quoted value starts after the quote. The quote char is
                                        // read next so that only the same kind closes the value,
                                        // which lets "it's" contain an apostrophe.
                                        startPos = charPos + 1;
                                        break;

                                    default:
                                        fetch = false;
                                        // An unquoted value starts on this char; the closing loop
                                        // begins with the char after it.
                                        startPos = charPos;
                                        break;
                                }
                            }

                            // For a quoted value this is the opening quote. For an unquoted value
                            // it is the first value char, and the quote test later ignores it
                            // because nospace is true.
                            char quote = chars[charPos];

                            fetch = true;
                            // find next "
                            while (fetch)
                            {
                                charPos++;

                                switch (chars[charPos])
                                {
                                    case '\x0':
                                        // Inside a value the slice must stay whole, so this refill
                                        // uses CharReadNodeData.
                                        CharReadNodeData();
                                        charPos--;
                                        break;

                                    case '\t':
                                    case '\n':
                                    case '\r':
                                    case ' ':
                                        if (nospace)
                                        {
                                            fetch = false;
                                        }
                                        break;

                                    case '_':
                                        // Attribute values decode _xHHHH_ only when
                                        // _IsDecodedAttrMSChar is set; '&' references are decoded
                                        // in every case.
                                        if (_IsDecodedAttrMSChar) DecodeMSChar();
                                        break;
                                    case '&':
                                        DecodeISOChar();

                                        break;
                                    case '/':
                                        // In an unquoted value, '/' ends both the value and the
                                        // tag and marks the element empty. Inside quotes it is
                                        // ordinary text.
                                        if (nospace)
                                        {
                                            fetch = false;
                                            fetchNext = false;
                                            tagEnded = _currentNode.IsEmptyNode = true;
                                        }
                                        break;
                                    case '>':
                                        // In an unquoted value, '>' ends both the value and the
                                        // tag; charPos stays on it.
                                        if (nospace)
                                        {
                                            fetch = false;
                                            fetchNext = false;
                                        }
                                        break;

                                    case '"':
                                    case '\'':
                                        if (quote == chars[charPos] && !nospace)
                                        {
                                            fetch = false;
                                        }
                                        break;
                                }
                            }



                            // The value is the slice up to, but not including, the closing quote
                            // or terminator. For '"A1"', startPos is after the first quote and
                            // charPos is on the second, which gives 'A1'.
                            attrData.SetValue(chars, startPos, charPos - startPos, false);

                            // Whatever follows the closing quote starts the next attribute name.
                            startPos = charPos + 1;

                            attrData = null;
                            break;

                        case '/':
                            // empty element
                            fetchNext = false;
                            tagEnded = _currentNode.IsEmptyNode = true;
                            break;

                        case '>':
                            fetchNext = false;
                            tagEnded = true;
                            break;
                    }
                }

                if (tagEnded)
                {
                    // Both branches do the same thing: if the element was marked empty, charPos
                    // moves from the '/' onto the '>'.
                    if (_currentNode.IsEmptyNode)
                    {
                        charPos++;

                        //if last char
                        if (charPos >= charsUsed)
                            CharReadData(); // current line has been read, fetch next line
                    }
                }
                else
                {
                    if (_currentNode.IsEmptyNode)
                    {
                        charPos++;

                        //if last char
                        if (charPos >= charsUsed)
                            CharReadData(); // current line has been read, fetch next line
                    }
                }
            }
        }

        /// <summary>
        /// Advances to the '&gt;' of a '?&gt;' pair and leaves charPos on it. The chars are
        /// discarded, so block boundaries are handled with CharReadData, and a '?' not followed by
        /// '&gt;' is passed over. Example: for '&lt;?xml version="1.0"?&gt;' it stops on the final
        /// '&gt;'.
        /// </summary>
        public void SkipXmlDeclaration()
        {
            while (true)
            {
                charPos++;

                if (charPos >= charsUsed)
                    CharReadData(); // current line has been read, fetch next line

                if (chars[charPos] == '?')
                {
                    charPos++;

                    if (charPos >= charsUsed)
                        CharReadData(); // current line has been read, fetch next line

                    if (chars[charPos] == '>')
                        break;
                }
            }
        }

        /// <summary>
        /// Skips CDATA content up to ']]&gt;' without keeping it, and reports Text. Any run of two
        /// or more ']' followed by '&gt;' ends the section, so ']]]&gt;' also ends it; a single
        /// ']', or ']]' followed by another char, is content.
        /// </summary>
        public virtual XmlNodeType SkipCDATA()
        {
            XmlNodeType retType = XmlNodeType.Text;

            // skip cdata

            bool fetch = true;

            while (fetch)
            {
                charPos++;

                if (charPos >= charsUsed)
                    CharReadData(); // current line has been read, fetch next line

                if (chars[charPos] == ']')
                {
                    // Counts the run of ']' chars; charPos ends on the first char after the run.
                    int count = 0;

                    do
                    {
                        count++;
                        charPos++;

                        if (charPos >= charsUsed)
                            CharReadData(); // current line has been read, fetch next line
                    }
                    while (chars[charPos] == ']');

                    if (count >= 2)
                        fetch = chars[charPos] != '>';
                }
            }
            return retType;
        }

        /// <summary>
        /// Same scan as ParseComment, but nothing is stored and the kind is returned instead:
        /// Comment for '&lt;!--...--&gt;', the SkipCDATA result for '&lt;![', and Document for a
        /// DTD or other '&lt;!' markup. It expects charPos on the '!', and Skip, ReadInnerXml and
        /// the DTD scanners use it for nested markup.
        /// </summary>
        public XmlNodeType SkipComment()
        {
            XmlNodeType retType = XmlNodeType.Comment;

            charPos++;

            if (charPos >= charsUsed)
                CharReadData(); // first line

            switch (chars[charPos])
            {
                case '-':
                    bool fetch = true;

                    retType = XmlNodeType.Comment;

                    charPos++;

                    if (charPos >= charsUsed)
                        CharReadData(); // current line has been read, fetch next line

                    // '<!-' must be followed by a second '-'; anything else throws XmlException.
                    if (chars[charPos] != '-')
                        throw new XmlException("Invalid xml comment");

                    while (fetch)
                    {
                        charPos++;

                        if (charPos >= charsUsed)
                            CharReadData(); // current line has been read, fetch next line

                        if (chars[charPos] == '-')
                        {
                            // A comment ends at a run of two or more '-' followed directly by '>'.
                            // A run followed by any other char, as in '--x', is passed over and
                            // the scan continues.
                            int count = 0;

                            do
                            {
                                count++;
                                charPos++;

                                if (charPos >= charsUsed)
                                    CharReadData(); // current line has been read, fetch next line
                            }
                            while (chars[charPos] == '-');


                            if (count >= 2)
                                fetch = chars[charPos] != '>';
                        }
                    }
                    break;

                case '[':
                    retType = SkipCDATA();
                    break;

                default:
                    // Any other text after '<!' is scanned as a DTD. Quoted strings are skipped
                    // whole, so a '>' inside them does not end it, and a '[' opens the internal
                    // subset.
                    retType = XmlNodeType.Document;

                    // skip DTD
                    fetch = true;

                    while (fetch)
                    {
                        charPos++;

                        switch (chars[charPos])
                        {
                            case '\x0':
                                CharReadData();
                                charPos--;
                                break;

                            case '>':
                                fetch = false;
                                break;

                            case '"':
                            case '\'':
                                // Only the same quote char closes the string.
                                char tmpstr = chars[charPos];

                                do
                                {
                                    charPos++;

                                    if (charPos >= charsUsed)
                                        CharReadData(); // current line has been read, fetch next line
                                }
                                while (chars[charPos] != tmpstr);

                                break;

                            case '[':


                                // Inside the subset, nested '<!' and '<?' markup is handed to
                                // SkipComment and SkipXmlDeclaration, and quoted strings are
                                // skipped. A ']' must be followed at once by '>', or an
                                // XmlException is thrown.
                                bool internalFetch = true;

                                while (internalFetch)
                                {
                                    charPos++;

                                    switch (chars[charPos])
                                    {
                                        case '\x0':
                                            CharReadData();
                                            charPos--;
                                            break;

                                        case '"':
                                        case '\'':
                                            char tmpstr1 = chars[charPos];

                                            do
                                            {
                                                charPos++;

                                                if (charPos >= charsUsed)
                                                    CharReadData(); // current line has been read, fetch next line
                                            }
                                            while (chars[charPos] != tmpstr1);
                                            break;

                                        case '<':
                                            charPos++;

                                            if (charPos >= charsUsed)
                                                CharReadData(); // current line has been read, fetch next line

                                            switch (chars[charPos])
                                            {
                                                case '!':
                                                    SkipComment();
                                                    break;
                                                case '?':
                                                    SkipXmlDeclaration();
                                                    break;
                                            }

                                            break;

                                        case ']':
                                            charPos++;

                                            if (charPos >= charsUsed)
                                                CharReadData(); // last line

                                            if (chars[charPos] != '>')
                                                throw new XmlException("missing \">\" of DTD in");

                                            internalFetch = false;

                                            break;
                                    }
                                }

                                break;
                        }
                    }
                    break;
            }

            return retType;
        }

        /// <summary>
        /// Reads a CDATA section into _currentNode as Text, starting with charPos on the first '['
        /// after '&lt;!'. It first moves on to the next '[', so the value starts right after
        /// '&lt;![CDATA['. The value ends before a run of at least two ']' followed by '&gt;', and
        /// only the last two ']' of the run are dropped: 'a]]]&gt;' gives 'a]'. Refills go through
        /// CharReadTextData, so a section that spans blocks is collected in sb.
        /// </summary>
        public virtual void ParseCDATA()
        {

            _currentNode.Type = XmlNodeType.Text;


            // get cdata section
            do
            {
                charPos++;

                if (charPos >= charsUsed)
                    CharReadData(); // current line has been read, fetch next line
            }
            while (chars[charPos] != '[');

            startPos = charPos + 1;


            bool fetch = true;

            while (fetch)
            {
                charPos++;


                if (charPos >= charsUsed)
                    CharReadTextData(); // current line has been read, fetch next line

                if (chars[charPos] == ']')
                {
                    // Counts the ']' run; charPos ends on the char after it, and that char must be
                    // '>' for the section to end.
                    int count = 0;

                    do
                    {
                        count++;
                        charPos++;

                        if (charPos >= charsUsed)
                            CharReadTextData(); // current line has been read, fetch next line
                    }
                    while (chars[charPos] == ']');


                    if (count >= 2)
                        if (chars[charPos] == '>')
                        {
                            // sb holds text only if the section crossed a block boundary. In that
                            // case the pieces are joined before the value is set, and sb is
                            // cleared for the next text.
                            if (sb.Length != 0)
                            {
                                sb.Append(chars, startPos, charPos - startPos); //"-2" remove "]]"
                                _currentNode.SetValue(sb._value, 0, sb.Length - 2, false);
                                sb.Clear();
                            }
                            else
                            {
                                _currentNode.SetValue(chars, startPos, charPos - startPos - 2, false);//"-2" remove "]]"
                            }
                            return;
                        }
                }
            }
        }

        /// <summary>
        /// Handles markup starting with '&lt;!', with charPos on the '!'. A comment is skipped and
        /// the node is typed Comment without a value; '&lt;![' goes to ParseCDATA; anything else is
        /// skipped as a DTD and typed Document. The scanning rules are the same as in SkipComment,
        /// which also handles markup nested in the DTD.
        /// </summary>
        public void ParseComment()
        {
            charPos++;

            if (charPos >= charsUsed)
                CharReadData(); // first line

            switch (chars[charPos])
            {
                case '-':
                    bool fetch = true;

                    _currentNode.Type = XmlNodeType.Comment;

                    // comment
                    charPos++;

                    if (charPos >= charsUsed)
                        CharReadData(); // current line has been read, fetch next line

                    if (chars[charPos] != '-')
                        throw new XmlException("Invalid xml comment");

                    while (fetch)
                    {
                        charPos++;

                        if (charPos >= charsUsed)
                            CharReadData(); // current line has been read, fetch next line

                        if (chars[charPos] == '-')
                        {
                            int count = 0;

                            do
                            {
                                count++;
                                charPos++;

                                if (charPos >= charsUsed)
                                    CharReadData(); // current line has been read, fetch next line
                            }
                            while (chars[charPos] == '-');


                            // Example: 'a--->' ends the comment, because the run of three '-' is
                            // followed by '>'.
                            if (count >= 2)
                                fetch = chars[charPos] != '>';
                        }
                    }
                    break;

                case '[':
                    ParseCDATA();
                    break;

                default:
                    // MoveToContent and ReadDomNode pass over nodes of this type, so a DTD
                    // produces no content.
                    _currentNode.Type = XmlNodeType.Document;

                    // skip DTD
                    fetch = true;

                    while (fetch)
                    {
                        charPos++;

                        switch (chars[charPos])
                        {
                            case '\x0':
                                CharReadData();
                                charPos--;
                                break;

                            case '>':
                                fetch = false;
                                break;

                            case '"':
                            case '\'':
                                char tmpstr = chars[charPos];

                                do
                                {
                                    charPos++;

                                    if (charPos >= charsUsed)
                                        CharReadData(); // current line has been read, fetch next line
                                }
                                while (chars[charPos] != tmpstr);

                                break;

                            case '[':


                                bool internalFetch = true;

                                // The internal subset is scanned with the same rules as in
                                // SkipComment: nested markup and quoted strings are skipped, and
                                // the closing ']' must be followed by '>'.
                                while (internalFetch)
                                {
                                    charPos++;

                                    switch (chars[charPos])
                                    {
                                        case '\x0':
                                            CharReadData();
                                            charPos--;
                                            break;

                                        case '"':
                                        case '\'':
                                            char tmpstr1 = chars[charPos];

                                            do
                                            {
                                                charPos++;

                                                if (charPos >= charsUsed)
                                                    CharReadData(); // current line has been read, fetch next line
                                            }
                                            while (chars[charPos] != tmpstr1);
                                            break;

                                        case '<':
                                            charPos++;

                                            if (charPos >= charsUsed)
                                                CharReadData(); // current line has been read, fetch next line

                                            switch (chars[charPos])
                                            {
                                                case '!':
                                                    SkipComment();
                                                    break;
                                                case '?':
                                                    SkipXmlDeclaration();
                                                    break;
                                            }

                                            break;

                                        case ']':
                                            charPos++;

                                            if (charPos >= charsUsed)
                                                CharReadData(); // last line

                                            if (chars[charPos] != '>')
                                                throw new XmlException("missing \">\" of DTD in");

                                            internalFetch = false;

                                            break;
                                    }
                                }

                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// For a start tag with content, scans forward to the matching end tag by counting depth,
        /// without building nodes. A '&lt;' followed by a name adds a level; '&lt;/', or a '/'
        /// inside a tag, removes one; comments and declarations are skipped. Read then moves to the
        /// node after the end tag. Example: in '&lt;a&gt;&lt;b/&gt;t&lt;/a&gt;', '&lt;b' raises the
        /// level to 2, its '/' brings it back to 1, and '&lt;/a' brings it to 0.
        /// </summary>
        public virtual bool Skip()
        {
            // An empty element, an end tag, text or any other node has nothing inside to skip, so
            // for them Skip only calls Read.
            if (nodes[0].Type == XmlNodeType.Element && !nodes[0].IsEmptyNode)
            {
                int level = 1;

                while (level > 0)
                {
                    charPos++;

                    switch (chars[charPos])
                    {
                        case '\x0':
                            // Here any '\0' triggers CharReadData, because the skipped content is
                            // not kept.
                            CharReadData();
                            charPos--;
                            break;

                        case '<':
                            charPos++;

                            if (charPos >= charsUsed)
                                CharReadData(); // current line has been read, fetch next line

                            switch (chars[charPos])
                            {
                                case '!':
                                    SkipComment();
                                    break;

                                case '?':
                                    SkipXmlDeclaration();
                                    break;

                                case '/':
                                    // The end tag's name is not checked; its chars are consumed up
                                    // to the '>'.
                                    level--;

                                    do
                                    {
                                        charPos++;

                                        if (charPos >= charsUsed)
                                            CharReadData(); // current line has been read, fetch next line
                                    }
                                    while (chars[charPos] != '>');

                                    break;

                                default:
                                    // A nested start tag. Quoted attribute values are skipped
                                    // whole so that a '/' or '>' inside them does not count, and a
                                    // '/' before the '>' takes back the level, as in '<b/>'.
                                    level++;

                                    // search "/" or "<" or ">" or "'" or "\"" ignoring all other chars

                                    bool fetch = true;

                                    while (fetch)
                                    {
                                        charPos++;

                                        switch (chars[charPos])
                                        {
                                            case '\x0':
                                                CharReadData();
                                                charPos--;
                                                break;

                                            case '"':
                                            case '\'':
                                                char tmpstr = chars[charPos];

                                                do
                                                {
                                                    charPos++;

                                                    if (charPos >= charsUsed)
                                                        CharReadData(); // current line has been read, fetch next line
                                                }
                                                while (chars[charPos] != tmpstr);

                                                break;

                                            case '/':
                                                level--;
                                                break;

                                            case '<':
                                                // A '<' inside a tag is taken as the start of the
                                                // next tag. The step back lets the outer loop see
                                                // it, and the level added for the unfinished tag is
                                                // taken back.
                                                fetch = false;
                                                charPos--;
                                                level--;
                                                break;

                                            case '>':
                                                fetch = false;
                                                break;
                                        }
                                    }

                                    break;
                            }


                            break;
                    }
                }
            }

            // In both cases the reader ends on the node after the skipped content.
            return Read();
        }

        /// <summary>
        /// Moves on with a single Read; it does not check that the current node is an end tag.
        /// </summary>
        public void ReadEndElement()
        {
            Read();
        }

        /// <summary>
        /// Collects text from startPos up to the next '&lt;' into nodeData and returns with charPos
        /// on that '&lt;'. Outside preserve mode, blanks before any content move startPos forward,
        /// so leading whitespace is dropped while trailing whitespace stays. References, and
        /// _xHHHH_ sequences when _IsDecodedValueMSChar is set, are decoded in place as they are
        /// met. A '\r' after content sets the flag passed to SetValue.
        /// </summary>
        private void ParseText(NodeData nodeData)
        {
            bool checkWhitespce = false;
            while (true)
            {
                switch (chars[charPos])
                {
                    case '\x0':
                        // A '\0' counts as the end of the block only within 128 chars of
                        // charsUsed. The pending text is then saved to sb and the next block is
                        // read; the step back and the increment at the bottom of the loop bring
                        // the loop to index 0.
                        if (charPos + 128 >= charsUsed)
                        {
                            CharReadTextData();
                            charPos--;
                        }
                        break;

                    case '<':
                        // return the stretch of text

                        if (sb.Length != 0)
                        {
                            sb.Append(chars, startPos, charPos - startPos);
                            nodeData.SetValue(sb._value, 0, sb._size, checkWhitespce);
                            sb.Clear();
                        }
                        else
                        {
                            nodeData.SetValue(chars, startPos, charPos - startPos, checkWhitespce);
                        }

                        return;

                    case '\r':
                        // While nothing has been collected, a leading '\r' is dropped like the
                        // other blanks. Once content exists, a '\r' sets checkWhitespce for
                        // SetValue.
                        if (!_Preserve && charPos == startPos && sb.Length == 0)
                        {
                            startPos++;
                        }
                        else
                        {
                            checkWhitespce = true;
                        }
                        break;

                    case '\t':
                    case '\n':
                    case ' ':
                        if (!_Preserve && charPos == startPos && sb.Length == 0)
                        {
                            startPos++; //removing begin spaces
                        }
                        break;
                    case '_':
                        if (_IsDecodedValueMSChar) DecodeMSChar();
                        break;
                    case '&':
                        DecodeISOChar();
                        break;
                }
                charPos++;
            }
        }


        /// <summary>
        /// Returns the text of the current element from the char after its start tag up to the next
        /// '&lt;', then parses the tag found there, usually the end tag, so the reader stands on
        /// it. An empty element returns "" without moving. Only text before the first child tag is
        /// returned: for '&lt;a&gt;x&lt;b/&gt;y&lt;/a&gt;' the result is 'x' and the reader is left
        /// on '&lt;b/&gt;'.
        /// </summary>
        public string ReadString()
        {
            if (nodes[0].IsEmptyNode)  // current is an empty element?
            {
                return "";
            }

            startPos = charPos + 1;
            _NodeValue.Clear();
            ParseText(_NodeValue);

            ParseNode();
            return _NodeValue.GetStringValue();

        }

        /// <summary>
        /// Like ReadString, but reads through to the element's end tag and moves past it. preserve
        /// applies only while the first text is parsed, and the previous setting is restored before
        /// any tags are read. CDATA nodes met before the end tag are appended, later Text nodes are
        /// passed over, and a child element throws XmlException. An empty element returns "" after
        /// one Read.
        /// </summary>
        public string ReadElementString(bool preserve)
        {
            _NodeValue.Clear();

            bool log = Preserve;

            Preserve = preserve;

            if (nodes[0].IsEmptyNode)  // current is an empty element?
            {
                Preserve = log;
                this.Read();

                return "";
            }

            startPos = charPos + 1;
            _NodeValue.Clear();
            ParseText(_NodeValue);

            Preserve = log;

            ParseNode();

            // ParseNode has already left the reader on the tag after the first text; from here
            // each node is read in turn until the end tag is reached.
            while (_currentNode.Type !=
                    XmlNodeType.EndElement)
            {
                switch (_currentNode.Type)
                {
                    case XmlNodeType.CDATA:
                        _NodeValue.AppendValue(chars, _currentNode);
                        break;

                    case XmlNodeType.Text:
                        break;

                    case XmlNodeType.Element:
                        throw new XmlException("ReadElementString only could be called when the content is simple or empty.");
                }

                this.Read();
            }

            string result = _NodeValue.GetStringValue();
            // The string is taken first because Read may refill the buffer while moving past the
            // end tag.
            Read();


            return result;
        }

        /// <summary>
        /// ReadValueElement leaves the reader on the end tag, so after the string is taken, Read
        /// moves past that end tag.
        /// </summary>
        public string ReadStringElement()
        {
            ReadValueElement();
            string result = _NodeValue.GetStringValue();
            this.Read();
            return result;
        }

        /// <summary>
        /// Preserve stays set for the whole read and is then set to false, whatever it was before.
        /// </summary>
        public string ReadStringElement(bool preserve)
        {
            Preserve = preserve;
            ReadValueElement();
            string result = _NodeValue.GetStringValue();
            Preserve = false;
            this.Read();
            return result;
        }

        /// <summary>
        /// The element's text is parsed with GetIntValue, which receives defaultValue, and the
        /// reader then moves past the end tag.
        /// </summary>
        public int ReadIntElement(int defaultValue)
        {
            ReadValueElement();

            // The number is parsed before Read() moves past the end tag.
            int result = _NodeValue.GetIntValue(defaultValue);
            this.Read();

            return result;
        }

        /// <summary>
        /// Collects an element's content into _NodeValue and returns it with the reader on the end
        /// tag. Text and CDATA nodes that follow a comment are both appended, a child element
        /// throws CellsException, and the caller moves past the end tag with Read. For an empty
        /// element it returns the cleared _NodeValue and the reader stays where it is.
        /// </summary>
        public NodeData ReadValueElement()
        {
            _NodeValue.Clear();

            if (nodes[0].IsEmptyNode)  // current is an empty element?
            {

                return _NodeValue;
            }

            startPos = charPos + 1;
            ParseText(_NodeValue);

            ParseNode();

            while (_currentNode.Type != XmlNodeType.EndElement)
            {
                switch (_currentNode.Type)
                {
                    case XmlNodeType.CDATA:
                        _NodeValue.AppendValue(chars, _currentNode);
                        break;

                    case XmlNodeType.Text:
                        _NodeValue.AppendValue(chars, _currentNode);
                        break;

                    case XmlNodeType.Element:
                        throw new CellsException(ExceptionType.InvalidData,
                            "ReadElementString only could be called when the content is simple or empty.");
                }

                this.Read();
            }


            return _NodeValue;
        }



        /// <summary>
        /// Reads past None, Comment, Document and XmlDeclaration nodes and returns the type it
        /// stops on: an element, end tag or text. If the input ends first, Read has set nodes[0] to
        /// None and that type is returned.
        /// </summary>
        public XmlNodeType MoveToContent()
        {
            // stop when it's a content node.
            bool stayAtThisNode = true;

            while (stayAtThisNode)
            {
                switch (nodes[0].Type)
                {
                    case XmlNodeType.None:
                    case XmlNodeType.Comment:
                    case XmlNodeType.Document:
                    case XmlNodeType.XmlDeclaration:
                        if (!Read())
                        {
                            return nodes[0].Type;
                        }
                        break;

                    default:
                        stayAtThisNode = false;
                        break;
                }
            }
            return nodes[0].Type;
        }

        /// <summary>
        /// Returns from attribute navigation to the element in nodes[0]. Setting attrIndex to -1
        /// makes the next MoveToNextAttribute start at nodes[1]; the method returns true in every
        /// case.
        /// </summary>
        public bool MoveToElement()
        {
            attrIndex = -1;

            _currentNode = nodes[0];

            return true;

        }

        /// <summary>
        /// The first call after MoveToElement or a new node makes nodes[1] current. Past the last
        /// attribute it returns false and leaves _currentNode on that last attribute, while
        /// attrIndex keeps growing on further calls.
        /// </summary>
        public bool MoveToNextAttribute()
        {


            attrIndex++;


            if (attrIndex < attrCount)
            {
                _currentNode = nodes[attrIndex + 1];

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Reflects the attributes parsed for the last tag, whichever node is current.
        /// </summary>
        public bool HasAttributes
        {
            get
            {
                return attrCount > 0;
            }
        }


        /// <summary>
        /// Read from nodes[0], so it describes the element even while one of its attributes is
        /// current.
        /// </summary>
        public bool IsEmptyElement
        {
            get
            {
                return nodes[0].IsEmptyNode;
            }
        }

        /// <summary>
        /// Looks up an attribute of the current element by local name only: namespaceURI is not
        /// consulted and prefixes are ignored, so 'r:id' and 'id' both match 'id'. The name goes
        /// through NameTable.Add so it can be compared by reference with the names stored during
        /// parsing. Returns the first match, or null.
        /// </summary>
        public NodeData GetAttributeNode(string name, string namespaceURI)
        {
            name = NameTable.Add(name);

            for (int i = 1; i <= attrCount; i++)
            {

                if (Aspose.Cells.Internal.Porting.PalString.ReferenceEquals(nodes[i].LocalName, name))
                {
                    return nodes[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup; the value found is parsed by GetIntValue. defaultValue is passed to that
        /// parse and is also returned when no attribute matches.
        /// </summary>
        public int GetAttributeIntValue(string name, string namespaceURI, int defaultValue)
        {
            name = NameTable.Add(name);

            for (int i = 1; i <= attrCount; i++)
            {

                if (Aspose.Cells.Internal.Porting.PalString.ReferenceEquals(nodes[i].LocalName, name))
                {
                    return nodes[i].GetIntValue(defaultValue);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Same lookup, parsing the value with GetBooleanValue; defaultValue covers a missing
        /// attribute too.
        /// </summary>
        public bool GetAttributeBooleanValue(string name, string namespaceURI, bool defaultValue)
        {
            name = NameTable.Add(name);

            for (int i = 1; i <= attrCount; i++)
            {
                if (Aspose.Cells.Internal.Porting.PalString.ReferenceEquals(nodes[i].LocalName, name))
                {
                    return nodes[i].GetBooleanValue(defaultValue);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Same lookup, parsing the value with GetDoubleValue; defaultValue covers a missing
        /// attribute too.
        /// </summary>
        public double GetAttributeDoubleValue(string name, string namespaceURI, double defaultValue)
        {
            name = NameTable.Add(name);

            for (int i = 1; i <= attrCount; i++)
            {

                if (Aspose.Cells.Internal.Porting.PalString.ReferenceEquals(nodes[i].LocalName, name))
                {
                    return nodes[i].GetDoubleValue(defaultValue);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Same lookup; returns the value as a string, or null when the attribute is absent.
        /// </summary>
        public String GetAttribute(String name, String namespaceURI)
        {

            name = NameTable.Add(name);

            for (int i = 1; i <= attrCount; i++)
            {

                if (Aspose.Cells.Internal.Porting.PalString.ReferenceEquals(nodes[i].LocalName, name))
                {
                    return nodes[i].GetStringValue();
                }
            }

            return null;
        }

        /// <summary>
        /// Accepts a qualified name and drops everything up to the first ':' before the lookup. So
        /// 'r:id' finds an attribute named 'id' under any prefix, and 'a:b:c' is looked up as
        /// 'b:c'.
        /// </summary>
        public String GetAttribute0(String name)
        {
            int tri = name.IndexOf(':');

            if (tri != -1)
            {
                name = NameTable.Add(
                    name.ToCharArray(),
                    tri + 1,
                    name.Length - tri - 1
                );
            }
            else
            {
                name = NameTable.Add(name);
            }

            for (int i = 1; i <= attrCount; i++)
            {

                if (Aspose.Cells.Internal.Porting.PalString.ReferenceEquals(nodes[i].LocalName, name))
                {
                    return nodes[i].GetStringValue();
                }
            }

            return null;
        }

        ///<summary>
        /// get the name of current nodedata
        ///</summary>
        public String Name
        {
            // Read from _currentNode, so after MoveToNextAttribute it describes the attribute.
            // ParseNode and Read reset Name to null on the nodes they fill and set only Prefix and
            // LocalName.
            get
            {
                return _currentNode.Name;
            }
        }

        public String LocalName
        {
            get
            {
                return _currentNode.LocalName;
            }
        }

        ///<summary>
        /// get the prefix of current node
        ///</summary>
        public String Prefix
        {
            get
            {
                return _currentNode.Prefix;
            }
        }

        ///<summary>
        /// get the node's type
        ///</summary>
        public XmlNodeType NodeType
        {
            // For an attribute slot this is Attribute, set when the slot was first created.
            get
            {
                return _currentNode.Type;
            }
        }


        /// <summary>
        /// String value of the current node, whether that is an element, text or attribute.
        /// </summary>
        public String Value0
        {
            get
            {
                return _currentNode.GetStringValue();
            }
        }

        /// <summary>
        /// Decodes the current node's value as Base64 straight from its char slice (_value, _index,
        /// _size), without building a string first.
        /// </summary>
        public Byte[] FromBase64String()
        {
            return Convert.FromBase64CharArray(_currentNode._value,
                _currentNode._index, _currentNode._size);
        }

        public bool IsValidValue
        {
            get
            {
                return _currentNode._successful;
            }
        }

        public bool IsNullValue
        {
            get
            {
                return _currentNode._size == 0;
            }
        }

        public bool ValueEquals(string value)
        {
            return _currentNode.VauleEquals(value);
        }

        public bool LowerVauleEquals(string value)
        {
            return _currentNode.LowerVauleEquals(value);
        }

        /// <summary>
        /// These typed getters work on the current node, which after MoveToNextAttribute is an
        /// attribute rather than the element.
        /// </summary>
        public int GetIntValue(int defaultValue)
        {
            return _currentNode.GetIntValue(defaultValue);
        }

        public int GetHexIntValue(int defaultValue, int size)
        {
            return _currentNode.GetHexIntValue(defaultValue, size);
        }

        public bool GetBooleanValue(bool defaultValue)
        {
            return _currentNode.GetBooleanValue(defaultValue);
        }

        public double GetDoubleValue(double defaultValue)
        {
            return _currentNode.GetDoubleValue(defaultValue);
        }

        public Guid GetGuidValue()
        {
            return _currentNode.GetGuidValue();
        }

        public String GetStringValue()
        {
            return _currentNode.GetStringValue();
        }
        /// <summary>
        /// Returns the first char of the current value, read from _value at _index where the node's
        /// slice begins, or defaultValue when the value has no chars.
        /// </summary>
        public char GetCharValue(char defaultValue)
        {
            if (_currentNode._size == 0)
                return defaultValue;
            return _currentNode._value[_currentNode._index];
        }

        /// <summary>
        /// Gives the current node object itself, so its contents change when the next Read or
        /// attribute move reuses that slot.
        /// </summary>
        public NodeData NodeValue
        {
            get
            {
                return _currentNode;
            }
        }

        /// <summary>
        /// Returns 0 for every position.
        /// </summary>
        public int LineNumber
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Rebuilds the current element's start tag from nodes[0] and its attributes with
        /// XmlTextWriter, appends the raw text from ReadInnerXml, and closes the element. The
        /// result is the whole element as XML, and the reader ends past it. The attributes are
        /// written before ReadInnerXml runs, because its final Read reuses the node slots.
        /// Namespaces are passed as null, and comments and declarations inside the element are
        /// absent because ReadInnerXml leaves them out.
        /// </summary>
        public string ReadOuterXml()
        {
            StringBuilder strBilder = new StringBuilder();

            XmlTextWriter xtw = new Aspose.Cells.Xml.XmlTextWriter(strBilder);

            xtw.WriteStartElement(nodes[0].Prefix, nodes[0].LocalName, null);

            if (attrCount > 0)
            {
                for (int attrNum = 1; attrNum <= attrCount; attrNum++)
                {
                    xtw.WriteAttributeString(nodes[attrNum]);
                }
            }

            string tmpStr = this.ReadInnerXml();

            xtw.WriteRaw(tmpStr);

            xtw.WriteEndElement();


            return strBilder.ToString();


        }

        /// <summary>
        /// Returns the raw markup between the current element's start and end tags and moves past
        /// the end tag. Non-element nodes and empty elements give "" after one Read. Depth is
        /// counted as in Skip. Comments and '&lt;?...?&gt;' inside are cut out: the text before
        /// them is saved in sb, and collecting restarts after them. The result ends just before the
        /// '&lt;' of the matching end tag. Example: '&lt;a&gt;x&lt;!--c--&gt;&lt;b/&gt;&lt;/a&gt;'
        /// gives 'x&lt;b/&gt;'.
        /// </summary>
        public virtual string ReadInnerXml()
        {
            switch (_currentNode.Type)
            {
                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.Comment:
                case XmlNodeType.Document:
                case XmlNodeType.XmlDeclaration:
                case XmlNodeType.Attribute:
                    this.Read();
                    return "";
            }

            if (nodes[0].IsEmptyNode)  // current is an empty element?
            {
                this.Read();
                return "";
            }

            // Before the scan, nodes[0] is made current and typed EndElement; the final Read
            // replaces it with the next node.
            _currentNode = nodes[0];
            _currentNode.Type = XmlNodeType.EndElement;




            // current is not an empty element or attribute
            startPos = charPos + 1;

            int level = 1;

            string tmpStr = null;

            while (level > 0)
            {
                charPos++;

                switch (chars[charPos])
                {
                    case '\x0':
                        CharReadTextData();
                        charPos--;
                        break;

                    case '<':
                        // save read string in sb

                        charPos++;

                        if (charPos >= charsUsed)
                            CharReadTextData(); // current line has been read, fetch next line

                        switch (chars[charPos])
                        {
                            case '!':
                                // charPos 0 means a refill happened between the '<' and this char,
                                // so the '<' already went into sb with the earlier block. It is
                                // removed from the end of sb instead of being left out of a slice
                                // here.
                                if (charPos == 0) sb.Remove(sb.Length - 1, 1);
                                else
                                    sb.Append(chars, startPos, charPos - startPos - 1);//-2
                                SkipComment();
                                startPos = charPos + 1;
                                break;

                            case '?':
                                if (charPos == 0) sb.Remove(sb.Length - 1, 1);
                                else
                                    sb.Append(chars, startPos, charPos - startPos - 1);//-2
                                SkipXmlDeclaration();
                                startPos = charPos + 1;
                                break;

                            case '/':
                                level--;

                                if (level == 0)
                                {
                                    // As with comments, a '<' carried into sb by a refill is
                                    // dropped by taking one char less from sb.
                                    if (charPos == 0)
                                    {
                                        if (sb.Length != 0)
                                        {
                                            tmpStr = sb.ToString(0, sb.Length - 1);
                                            sb.Clear();
                                        }
                                    }
                                    else
                                    {
                                        if (sb.Length != 0)
                                        {
                                            sb.Append(chars, startPos, charPos - startPos - 1);//-2
                                            tmpStr = sb.ToString();
                                            sb.Clear();
                                        }
                                        else
                                            tmpStr = new string(chars, startPos, charPos - startPos - 1);//-2  
                                    }
                                }

                                do
                                {
                                    charPos++;

                                    if (charPos >= charsUsed)
                                    {
                                        // Once the content string has been taken, the rest of the
                                        // end tag is not kept, so blocks are replaced without
                                        // saving. Before that point, CharReadTextData keeps the
                                        // text in sb.
                                        if (tmpStr != null)
                                            CharReadData(); // current line has been read, fetch next line
                                        else
                                            CharReadTextData();
                                    }
                                }
                                while (chars[charPos] != '>');

                                break;

                            default:
                                // A nested start tag. Quoted values are skipped whole, and a '/'
                                // inside the tag takes back the level just added, as for '<b/>'.
                                level++;

                                // search "/" or ">" or "'" or "\"" ignoring all other chars

                                bool fetch = true;

                                while (fetch)
                                {
                                    charPos++;

                                    switch (chars[charPos])
                                    {
                                        case '\x0':
                                            CharReadTextData();
                                            charPos--;
                                            break;

                                        case '"':
                                        case '\'':
                                            char tmpstr1 = chars[charPos];

                                            do
                                            {
                                                charPos++;

                                                if (charPos >= charsUsed)
                                                    CharReadTextData(); // current line has been read, fetch next line
                                            }
                                            while (chars[charPos] != tmpstr1);

                                            break;

                                        case '/':
                                            level--;
                                            break;

                                        case '>':
                                            fetch = false;
                                            break;
                                    }
                                }

                                break;
                        }


                        break;
                }
            }

            // Moves from the matching end tag's '>' to the next node.
            Read();

            return tmpStr;

        }

        /// <summary>
        /// Builds an in-memory subtree from the current position. After MoveToContent it creates an
        /// XmlElement, with copied attributes, for each start tag and an XmlText for each text
        /// node, attached under _documentNode. Open non-empty elements form a stack held in
        /// currentNode and PreserveFlags; end tags pop it, and an end tag with nothing open throws
        /// XmlException. Building stops when the stack is empty again, which happens after the
        /// first top-level element closes, or at once if that element is empty or the first content
        /// is text. listener, when given, decides for each element whether whitespace inside it is
        /// preserved.
        /// </summary>
        public virtual XmlNode ReadDomNode(XmlNodeListener listener, bool startWithDoc)
        {
            // End tags are parsed with their names from here on, and the setting stays on after
            // this call.
            ParseEndElement = true;

            if (this.PreserveFlags == null)
            {
                // Room for 384 open levels before the first resize; once allocated, the array is
                // kept for later calls.
                this.PreserveFlags = new bool[192 * 2];
            }

            MoveToContent();

            // Drops the children built by an earlier call.
            _documentNode._NextBrother = _documentNode._LastChild = null;

            bool oldPreserve = _Preserve;

            int flagInput = 0;

            XmlNode currentNode = _documentNode;


            while (true)
            {
                switch (_currentNode.Type)
                {
                    case XmlNodeType.None:
                    case XmlNodeType.Document:
                    case XmlNodeType.XmlDeclaration:
                    case XmlNodeType.Comment:
                    case XmlNodeType.CDATA:
                        // do nothing 
                        break;
                    case XmlNodeType.Element:

                        // The new element is created with currentNode as its parent, and
                        // element.Copy takes its data from nodes[0].
                        XmlElement element = new XmlElement(currentNode);

                        element.Copy(nodes[0]);

                        if (attrCount > 0)
                        {
                            element._attrs = new XmlAttributeCollection(element
                                                                         , attrCount);


                            for (int index = 1; index <= attrCount; index++)
                            {
                                XmlAttribute attr = new XmlAttribute(element);
                                attr.Copy(nodes[index]);
                                element._attrs.Append(attr);
                            }
                        }

                        //link node
                        if (currentNode._LastChild != null)
                        {
                            // Children form a ring in which the last child's _NextBrother points
                            // to the first child. A new node is linked after the last one, pointed
                            // at the first one, and becomes the last; a first child points to
                            // itself. Example: with children A and B (B→A), adding C gives B→C→A.
                            XmlNode temp = currentNode._LastChild
                                        ._NextBrother;
                            element._NextBrother = temp;
                            currentNode._LastChild._NextBrother = element;
                            currentNode._LastChild = element;
                        }
                        else
                        {
                            element._NextBrother = element;
                            currentNode._LastChild = element;
                        }


                        // Only a non-empty element becomes the parent of the following nodes and
                        // gets a PreserveFlags entry; '<a/>' adds no level, so no end tag pops it.
                        if (!IsEmptyElement)
                        {
                            currentNode = element;

                            if (flagInput >= PreserveFlags.Length)
                            {
                                Array.Resize(ref PreserveFlags, PreserveFlags.Length << 1);
                            }

                            if (listener != null)
                            {
                                // The listener's choice becomes the whitespace mode for the
                                // element's content; without a listener the current mode is
                                // inherited.
                                XmlNodeListenerOptions opts = listener.CheckNodeOptions(element);
                                _Preserve = opts.Preserve;
                                PreserveFlags[flagInput++] = _Preserve;
                            }
                            else
                                PreserveFlags[flagInput++] = _Preserve;
                        }
                        break;

                    case XmlNodeType.EndElement:

                        // An end tag met with no element open means the input closes more elements
                        // than it opened.
                        if (flagInput <= 0)
                        {
                            throw new XmlException("The file is corrupted.");
                        }

                        currentNode = currentNode.ParentNode;
                        flagInput--;
                        // Restores the parent's mode, or the mode from before the call once the
                        // stack is empty.
                        _Preserve = flagInput > 0 ? this.PreserveFlags[flagInput - 1] : oldPreserve;
                        break;

                    case XmlNodeType.Text:

                        XmlText text = new XmlText(currentNode);
                        // The text is taken as a string now, because the next Read overwrites
                        // nodes[0].
                        text.Value = nodes[0].GetStringValue();

                        //link node
                        if (currentNode._LastChild != null)
                        {
                            XmlNode temp = currentNode._LastChild
                                        ._NextBrother;
                            text._NextBrother = temp;
                            currentNode._LastChild._NextBrother = text;
                            currentNode._LastChild = text;
                        }
                        else
                        {
                            text._NextBrother = text;
                            currentNode._LastChild = text;
                        }

                        break;
                }

                // A depth of 0 after handling a node means the top-level element has closed or was
                // empty, so building stops.
                if (flagInput == 0)
                {
                    break;
                }

                if (!Read())
                {
                    break;
                }
            }

            _Preserve = oldPreserve;

            // Moves the reader past the last node used for the tree.
            Read();

            // _documentNode._LastChild is the top-level node built in this call, since the
            // children were cleared at the start.
            if (startWithDoc)
                return _documentNode;
            else
                return _documentNode._LastChild;
        }

        /// <summary>
        /// Replaces an '_xHHHH_' sequence that starts at charPos (the '_') with the char whose code
        /// is the four hex digits; for example, '_x0041_' becomes 'A'. The seven chars must be in
        /// the buffer, so a refill is tried when fewer follow. If they are still missing, or the
        /// pattern or a digit does not fit, nothing changes. The decoded char replaces the closing
        /// '_', charPos is left on it, and the six chars before it are removed by shifting
        /// whichever side is shorter.
        /// </summary>
        private void DecodeMSChar()
        {

            if (charPos + 7 >= charsUsed)
            {
                // The refill may move the pending token and rebase charPos, startPos and
                // charsUsed, so both are read again after it.
                CharReadNodeDataForDecoding(7);
            }

            if (charPos + 7 >= charsUsed)
            {
                return;
            }

            int v = -1;
            int pos = charPos;

            if (chars[pos + 1] == 'x' &&
                chars[pos + 6] == '_')
            {
                v = 0;
                // Builds the value four bits per digit: '0041' gives 0, 0, 4 and then 65.
                for (int index = 2; index < 6; index++)
                {
                    int x = XmlConvert.ToHex(chars[pos + index]);
                    if (x >= 0)
                    {
                        v = (v << 4) + x;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            if (v != -1)
            {
                int count = 6;

                charPos += count;
                chars[charPos] = (char)v;
                // If the token's text before the sequence is shorter than the rest of the buffer,
                // that text moves right by six and startPos follows it. Otherwise the rest of the
                // buffer, sentinel included, moves left by six and charsUsed shrinks. A sequence
                // that starts before startPos is handled the second way. Example: with
                // 'ab_x0041_cd' and startPos on 'a', 'ab' moves into the six freed slots and the
                // token reads 'abA' then 'cd'.
                if ((pos >= startPos) && (pos - startPos < charsUsed - charPos))
                {
                    Array.Copy(chars, startPos, chars, startPos + count, pos - startPos);
                    startPos += count;
                }
                else
                {
                    Array.Copy(chars, charPos, chars, pos, charsUsed - charPos + 1);
                    charsUsed -= count;
                    charPos = pos;
                    // Puts the '\0' sentinel back at the new end of the data.
                    chars[charsUsed] = '\0';
                }

            }

        }

        /// <summary>
        /// Decodes a numeric reference whose '&amp;' is at pos, with charPos on the '#'. Up to
        /// seven more chars are read: decimal digits, or hex digits after an 'x'. The number ends
        /// at ';', at '&lt;', '&gt;' or '/', or at any other char, and a reference without ';' is
        /// decoded from the digits seen so far. index ends equal to charPos - pos + 1, the length
        /// of the consumed reference, which MergeDecodedChar uses to remove it.
        /// </summary>
        public void DecodeISONubericChar(int pos)
        {
            int num = 0;
            bool flag = false;
            bool endFlag = false;
            int index = 2;
            for (; index < 9; index++)
            {
                charPos++;
                switch (chars[charPos])
                {
                    case '>':
                    case '<':
                    case '/':
                        charPos--;
                        endFlag = true;
                        break;
                    case 'x':
                    case 'X':
                        flag = true;
                        break;
                    // The ';' is counted in index, so index ends as the full length. "&#65;" gives
                    // index 5 with charPos on the ';', "&#x41;" gives index 6, and both yield 65.
                    case ';':
                        endFlag = true;
                        index++;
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
                        // Each char minus 48 ('0') is the digit's value, added to the running
                        // total times 16 after an 'x' or times 10 otherwise; '&#123;' builds 1,
                        // 12, 123.
                        if (flag)
                        {
                            num = (num * 16) + chars[charPos] - 48;
                        }
                        else
                        {
                            num = (num * 10) + chars[charPos] - 48;
                        }
                        break;
                    case 'a':
                    case 'A':
                    case 'b':
                    case 'B':
                    case 'c':
                    case 'C':
                    case 'd':
                    case 'D':
                    case 'e':
                    case 'E':
                    case 'f':
                    case 'F':
                        if (flag)
                        {
                            // ORing with ' ' turns 'A'..'F' into lower case, so subtracting 97
                            // ('a') and adding 10 gives 10..15.
                            num = (num * 0x10) + ((chars[charPos] | ' ') - 97) + 10;
                        }
                        else
                        {
                            // Without an 'x', a hex letter ends the number and is left in place.
                            charPos--;
                            endFlag = true;
                        }
                        break;
                    default:
                        charPos--;
                        endFlag = true;
                        break;
                }
                if (endFlag)
                {
                    break;
                }
            }

            MergeDecodedChar(num, pos, index);
        }

        /// <summary>
        /// Writes the decoded code point v over the last char of a reference that is count chars
        /// long and ends at charPos, then removes the rest of the reference from the buffer. A
        /// value above 65535 is split by Int32CharUtil into two chars, written at charPos - 1 and
        /// charPos, so one char fewer is removed. The removal moves the token text before pos to
        /// the right when that text is shorter than the buffer tail, and otherwise moves the tail
        /// left; either way charPos ends on a decoded char.
        /// </summary>
        private void MergeDecodedChar(int v, int pos, int count)
        {
            if (v != -1)
            {
                if (v > 65535)
                {
                    var j32c = Int32CharUtil.Instance.Int32CharToInt16CharArray(v);
                    chars[charPos - 1] = j32c[0];
                    chars[charPos] = j32c[1];
                    count -= 2;
                }
                else
                {
                    chars[charPos] = (char)v;
                    count--;
                }
                // Example: 'x&#65;yz' with startPos 0 gives pos 1, charPos 5 and count 4 after the
                // decrement. The one char before pos is fewer than the three after charPos, so 'x'
                // moves to index 4, startPos becomes 4, and the token reads 'xAyz'.
                if (pos - startPos < charsUsed - charPos)
                {
                    Array.Copy(chars, startPos, chars, startPos + count, pos - startPos);
                    startPos += count;
                }
                else
                {
                    if (v > 65535)
                    {
                        charPos--;
                    }
                    // The tail, sentinel included, moves left onto pos and charsUsed shrinks by
                    // the removed count. For a pair, charPos first steps back so both chars move.
                    Array.Copy(chars, charPos, chars, pos, charsUsed - charPos + 1);
                    charsUsed -= count;
                    charPos = pos;
                    chars[charsUsed] = '\0';
                }
            }
        }

        /// <summary>
        /// Decode ISO Character like &amp; &lt;  &quot; or int &#nnnn
        /// </summary>
        public void DecodeISOChar()
        {
            // Asks for more input when fewer than nine chars remain from the '&' on; the refill
            // can rebase charPos and startPos.
            if (charPos + 9 > charsUsed)
            {
                CharReadNodeDataForDecoding(8);
            }

            int pos = charPos;
            // count is the number of chars from the '&' on, the '&' included. The loop gives up
            // after nine, so "&plusmn;" (8 chars) fits and longer names stay as text.
            int count = 1;
            while (count < 9)
            {
                charPos++;
                switch (chars[charPos])
                {
                    // A tag delimiter before any ';' means this '&' is not a reference. The step
                    // back leaves that char for the caller, and nothing is changed.
                    case '/':
                    case '<':
                    case '>':
                        charPos--;
                        return;
                    case '#':
                        // A numeric reference goes to DecodeISONubericChar only when '#' directly
                        // follows the '&'; a '#' further on leaves the text as it is.
                        if (count == 1) DecodeISONubericChar(pos);
                        return;
                    case ';':
                        count++;
                        int v = 0;

                        // '&;' has no name and is left as it is.
                        if (count == 2)
                        {
                            return;
                        }

                        if (chars[1 + pos] == '#')
                        {
                            if ((chars[2 + pos] | ' ') == 'x')
                            {
                                for (int i = 3; i < count - 1; i++)
                                {
                                    int x = XmlConvert.ToHex(chars[i + pos]);
                                    if (x >= 0)
                                    {
                                        v = (v << 4) + x;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 2; i < count - 1; i++)
                                {
                                    if (char.IsDigit(chars[i + pos]))
                                    {
                                        v = (v * 10) + chars[i + pos] - 48;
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
                            // ss is the whole reference, '&' through ';', e.g. "&amp;" with count
                            // 5.
                            string ss = new string(chars, pos, count);
                            switch (ss)
                            {
                                // Names are matched case-sensitively as whole strings. Each maps
                                // to its Latin-1 code point, e.g. '&copy;' to 169 and '&Auml;' to
                                // 196, '&nbsp;' being the exception.
                                case "&quot;": v = 0x22; break;
                                case "&apos;": v = 0x27; break;
                                case "&amp;": v = 38; break;
                                case "&lt;": v = 60; break;
                                case "&gt;": v = 62; break;
                                // &nbsp; is mapped to an ordinary space (32), not to code point
                                // 160.
                                case "&nbsp;": v = 32; break;
                                case "&iexcl;": v = 161; break;
                                case "&cent;": v = 162; break;
                                case "&pound;": v = 163; break;
                                case "&curren;": v = 164; break;
                                case "&yen;": v = 165; break;
                                case "&brvbar;": v = 166; break;
                                case "&sect;": v = 167; break;
                                case "&uml;": v = 168; break;
                                case "&copy;": v = 169; break;
                                case "&ordf;": v = 170; break;
                                case "&laquo;": v = 171; break;
                                case "&not;": v = 172; break;
                                case "&shy;": v = 173; break;
                                case "&reg;": v = 174; break;
                                case "&macr;": v = 175; break;
                                case "&deg;": v = 176; break;
                                case "&plusmn;": v = 177; break;
                                case "&sup2;": v = 178; break;
                                case "&sup3;": v = 179; break;
                                case "&acute;": v = 180; break;
                                case "&micro;": v = 181; break;
                                case "&para;": v = 182; break;
                                case "&middot;": v = 183; break;
                                case "&cedil;": v = 184; break;
                                case "&sup1;": v = 185; break;
                                case "&ordm;": v = 186; break;
                                case "&raquo;": v = 187; break;
                                case "&frac14;": v = 188; break;
                                case "&frac12;": v = 189; break;
                                case "&frac34;": v = 190; break;
                                case "&iquest;": v = 191; break;
                                case "&Agrave;": v = 192; break;
                                case "&Aacute;": v = 193; break;
                                case "&Acirc;": v = 194; break;
                                case "&Atilde;": v = 195; break;
                                case "&Auml;": v = 196; break;
                                case "&Aring;": v = 197; break;
                                case "&AElig;": v = 198; break;
                                case "&Ccedil;": v = 199; break;
                                case "&Egrave;": v = 200; break;
                                case "&Eacute;": v = 201; break;
                                case "&Ecirc;": v = 202; break;
                                case "&Euml;": v = 203; break;
                                case "&Igrave;": v = 204; break;
                                case "&Iacute;": v = 205; break;
                                case "&Icirc;": v = 206; break;
                                case "&Iuml;": v = 207; break;
                                case "&ETH;": v = 208; break;
                                case "&Ntilde;": v = 209; break;
                                case "&Ograve;": v = 210; break;
                                case "&Oacute;": v = 211; break;
                                case "&Ocirc;": v = 212; break;
                                case "&Otilde;": v = 213; break;
                                case "&Ouml;": v = 214; break;
                                case "&times;": v = 215; break;
                                case "&Oslash;": v = 216; break;
                                case "&Ugrave;": v = 217; break;
                                case "&Uacute;": v = 218; break;
                                case "&Ucirc;": v = 219; break;
                                case "&Uuml;": v = 220; break;
                                case "&Yacute;": v = 221; break;
                                case "&THORN;": v = 222; break;
                                case "&szlig;": v = 223; break;
                                case "&agrave;": v = 224; break;
                                case "&aacute;": v = 225; break;
                                case "&acirc;": v = 226; break;
                                case "&atilde;": v = 227; break;
                                case "&auml;": v = 228; break;
                                case "&aring;": v = 229; break;
                                case "&aelig;": v = 230; break;
                                case "&ccedil;": v = 231; break;
                                case "&egrave;": v = 232; break;
                                case "&eacute;": v = 233; break;
                                case "&ecirc;": v = 234; break;
                                case "&euml;": v = 235; break;
                                case "&igrave;": v = 236; break;
                                case "&iacute;": v = 237; break;
                                case "&icirc;": v = 238; break;
                                case "&iuml;": v = 239; break;
                                case "&eth;": v = 240; break;
                                case "&ntilde;": v = 241; break;
                                case "&ograve;": v = 242; break;
                                case "&oacute;": v = 243; break;
                                case "&ocirc;": v = 244; break;
                                case "&otilde;": v = 245; break;
                                case "&ouml;": v = 246; break;
                                case "&divide;": v = 247; break;
                                case "&oslash;": v = 248; break;
                                case "&ugrave;": v = 249; break;
                                case "&uacute;": v = 250; break;
                                case "&ucirc;": v = 251; break;
                                case "&uuml;": v = 252; break;
                                case "&yacute;": v = 253; break;
                                case "&thorn;": v = 254; break;
                                case "&yuml;": v = 255; break;
                                default:
                                    // An unknown name leaves the reference in the text unchanged.
                                    v = -1; break;
                            }
                        }

                        if (v != -1)
                        {
                            if (v > 65535)
                            {
                                var j32c = Int32CharUtil.Instance.Int32CharToInt16CharArray(v);
                                chars[charPos - 1] = j32c[0];
                                chars[charPos] = j32c[1];
                                count -= 2; //Surrogated
                            }
                            else
                            {
                                // For "&amp;" the '&' is written over the ';', and the four chars
                                // before it are dropped by the shift below.
                                chars[charPos] = (char)v;
                                count--;
                            }
                            // Same choice as in MergeDecodedChar: the shorter side of the buffer
                            // is moved to close the gap.
                            if (pos - startPos < charsUsed - charPos)
                            {

                                Array.Copy(chars, startPos, chars, startPos + count, pos - startPos);
                                startPos += count;
                            }
                            else
                            {
                                if (v > 65535)
                                {
                                    charPos--;
                                }

                                Array.Copy(chars, charPos, chars, pos, charsUsed - charPos + 1);
                                charsUsed -= count;
                                charPos = pos;
                                chars[charsUsed] = '\0';
                            }
                        }
                        return;
                    default:
                        // Any other char counts as part of the name. After eight such chars
                        // without a ';', the loop stops with charPos eight chars past the '&' and
                        // nothing decoded.
                        count++;
                        break;
                }
            }
        }

        #endregion

        #region property

        /// <summary>
        /// The getter is true only when decoding is on for both text and attributes; the setter
        /// switches both together.
        /// </summary>
        public bool IsDecodedMSChar
        {
            get
            {
                return _IsDecodedValueMSChar && _IsDecodedAttrMSChar;
            }
            set
            {
                _IsDecodedValueMSChar = _IsDecodedAttrMSChar = value;
            }
        }

        public WhitespaceHandling WhitespaceHandling
        {
            get
            {

                // Preserving maps to enum value 1 and not preserving to 0; setting any non-zero
                // value turns preserving on.
                return _Preserve ? (WhitespaceHandling)1 : 0;
            }

            set
            {
                _Preserve = value != 0;
            }
        }

        public bool Preserve
        {
            get
            {
                // ReadElementString and ReadStringElement(bool) change this setting for the length
                // of a read, and ReadDomNode changes it for each element.
                return _Preserve;
            }

            set
            {
                _Preserve = value;
            }
        }

        /// <summary>
        /// Gets the root abstract node.
        /// </summary>
        public XmlNode DocumentNode
        {
            get
            {
                // Replacing it changes which node the next ReadDomNode call fills.
                return _documentNode;
            }
            set
            {
                _documentNode = value;
            }
        }


        #endregion

        #region Read Data

        /// <summary>
        /// Read data from the current input stream into buffer.
        /// </summary>
        public void CharReadTextData()
        {
            // Used while collecting text that may run past a block. The part of the token already
            // in chars, from startPos up to charPos, is appended to sb; then the next block
            // replaces the whole buffer and both positions restart at 0. A reader over a string
            // has no more input and throws XmlException, and an empty read throws CellsException.
            if (_streamReader == null)
            {
                throw new XmlException("The file is corrupted.");
            }

            sb.Append(chars, startPos, charPos - startPos);

            charPos = 0;
            startPos = 0;

            charsUsed = _streamReader.Read(chars, 0, num);

            if (charsUsed <= 0)
            {
                throw new CellsException(ExceptionType.IO, "The file is corrupted.");
            }

            // A full block leaves chars[num] as the sentinel, since reads never fill that slot.
            if (charsUsed < num)
                chars[charsUsed] = '\x0';
        }

        /// <summary>
        /// Get next chars and remove unused chars,when reach the end
        /// expand char array.
        /// </summary>
        public void CharReadNodeData()
        {
            // Refill for a name or value that must stay in one piece in chars. After
            // ConvertToStringValue, one of three paths is taken. With nothing pending (startPos at
            // or past charsUsed), a fresh block is read at 0. A token that starts inside the block
            // is moved to the front, the rest of the buffer is filled after it, and charPos is
            // shifted back by startPos. A token that starts at 0 fills the block, so num and the
            // array double and reading continues into the new space. An empty read throws
            // CellsException.
            if (_streamReader == null)
            {
                throw new CellsException(ExceptionType.IO, "The file is corrupted.");
            }

            ConvertToStringValue();

            if (startPos >= charsUsed)
            {
                charsUsed = _streamReader.Read(chars, 0, num);

                if (charsUsed <= 0)
                {
                    throw new CellsException(ExceptionType.IO, "The file is corrupted.");
                }
                charPos = 0;
                startPos = 0;
                chars[charsUsed] = '\x0';
            }
            else if (startPos != 0)
            {
                // Example: with num 4096, charsUsed 4096, startPos 4000 and charPos 4096, the 96
                // pending chars move to the front, up to 4000 new ones follow them, and charPos
                // becomes 96, the first new char.
                int len = charsUsed - startPos;
                Array.Copy(chars, startPos, chars, 0, len);

                int charsRead = _streamReader.Read(chars, len, num - len);

                if (charsRead <= 0)
                {
                    throw new CellsException(ExceptionType.IO, "The xml file is corrupted.");
                }

                charsUsed = len + charsRead;
                charPos -= startPos;
                startPos = 0;

                chars[charsUsed] = '\x0';
            }
            else
            {
                // Example: a token from 0 that spans a 4096-char block makes num 8192 and the
                // array 8193 long; reading resumes at charPos with room for 8192 - charPos chars.
                num <<= 1;

                char[] tmpChars = new char[num + 1];

                Array.Copy(chars, 0, tmpChars, 0, charPos);

                chars = tmpChars;

                int charsRead = _streamReader.Read(chars, charPos, num - charPos);

                if (charsRead <= 0)
                {
                    throw new CellsException(ExceptionType.IO, "The file is corrupted.");
                }

                charsUsed = charPos + charsRead;

                chars[charsUsed] = '\x0';
            }
        }

        /// <summary>
        /// Refill used by the decoders to make room for at least expected chars after the data and
        /// read into it. Unlike CharReadNodeData it never throws: it returns at once for a reader
        /// over a string and treats end of input as reading nothing. It first moves the pending
        /// token to the front if the free space is short, then doubles the buffer if the space is
        /// still short, and then reads to fill the rest.
        /// </summary>
        public void CharReadNodeDataForDecoding(int expected)
        {
            if (_streamReader == null)
            {
                return;
            }

            ConvertToStringValue();

            if (startPos >= charsUsed)
            {
                // Nothing is pending, so the block is replaced as a whole.
                charsUsed = _streamReader.Read(chars, 0, num);

                if (charsUsed <= 0)
                {
                    return;
                }
                charPos = 0;
                startPos = 0;
                chars[charsUsed] = '\x0';
            }
            else
            {
                int remainderBuffer = num - charsUsed;
                // Example: with num 4096, charsUsed 4094, expected 8 and startPos 4000, the 94
                // pending chars move to the front, leaving 4002 free slots, so the buffer does not
                // grow.
                if (remainderBuffer < expected && startPos != 0)
                {
                    int len = charsUsed - startPos;
                    Array.Copy(chars, startPos, chars, 0, len);

                    charPos -= startPos;
                    startPos = 0;
                    charsUsed = len;
                    chars[charsUsed] = '\x0';
                }

                if (num - charsUsed < expected)
                {
                    num <<= 1;
                    char[] tmpChars = new char[num + 1];
                    Array.Copy(chars, 0, tmpChars, 0, charsUsed);
                    chars = tmpChars;
                }

                int charsRead = _streamReader.Read(
                    chars, charsUsed, num - charsUsed);

                // End of input is not an error here; charsUsed then stays the same.
                if (charsRead <= 0)
                {
                    charsRead = 0;
                }

                charsUsed = charsUsed + charsRead;
                chars[charsUsed] = '\x0';
            }
        }

        /// <summary>
        /// Reads the next block of characters into the buffer.
        /// </summary>
        public void CharReadData()
        {
            // Refill that keeps nothing. After ConvertToStringValue, the next block overwrites the
            // buffer from index 0 and charPos restarts there. It is used while skipping markup
            // whose text is not stored. End of input throws CellsException, and so does a reader
            // over a string.
            if (_streamReader == null)
            {
                throw new CellsException(ExceptionType.IO, "The file is corrupted.");
            }

            ConvertToStringValue();

            charsUsed = _streamReader.Read(chars, 0, num);

            if (charsUsed <= 0)
            {
                throw new CellsException(ExceptionType.IO, "The file is corrupted.");
            }

            charPos = 0;

            if (charsUsed < num)
                chars[charsUsed] = '\x0';
        }

        /// <summary>
        /// Reads the next block of characters into the buffer.
        /// </summary>
        private bool CharReadPrepareData()
        {

            // Same block swap as CharReadData, but end of input is reported by returning false, so
            // Read can end the document between nodes. A reader over a string returns false at
            // once.
            if (_streamReader == null)
            {
                return false;
            }

            ConvertToStringValue();

            charsUsed = _streamReader.Read(chars, 0, num);

            if (charsUsed <= 0)
            {
                return false;
            }

            charPos = 0;

            if (charsUsed < num)
                chars[charsUsed] = '\x0';

            return true;
        }

        /// <summary>
        /// Calls ConvertToValue on _NodeValue and on the attribute slots nodes[1..attrCount], last
        /// first, while the chars they were parsed from are still in place. Every refill that
        /// overwrites or moves chars runs it first.
        /// </summary>
        private void ConvertToStringValue()
        {
            _NodeValue.ConvertToValue(chars);

            for (int index = attrCount; index >= 1; index--)
            {
                NodeData attrData = nodes[index];
                attrData.ConvertToValue(chars);
            }
        }
        #endregion

    }

}
