/*
 * Wraps an input stream as a directive item that a PostScriptLexer reads objects from, and can
 * also copy the underlying bytes to an output stream with new text spliced in. The constructors
 * wrap or reuse a BufferedStreamBase, and the lexer is created lazily over it by EnsureReader on
 * the first Process or CreatePart call. GetVersion, ReadString and ReadBufferedLine consume the
 * same stream, and the offsets recorded by Process and ReadString are later paired with the
 * current position by GetObjectOffsets and GetTokenOffsets. The export methods seek through the
 * source and depend on byte offsets and a running total held in Environment2, plus box data in
 * FontData; SetOpenMode creates both, so it must run before exporting. Apply drops the stream,
 * after which the null-checking members return -1, true or nothing.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

/// <summary>
/// Every NonSerialized field is null after deserialization, so a deserialized instance keeps only
/// its flags, file path, recorded offsets and info statement, and has no stream until a new one is
/// supplied.
/// </summary>
[Serializable]
internal sealed class DocumentStream : Directive, IPartFactory, IStreamSource
{
    /// <summary>
    /// Every read and every export goes through this stream. Apply sets it to null, and the members
    /// that check for null treat that as end of input.
    /// </summary>
    [NonSerialized] protected internal BufferedStreamBase BaseStream;
    /// <summary>
    /// Created on demand by EnsureReader from BaseStream, Level and textParameters. Clone shares
    /// it, and Apply clears it together with BaseStream.
    /// </summary>
    [NonSerialized] protected internal PostScriptLexer Reader;
    /// <summary>
    /// Created on the first ReadBufferedLine call and then kept, so later line reads go through the
    /// same reader. Apply does not clear it.
    /// </summary>
    [NonSerialized] internal BufferedLineReader lineReader;
    /// <summary>
    /// Passed to the lexer only when EnsureReader creates it, so changing this after the reader
    /// exists does not affect that reader.
    /// </summary>
    [NonSerialized] private CanvasState textParameters;
    /// <summary>
    /// Holds the byte offsets and running total that the export methods read and adjust. It is
    /// replaced by SetOpenMode or SetEnvironment.
    /// </summary>
    [NonSerialized] private Environment2 environment;
    /// <summary>
    /// Null means the value was never set. It is only stored here and returned.
    /// </summary>
    private System.Nullable<bool> linearized;
    private bool tryReconstructRef;
    private bool hasXRef;
    private OpenMode openMode;
    private bool tableXrefSection;
    [NonSerialized] private PropertyDictionary documentInfoDict;
    [NonSerialized] private FontData fontData;
    private string pdfFilePath;
    /// <summary>
    /// Stream position recorded by Process just before parsing starts. It stays -1 until then and
    /// is the start point for GetObjectOffsets.
    /// </summary>
    private long lastObjectOffset = -1L;
    /// <summary>
    /// Stream position recorded at the start of each ReadString call and used by GetTokenOffsets.
    /// </summary>
    private long lastTokenOffset = -1L;
    /// <summary>
    /// Text written after the serialized dictionary by GetDocumentInfoBytes, unless a caller asks
    /// for the fixed replacement text.
    /// </summary>
    private string infoStatement = StringTable5.Lookup(-845023253);

    /// <summary>
    /// Used by Clone, so the new item shares the stream and lexer instead of opening anything. The
    /// cast throws InvalidCastException for a non-null stream that is not a BufferedStreamBase.
    /// </summary>
    protected internal DocumentStream(string path, bool isRequired, Stream stream,
                  PostScriptLexer reader)
        : base(path, isRequired)
    {
        this.BaseStream = (BufferedStreamBase)stream;
        this.Reader = reader;
    }

    public DocumentStream(Stream stream, bool isRequired) : base(StringTable5.Lookup(-845023354), isRequired)
    {
        this.InitStream(stream);
    }

    /// <summary>
    /// Opens the file for reading and remembers its path. The file path is set only after
    /// InitStream has wrapped the stream.
    /// </summary>
    public DocumentStream(string path) : base(path, false)
    {
        Stream stream = System.IO.File.OpenRead(path);
        // ToLower makes the suffix test case-insensitive. Only a file with that suffix gets a
        // decompressing layer, and InitStream puts buffering on top of it.
        if (path.ToLower().EndsWith(StringTable5.Lookup(-845119621), StringComparison.Ordinal))
            stream = new DecompressStream(stream, CompressionMode3.Decompress);
        InitStream(stream);
        pdfFilePath = path;
    }

    /// <summary>
    /// When the item is not required, the stream is always wrapped in a new BufferedStreamBase,
    /// even if it already is one. In required mode an existing BufferedStreamBase is reused as is.
    /// </summary>
    private void InitStream(Stream stream)
    {
        if (!IsRequired)
        {
            BufferedStreamBase streamProxy = new BufferedStreamBase(stream);
            // Only a freshly created wrapper gets FaTgysNlo3qJ(0); a stream reused in required
            // mode is left unchanged.
            streamProxy.FaTgysNlo3qJ(0);
            BaseStream = streamProxy;
        }
        else if (!(stream is BufferedStreamBase))
            BaseStream = new BufferedStreamBase(stream);
        else
            BaseStream = (BufferedStreamBase)stream;
        bsrg = 2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Stream GetStream()
    {
        return (this.BaseStream);
    }

    /// <summary>
    /// Throws IOException once Apply has cleared the stream. Process turns that into a reported
    /// error, while CreatePart lets it propagate.
    /// </summary>
    private void EnsureReader()
    {
        if (Reader == null)
        {
            if (BaseStream == null)
            {
                throw new IOException();
            }
            Reader = new PostScriptLexer(BaseStream, Level, textParameters);
        }
    }

    /// <summary>
    /// Returns the lexer without creating it, so the result is null until Process or CreatePart has
    /// run.
    /// </summary>
    public PostScriptLexer GetReader()
    {
        return this.Reader;
    }

    /// <summary>
    /// Reads the next object through the lexer, creating the lexer first if needed.
    /// </summary>
    public DocumentItem CreatePart(bool flag, ITransformer3 transformer)
    {
        EnsureReader();
        return Reader.ReadObject(flag, transformer);
    }

    /// <summary>
    /// Returns true at once when no stream is left. In required mode, unless the stream is a
    /// DecryptingStream, nothing is parsed: the item pushes itself back onto the stack and returns
    /// false.
    /// </summary>
    public override bool Process(EvalStack stack)
    {
        if (BaseStream == null)
            return true;

        if (IsRequired && !(BaseStream is DecryptingStream))
        {
            stack.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
            stack.Push((DocumentItem)this);
            return (false);
        }

        // A missing stream here is reported on the stack as an error and ends processing with
        // true, instead of throwing to the caller.
        try { EnsureReader(); }
        catch (IOException)
        {
            DocumentItem.ReportError(stack, new ErrorInfo());
            return true;
        }

        // Recorded before TryProcess consumes anything, so GetObjectOffsets can measure how far
        // parsing advanced from this point.
        lastObjectOffset = BaseStream.Position;
        return (ReaderFactory2.TryProcess(stack, this));
    }

    /// <summary>
    /// A required stream is left open for its owner and is only dereferenced; any other stream is
    /// closed. In both cases the reader is dropped too, so later calls see no input.
    /// </summary>
    public override void Apply()
    {
        if (BaseStream != null)
        {
            if (!IsRequired)
            {
                BaseStream.Close();
            }

            BaseStream = null;
            Reader = null;
        }
    }

    /// <summary>
    /// Despite its name, this consumes one byte and returns it, or -1 at end of stream or after
    /// Apply. ReadString uses it as its byte source.
    /// </summary>
    public override int GetVersion()
    {
        if (BaseStream == null)
            return (-1);

        return (BaseStream.ReadByte());
    }

    /// <summary>
    /// Returns null after Apply. An InvalidCastException from the line reader is turned into an
    /// IOException with a fixed message.
    /// </summary>
    public string ReadBufferedLine()
    {
        try
        {
            if (BaseStream == null)
                return (null);

            if (lineReader == null)
                lineReader = new BufferedLineReader(BaseStream);

            return (lineReader.ReadLine());

        }
        catch (InvalidCastException)
        {
            throw new IOException(StringTable5.Lookup(-845023349));
        }
    }

    /// <summary>
    /// Reads one line, turning each byte into one char. bc counts bytes used so far in this call
    /// and is never reset. A line break among the first bytes is skipped, and any later one ends
    /// the line. For "\nabc\n", the first LF gives bc 1 and is skipped, then a, b and c are
    /// appended, and the final LF ends the call, returning "abc". A leading CR LF gives bc 2 and is
    /// also skipped.
    /// </summary>
    public override string ReadString()
    {
        lastTokenOffset = BaseStream.Position;

        StringBuilder builder = new StringBuilder();
        int c = -1;
        int bc = 0;

        while ((c = GetVersion()) != -1)
        {
            bc++;

            if ((char)c == '\r')
            {
                c = GetVersion();
                bc++;
                if (c == '\n')
                {

                    // Only a CR LF that forms the very first two bytes is skipped. After text or
                    // an earlier skipped break, bc is above 2 and the line ends.
                    if (bc <= 2)
                        continue;
                    else
                        break;
                }
                else if (c == -1)
                {
                    break;
                }
                else
                {
                    // A lone CR ends the line. The byte after it is pushed back by seeking one
                    // byte back, so the next read sees it again.
                    BaseStream.Seek(-1, System.IO.SeekOrigin.Current);
                    bc--;
                    break;
                }
            }
            else if ((char)c == '\n')
            {
                // Only an LF that is the very first byte is skipped. For example, a second leading
                // LF gives bc 2 and ends the call with an empty string.
                if (bc <= 1)
                    continue;
                else
                    break;
            }
            else
            {
                builder.Append((char)c);
            }
        }
        return (builder.ToString());
    }

    public string GetFilePath()
    {
        return (this.pdfFilePath);
    }

    public void SetFilePath(string filePath)
    {
        this.pdfFilePath = filePath;
    }

    public System.Nullable<bool> GetLinearized()
    {
        return (linearized);
    }

    public void SetLinearized(System.Nullable<bool> linearized)
    {
        this.linearized = linearized;
    }

    public bool GetTryReconstructRef()
    {
        return (tryReconstructRef);
    }

    public void SetTryReconstructRef(bool tryReconstructRef)
    {
        this.tryReconstructRef = tryReconstructRef;
    }

    public bool GetHasXRef()
    {
        return (hasXRef);
    }

    public void SetHasXRef(bool hasXRef)
    {
        this.hasXRef = hasXRef;
    }

    /// <summary>
    /// diff is the number of bytes read since Process recorded lastObjectOffset. When it is exactly
    /// the token length plus one, the recorded start and the current position are returned.
    /// Otherwise both are moved one byte on. For example, with start 100 and token "obj", position
    /// 104 gives [100, 104], and position 105 gives [101, 106].
    /// </summary>
    public long[] GetObjectOffsets(string token)
    {
        long streamOffset = BaseStream.Position;
        int diff = (int)(streamOffset - lastObjectOffset);

        int tokenLength = token.Length;

        if ((diff - tokenLength) == 1)
            return (new long[] { lastObjectOffset, streamOffset });
        else
            return (new long[] { lastObjectOffset + 1, streamOffset + 1 });

    }

    /// <summary>
    /// Pairs lastTokenOffset from ReadString with the current position. If the gap beyond the token
    /// length is 1, the start is kept. If it is 2 or 3, the start moves one byte on. Any other gap
    /// throws, naming the token. For example, with start 50, a four-character token and position
    /// 56, d is 2, giving [51, 56].
    /// </summary>
    public long[] GetTokenOffsets(string token)
    {
        long streamOffset = BaseStream.Position;
        int diff = (int)(streamOffset - lastTokenOffset);

        int tokenLength = token.Length;

        int d = (diff - tokenLength);
        if (d == 1)
            return (new long[] { lastTokenOffset, streamOffset });
        else if (d == 2 || d == 3)
            return (new long[] { lastTokenOffset + 1, streamOffset });
        else
            throw new IOException(StringTable5.Lookup(-845023323) + token);

    }

    /// <summary>
    /// Does nothing until an open mode is set. SetOpenMode also creates the environment this relies
    /// on.
    /// </summary>
    internal void UpdateEnvironmentPosition()
    {
        if (this.openMode != OpenMode.None)
        {
            this.environment.gobr(this.BaseStream.Position);
        }
    }

    /// <summary>
    /// Returns -1 after Apply, and otherwise delegates to the buffered stream.
    /// </summary>
    public override int __n09aa87c68ee01c4789f1baed()
    {
        if (BaseStream == null)
            return (-1);

        return (BaseStream.QLDIPguwQRm9fN0OKIXXhNfVZ());
    }

    /// <summary>
    /// Reads and discards bytes until end of stream. A required item is then released through
    /// Apply, which drops the stream without closing it.
    /// </summary>
    public override void Flush2()
    {
        if (BaseStream == null)
            return;
        int c;
        do
        {
            c = BaseStream.ReadByte();
        }
        while (c != -1);

        if (IsRequired)
            Apply();
    }

    /// <summary>
    /// Unlike its neighbours, this has no null check, so it may only be called while BaseStream is
    /// set.
    /// </summary>
    public override bool IsEmpty()
    {
        return (BaseStream.t8jjpft5bqUKjm0T());
    }

    /// <summary>
    /// Ignored after Apply.
    /// </summary>
    public override void SetMark(int c)
    {
        if (BaseStream == null)
            return;
        BaseStream.FaTgysNlo3qJ(c);
    }

    /// <summary>
    /// The two reconstruction flags are cleared even when the stream is already gone.
    /// </summary>
    public override void Reset()
    {
        tryReconstructRef = false;
        hasXRef = false;
        if (BaseStream != null)
            BaseStream.nUfi7bHwExqranFU5z6ZH();
    }

    /// <summary>
    /// For a ByteArrayStream the position is set directly. Every other stream uses the base
    /// implementation.
    /// </summary>
    public override void WriteLong(long position)
    {
        object stream = BaseStream;
        if (stream is ByteArrayStream)
        {
            ((ByteArrayStream)stream).Position = position;
            return;
        }
        base.WriteLong(position);
    }

    /// <summary>
    /// True exactly while a stream is attached, that is, until Apply runs.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsSatisfied()
    {
        if (BaseStream != null)
            return true;
        else
            return false;
    }

    public CanvasState GetTextParameters()
    {
        return (this.textParameters);
    }

    public void SetTextParameters(CanvasState value)
    {
        this.textParameters = value;
    }

    public OpenMode GetOpenMode()
    {
        return (openMode);
    }

    /// <summary>
    /// Each call replaces the environment and font data with new, empty instances. This discards
    /// any offsets, totals and box data gathered earlier, so it must come before anything that
    /// fills them.
    /// </summary>
    public void SetOpenMode(OpenMode value)
    {
        openMode = value;
        environment = new Environment2();
        fontData = new FontData();
    }


    public bool GetTableXrefSection()
    {
        return (tableXrefSection);
    }

    public void SetTableXrefSection(bool value)
    {
        tableXrefSection = value;
    }

    /// <summary>
    /// Builds the dictionary on first request only in Direct mode. In any other mode it returns
    /// whatever CreateDocumentInfo last stored, which may be null.
    /// </summary>
    public PropertyDictionary GetDocumentInfo()
    {
        if (openMode == OpenMode.Direct && documentInfoDict == null)
        {
            this.CreateDocumentInfo();
        }
        return (documentInfoDict);
    }

    public FontData GetFontData()
    {
        return (this.fontData);
    }

    public Environment2 GetEnvironment()
    {
        return this.environment;
    }

    /// <summary>
    /// Unlike SetOpenMode, this keeps the current fontData.
    /// </summary>
    public void SetEnvironment(Environment2 value)
    {
        this.environment = value;
    }

    public string GetInfoStatement()
    {
        return (infoStatement);
    }

    public void SetInfoStatement(string value)
    {
        infoStatement = value;
    }

    /// <summary>
    /// Parses the dictionary from the bytes. The memory stream is disposed as soon as the
    /// constructor returns.
    /// </summary>
    public void CreateDocumentInfo(byte[] bytes)
    {
        using (MemoryStream ms = new MemoryStream(bytes))
            this.documentInfoDict = new PropertyDictionary(ms);
    }

    public void CreateDocumentInfo()
    {
        string info = this.BuildDocumentInfoText();
        this.CreateDocumentInfo(System.Text.Encoding.UTF8.GetBytes(info));
    }

    /// <summary>
    /// Fills the four placeholders of a format string from values in fontData. Each empty value has
    /// a fallback: the first uses a fixed table string, the second uses the current UTC time, and
    /// the fourth uses an empty string. The third is always the current UTC time. fontData must
    /// exist, which SetOpenMode ensures.
    /// </summary>
    private string BuildDocumentInfoText()
    {
        string creator = fontData.GetFontName();
        if (creator == null)
        {
            creator = StringTable5.Lookup(-845043534);
        }

        string creationDate = null;
        string modifiedDate;

        // The invariant culture keeps the date text the same whatever the machine's locale is.
        string currentDate = System.DateTime.UtcNow.ToString(CultureInfo.InvariantCulture.DateTimeFormat);
        creationDate = fontData.GetFamilyName();
        if (creationDate == null)
            creationDate = currentDate;

        modifiedDate = (fontData.GetStyleName());
        if (modifiedDate == null)
            modifiedDate = (string.Empty);

        return (String.Format(StringTable5.Lookup(-845025199), creator, creationDate, currentDate, modifiedDate));

    }

    /// <summary>
    /// Takes one of two path-specific routines when gobi is negative, choosing between them by gobu
    /// and gobw. Otherwise it copies the source and replaces the span from gobi to gobk with the
    /// serialized info. The total is adjusted first, so the header written later carries offsets
    /// for the new size.
    /// </summary>
    public void ExportDocument(Stream outStream, DosEpsHeader header)
    {
        if (environment.gobi() < 0)
        {
            if (environment.gobu() > 0 &&
                environment.gobw() > 0)
            {
                ExportDocumentDataPage14(outStream, header);
            }
            else
            {
                ExportDocumentData14(outStream, header);
            }
            return;
        }

        byte[] docInfoBuf = null;

        if (documentInfoDict != null)
        {
            docInfoBuf = GetDocumentInfoBytes(true, false);
            // This is the size change of the replaced span. For example, a 120-byte buffer
            // replacing a 100-byte span gives 20, and 19 is added to the total.
            int docInfoDelta = docInfoBuf.Length - (int)(environment.gobk() - environment.gobi());
            environment.AddTotal(docInfoDelta - 1);
        }

        BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

        int copyStart = 1;
        // When a header is present, it is written with offsets already shifted by the total, and
        // the first 30 source bytes are not copied. copyStart stays one ahead of the stream
        // position in both cases.
        if (header.psLength > 0)
        {
            header.ShiftOffsets(environment.GetTotal());
            header.WriteTo(outStream);
            BaseStream.Seek(30, System.IO.SeekOrigin.Begin);
            copyStart = 31;
        }

        int b = -1;
        if (environment.gobi() != -1 && environment.gobk() != -1)
        {
            // Because the index runs one ahead of the stream position, the copy stops just before
            // byte gobi - 1. Without a header, gobi - 1 bytes from position 0 are copied.
            for (int i = copyStart; i < environment.gobi(); i++)
            {
                b = BaseStream.ReadByte();
                outStream.WriteByte((byte)b);
            }

            // When there is no info dictionary, nothing is inserted, but the bytes up to gobk are
            // still skipped.
            if (docInfoBuf != null)
            {
                outStream.Write(docInfoBuf, 0, docInfoBuf.Length);
            }

            BaseStream.Seek(environment.gobk(), System.IO.SeekOrigin.Begin);
            b = -1;
            while ((b = BaseStream.ReadByte()) != -1)
            {
                outStream.WriteByte((byte)b);
            }
        }
        else
        {
            // Without both offsets, nothing is spliced. The rest of the source is copied from the
            // current position, which is 0 or 30.
            StreamCopier.bepx(BaseStream, outStream);
        }

        outStream.Flush();
    }

    /// <summary>
    /// Builds a CR, then the dictionary serialized by its inner store, then a CR, the statement
    /// text and a final CR. Encoding.ASCII writes any non-ASCII character of the statement as '?'.
    /// When convert is set, the bytes are decoded as UTF-8, one table string is replaced by
    /// another, and the result is encoded again. documentInfoDict must already exist.
    /// </summary>
    private byte[] GetDocumentInfoBytes(bool convert, bool fixSpaces)
    {
        using (MemoryStream messageStream = new MemoryStream())
        {
            messageStream.WriteByte(0x0d);
            documentInfoDict.GetInnerStore().cqrx(messageStream, 0);
            messageStream.WriteByte(0x0d);

            string docInfoStatement = GetInfoStatement();

            if (fixSpaces)
            {
                // When fixSpaces is set, the stored info statement is ignored and a fixed table
                // string is used instead.
                docInfoStatement = StringTable5.Lookup(-845024297);
            }

            byte[] docInfoStatementBytes = System.Text.Encoding.ASCII.GetBytes(docInfoStatement);
            messageStream.Write(docInfoStatementBytes, 0, docInfoStatementBytes.Length);
            messageStream.WriteByte(0x0d);

            byte[] docInfoBuffer = messageStream.ToArray();

            if (convert)
            {
                String txt = System.Text.Encoding.UTF8.GetString(docInfoBuffer);
                txt = txt.Replace(StringTable5.Lookup(-844711639), StringTable5.Lookup(-844755696));
                docInfoBuffer = System.Text.Encoding.UTF8.GetBytes(txt);
            }

            return (docInfoBuffer);
        }
    }

    /// <summary>
    /// Used when gobi is negative but gobu and gobw are both positive. The source up to gobu is
    /// followed by new text around the info bytes, then by the source from gobw. The fixed counts
    /// and the info length are all added before ShiftOffsets, so the header sees the final total.
    /// </summary>
    private void ExportDocumentDataPage14(Stream outStream, DosEpsHeader header)
    {
        this.environment.AddTotal(596);

        byte[] docInfoBuffer = GetDocumentInfoBytes(true, true);

        this.environment.AddTotal(docInfoBuffer.Length - 1);

        this.environment.AddTotal(117);
        this.environment.AddTotal(91);

        long copyStart = 0;
        BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

        if (header.psLength > 0)
        {
            header.ShiftOffsets(environment.GetTotal());
            header.WriteTo(outStream);
            BaseStream.Seek(30, System.IO.SeekOrigin.Begin);
            copyStart = 31;
        }

        int b = -1;

        // Source bytes between gobu and gobw are not copied; the inserted text takes their place.
        for (long i = copyStart; i < this.environment.gobu(); i++)
        {
            b = BaseStream.ReadByte();
            outStream.WriteByte((byte)b);
        }

        string docStatement = StringTable5.Lookup(-845024268);
        byte[] docByteInfo = System.Text.Encoding.ASCII.GetBytes(docStatement);
        outStream.Write(docByteInfo, 0, docByteInfo.Length);

        outStream.Write(docInfoBuffer, 0, docInfoBuffer.Length);

        docStatement = StringTable5.Lookup(-845021906);
        docByteInfo = System.Text.Encoding.ASCII.GetBytes(docStatement);
        outStream.Write(docByteInfo, 0, docByteInfo.Length);

        BaseStream.Seek(this.environment.gobw(), System.IO.SeekOrigin.Begin);
        // The middle copy ends at the first non-negative value of gobg, gobm, gobo and gobq. For
        // example, if gobg is -1 and gobm is 500, the bytes from gobw up to 499 are copied.
        copyStart = this.environment.gobg();
        if (copyStart < 0)
            copyStart = this.environment.gobm();
        if (copyStart < 0)
            copyStart = this.environment.gobo();
        if (copyStart < 0)
            copyStart = this.environment.gobq();

        b = -1;
        for (int i = 0; i < copyStart - this.environment.gobw(); i++)
        {
            b = BaseStream.ReadByte();
            outStream.WriteByte((byte)b);
        }

        docStatement = StringTable5.Lookup(-845021790);
        docByteInfo = System.Text.Encoding.ASCII.GetBytes(docStatement);
        outStream.Write(docByteInfo, 0, docByteInfo.Length);

        // When the chosen end equals gobq, nothing after it is copied. Otherwise the tail is
        // copied from the same first non-negative of gobg, gobm and gobo, right after the inserted
        // text.
        if (copyStart == this.environment.gobq())
        {
            outStream.Flush();
            return;
        }
        else
        {
            long offset = this.environment.gobg();
            if (offset < 0)
                offset = this.environment.gobm();
            if (offset < 0)
                offset = this.environment.gobo();
            BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);
            b = -1;
            while ((b = BaseStream.ReadByte()) != -1)
            {
                outStream.WriteByte((byte)b);
            }
            outStream.Flush();
        }

    }

    /// <summary>
    /// Used when gobi is negative and either gobu or gobw is not positive. It adds one more fixed
    /// count to the total than the other routine does. The source up to goas is copied, then a
    /// table string, then the source up to the first non-negative of gobc and goay. The info block
    /// is inserted there without dropping any source bytes, and the section up to the first
    /// non-negative of gobg, gobm, gobo and gobq follows.
    /// </summary>
    private void ExportDocumentData14(Stream outStream, DosEpsHeader header)
    {
        this.environment.AddTotal(81);

        this.environment.AddTotal(596);

        byte[] docInfoBuffer = GetDocumentInfoBytes(true, true);

        this.environment.AddTotal(docInfoBuffer.Length - 1);

        this.environment.AddTotal(117);
        this.environment.AddTotal(91);

        long copyStart = 0;
        BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

        if (header.psLength > 0)
        {
            header.ShiftOffsets(environment.GetTotal());
            header.WriteTo(outStream);
            BaseStream.Seek(30, System.IO.SeekOrigin.Begin);
            copyStart = 31;
        }

        int b = -1;
        for (long i = copyStart; i < this.environment.goas(); i++)
        {
            b = BaseStream.ReadByte();
            outStream.WriteByte((byte)b);
        }

        string docStatement = StringTable5.Lookup(-845021696);
        byte[] docByteInfo = System.Text.Encoding.ASCII.GetBytes(docStatement);
        outStream.Write(docByteInfo, 0, docByteInfo.Length);

        // The explicit seek puts the stream exactly at goas whether or not a header shifted the
        // earlier copy.
        BaseStream.Seek(this.environment.goas(), System.IO.SeekOrigin.Begin);
        copyStart = this.environment.gobc();
        if (copyStart < 0)
            copyStart = this.environment.goay();
        // There must be a gobc or goay offset; without one, export stops with an exception.
        if (copyStart < 0)
            throw new Exception(StringTable5.Lookup(-845021480));

        b = -1;
        for (int i = 0; i < copyStart - this.environment.goas(); i++)
        {
            b = BaseStream.ReadByte();
            outStream.WriteByte((byte)b);
        }

        docStatement = StringTable5.Lookup(-845024268);
        docByteInfo = System.Text.Encoding.ASCII.GetBytes(docStatement);
        outStream.Write(docByteInfo, 0, docByteInfo.Length);

        outStream.Write(docInfoBuffer, 0, docInfoBuffer.Length);

        docStatement = StringTable5.Lookup(-845021906);
        docByteInfo = System.Text.Encoding.ASCII.GetBytes(docStatement);
        outStream.Write(docByteInfo, 0, docByteInfo.Length);

        // This repeats the fallback used for copyStart, so the stream is already at this offset
        // and the seek below re-reads nothing.
        long xRefOffset = this.environment.gobc();
        if (xRefOffset < 0)
            xRefOffset = this.environment.goay();

        long trailerOffset = this.environment.gobg();
        if (trailerOffset < 0)
            trailerOffset = this.environment.gobm();
        if (trailerOffset < 0)
            trailerOffset = this.environment.gobo();
        if (trailerOffset < 0)
            trailerOffset = this.environment.gobq();

        BaseStream.Seek(xRefOffset, System.IO.SeekOrigin.Begin);
        b = -1;
        for (int i = 0; i < trailerOffset - xRefOffset; i++)
        {
            b = BaseStream.ReadByte();
            outStream.WriteByte((byte)b);
        }

        docStatement = StringTable5.Lookup(-845021790);
        docByteInfo = System.Text.Encoding.ASCII.GetBytes(docStatement);
        outStream.Write(docByteInfo, 0, docByteInfo.Length);

        // As in the other routine, nothing after gobq is copied when it was the chosen end.
        if (trailerOffset == this.environment.gobq())
        {
            outStream.Flush();
            return;
        }
        else
        {
            long offset = this.environment.gobg();
            if (offset < 0)
                offset = this.environment.gobm();
            if (offset < 0)
                offset = this.environment.gobo();
            BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);
            b = -1;
            while ((b = BaseStream.ReadByte()) != -1)
            {
                outStream.WriteByte((byte)b);
            }
            outStream.Flush();
        }

    }

    /// <summary>
    /// Rewrites the page boxes for a new size and inserts a scaling matrix. For each box, the total
    /// first receives the new text length plus a separator allowance, minus the old span. The
    /// source is then copied with each matched box entry's label written in place of its old bytes,
    /// and the matrix text goes before the position from goby, goaw or goau. The environment must
    /// hold at most three items for GetPageBoxReferences.
    /// </summary>
    public void ExportResized(Stream outStream, DosEpsHeader header, SizeF pageSize, UnitKind unit)
    {
        object[] ct = ComputeBBox(pageSize, unit);
        int[] mediaBoxCopy = (int[])ct[0];

        String mediaboxstr = String.Format(StringTable5.Lookup(-845021354), mediaBoxCopy[0], mediaBoxCopy[1],
                                                               mediaBoxCopy[2], mediaBoxCopy[3]);
        String cropboxstr = null;
        String artboxstr = null;

        int limit = 2 + mediaboxstr.Length;
        if (environment.gocc() > 0)
        {
            // The old span counts two bytes before gocc. For example, a 30-character string gives
            // limit 32, and gocc 100 with goce 140 gives an old span of 42, so the total changes
            // by -10.
            limit -= (int)(environment.goce() - (environment.gocc() - 2));
        }

        environment.AddTotal(limit);

        if (environment.gocg() > 0)
        {
            float[] cropBoxCopy = (float[])ct[1];
            cropboxstr = String.Format(ParseHelper.eeks, StringTable5.Lookup(-845021433), cropBoxCopy[0], cropBoxCopy[1],
                                                            cropBoxCopy[2], cropBoxCopy[3]);
            limit = 4 + cropboxstr.Length;
            limit -= (int)(environment.goci() - (environment.gocg() - 4));
            environment.AddTotal(limit);
        }

        if (environment.gock() > 0)
        {
            float[] artBoxCopy = (float[])ct[2];
            artboxstr = String.Format(ParseHelper.eeks, StringTable5.Lookup(-845021377), artBoxCopy[0], artBoxCopy[1],
                                                           artBoxCopy[2], artBoxCopy[3]);
            limit = 4 + artboxstr.Length;
            limit -= (int)(environment.gocm() - (environment.gock() - 4));
            environment.AddTotal(limit);
        }

        Matrix mm = ComputeMatrix(mediaBoxCopy);
        String cmstr = String.Format(ParseHelper.eeks, StringTable5.Lookup(-845021216), mm.Elements[0], mm.Elements[3],
                                                     mm.Elements[4], mm.Elements[5]);

        // The matrix text is wrapped by two table strings of fixed size. If an old matrix span
        // exists from goby to goca, its length is subtracted.
        int cmLen = 29 + cmstr.Length + 27;
        if (environment.goby() >= 0)
            cmLen -= (int)(environment.goca() - environment.goby());

        environment.AddTotal(cmLen);

        ArchiveEntry3[] pageBoxes = GetPageBoxReferences(new string[] { mediaboxstr, cropboxstr, artboxstr });

        BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
        long copyStart = 0;
        long copyFinish = 0L;
        byte[] mediaStr = null;
        int copyVal = -1;
        if (header.psLength > 0)
        {
            header.ShiftOffsets(environment.GetTotal());
            header.WriteTo(outStream);
            BaseStream.Seek(30, System.IO.SeekOrigin.Begin);
            copyStart = 31;
        }

        // Without a matched media box entry, a new one is written after CR LF, either right after
        // the header or at goco. A matched entry is preceded by LF, and copying resumes at its
        // GetSize, which serves as the end of the old text.
        if (pageBoxes[0] == null)
        {
            if (header.psLength > 0)
            {
                copyFinish = copyStart;
            }
            else
            {
                copyFinish = environment.goco();
            }
        }
        else
        {
            copyFinish = pageBoxes[0].GetOffset();
        }
        for (long i = copyStart; i < copyFinish; i++)
        {
            copyVal = BaseStream.ReadByte();
            outStream.WriteByte((byte)copyVal);
        }

        if (pageBoxes[0] == null)
        {
            outStream.WriteByte((byte)'\r');
            outStream.WriteByte((byte)'\n');
            mediaStr = System.Text.Encoding.ASCII.GetBytes(mediaboxstr);
        }
        else
        {
            outStream.WriteByte((byte)'\n');
            mediaStr = System.Text.Encoding.ASCII.GetBytes(pageBoxes[0].GetLabel());
        }
        outStream.Write(mediaStr, 0, mediaStr.Length);

        copyStart = copyFinish;
        if (pageBoxes[0] != null)
            copyStart = pageBoxes[0].GetSize();

        BaseStream.Seek(copyStart, System.IO.SeekOrigin.Begin);

        // Crop and art entries are replaced only when GetPageBoxReferences gave them a label, and
        // then in slot order. An entry with no label is copied through unchanged.
        if (pageBoxes[1] != null && pageBoxes[1].GetLabel() != null)
        {

            copyFinish = pageBoxes[1].GetOffset();
            for (long i = copyStart; i < copyFinish; i++)
            {
                copyVal = BaseStream.ReadByte();
                outStream.WriteByte((byte)copyVal);
            }
            mediaStr = System.Text.Encoding.ASCII.GetBytes(pageBoxes[1].GetLabel());
            outStream.Write(mediaStr, 0, mediaStr.Length);

            copyStart = pageBoxes[1].GetSize();
            BaseStream.Seek(copyStart, System.IO.SeekOrigin.Begin);
        }

        if (pageBoxes[2] != null && pageBoxes[2].GetLabel() != null)
        {
            copyFinish = pageBoxes[2].GetOffset();
            for (long i = copyStart; i < copyFinish; i++)
            {
                copyVal = BaseStream.ReadByte();
                outStream.WriteByte((byte)copyVal);
            }
            mediaStr = System.Text.Encoding.ASCII.GetBytes(pageBoxes[2].GetLabel());
            outStream.Write(mediaStr, 0, mediaStr.Length);

            copyStart = pageBoxes[2].GetSize();
            BaseStream.Seek(copyStart, System.IO.SeekOrigin.Begin);
        }

        copyFinish = environment.goby();
        if (copyFinish < 0)
            copyFinish = environment.goaw();
        if (copyFinish < 0)
            copyFinish = environment.goau();

        for (long i = copyStart; i < copyFinish; i++)
        {
            copyVal = BaseStream.ReadByte();
            outStream.WriteByte((byte)copyVal);
        }

        string cmTransform = StringTable5.Lookup(-845021281) + cmstr + StringTable5.Lookup(-845021253);

        mediaStr = System.Text.Encoding.ASCII.GetBytes(cmTransform);
        outStream.Write(mediaStr, 0, mediaStr.Length);

        // When goca is set, the old bytes from copyFinish to goca are dropped, so the new matrix
        // replaces them.
        if (environment.goca() > -1)
        {
            BaseStream.Seek(environment.goca(), System.IO.SeekOrigin.Begin);
        }
        else
        {
            BaseStream.Seek(copyFinish, System.IO.SeekOrigin.Begin);
        }
        copyVal = -1;
        while ((copyVal = BaseStream.ReadByte()) != -1)
        {
            outStream.WriteByte((byte)copyVal);
        }
        outStream.Flush();

    }

    /// <summary>
    /// Same splicing as ExportResized, but the boxes come straight from pageSize and no matrix is
    /// inserted. The media box values are truncated to ints, while crop and art keep float
    /// precision. After the last box, the rest of the source is copied unchanged.
    /// </summary>
    public void ExportWithPageBox(Stream outStream, DosEpsHeader header, float[] pageSize)
    {
        String mediaboxstr = String.Format(StringTable5.Lookup(-845021354), (int)pageSize[0], (int)pageSize[1],
                                                               (int)pageSize[2], (int)pageSize[3]);
        String cropboxstr = null;
        String artboxstr = null;

        int limit = 2 + mediaboxstr.Length;
        if (environment.gocc() > 0)
        {
            limit -= (int)(environment.goce() - (environment.gocc() - 2));
        }

        environment.AddTotal(limit);

        if (environment.gocg() > 0)
        {
            cropboxstr = String.Format(ParseHelper.eeks, StringTable5.Lookup(-845021433), pageSize[0], pageSize[1],
                                                            pageSize[2], pageSize[3]);
            limit = 4 + cropboxstr.Length;
            limit -= (int)(environment.goci() - (environment.gocg() - 4));
            environment.AddTotal(limit);
        }

        if (environment.gock() > 0)
        {
            artboxstr = String.Format(ParseHelper.eeks, StringTable5.Lookup(-845021377), pageSize[0], pageSize[1],
                                                           pageSize[2], pageSize[3]);
            limit = 4 + artboxstr.Length;
            limit -= (int)(environment.gocm() - (environment.gock() - 4));
            environment.AddTotal(limit);
        }

        ArchiveEntry3[] pageBoxes = GetPageBoxReferences(new string[] { mediaboxstr, cropboxstr, artboxstr });

        BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
        long copyStart = 0;
        long copyFinish = 0L;
        byte[] mediaStr = null;
        int copyVal = -1;
        if (header.psLength > 0)
        {
            header.ShiftOffsets(environment.GetTotal());
            header.WriteTo(outStream);
            BaseStream.Seek(30, System.IO.SeekOrigin.Begin);
            copyStart = 31;
        }

        if (pageBoxes[0] == null)
        {
            if (header.psLength > 0)
            {
                copyFinish = copyStart;
            }
            else
            {
                copyFinish = environment.goco();
            }
        }
        else
        {
            copyFinish = pageBoxes[0].GetOffset();
        }
        for (long i = copyStart; i < copyFinish; i++)
        {
            copyVal = BaseStream.ReadByte();
            outStream.WriteByte((byte)copyVal);
        }

        if (pageBoxes[0] == null)
        {
            outStream.WriteByte((byte)'\r');
            outStream.WriteByte((byte)'\n');
            mediaStr = System.Text.Encoding.ASCII.GetBytes(mediaboxstr);
        }
        else
        {
            outStream.WriteByte((byte)'\n');
            mediaStr = System.Text.Encoding.ASCII.GetBytes(pageBoxes[0].GetLabel());
        }
        outStream.Write(mediaStr, 0, mediaStr.Length);

        copyStart = copyFinish;
        if (pageBoxes[0] != null)
            copyStart = pageBoxes[0].GetSize();

        BaseStream.Seek(copyStart, System.IO.SeekOrigin.Begin);

        if (pageBoxes[1] != null && pageBoxes[1].GetLabel() != null)
        {

            copyFinish = pageBoxes[1].GetOffset();
            for (long i = copyStart; i < copyFinish; i++)
            {
                copyVal = BaseStream.ReadByte();
                outStream.WriteByte((byte)copyVal);
            }
            mediaStr = System.Text.Encoding.ASCII.GetBytes(pageBoxes[1].GetLabel());
            outStream.Write(mediaStr, 0, mediaStr.Length);

            copyStart = pageBoxes[1].GetSize();
            BaseStream.Seek(copyStart, System.IO.SeekOrigin.Begin);
        }

        if (pageBoxes[2] != null && pageBoxes[2].GetLabel() != null)
        {
            copyFinish = pageBoxes[2].GetOffset();
            for (long i = copyStart; i < copyFinish; i++)
            {
                copyVal = BaseStream.ReadByte();
                outStream.WriteByte((byte)copyVal);
            }
            mediaStr = System.Text.Encoding.ASCII.GetBytes(pageBoxes[2].GetLabel());
            outStream.Write(mediaStr, 0, mediaStr.Length);

            copyStart = pageBoxes[2].GetSize();
            BaseStream.Seek(copyStart, System.IO.SeekOrigin.Begin);
        }

        copyVal = -1;
        while ((copyVal = BaseStream.ReadByte()) != -1)
        {
            outStream.WriteByte((byte)copyVal);
        }
        outStream.Flush();
    }

    /// <summary>
    /// Returns the media box as int[4], then a crop box and an art box as float[4] or null. The
    /// original media box comes from fontData widths, copied element by element, or from
    /// DefaultSize placed at the origin. Its width and height are rescaled through UnitWidth, and
    /// the same ratios scale the origin and the ascent and descent boxes. For example, widths
    /// [10,20,210,120] at 50 percent give ratios 0.5 and the box [5,10,105,60].
    /// </summary>
    private object[] ComputeBBox(SizeF pageSize, UnitKind unit)
    {
        object[] rect = new object[3];
        int[] cropBoxCopy = new int[4];
        float cropWidth, cropHeight;
        float[] artBoxCopy, cropBoxScaled;

        int[] mediaBoxCopy = fontData.GetWidths();
        if (mediaBoxCopy == null)
        {
            Size sz = DrawingElement.DefaultSize;

            mediaBoxCopy = new int[] { 0, 0, sz.Width, sz.Height };
        }
        else
        {
            mediaBoxCopy = new int[] { fontData.GetWidths()[0], fontData.GetWidths()[1], fontData.GetWidths()[2], fontData.GetWidths()[3] };
        }

        int cw = mediaBoxCopy[2] - mediaBoxCopy[0];
        int ch = mediaBoxCopy[3] - mediaBoxCopy[1];

        int newCropWidth = UnitWidth(cw, pageSize.Width, unit);
        int newCropHeight = UnitWidth(ch, pageSize.Height, unit);
        cropWidth = (float)newCropWidth / (float)cw;
        cropHeight = (float)newCropHeight / (float)ch;

        cropBoxCopy[0] = (int)System.Math.Round(mediaBoxCopy[0] * cropWidth);
        cropBoxCopy[1] = (int)System.Math.Round(mediaBoxCopy[1] * cropHeight);
        cropBoxCopy[2] = cropBoxCopy[0] + newCropWidth;
        cropBoxCopy[3] = cropBoxCopy[1] + newCropHeight;

        rect[0] = cropBoxCopy;

        if (fontData.GetAscents() != null)
        {
            cropBoxScaled = new float[4];
            cropBoxScaled[0] = fontData.GetAscents()[0] * cropWidth;
            cropBoxScaled[1] = fontData.GetAscents()[1] * cropHeight;
            cropBoxScaled[2] = fontData.GetAscents()[2] * cropWidth;
            cropBoxScaled[3] = fontData.GetAscents()[3] * cropHeight;
            rect[1] = cropBoxScaled;
        }

        if (fontData.GetDescents() != null)
        {
            artBoxCopy = new float[4];
            artBoxCopy[0] = fontData.GetDescents()[0] * cropWidth;
            artBoxCopy[1] = fontData.GetDescents()[1] * cropHeight;
            artBoxCopy[2] = fontData.GetDescents()[2] * cropWidth;
            artBoxCopy[3] = fontData.GetDescents()[3] * cropHeight;
            rect[2] = artBoxCopy;
        }

        return rect;
    }

    /// <summary>
    /// Converts a size to points at 72 per inch, truncating toward zero. For example, 210
    /// millimetres gives 595. Percent takes that share of measurement: the product is truncated
    /// before integer division by 100. Any other unit uses relativeSize as is, truncated.
    /// </summary>
    private int UnitWidth(int measurement, float relativeSize, UnitKind unit)
    {
        int absoluteSize = (int)relativeSize;

        switch (unit)
        {
            case UnitKind.Inch:
                {
                    absoluteSize = (int)(relativeSize * 72f);
                    break;
                }
            case UnitKind.Millimeter:
                {
                    absoluteSize = (int)((72f * relativeSize) / 25.4f);
                    break;
                }
            case UnitKind.Centimeter:
                {
                    absoluteSize = (int)((72f * relativeSize) / 2.54f);
                    break;
                }
            case UnitKind.Percent:
                {
                    absoluteSize = (int)(measurement * relativeSize) / 100;
                    break;
                }
        }
        return (absoluteSize);
    }

    /// <summary>
    /// Gives the ratio of the scaled box to the original box on each axis, using the same
    /// DefaultSize fallback as ComputeBBox. When fontData has a matrix, its Elements[0] and
    /// Elements[3] multiply the ratios. Offsets are always zero. For example, width 200 scaled to
    /// 100 gives 0.5, or 1.0 with Elements[0] equal to 2.
    /// </summary>
    private Matrix ComputeMatrix(int[] mediaBoxScaled)
    {
        int[] mediaBoxCopy = fontData.GetWidths();

        if (mediaBoxCopy == null)
        {
            Size sz = DrawingElement.DefaultSize;

            mediaBoxCopy = new int[] { 0, 0, sz.Width, sz.Height };
        }

        float fitWidth = 1.0f;
        float fitHeight = 1.0f;
        float offsetX = 0.0f;
        float offsetY = 0.0f;

        Matrix m = fontData.GetMatrix();
        if (m == null)
        {
            fitWidth = (float)(mediaBoxScaled[2] - mediaBoxScaled[0]) / (float)(mediaBoxCopy[2] - mediaBoxCopy[0]);
            fitHeight = (float)(mediaBoxScaled[3] - mediaBoxScaled[1]) / (float)(mediaBoxCopy[3] - mediaBoxCopy[1]);
        }
        else
        {
            fitWidth = (float)(mediaBoxScaled[2] - mediaBoxScaled[0]) /
                       (float)(mediaBoxCopy[2] - mediaBoxCopy[0]) * m.Elements[0];
            fitHeight = (float)(mediaBoxScaled[3] - mediaBoxScaled[1]) /
                        (float)(mediaBoxCopy[3] - mediaBoxCopy[1]) * m.Elements[3];
        }
        return (new Matrix(fitWidth, 0.0f, 0.0f, fitHeight, offsetX, offsetY));
    }

    /// <summary>
    /// Puts environment item i into slot i and labels it with the first non-null candidate string
    /// that contains the item's name. SetLabel changes the shared items, so labels from one export
    /// remain for the next. Slots past the item count stay null, and the exporters read a null slot
    /// as a missing box.
    /// </summary>
    private ArchiveEntry3[] GetPageBoxReferences(string[] stringsToMatch)
    {

        ArchiveEntry3[] boxRefs = new ArchiveEntry3[3];

        for (int i = 0; i < environment.GetItems().Count; i++)
        {
            boxRefs[i] = environment.GetItems()[i];
            for (int j = 0; j < stringsToMatch.Length; j++)
            {
                if (stringsToMatch[j] != null && stringsToMatch[j].Contains(boxRefs[i].GetName()))
                {
                    boxRefs[i].SetLabel(stringsToMatch[j]);
                    break;
                }
            }
        }
        return (boxRefs);
    }

    /// <summary>
    /// Only a required item whose stream implements IFlagProvider is affected. Bytes are read and
    /// discarded until IsEnabled returns true.
    /// </summary>
    public void Flush()
    {
        if (IsRequired)
        {
            if (BaseStream is IFlagProvider)
            {
                IFlagProvider cdis = (IFlagProvider)BaseStream;
                while (!cdis.IsEnabled())
                    BaseStream.ReadByte();
            }
        }
    }

    /// <summary>
    /// Equality and hashing follow the identity of the stream, so a clone that shares it compares
    /// equal.
    /// </summary>
    public override int GetHashCode()
    {
        return (this.BaseStream.GetHashCode());
    }

    public override bool Equals(object obj)
    {
        if (obj is DocumentStream)
            return ((object)this.BaseStream == (object)((DocumentStream)obj).BaseStream);
        return (false);
    }

    /// <summary>
    /// The clone shares the stream and lexer, so reading through either one moves both.
    /// </summary>
    public override object Clone()
    {
        return new DocumentStream(gbit, IsRequired, BaseStream, Reader);
    }

    /// <summary>
    /// A required item returns itself. Any other item reopens its path as a new, independent stream
    /// that starts at the beginning. FileNotFoundException has to be caught before its base
    /// IOException, and both are rethrown with the path appended.
    /// </summary>
    public override DocumentItem Copy()
    {
        DocumentItem res = null;
        if (IsRequired)
            return this;

        try
        {
            res = new DocumentStream(gbit);
        }
        catch (FileNotFoundException)
        {
            throw new Exception(StringTable5.Lookup(-845023143) + gbit);
        }
        catch (IOException)
        {
            throw new Exception(StringTable5.Lookup(-845023230) + gbit);
        }
        return res;
    }
}
