/*
 * Wraps a byte stream as a serializable record that reads lines, names and parsed messages, and
 * later rewrites the same bytes to an output stream with new content spliced in. On the read side,
 * the constructors wrap the source in a StreamBase and EnsureReader lazily builds a
 * TemplateParser2. Process and ReadName record start offsets that the two GetMatchRange methods
 * turn into byte ranges. On the write side, SetUpdateMode must run first, because it creates the
 * TimerState offset table and the BrushSettings that the writers and the signature-block builder
 * read. Each writer copies source bytes up to a recorded offset, writes replacement text, seeks
 * past the old span and copies the rest, after adding the net size change to the table's depth so
 * the header can be adjusted.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

[Serializable]
internal sealed class SignableDocumentStream : RecordBase2, IPageFactory2, IStreamSource
{
    /// <summary>
    /// Created on the first ReadToken call and reused afterwards; not serialized, so it is rebuilt
    /// after deserialization.
    /// </summary>
    [NonSerialized]
    internal LineReader Tokenizer;

    [NonSerialized]
    private ConversionSettings conversionSettings;

    [NonSerialized]
    private TimerState timerState;

    /// <summary>
    /// Null means closed: IsReady, Process, GetLength, ReadLength, SetLimit and Flush all test it
    /// before use.
    /// </summary>
    [NonSerialized]
    protected internal StreamBase BaseStream = null;

    /// <summary>
    /// Built on demand by EnsureReader; the protected constructor and Clone can also hand in an
    /// existing reader to share.
    /// </summary>
    [NonSerialized]
    protected internal TemplateParser2 ActiveReader = null;

    /// <summary>
    /// Three-valued: null is the starting state, distinct from an explicit false.
    /// </summary>
    private bool? cachedFlag = null;

    private bool isDirty;

    private bool isEncrypted;

    /// <summary>
    /// Stream position captured by Process just before execution; stays -1 until then, and
    /// GetMatchRangeForward measures from it.
    /// </summary>
    private long tokenStart = -1;

    /// <summary>
    /// Stream position captured at the start of each ReadName call, used by GetMatchRangeBackward.
    /// </summary>
    private long nameStart = -1;

    /// <summary>
    /// None keeps RecordPosition inert; Active makes GetSignatureBlock build a block on first
    /// request.
    /// </summary>
    private ProcessState updateMode = ProcessState.None;

    private bool isPrepared = false;

    /// <summary>
    /// Stays null until loaded or built; WriteDocument splices a block in only when this is set.
    /// </summary>
    [NonSerialized]
    private AttributeDictionary signatureBlock;

    /// <summary>
    /// Replaced with a fresh instance on every SetUpdateMode call, together with timerState.
    /// </summary>
    [NonSerialized]
    private BrushSettings signatureInfo;

    private string filePath;

    /// <summary>
    /// Written after the block by SerializeSignatureBlock, except in the linearized case, which
    /// uses a fixed label instead.
    /// </summary>
    private string signatureLabel = StringDecoder2.DecodeString(1580227686);

    /// <summary>
    /// Shares the given stream and reader as they are, with no wrapping. A non-null stream that is
    /// not a StreamBase fails the cast here.
    /// </summary>
    protected internal SignableDocumentStream(string name, bool streamEncrypted, Stream stm, TemplateParser2 c)
        : base(name, streamEncrypted)
    {
        BaseStream = (StreamBase)stm;
        ActiveReader = c;
    }

    /// <summary>
    /// Uses a fixed title and sends the stream through InitializeStream.
    /// </summary>
    public SignableDocumentStream(Stream streamSource, bool streamEncrypted)
        : base(StringDecoder2.DecodeString(1580227597), streamEncrypted)
    {
        InitializeStream(streamSource);
    }

    /// <summary>
    /// Opens the named file read-only. If the lower-cased name ends with the decoded suffix,
    /// reading goes through a decompressing wrapper. filePath is set only after the stream is
    /// prepared.
    /// </summary>
    public SignableDocumentStream(string name)
        : base(name, streamEncrypted: false)
    {
        Stream stream = File.OpenRead(name);
        if (name.ToLower().EndsWith(StringDecoder2.DecodeString(1580279084), StringComparison.Ordinal))
        {
            stream = new GzipCompressionStream(stream, CompressionMode3.Decompress);
        }
        InitializeStream(stream);
        filePath = name;
    }

    /// <summary>
    /// isHidden comes from the base record. A visible stream always gets a fresh wrapper with a
    /// read limit of zero. A hidden one reuses an existing StreamBase instead of wrapping it twice.
    /// </summary>
    private void InitializeStream(Stream stm)
    {
        if (!isHidden)
        {
            BaseStream = new StreamBase(stm);
            BaseStream.SetReadLimit(0);
        }
        else if (!(stm is StreamBase))
        {
            BaseStream = new StreamBase(stm);
        }
        else
        {
            BaseStream = (StreamBase)stm;
        }
        // Set on every branch, so each stream built through this path starts at level 2.
        CurrentLevel = 2;
    }

    [SpecialName]
    public Stream GetStream()
    {
        return BaseStream;
    }

    /// <summary>
    /// The reader captures priority and conversionSettings once, at creation; a later SetResolver
    /// does not reach a reader that already exists.
    /// </summary>
    private void EnsureReader()
    {
        if (ActiveReader == null)
        {
            if (BaseStream == null)
            {
                // Process catches this and turns it into a failure message instead of letting it
                // escape.
                throw new IOException();
            }
            ActiveReader = new TemplateParser2(BaseStream, priority, conversionSettings);
        }
    }

    public TemplateParser2 GetActiveReader()
    {
        return ActiveReader;
    }

    /// <summary>
    /// Builds the reader if needed, then hands back the next message it parses.
    /// </summary>
    public ProtocolMessage Create(bool c, ITransformer2 encrypted)
    {
        EnsureReader();
        return ActiveReader.ReadNext(c, encrypted);
    }

    /// <summary>
    /// A closed stream returns true at once. A hidden stream that is not a Type1FontStream drops
    /// the top of the value stack, queues itself on the context and returns false. Otherwise
    /// tokenStart is stamped before execution so GetMatchRangeForward can measure the token
    /// afterwards.
    /// </summary>
    public override bool Process(ExecutionContext loop)
    {
        if (BaseStream == null)
        {
            return true;
        }
        if (isHidden && !(BaseStream is Type1FontStream))
        {
            loop.GetValueStackView().DropTop();
            loop.Append(this);
            return false;
        }
        try
        {
            this.EnsureReader();
        }
        catch (IOException)
        {
            ProtocolMessage.Fail2(loop, new DescribedItem3());
            return true;
        }
        this.tokenStart = this.BaseStream.Position;
        return RequestExecutor.TryExecute(loop, this);
    }

    /// <summary>
    /// Only visible streams close the underlying stream; hidden ones just lose their references. In
    /// both cases the record then counts as closed.
    /// </summary>
    public override void Initialize()
    {
        if (BaseStream != null)
        {
            if (!isHidden)
            {
                BaseStream.Close();
            }
            BaseStream = null;
            ActiveReader = null;
        }
    }

    /// <summary>
    /// Reads and returns one byte (0–255), or -1 at end or when closed; ReadName uses it as its
    /// byte reader.
    /// </summary>
    public override int GetLength()
    {
        int num = ((BaseStream != null) ? BaseStream.ReadByte() : (-1));
        return num;
    }

    /// <summary>
    /// Returns null when closed. The first call attaches a LineReader that later calls keep using.
    /// </summary>
    public string ReadToken()
    {
        try
        {
            if (BaseStream == null)
            {
                return null;
            }
            if (Tokenizer == null)
            {
                Tokenizer = new LineReader(BaseStream);
            }
            return Tokenizer.ReadLine();
        }
        catch (InvalidCastException)
        {
            // A cast failure inside the line reader surfaces to callers as an IOException.
            throw new IOException(StringDecoder2.DecodeString(1580227590));
        }
    }

    /// <summary>
    /// Collects bytes as characters up to a line end, skipping line breaks that come before any
    /// content. Trace "\r\nAB\r\n": CR and LF are counts 1 and 2, so the leading pair is skipped; A
    /// and B are appended; the final CR LF reaches count 6 and ends the name as "AB".
    /// </summary>
    public override string ReadName()
    {
        nameStart = BaseStream.Position;
        StringBuilder stringBuilder = new StringBuilder();
        int num = -1;
        int num2 = 0;
        while ((num = GetLength()) != -1)
        {
            num2++;
            // A CR followed by neither LF nor end of stream is a line end too. The extra byte is
            // pushed back with a one-byte seek, so "AB\rC" yields "AB" and leaves the stream on C.
            if ((char)num == '\r')
            {
                num = GetLength();
                num2++;
                if (num == 10)
                {
                    // A count above 2 means something came before this CR LF; a pair at counts 1
                    // and 2 is leading and is skipped.
                    if (num2 > 2)
                    {
                        break;
                    }
                    continue;
                }
                if (num != -1)
                {
                    BaseStream.Seek(-1L, SeekOrigin.Current);
                    num2--;
                }
                break;
            }
            if ((char)num != '\n')
            {
                stringBuilder.Append((char)num);
            }
            else if (num2 > 1)
            {
                break;
            }
        }
        return stringBuilder.ToString();
    }

    public string GetFilePath()
    {
        return filePath;
    }

    public void SetFilePath(string fileName)
    {
        filePath = fileName;
    }

    public bool? GetCachedFlag()
    {
        return cachedFlag;
    }

    public void SetCachedFlag(bool? value)
    {
        cachedFlag = value;
    }

    public bool GetIsDirty()
    {
        return isDirty;
    }

    public void SetIsDirty(bool value)
    {
        isDirty = value;
    }

    public bool GetIsEncrypted()
    {
        return isEncrypted;
    }

    public void SetIsEncrypted(bool value)
    {
        isEncrypted = value;
    }

    /// <summary>
    /// When exactly one byte lies beyond the tag after tokenStart, the range is taken as is;
    /// otherwise both ends shift up by one. With tokenStart 100 and a 5-character tag, position 106
    /// gives {100,106} and position 107 gives {101,108}.
    /// </summary>
    public long[] GetMatchRangeForward(string tag)
    {
        long position = BaseStream.Position;
        long[] result;
        if ((int)(position - tokenStart) - tag.Length == 1)
        {
            result = new long[2] { tokenStart, position };
        }
        else
        {
            result = new long[2] { tokenStart + 1, position + 1 };
        }
        return result;
    }

    /// <summary>
    /// One extra byte beyond the tag keeps nameStart; two or three skip one leading byte; any other
    /// gap throws. With nameStart 200 and a 4-character tag, 205 gives {200,205}, 206 or 207 gives
    /// {201,position}, and 208 throws.
    /// </summary>
    public long[] GetMatchRangeBackward(string tag)
    {
        long position = BaseStream.Position;
        int num;
        long[] result;
        if ((num = (int)(position - nameStart) - tag.Length) == 1)
        {
            result = new long[2] { nameStart, position };
        }
        else if (num == 2 || num == 3)
        {
            result = new long[2] { nameStart + 1, position };
        }
        else
        {
            throw new IOException(StringDecoder2.DecodeString(1580227628) + tag);
        }
        return result;
    }

    /// <summary>
    /// Stores the current position as TickT only while an update mode is active; the linearized
    /// writers treat TickT as their last-resort end offset.
    /// </summary>
    internal void RecordPosition()
    {
        if (updateMode != ProcessState.None)
        {
            timerState.SetTickT(BaseStream.Position);
        }
    }

    public override int ReadLength()
    {
        int num = ((BaseStream != null) ? BaseStream.ReadLength() : (-1));
        return num;
    }

    /// <summary>
    /// Drains the stream by reading every remaining byte; nothing is written. A hidden stream is
    /// then released through Initialize.
    /// </summary>
    public override void Flush()
    {
        if (BaseStream != null)
        {
            int num;
            do
            {
                num = BaseStream.ReadByte();
            }
            while (num != -1);
            if (isHidden)
            {
                Initialize();
            }
        }
    }

    /// <summary>
    /// Asks the wrapper whether it can seek backward; needs an open stream.
    /// </summary>
    public override bool CanSeek()
    {
        return BaseStream.CanSeekBack();
    }

    public override void SetLimit(int value)
    {
        if (BaseStream != null)
        {
            BaseStream.SetReadLimit(value);
        }
    }

    /// <summary>
    /// Clears both flags and rewinds through ResetPosition, but leaves the stream open.
    /// </summary>
    public override void Close2()
    {
        isDirty = false;
        isEncrypted = false;
        if (BaseStream != null)
        {
            BaseStream.ResetPosition();
        }
    }

    /// <summary>
    /// Only a ByteStreamWrapper takes the new position directly; any other wrapper defers to the
    /// base record.
    /// </summary>
    public override void WriteOffset(long pos)
    {
        if (BaseStream is ByteStreamWrapper)
        {
            ((ByteStreamWrapper)BaseStream).Position = pos;
        }
        else
        {
            base.WriteOffset(pos);
        }
    }

    [SpecialName]
    public override bool IsReady()
    {
        return BaseStream != null;
    }

    public ConversionSettings GetResolver()
    {
        return conversionSettings;
    }

    public void SetResolver(ConversionSettings value)
    {
        conversionSettings = value;
    }

    public ProcessState GetUpdateMode()
    {
        return updateMode;
    }

    /// <summary>
    /// Every call discards the recorded offsets and signature settings. Call this before recording
    /// positions, filling signatureInfo or calling SetOffsetTable, or that work is lost.
    /// </summary>
    public void SetUpdateMode(ProcessState value)
    {
        updateMode = value;
        timerState = new TimerState();
        signatureInfo = new BrushSettings();
    }

    public bool GetIsPrepared()
    {
        return isPrepared;
    }

    public void SetIsPrepared(bool value)
    {
        isPrepared = value;
    }

    /// <summary>
    /// In Active mode the first call builds the block from signatureInfo. In any other mode this
    /// returns only what was loaded, possibly null.
    /// </summary>
    public AttributeDictionary GetSignatureBlock()
    {
        if (updateMode == ProcessState.Active && signatureBlock == null)
        {
            CreateSignatureBlock();
        }
        return signatureBlock;
    }

    public BrushSettings GetSignatureInfo()
    {
        return signatureInfo;
    }

    public TimerState GetOffsetTable()
    {
        return timerState;
    }

    public void SetOffsetTable(TimerState value)
    {
        timerState = value;
    }

    public string GetSignatureLabel()
    {
        return signatureLabel;
    }

    public void SetSignatureLabel(string value)
    {
        signatureLabel = value;
    }

    /// <summary>
    /// Parses the bytes into a new dictionary that replaces any earlier block.
    /// </summary>
    public void LoadSignatureBlock(byte[] data)
    {
        using MemoryStream memoryStream = new MemoryStream(data);
        signatureBlock = new AttributeDictionary(memoryStream);
    }

    public void CreateSignatureBlock()
    {
        string s = this.BuildSignatureBlockText();
        this.LoadSignatureBlock(Encoding.UTF8.GetBytes(s));
    }

    /// <summary>
    /// A missing name falls back to a fixed default and a missing title to empty. A missing label
    /// becomes the timestamp itself, since both come from the same UtcNow call. The invariant
    /// format keeps the timestamp independent of the current culture.
    /// </summary>
    private string BuildSignatureBlockText()
    {
        string text = this.signatureInfo.GetName();
        if (text == null)
        {
            text = StringDecoder2.DecodeString(1580209977);
        }
        string text2 = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture.DateTimeFormat);
        string text3 = this.signatureInfo.GetLabel();
        if (text3 == null)
        {
            text3 = text2;
        }
        string text4 = this.signatureInfo.GetTitle();
        if (text4 == null)
        {
            text4 = string.Empty;
        }
        string result = string.Format(StringDecoder2.DecodeString(1580227800), text, text3, text2, text4);
        return result;
    }

    /// <summary>
    /// A negative TickU sends the call down a linearized path: the primary one when TickW and TickX
    /// are both positive, the fallback otherwise.
    /// </summary>
    public void WriteDocument(Stream os, FileHeader3 options)
    {
        if (this.timerState.GetTickU() < 0)
        {
            if (this.timerState.GetTickW() > 0 && this.timerState.GetTickX() > 0)
            {
                this.WriteLinearizedPrimary(os, options);
            }
            else
            {
                this.WriteLinearizedFallback(os, options);
            }
            return;
        }
        byte[] array = null;
        if (signatureBlock != null)
        {
            array = SerializeSignatureBlock(encodeUTF8: true);
            // Net growth is the new block length minus the old span from TickU to TickV, minus
            // one. A 120-byte block over U=500, V=600 gives 20, so the depth grows by 19.
            int num = array.Length - (int)(this.timerState.GetTickV() - this.timerState.GetTickU());
            this.timerState.AddDepth(num - 1);
        }
        this.BaseStream.Seek(0L, SeekOrigin.Begin);
        long num2 = 1L;
        // The header is rewritten with the accumulated depth, so every AddDepth call must come
        // before this. Source bytes below offset 30 are then skipped.
        if (options.openGroups > 0)
        {
            options.AdjustCounters(this.timerState.GetDepth());
            options.WriteHeader(os);
            this.BaseStream.Seek(30L, SeekOrigin.Begin);
            num2 = 31L;
        }
        int num3 = -1;
        long num4;
        if (this.timerState.GetTickU() != -1 && this.timerState.GetTickV() != -1)
        {
            // The counter runs one above the stream position. With no header and U=500, it reads
            // bytes 0 to 498, so the copy stops one byte short of U.
            for (num4 = num2; num4 < this.timerState.GetTickU(); num4++)
            {
                num3 = this.BaseStream.ReadByte();
                os.WriteByte((byte)num3);
            }
            if (array != null)
            {
                os.Write(array, 0, array.Length);
            }
            // Resumes copying at TickV, so the old bytes between the two offsets are dropped from
            // the output.
            this.BaseStream.Seek(this.timerState.GetTickV(), SeekOrigin.Begin);
            while ((num3 = this.BaseStream.ReadByte()) != -1)
            {
                os.WriteByte((byte)num3);
            }
        }
        else
        {
            // Without both offsets, the source is copied unchanged.
            UtilityHelpers.CopyStream(this.BaseStream, os);
        }
        os.Flush();
    }

    /// <summary>
    /// Layout is CR, the dictionary store, CR, an ASCII label, CR. Non-ASCII characters in the
    /// label become '?'. The UTF-8 pass swaps one fixed string for another, so the length can
    /// change and callers measure the returned array.
    /// </summary>
    private byte[] SerializeSignatureBlock(bool encodeUTF8, bool linearized = false)
    {
        using MemoryStream memoryStream = new MemoryStream();
        memoryStream.WriteByte(13);
        this.signatureBlock.GetStore().WriteTo(memoryStream, 0);
        memoryStream.WriteByte(13);
        string text = (linearized ? StringDecoder2.DecodeString(1580226626) : this.GetSignatureLabel());
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        memoryStream.Write(bytes, 0, bytes.Length);
        memoryStream.WriteByte(13);
        byte[] array = memoryStream.ToArray();
        if (encodeUTF8)
        {
            string @string = Encoding.UTF8.GetString(array);
            @string = @string.Replace(StringDecoder2.DecodeString(1580669167), StringDecoder2.DecodeString(1580707030));
            array = Encoding.UTF8.GetBytes(@string);
        }
        return array;
    }

    /// <summary>
    /// Grows the depth by the fixed counts and the block length, all before the header is written.
    /// Output is bytes [0,TickW), the wrapped block, bytes from TickX up to the first non-negative
    /// of Q, R, S, T, a closing text, then the tail. Bytes between TickW and TickX are dropped.
    /// </summary>
    private void WriteLinearizedPrimary(Stream os, FileHeader3 options)
    {
        this.timerState.AddDepth(596);
        byte[] array = this.SerializeSignatureBlock(encodeUTF8: true, linearized: true);
        this.timerState.AddDepth(array.Length - 1);
        this.timerState.AddDepth(117);
        this.timerState.AddDepth(91);
        long num = 0L;
        this.BaseStream.Seek(0L, SeekOrigin.Begin);
        if (options.openGroups > 0)
        {
            options.AdjustCounters(this.timerState.GetDepth());
            options.WriteHeader(os);
            this.BaseStream.Seek(30L, SeekOrigin.Begin);
            num = 31L;
        }
        int num2 = -1;
        long num3;
        byte[] bytes;
        // This copy starts its counter at 0, unlike WriteDocument, so without a header it copies
        // bytes 0 to TickW-1.
        for (num3 = num; num3 < this.timerState.GetTickW(); num3++)
        {
            num2 = this.BaseStream.ReadByte();
            os.WriteByte((byte)num2);
        }
        string @string = StringDecoder2.DecodeString(1580226687);
        bytes = Encoding.ASCII.GetBytes(@string);
        os.Write(bytes, 0, bytes.Length);
        os.Write(array, 0, array.Length);
        @string = StringDecoder2.DecodeString(1580227493);
        bytes = Encoding.ASCII.GetBytes(@string);
        os.Write(bytes, 0, bytes.Length);
        this.BaseStream.Seek(this.timerState.GetTickX(), SeekOrigin.Begin);
        num = this.timerState.GetTickQ();
        if (num < 0)
        {
            num = this.timerState.GetTickR();
        }
        if (num < 0)
        {
            num = this.timerState.GetTickS();
        }
        if (num < 0)
        {
            num = this.timerState.GetTickT();
        }
        num2 = -1;
        for (num3 = 0L; num3 < num - this.timerState.GetTickX(); num3++)
        {
            num2 = this.BaseStream.ReadByte();
            os.WriteByte((byte)num2);
        }
        @string = StringDecoder2.DecodeString(1580227113);
        bytes = Encoding.ASCII.GetBytes(@string);
        os.Write(bytes, 0, bytes.Length);
        // If the end offset fell back to TickT, no later offset was recorded and nothing after the
        // closing text is copied.
        if (num == this.timerState.GetTickT())
        {
            os.Flush();
            return;
        }
        // Q, R and S are picked again in the same order, so the tail starts where the bounded copy
        // ended and the closing text is inserted at that offset.
        num = this.timerState.GetTickQ();
        if (num < 0)
        {
            num = this.timerState.GetTickR();
        }
        if (num < 0)
        {
            num = this.timerState.GetTickS();
        }
        this.BaseStream.Seek(num, SeekOrigin.Begin);
        while ((num2 = this.BaseStream.ReadByte()) != -1)
        {
            os.WriteByte((byte)num2);
        }
        os.Flush();
    }

    /// <summary>
    /// Like the primary path, but with an extra 81 in the depth. Text is inserted at TickH, and the
    /// block goes at TickM, or at TickK if TickM is missing. Nothing between the recorded offsets
    /// is dropped.
    /// </summary>
    private void WriteLinearizedFallback(Stream os, FileHeader3 options)
    {
        this.timerState.AddDepth(81);
        this.timerState.AddDepth(596);
        byte[] array = this.SerializeSignatureBlock(encodeUTF8: true, linearized: true);
        this.timerState.AddDepth(array.Length - 1);
        this.timerState.AddDepth(117);
        this.timerState.AddDepth(91);
        long num = 0L;
        this.BaseStream.Seek(0L, SeekOrigin.Begin);
        if (options.openGroups > 0)
        {
            options.AdjustCounters(this.timerState.GetDepth());
            options.WriteHeader(os);
            this.BaseStream.Seek(30L, SeekOrigin.Begin);
            num = 31L;
        }
        int num2 = -1;
        long num3;
        for (num3 = num; num3 < this.timerState.GetTickH(); num3++)
        {
            num2 = this.BaseStream.ReadByte();
            os.WriteByte((byte)num2);
        }
        string @string = StringDecoder2.DecodeString(1580227211);
        byte[] bytes = Encoding.ASCII.GetBytes(@string);
        os.Write(bytes, 0, bytes.Length);
        this.BaseStream.Seek(this.timerState.GetTickH(), SeekOrigin.Begin);
        num = this.timerState.GetTickM();
        if (num < 0)
        {
            num = this.timerState.GetTickK();
        }
        // Without either anchor there is nowhere to place the block, so the write aborts after the
        // header and first section are already on the output.
        if (num < 0)
        {
            throw new Exception(StringDecoder2.DecodeString(1581229395));
        }
        num2 = -1;
        for (num3 = 0L; num3 < num - this.timerState.GetTickH(); num3++)
        {
            num2 = this.BaseStream.ReadByte();
            os.WriteByte((byte)num2);
        }
        @string = StringDecoder2.DecodeString(1580226687);
        bytes = Encoding.ASCII.GetBytes(@string);
        os.Write(bytes, 0, bytes.Length);
        os.Write(array, 0, array.Length);
        @string = StringDecoder2.DecodeString(1580227493);
        bytes = Encoding.ASCII.GetBytes(@string);
        os.Write(bytes, 0, bytes.Length);
        num = this.timerState.GetTickM();
        if (num < 0)
        {
            num = this.timerState.GetTickK();
        }
        long num4 = this.timerState.GetTickQ();
        if (num4 < 0)
        {
            num4 = this.timerState.GetTickR();
        }
        if (num4 < 0)
        {
            num4 = this.timerState.GetTickS();
        }
        if (num4 < 0)
        {
            num4 = this.timerState.GetTickT();
        }
        // The stream already sits at this offset after the copy above; the seek pins it there
        // before the bounded copy to the end offset.
        this.BaseStream.Seek(num, SeekOrigin.Begin);
        num2 = -1;
        for (num3 = 0L; num3 < num4 - num; num3++)
        {
            num2 = this.BaseStream.ReadByte();
            os.WriteByte((byte)num2);
        }
        @string = StringDecoder2.DecodeString(1580227113);
        bytes = Encoding.ASCII.GetBytes(@string);
        os.Write(bytes, 0, bytes.Length);
        if (num4 == this.timerState.GetTickT())
        {
            os.Flush();
            return;
        }
        num = this.timerState.GetTickQ();
        if (num < 0)
        {
            num = this.timerState.GetTickR();
        }
        if (num < 0)
        {
            num = this.timerState.GetTickS();
        }
        this.BaseStream.Seek(num, SeekOrigin.Begin);
        while ((num2 = this.BaseStream.ReadByte()) != -1)
        {
            os.WriteByte((byte)num2);
        }
        os.Flush();
    }

    /// <summary>
    /// The box text replaces the old span from TickB-2 to TickC. With a 30-character box, B=100 and
    /// C=140, the delta is 2+30-42 = -10. The weight and position texts, and the transform, adjust
    /// the depth in the same way before the header is written.
    /// </summary>
    public void WriteVisibleSignature(Stream os, FileHeader3 options, SizeF pageSize, ImageOptions2 unit)
    {
        object[] array = this.ComputeAdjustedBoxes(pageSize, unit);
        int[] array2 = (int[])array[0];
        string @string = string.Format(StringDecoder2.DecodeString(1581229533), array2[0], array2[1], array2[2], array2[3]);
        string text = null;
        string text2 = null;
        int num = 2 + @string.Length;
        if (this.timerState.GetTickB() > 0)
        {
            num -= (int)(this.timerState.GetTickC() - (this.timerState.GetTickB() - 2));
        }
        this.timerState.AddDepth(num);
        if (this.timerState.GetTickD() > 0)
        {
            float[] array3 = (float[])array[1];
            text = string.Format(ValueParser2.InvariantFormat, StringDecoder2.DecodeString(1581229554), array3[0], array3[1], array3[2], array3[3]);
            num = 4 + text.Length;
            num -= (int)(this.timerState.GetTickE() - (this.timerState.GetTickD() - 4));
            this.timerState.AddDepth(num);
        }
        if (this.timerState.GetTickF() > 0)
        {
            float[] array4 = (float[])array[2];
            text2 = string.Format(ValueParser2.InvariantFormat, StringDecoder2.DecodeString(1581229498), array4[0], array4[1], array4[2], array4[3]);
            num = 4 + text2.Length;
            num -= (int)(this.timerState.GetTickG() - (this.timerState.GetTickF() - 4));
            this.timerState.AddDepth(num);
        }
        // Elements 0, 3, 4 and 5 are the x scale, y scale and the two offsets; BuildScaleMatrix
        // always leaves the offsets at zero.
        Matrix matrix = this.BuildScaleMatrix(array2);
        string text3 = string.Format(ValueParser2.InvariantFormat, StringDecoder2.DecodeString(1581229163), matrix.Elements[0], matrix.Elements[3], matrix.Elements[4], matrix.Elements[5]);
        num = 29 + text3.Length + 27;
        if (this.timerState.GetTickO() >= 0 && this.timerState.GetTickP() > -1)
        {
            // The old span from TickO to TickP is subtracted when both ticks are recorded, because
            // those bytes are replaced by the new transform.
            num -= (int)(this.timerState.GetTickP() - this.timerState.GetTickO());
        }
        this.timerState.AddDepth(num);
        SegmentInfo[] array5 = this.MatchSegments(new string[3] { @string, text, text2 });
        this.BaseStream.Seek(0L, SeekOrigin.Begin);
        long position = 0L;
        long num2 = 0L;
        byte[] bytes = null;
        int num3 = -1;
        if (options.openGroups > 0)
        {
            options.AdjustCounters(this.timerState.GetDepth());
            options.WriteHeader(os);
            this.BaseStream.Seek(30L, SeekOrigin.Begin);
            position = 31L;
        }
        // The first copy ends at segment 0's offset when one matched. Otherwise it ends at TickA,
        // or right after the header when one was written.
        num2 = ((array5[0] != null) ? array5[0].GetOffset() : ((options.openGroups <= 0) ? this.timerState.GetTickA() : position));
        for (; position < num2; position++)
        {
            num3 = this.BaseStream.ReadByte();
            os.WriteByte((byte)num3);
        }
        // Without a matched segment the raw box text is written after CR LF; with one, after LF,
        // the handler's stored description is written.
        if (array5[0] == null)
        {
            os.WriteByte(13);
            os.WriteByte(10);
            bytes = Encoding.ASCII.GetBytes(@string);
        }
        else
        {
            os.WriteByte(10);
            bytes = Encoding.ASCII.GetBytes(array5[0].GetDescription());
        }
        os.Write(bytes, 0, bytes.Length);
        position = num2;
        if (array5[0] != null)
        {
            // A segment's GetLength serves as the source offset to resume from, past the replaced
            // bytes.
            position = array5[0].GetLength();
        }
        this.BaseStream.Seek(position, SeekOrigin.Begin);
        if (array5[1] != null && array5[1].GetDescription() != null)
        {
            for (num2 = array5[1].GetOffset(); position < num2; position++)
            {
                num3 = this.BaseStream.ReadByte();
                os.WriteByte((byte)num3);
            }
            bytes = Encoding.ASCII.GetBytes(array5[1].GetDescription());
            os.Write(bytes, 0, bytes.Length);
            position = array5[1].GetLength();
            this.BaseStream.Seek(position, SeekOrigin.Begin);
        }
        if (array5[2] != null && array5[2].GetDescription() != null)
        {
            for (num2 = array5[2].GetOffset(); position < num2; position++)
            {
                num3 = this.BaseStream.ReadByte();
                os.WriteByte((byte)num3);
            }
            bytes = Encoding.ASCII.GetBytes(array5[2].GetDescription());
            os.Write(bytes, 0, bytes.Length);
            position = array5[2].GetLength();
            this.BaseStream.Seek(position, SeekOrigin.Begin);
        }
        // The transform goes at TickO, else TickJ, else TickI. Reading resumes at TickP when
        // recorded, so the old transform bytes are skipped; otherwise nothing is skipped.
        num2 = this.timerState.GetTickO();
        if (num2 < 0)
        {
            num2 = this.timerState.GetTickJ();
        }
        if (num2 < 0)
        {
            num2 = this.timerState.GetTickI();
        }
        while (position < num2)
        {
            num3 = this.BaseStream.ReadByte();
            os.WriteByte((byte)num3);
            position++;
        }
        string s = StringDecoder2.DecodeString(1581229082) + text3 + StringDecoder2.DecodeString(1581229110);
        bytes = Encoding.ASCII.GetBytes(s);
        os.Write(bytes, 0, bytes.Length);
        if (this.timerState.GetTickP() > -1)
        {
            this.BaseStream.Seek(this.timerState.GetTickP(), SeekOrigin.Begin);
        }
        else
        {
            this.BaseStream.Seek(num2, SeekOrigin.Begin);
        }
        while ((num3 = this.BaseStream.ReadByte()) != -1)
        {
            os.WriteByte((byte)num3);
        }
        os.Flush();
    }

    /// <summary>
    /// Same splicing as WriteVisibleSignature, but all three texts take the caller's rectangle
    /// unscaled: the box text uses its values cut to integers. No transform is written, so
    /// everything after the segments is copied unchanged.
    /// </summary>
    public void WriteVisibleSignatureRect(Stream os, FileHeader3 options, float[] viewerPreferences)
    {
        string @string = string.Format(StringDecoder2.DecodeString(1581229533), (int)viewerPreferences[0], (int)viewerPreferences[1], (int)viewerPreferences[2], (int)viewerPreferences[3]);
        string text = null;
        string text2 = null;
        int num = 2 + @string.Length;
        if (this.timerState.GetTickB() > 0)
        {
            num -= (int)(this.timerState.GetTickC() - (this.timerState.GetTickB() - 2));
        }
        this.timerState.AddDepth(num);
        if (this.timerState.GetTickD() > 0)
        {
            text = string.Format(ValueParser2.InvariantFormat, StringDecoder2.DecodeString(1581229554), viewerPreferences[0], viewerPreferences[1], viewerPreferences[2], viewerPreferences[3]);
            num = 4 + text.Length;
            num -= (int)(this.timerState.GetTickE() - (this.timerState.GetTickD() - 4));
            this.timerState.AddDepth(num);
        }
        if (this.timerState.GetTickF() > 0)
        {
            text2 = string.Format(ValueParser2.InvariantFormat, StringDecoder2.DecodeString(1581229498), viewerPreferences[0], viewerPreferences[1], viewerPreferences[2], viewerPreferences[3]);
            num = 4 + text2.Length;
            num -= (int)(this.timerState.GetTickG() - (this.timerState.GetTickF() - 4));
            this.timerState.AddDepth(num);
        }
        SegmentInfo[] array = this.MatchSegments(new string[3] { @string, text, text2 });
        this.BaseStream.Seek(0L, SeekOrigin.Begin);
        long position = 0L;
        long num2 = 0L;
        byte[] bytes = null;
        int num3 = -1;
        if (options.openGroups > 0)
        {
            options.AdjustCounters(this.timerState.GetDepth());
            options.WriteHeader(os);
            this.BaseStream.Seek(30L, SeekOrigin.Begin);
            position = 31L;
        }
        num2 = ((array[0] != null) ? array[0].GetOffset() : ((options.openGroups <= 0) ? this.timerState.GetTickA() : position));
        for (; position < num2; position++)
        {
            num3 = this.BaseStream.ReadByte();
            os.WriteByte((byte)num3);
        }
        if (array[0] == null)
        {
            os.WriteByte(13);
            os.WriteByte(10);
            bytes = Encoding.ASCII.GetBytes(@string);
        }
        else
        {
            os.WriteByte(10);
            bytes = Encoding.ASCII.GetBytes(array[0].GetDescription());
        }
        os.Write(bytes, 0, bytes.Length);
        position = num2;
        if (array[0] != null)
        {
            position = array[0].GetLength();
        }
        this.BaseStream.Seek(position, SeekOrigin.Begin);
        if (array[1] != null && array[1].GetDescription() != null)
        {
            for (num2 = array[1].GetOffset(); position < num2; position++)
            {
                num3 = this.BaseStream.ReadByte();
                os.WriteByte((byte)num3);
            }
            bytes = Encoding.ASCII.GetBytes(array[1].GetDescription());
            os.Write(bytes, 0, bytes.Length);
            position = array[1].GetLength();
            this.BaseStream.Seek(position, SeekOrigin.Begin);
        }
        if (array[2] != null && array[2].GetDescription() != null)
        {
            for (num2 = array[2].GetOffset(); position < num2; position++)
            {
                num3 = this.BaseStream.ReadByte();
                os.WriteByte((byte)num3);
            }
            bytes = Encoding.ASCII.GetBytes(array[2].GetDescription());
            os.Write(bytes, 0, bytes.Length);
            position = array[2].GetLength();
            this.BaseStream.Seek(position, SeekOrigin.Begin);
        }
        while ((num3 = this.BaseStream.ReadByte()) != -1)
        {
            os.WriteByte((byte)num3);
        }
        os.Flush();
    }

    /// <summary>
    /// Maps the source box onto the page size in points. Box {10,20,110,70} on a 2×1 inch page
    /// gives 144×72 points and scale 1.44 on both axes, so the result is {14,29,158,101}. Weights
    /// and positions scale the same way; either stays null when unset.
    /// </summary>
    private object[] ComputeAdjustedBoxes(SizeF pageSize, ImageOptions2 unit)
    {
        object[] array = new object[3];
        int[] array2 = new int[4];
        int[] array3;
        if (this.signatureInfo.GetIndices() == null)
        {
            Size size = GraphicsElement.DefaultSize;
            array3 = new int[4] { 0, 0, size.Width, size.Height };
        }
        else
        {
            array3 = new int[4]
            {
                this.signatureInfo.GetIndices()[0],
                this.signatureInfo.GetIndices()[1],
                this.signatureInfo.GetIndices()[2],
                this.signatureInfo.GetIndices()[3]
            };
        }
        int num = array3[2] - array3[0];
        int num2 = array3[3] - array3[1];
        int num3 = ConvertToPoints(num, pageSize.Width, unit);
        int num4 = ConvertToPoints(num2, pageSize.Height, unit);
        float num5 = (float)num3 / (float)num;
        float num6 = (float)num4 / (float)num2;
        array2[0] = (int)Math.Round((double)(array3[0] * num5));
        array2[1] = (int)Math.Round((double)(array3[1] * num6));
        array2[2] = array2[0] + num3;
        array2[3] = array2[1] + num4;
        array[0] = array2;
        if (this.signatureInfo.GetWeights() != null)
        {
            float[] array4 = new float[4];
            array4[0] = this.signatureInfo.GetWeights()[0] * num5;
            array4[1] = this.signatureInfo.GetWeights()[1] * num6;
            array4[2] = this.signatureInfo.GetWeights()[2] * num5;
            array4[3] = this.signatureInfo.GetWeights()[3] * num6;
            array[1] = array4;
        }
        if (this.signatureInfo.GetPositions() != null)
        {
            float[] array5 = new float[4];
            array5[0] = this.signatureInfo.GetPositions()[0] * num5;
            array5[1] = this.signatureInfo.GetPositions()[1] * num6;
            array5[2] = this.signatureInfo.GetPositions()[2] * num5;
            array5[3] = this.signatureInfo.GetPositions()[3] * num6;
            array[2] = array5;
        }
        return array;
    }

    /// <summary>
    /// Unknown units truncate the size as given. Inches multiply by 72, millimetres by 72/25.4 (50
    /// mm gives 141), centimetres by 72/2.54. Percent applies to the target size, truncating before
    /// the division by 100: 199 at 50.5 gives 10049/100 = 100.
    /// </summary>
    private int ConvertToPoints(int targetSize, float userSize, ImageOptions2 unit)
    {
        int num = (int)userSize;
        switch (unit)
        {
            default:
                break;
            case ImageOptions2.Inch:
                num = (int)(userSize * 72f);
                break;
            case ImageOptions2.Millimeter:
                num = (int)(72f * userSize / 25.4f);
                break;
            case ImageOptions2.Centimeter:
                num = (int)(72f * userSize / 2.54f);
                break;
            case ImageOptions2.Percent:
                num = (int)(targetSize * userSize) / 100;
                break;
        }
        return num;
    }

    /// <summary>
    /// Scale is the adjusted extent over the source extent. An existing transform multiplies in its
    /// own x and y scale, but its offsets and shear are not kept.
    /// </summary>
    private Matrix BuildScaleMatrix(int[] boxAdjusted)
    {
        int[] array = this.signatureInfo.GetIndices();
        if (array == null)
        {
            Size size = GraphicsElement.DefaultSize;
            array = new int[4] { 0, 0, size.Width, size.Height };
        }
        float num = 1f;
        float num2 = 1f;
        float offsetX = 0f;
        float offsetY = 0f;
        Matrix matrix;
        if ((matrix = this.signatureInfo.GetTransform()) == null)
        {
            num = (float)(boxAdjusted[2] - boxAdjusted[0]) / (float)(array[2] - array[0]);
            num2 = (float)(boxAdjusted[3] - boxAdjusted[1]) / (float)(array[3] - array[1]);
        }
        else
        {
            num = (float)(boxAdjusted[2] - boxAdjusted[0]) / (float)(array[2] - array[0]) * matrix.Elements[0];
            num2 = (float)(boxAdjusted[3] - boxAdjusted[1]) / (float)(array[3] - array[1]) * matrix.Elements[3];
        }
        Matrix result = new Matrix(num, 0f, 0f, num2, offsetX, offsetY);
        return result;
    }

    /// <summary>
    /// Only the first three handlers fit in the result array, and a fourth would overflow it. A
    /// null entry in contents is skipped. The first string that contains the identifier
    /// wins.
    /// </summary>
    private SegmentInfo[] MatchSegments(string[] contents)
    {
        SegmentInfo[] array = new SegmentInfo[3];
        for (int i = 0; i < this.timerState.GetHandlers().Count; i++)
        {
            array[i] = this.timerState.GetHandlers()[i];
            for (int j = 0; j < contents.Length; j++)
            {
                // A handler whose identifier appears in no string still fills its slot. The
                // writers therefore test the description, not the slot, for segments 1 and 2.
                if (contents[j] != null && contents[j].Contains(array[i].GetIdentifier()))
                {
                    array[i].SetDescription(contents[j]);
                    break;
                }
            }
        }
        return array;
    }

    /// <summary>
    /// Only a hidden stream whose wrapper implements IFlagHolder is advanced; any other stream is
    /// left where it is.
    /// </summary>
    public void Open()
    {
        // Reads until the holder reports itself enabled, and stops at the end of the stream if
        // that does not happen first.
        if (isHidden && BaseStream is IFlagHolder)
        {
            IFlagHolder flagHolder = (IFlagHolder)BaseStream;
            while (!flagHolder.IsEnabled())
            {
                if (BaseStream.ReadByte() == -1)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Matches Equals, which compares the same wrapper reference, so equal instances hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return BaseStream.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        bool result;
        if (obj is SignableDocumentStream)
        {
            // Reference equality on the wrapper: a clone sharing the stream counts as equal to its
            // source.
            result = (object)BaseStream == ((SignableDocumentStream)obj).BaseStream;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// The clone shares the wrapper and the reader, so reading through either advances both.
    /// Position marks, flags, file path and signature state start fresh.
    /// </summary>
    public override object Clone()
    {
        return new SignableDocumentStream(title, isHidden, BaseStream, ActiveReader);
    }

    public override ProtocolMessage CloneMessage()
    {
        ProtocolMessage result;
        // A hidden stream is returned as the same instance; a visible one is reopened from disk
        // with its title as the path.
        if (isHidden)
        {
            result = this;
        }
        else
        {
            try
            {
                result = new SignableDocumentStream(title);
            }
            catch (FileNotFoundException)
            {
                throw new Exception(StringDecoder2.DecodeString(1581229264) + title);
            }
            catch (IOException)
            {
                throw new Exception(StringDecoder2.DecodeString(1581229193) + title);
            }
        }
        return result;
    }
}
