/*
 * Reads PDF tokens from a byte stream. It skips whitespace forward or backward, tests whether
 * literal byte patterns lie just ahead without moving, extracts text between start and end
 * markers, and reads whole literal '(...)' or hex '<...>' strings. Most routines move the stream
 * position as a side effect, and MatchesAhead is the primitive that the marker scans build on. The
 * constructor wires an options table, a service container and a ContentReader2 around this reader,
 * and GetParent delegates to that reader after skipping whitespace.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using DraneZo;

internal sealed partial class PdfTokenReader : BinaryStreamReader2, IStreamReader2, IDisposable, IReadableStream
{
    #region Constructor
    /// <summary>
    /// The owner is built last because it receives the document context created on the line before;
    /// Hybrid mode turns on its third argument.
    /// </summary>
    public PdfTokenReader(Stream stream, szn order, bool parseError) 
        : base(stream, parseError)
    {
        this.mode = order;
        this.SetContext(PdfObjectFactory.CreateEmptyTable());
        this.documentContext = new ServiceContainer4((IStreamReader2)this);
        this.owner = new ContentReader2(this, this.documentContext, order == szn.Hybrid);
    }

    public szn GetMode()
    {
        return this.mode;
    }
    #endregion Constructor

    #region String and Regex
    /// <summary>
    /// Skips bytes until start lies ahead, steps over it, collects bytes as chars until end lies
    /// ahead, then steps over end. With bytes "xx&lt;&lt;abc&gt;&gt;", start "&lt;&lt;" and end
    /// "&gt;&gt;", it returns "abc", or "&lt;&lt;abc&gt;&gt;" when captureMarkers is true, and
    /// leaves the position after "&gt;&gt;". Each byte becomes the char with the same code, 0 to
    /// 255.
    /// </summary>
    public string Replace(string start, string end, bool captureMarkers)
    {
        while (!this.MatchesAhead(start) && !this.EndOfStream())
        {
            this.ReadRawByte();
        }

        StringBuilder sb = new StringBuilder();
        if (captureMarkers)
        {
            sb.Append(start);
        }

        this.Seek(start.Length, SeekOrigin.Current);

        while (!this.MatchesAhead(end) && !this.EndOfStream())
        {
            sb.Append((char)this.ReadRawByte());
        }

        if (captureMarkers)
        {
            sb.Append(end);
        }

        this.Seek(end.Length, SeekOrigin.Current);
        return sb.ToString();
    }
    /// <summary>
    /// FindMatchingPattern returns the first matching index, so earlier array entries win when
    /// several patterns match at one spot.
    /// </summary>
    public string Replace(string[] start, string[] end, bool captureMarkers)
    {
        if (start == null) {
            throw new ArgumentNullException(StringDecoder2.GetString(1581114204));
        }
        if (end == null) {
            throw new ArgumentNullException(StringDecoder2.GetString(1581114193));
        }
        int foundStart = -1;
        while (foundStart < 0 && !this.EndOfStream())
        {
            foundStart = this.FindMatchingPattern(start);
            if (foundStart < 0)
            {
                this.ReadRawByte();
            }
        }

        // The position sits at the start marker. The end scan only learns which end pattern occurs
        // first; the stream then rewinds so the single-pattern overload can run the real scan.
        // When no end is found, end[0] is used.
        long savePosition = this.Position();
        int foundEnd = -1;
        while (foundEnd < 0 && !this.EndOfStream())
        {
            foundEnd = this.FindMatchingPattern(end);
            if (foundEnd < 0)
            {
                this.ReadRawByte();
            }
        }

        this.Seek(savePosition, SeekOrigin.Begin);
        if (foundStart < 0)
        {
            throw new InvalidPdfFileFormatException(StringDecoder2.GetString(1581114218));
        }
        if (foundEnd < 0)
        {
            foundEnd = 0;
        }
        return this.Replace(start[foundStart], end[foundEnd], captureMarkers);
    }
    public string Replace(char start, char end, bool captureMarkers)
    {
        string startS = start.ToString();
        string endS = end.ToString();
        return this.Replace(startS, endS, captureMarkers);
    }
    /// <summary>
    /// Reads one string token whose first char decides its form: '(' reads to the balancing ')',
    /// '&lt;' reads to the first '&gt;', and anything else returns that single char. Reaching end
    /// of stream returns whatever was read so far.
    /// </summary>
    public string ReadToEnd()
    {
        StringBuilder result;
        result = new StringBuilder();
        try
        {
            char ch = this.ReadChar();
            result.Append(ch);
            bool done = false;

            if (ch == '(')
            {
                // parenCount counts unescaped '(' including the opener, and parenMatching counts
                // unescaped ')'. For "(a(b)c)" both reach 2 at the last ')', which ends the loop.
                int parenCount = 1;
                int parenMatching = 0;
                int previousBackslashCount = 0;
                bool inEscape = false;
                while (!done)
                {
                    ch = this.ReadChar();
                    // A backslash followed by CR, LF or CRLF is a line continuation. The backslash
                    // and the line break are dropped unless GetState() is non-null and its value
                    // equals a fixed decoded string.
                    if (ch == '\\' && !inEscape)
                    {
                        string lineEnding = this.PeekString(2);
                        bool firstIsLineBreak = lineEnding[0] == '\r' || lineEnding[0] == '\n';
                        // True only for CRLF, so the continuation skips two bytes instead of one.
                        bool secondIsLineBreak = lineEnding[0] == '\r' && lineEnding[1] == '\n';

                        if (firstIsLineBreak)
                        {
                            int lineEndingSize = secondIsLineBreak ? 2 : 1;
                            if (this.GetState() == null || this.GetState().__n8d8a75b4cacb3396bf67f81d() != StringDecoder2.GetString(1580565890))
                            {
                                this.Seek(lineEndingSize, SeekOrigin.Current);
                                continue;
                            }
                        }
                    }

                    result.Append(ch);

                    if (!inEscape)
                    {
                        switch (ch)
                        {
                            case '(': parenCount++; break;

                            case ')': parenMatching++; break;
                        }
                    }

                    if (ch == '\\')
                    {
                        previousBackslashCount++;
                    }
                    else
                    {
                        previousBackslashCount = 0;
                    }
                    // An odd run of backslashes escapes the next char. A pair of backslashes is a
                    // literal backslash and leaves a following '(' or ')' counted, while a single
                    // backslash hides it from the counts.
                    inEscape = previousBackslashCount % 2 != 0;

                    if (ch == ')' && parenCount == parenMatching)
                    {
                        done = true;
                    }
                }
            }
            else if (ch == '<')
            {
                while (!done)
                {
                    ch = this.ReadChar();
                    result.Append(ch);
                    if (ch == '>')
                    {
                        done = true;
                    }
                }
            }
        }
        catch (EndOfStreamException)
        {
        }

        return result.ToString();
    }
    #endregion String and Regex

    #region Parse routines
    public mzg GetParent()
    {
        this.Reset();
        return this.Owner().GetCertificateInfo();
    }
    /// <summary>
    /// Skips whitespace, then collects chars while PdfUtility.IsFormatLetter accepts them given the
    /// text so far, and steps back one byte so the rejected char is read next time.
    /// ContentOperatorParser.TryGetText decides isHex and the returned text; otherwise the raw
    /// collected text is returned. The shared builder is cleared before returning so the next call
    /// starts empty.
    /// </summary>
    public string ReadLine(out bool isHex)
    {
        char c;

        this.Reset();
        bool reachedEnd;
        while ((!(reachedEnd = this.EndOfStream())) && (PdfUtility.IsFormatLetter(tokenBuilder, c = this.ReadChar())))
        {
            tokenBuilder.Append(c);
        }

        if (!reachedEnd)
        {
            this.Seek(-1L, SeekOrigin.Current);
        }

        string str;
        isHex = ContentOperatorParser.TryGetText(tokenBuilder, out str);
        if (!isHex)
        {
            str = tokenBuilder.ToString();
        }

        tokenBuilder.Clear();
        return str;
    }
    /// <summary>
    /// Moves forward over whitespace and steps back one byte so the first non-whitespace byte is
    /// read next; at end of stream the position stays at the end.
    /// </summary>
    public void Reset()
    {
        try
        {
            bool reachedEnd;
            while ((!(reachedEnd = this.EndOfStream())) && (PdfUtility.IsWhitespace(this.ReadRawByte())))
            {
            }

            if (!reachedEnd)
            {
                this.Seek(-1L, SeekOrigin.Current);
            }
        }
        catch (EndOfStreamException)
        {
        }
    }
    /// <summary>
    /// Moves backward while the byte at the position is whitespace, never going past position 0.
    /// Skip below does the same for non-whitespace bytes.
    /// </summary>
    public void Flush()
    {
        while (PdfUtility.IsWhitespace((char)this.PeekByte()) && this.Position() > 0L)
        {
            this.Seek(-1L, SeekOrigin.Current);
        }
    }
    public void Skip()
    {
        while (!PdfUtility.IsWhitespace((char)this.PeekByte()) && this.Position() > 0L)
        {
            this.Seek(-1L, SeekOrigin.Current);
        }
    }
    /// <summary>
    /// Consumes whitespace up to and including the first line ending, with CRLF counted as one
    /// ending, and stops at end of stream; the byte after it is left unread.
    /// </summary>
    public void Mark()
    {
        try
        {
            char ch = (char)this.PeekByte();
            while (PdfUtility.IsWhitespace(ch))
            {
                if (ch == '\n')
                {
                    this.ReadChar();
                    break;
                } 
                if (ch == '\r')
                {
                    this.ReadChar();
                    ch = (char)this.PeekByte();
                    if (ch == '\n')
                    {
                        this.ReadChar();
                    }
                    break;
                }

                this.ReadChar();
                ch = (char)this.PeekByte();
                if (this.EndOfStream())
                {
                    break;
                }
            }
        }
        catch (EndOfStreamException)
        {
        }
    }
    #endregion Parse routines

    #region Properties
    public double FormatVersion() => 1.7;
    public IOptions Context() => this.context;

    private void SetContext(IOptions headerVersion)
    {
        this.context = headerVersion;
    }
    public ISignatureData Owner() => this.owner;

    /// <summary>
    /// Reads the pattern's length into a reusable buffer, grown only when too short, and seeks back
    /// by the count read, so the position never changes. Fewer remaining bytes than the pattern
    /// length returns false. With ignoreCase, OR-ing 32 folds ASCII case: 'A' (65) and 'a' (97)
    /// both become 97.
    /// </summary>
    public bool MatchesAhead(string stringPattern, bool ignoreCase = false)
    {
        int length = stringPattern.Length;
        if (this.patternBufferSize < length)
        {
            this.patternBuffer = new byte[length];
            this.patternBufferSize = length;
        }
        int read = this.ReadBuffer(this.patternBuffer, 0, length);
        this.Seek(-read, SeekOrigin.Current);
        if (read < length)
        {
            return false;
        }
        if (ignoreCase)
        {
            for (int i = 0; i < length; i++)
            {
                if ((this.patternBuffer[i] | 32) != (stringPattern[i] | 32))
                {
                    return false;
                }
            }
        }
        else
        {
            for (int i = 0; i < length; i++)
            {
                if (this.patternBuffer[i] != stringPattern[i])
                {
                    return false;
                }
            }
        }
        return true;
    }
    private int FindMatchingPattern(string[] stringPatterns)
    {
        int length = stringPatterns.Length;
        for (int i = 0; i < length; i++)
        {
            if (this.MatchesAhead(stringPatterns[i], false))
            {
                return i;
            }
        }
        return -1;
    }
    public long GetPosition() => this.position;

    // long: setter
    public void SetPosition(long value) => this.position = value;

    public IMetadataNode GetState() => this.state;

    // Setter
    public void SetState(IMetadataNode value) => this.state = value;
    #endregion Properties

    #region Fields
    private readonly ContentReader2 owner;
    private readonly StringBuilder tokenBuilder = new StringBuilder();
    private IOptions context;

    private szn mode;
    private DocumentContext documentContext;
    private long position;
    private byte[] patternBuffer;
    private int patternBufferSize;
    private IMetadataNode state;
    #endregion Fields
}
