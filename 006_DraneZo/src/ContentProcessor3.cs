/*
 * Extends FormulaCompiler with extra internal token codes and commands for timing, seeded random
 * numbers, hashing and hex-encoding text or files, comparing strings, layers, clipping, image
 * loading, and a small postfix interpreter that turns tokens into graphics renderer calls. During
 * parsing, overrides such as IsPhraseEnd, EmitValue and ParseCommand either queue generated text
 * back into the scanner or add records to output.Items. Later, ProcessItem hands those records to
 * the GraphicsRenderer binder. Images are cached by stream fingerprint and page, and each one gets
 * a number in layouts that AddScaledImage uses later, so a load command must come before any
 * placement that names its number. The stopwatch starts in Execute, and the random generator is
 * seeded in Initialize and reseeded by command 33.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The Create* overrides are hooks the base class calls, so the scanner is a FilterEffect2 and the
/// binder a GraphicsRenderer; many methods below cast GetBinder() to GraphicsRenderer and depend on
/// that choice.
/// </summary>
internal class ContentProcessor3 : FormulaCompiler
{
    /// <summary>
    /// Built over the scanner in Initialize and reseeded by command 33; CloneForNested copies this
    /// reference into nested processors.
    /// </summary>
    private SubtractiveRandom random;
    /// <summary>
    /// The seed last given to random; internal code 18 reports it, and command 33 replaces it.
    /// </summary>
    private int randomSeed;
    /// <summary>
    /// The list style value captured by the first CheckStoredValue call; later calls compare
    /// against it.
    /// </summary>
    private int storedValue;
    
    /// <summary>
    /// Counts images loaded by LoadImage; it is incremented before use, so the first image gets
    /// layout number 1. Internal code 9 reports it.
    /// </summary>
    private int imageCount = 0;
    /// <summary>
    /// Outer key is the stream fingerprint. Inner key is a page number, where int.MinValue holds
    /// the image first cached for that fingerprint and positive keys hold pages added by the
    /// filtered parser.
    /// </summary>
    private readonly Dictionary<string, Dictionary<int, ImageBase>> imageCache = new Dictionary<string, Dictionary<int, ImageBase>>();
    /// <summary>
    /// Keyed by the image numbers from imageCount; AddScaledImage reads the number back to find the
    /// layout and its cache key.
    /// </summary>
    private readonly Dictionary<int, LayoutMetrics5> layouts = new Dictionary<int, LayoutMetrics5>();
    /// <summary>
    /// Last-resort loader handed to StreamParser when every earlier attempt in TryLoadImage fails.
    /// </summary>
    private readonly IStreamReader4 streamLoader = new StreamLoader2();
    /// <summary>
    /// Started by Execute and restarted by command 31; ElapsedFixed reads it.
    /// </summary>
    private Stopwatch stopwatch = new  Stopwatch();
    /// <summary>
    /// False until the first CheckStoredValue call has captured storedValue.
    /// </summary>
    private bool valueStored = false;
    /// <summary>
    /// True only while ReadName is running; VisitItem test 20 reports it.
    /// </summary>
    private bool readingName = false;
    /// <summary>
    /// Collects path segments between painting operators; ApplyOperator replaces it with a fresh
    /// builder after each paint, clip or discard operator, so segments never leak into the next
    /// path.
    /// </summary>
    private SvgPathBuilder pathBuilder = new SvgPathBuilder();
    private int pendingValue = 0;
    /// <summary>
    /// Number of command 121 openings not yet closed by command 122; a 122 at zero is reported as
    /// an error instead of going negative.
    /// </summary>
    private int layerDepth = 0;

    /// <summary>
    /// Unlike the public constructors, this one does not call Initialize, so random stays null and
    /// randomSeed stays zero unless something else sets them.
    /// </summary>
    protected ContentProcessor3(TextPair3 text, GraphicsElement2 element, ContextSettings settings) : base(text, element, settings)
    {
    }

    public ContentProcessor3(GraphicsElement2 element, ContextSettings settings) : base(element, settings)
    {
        // Runs after the base constructor so that GetScanner() already returns the scanner made by
        // CreateScanner.
        Initialize();
    }

    public ContentProcessor3(string srcFile, GraphicsElement2 element, ContextSettings settings) : base(srcFile, element, settings)
    {
        Initialize();
    }

    public ContentProcessor3(Stream stream, GraphicsElement2 element, ContextSettings settings) : base(stream, element, settings)
    {
        Initialize();
    }

    /// <summary>
    /// Called once per public constructor. It sets the starting item rules on a new scanner and
    /// seeds random from the clock, so each run starts with a different seed unless command 33
    /// reseeds it.
    /// </summary>
    private void Initialize()
    {
        // The two rule values are written only when the scanner reports itself fresh, so a scanner
        // that already holds state keeps its values.
        if (GetScanner().IsFresh())
        {
            WriteSecondaryValue(4736287);
            WriteTertiaryValue(4736287);
        }

        // DateTime.Now is local time, so the second count includes the local offset from UTC.
        TimeSpan sinceEpoch = DateTime.Now - new DateTime(1970, 1, 1);
        int seconds = (int)Math.Truncate(sinceEpoch.TotalSeconds);
        // Ticks are 100 ns, so Ticks / 10 gives total microseconds; subtracting the whole seconds
        // leaves 0 to 999999 microseconds.
        int micros = (int)(sinceEpoch.Ticks / 10L - seconds * 1000000L);
        // Example: with 456 microseconds and seconds % 1000000 equal to 123, the seed is 456 *
        // 1000 + 123 = 456123. At most 999999 * 1000 + 999999 fits in an int.
        randomSeed = micros * 1000 + seconds % 1000000;
        random = new SubtractiveRandom(GetScanner());
        random.Seed(randomSeed);
    }

    protected override FlowAdjuster CreateScanner()
    {
        return new FilterEffect2();
    }

    protected override Binder CreateBinder()
    {
        return new GraphicsRenderer();
    }

    /// <summary>
    /// The cast relies on CreateBinder returning a GraphicsRenderer; the renderer starts with
    /// black.
    /// </summary>
    protected override void OnBinderCreated()
    {
        ((GraphicsRenderer)GetBinder()).ApplyColor(Color.Black);
    }

    protected override ParagraphLayout5 CreateParagraphLayout()
    {
        ParagraphLayout5 obj = new EmptyItemRule();
        return obj;
    }

    private int ReadListStyle()
    {
        return GetScanner().NamedValue(ProfileRegistry.ListStyleTag);
    }

    internal int GetCachedValue()
    {
        return storedValue;
    }

    internal void WriteSecondaryValue(int value)
    {
        GetScanner().SetCode(ProfileRegistry.ItemSpacingRule, value);
    }

    internal void WriteTertiaryValue(int value)
    {
        GetScanner().SetCode(ProfileRegistry.ItemIndentRule, value);
    }

    internal int GetPendingValue()
    {
        return pendingValue;
    }

    internal void SetPendingValue(int value)
    {
        pendingValue = value;
    }

    /// <summary>
    /// Records the list style on the first call. On later calls, a change only writes a qualified
    /// warning line; storedValue keeps the first value and is not updated.
    /// </summary>
    internal void CheckStoredValue()
    {
        if (!valueStored)
        {
            storedValue = ReadListStyle();
            valueStored = true;
        }
        else
        {
            if (storedValue != ReadListStyle())
                GetScanner().WriteQualifiedLine(StringDecoder2.GetString(1579582416), StringDecoder2.GetString(1579582436), false);
        }

        if (valueStored && storedValue > 0)
        {
            valueStored = true;
        }
    }

    /// <summary>
    /// Only stage 1 does anything. If the token at the current position resolves to a reference,
    /// the current state is either replaced by that reference's token or saved for a return frame.
    /// </summary>
    protected override bool CanContinue(int stage)
    {
        if (stage == 1)
        {
            IndexedReference reference = GetScanner().LookupReference(currentState.Position);
            if (reference != null)
            {
                // Targets at or above Undefined replace the current token. Its packed value is 256
                // * kind + code, so kind 5 with code 65 gives 1345, and Position is cleared.
                if (reference.GetTarget() >= TokenKind3.Undefined)
                {
                    currentState.Kind = reference.GetTarget();
                    currentState.Code = (char)reference.GetOrdinal();
                    currentState.Value = 256 * (int)currentState.Kind + currentState.Code;
                    currentState.Position = 0;
                    return false;
                }

                // Otherwise the current value is pushed back and a frame offset is put at the
                // front of the list. It uses the same 4095 bias that IsPending and ProcessOperands
                // add to positions.
                GetScanner().PushValue(currentState.Value);
                GetScanner().GetFrameOffsets().Insert(0, 4095 + GetScanner().CurrentOffset());
            }
        }

        return true;
    }

    /// <summary>
    /// Reads one token and rebuilds currentState from it; the result is true in both branches.
    /// </summary>
    protected override bool IsPending()
    {
        ReadToken();
        IndexedReference reference = GetScanner().LookupReference(currentState.Position);
        if (reference != null)
        {
            currentState.Kind = reference.GetTarget();
            currentState.Code = (char)reference.GetOrdinal();
            // A resolved reference keeps its kind and ordinal, but Value becomes 4095 plus the
            // position, not the 256 * kind + code packing used in CanContinue(int).
            currentState.Value = 4095 + currentState.Position;
        }
        else
        {
            // Without a reference the state becomes an empty token tied to the scanner's current
            // position, and Position is synced to match.
            currentState.Kind = TokenKind3.None;
            currentState.Code = '\0';
            currentState.Value = 4095 + GetScanner().Position();
            currentState.Position = GetScanner().Position();
        }

        return true;
    }

    /// <summary>
    /// Saves and restores the flag instead of clearing it, so a ReadName nested inside another
    /// leaves the outer call still marked as reading a name.
    /// </summary>
    protected override string ReadName()
    {
        bool wasReadingName = readingName;
        readingName = true;
        string name = base.ReadName();
        readingName = wasReadingName;
        return name;
    }

    /// <summary>
    /// Leading prefix tokens with code 1 are skipped by reading the next token; any other prefix
    /// code goes straight to FinishOpcode. Only internal codes 6, 9, 16, 17 and 18 are handled
    /// here, each by putting a number into the depth register.
    /// </summary>
    protected override void ExecuteOpcode(OperandKind2 kind, bool expand)
    {
        while (currentState.Kind == TokenKind3.Prefix)
        {
            if (currentState.Code != 1)
            {
                FinishOpcode(kind, expand);
                return;
            }

            IsPending();
        }

        // Anything that is not an internal token after the prefixes keeps the base behaviour.
        if (currentState.Kind != TokenKind3.Internal)
        {
            base.ExecuteOpcode(kind, expand);
            return;
        }

        switch ((int)currentState.Code)
        {
            case 6:
                // Code 6 reports the constant 100; codes 9, 16, 17 and 18 report the image count,
                // elapsed time, option level and random seed.
                SetDepth(100);
                break;
            case 9:
                SetDepth(imageCount);
                break;
            case 16:
                SetDepth(ElapsedFixed());
                break;
            case 17:
                SetDepth((int)GetOptions().GetLevel());
                break;
            case 18:
                SetDepth(randomSeed);
                break;
            default:
                base.ExecuteOpcode(kind, expand);
                return;
        }

        // Reached only by the five handled codes; the default case has already returned through
        // the base method.
        SetFrame(OperandKind2.None);
        FinishOpcode(kind, expand);
    }

    /// <summary>
    /// Returns stopwatch time as 16.16 fixed point. For 1.5 s: micros 500000, / 100 = 5000, * 65536
    /// / 10000 = 32768, and 65536 + 32768 = 98304.
    /// </summary>
    private int ElapsedFixed()
    {
        TimeSpan elapsed = stopwatch.Elapsed;
        int seconds = (int)Math.Truncate(elapsed.TotalSeconds);
        int micros = (int)(elapsed.Ticks / 10L - seconds * 1000000L);
        // Above 32767 seconds, seconds * 65536 no longer fits in an int, so the result is capped
        // at int.MaxValue. At 32767 the largest result is 2147418112 + 65535, which still fits.
        return seconds > 32767 ? int.MaxValue : seconds * 65536 + micros / 100 * 65536 / 10000;
    }

    /// <summary>
    /// Kind 6 reads the cursor's enabled flag as 1 or 0; ProcessOptionalToken sets that flag for
    /// the same kind.
    /// </summary>
    protected override int ProcessIntegerToken(int kind, SourceCursor cursor)
    {
        if (kind == 6)
            return cursor.IsEnabled() ? 1 : 0;

        return base.ProcessIntegerToken(kind, cursor);
    }

    /// <summary>
    /// Handles this class's phrase codes. Codes 20, 21, 24, 25 and 26 read an argument, turn it
    /// into text, and queue that text back into the scanner with ActionCode.Insert, then return
    /// false. Codes 7, 18, 19, 29 and 30 return true, and EmitValue writes their value afterwards.
    /// </summary>
    protected override bool IsPhraseEnd(char code)
    {
        bool result;
        switch ((int)code)
        {
            case 7:
            case 30:
                result = true;
                break;

            case 18:
            {
                // The argument readers overwrite mode, currentPage and tokenList, which the
                // caller's expansion still needs, so all three are saved first and restored after.
                OperandKind savedMode = mode;
                int savedPage = currentPage;
                List<int> savedTokens = tokenList;
                ParseD0CommandArgs();
                tokenList = savedTokens;
                currentPage = savedPage;
                mode = savedMode;
                // Case 18 leaves the comparison result in the depth register for EmitValue.
                SetFrame(OperandKind2.None);
                result = true;
                break;
            }

            case 19:
                BeginLayer();
                result = true;
                break;

            case 20:
            {
                OperandKind savedMode = mode;
                int savedPage = currentPage;
                List<int> savedTokens = tokenList;
                ScanUntilEnd();
                // Queues the argument's ASCII bytes as hex digit pairs, so the inserted text is
                // read as if it had been in the input.
                GetScanner().QueueItems(ExpressionParser4.Tokenize(GetASCIIString(RenderCodeBuffer())), ActionCode.Insert);
                tokenList = savedTokens;
                currentPage = savedPage;
                mode = savedMode;
                result = false;
                break;
            }

            case 21:
            {
                OperandKind savedMode = mode;
                int savedPage = currentPage;
                List<int> savedTokens = tokenList;
                ScanUntilEnd();
                // The argument is lower-cased, then its hex digits are decoded in pairs by
                // GetRLEDecoded; the result goes back into the input.
                GetScanner().QueueItems(ExpressionParser4.Tokenize(GetRLEDecoded(RenderCodeBuffer().ToLowerInvariant())), ActionCode.Insert);
                tokenList = savedTokens;
                currentPage = savedPage;
                mode = savedMode;
                result = false;
                break;
            }

            case 24:
            {
                OperandKind savedMode = mode;
                int savedPage = currentPage;
                List<int> savedTokens = tokenList;
                ScanUntilEnd();
                // Inserts the file's byte length as decimal text, or nothing when the file cannot
                // be opened or measured.
                GetScanner().QueueItems(ExpressionParser4.Tokenize(GetFileLength(RenderCodeBuffer())), ActionCode.Insert);
                tokenList = savedTokens;
                currentPage = savedPage;
                mode = savedMode;
                result = false;
                break;
            }

            case 25:
            {
                OperandKind savedMode = mode;
                int savedPage = currentPage;
                List<int> savedTokens = tokenList;
                // The optional keyword decides whether the argument is hashed as a string or
                // opened as a file and its contents hashed.
                bool fromFile = ScanKeyword(StringDecoder2.GetString(1580696739));
                ScanUntilEnd();
                GetScanner().QueueItems(ExpressionParser4.Tokenize(GetMD5String(RenderCodeBuffer(), fromFile)), ActionCode.Insert);
                tokenList = savedTokens;
                currentPage = savedPage;
                mode = savedMode;
                result = false;
                break;
            }

            case 26:
            {
                OperandKind savedMode = mode;
                int savedPage = currentPage;
                List<int> savedTokens = tokenList;
                // Offset and length both default to 0. A negative value writes an error, reports
                // the value, and falls back to 0, so GetPartialStreamMD5 never sees a negative.
                SetDepth(0);
                if (ScanKeyword(StringDecoder2.GetString(1580448165)))
                {
                    ReadInteger();
                    if (GetDepth() < 0)
                    {
                        GetScanner().BeginStatement(StringDecoder2.GetString(1579582391));
                        GetScanner().AddLine(StringDecoder2.GetString(1579582045), true).AddLine(StringDecoder2.GetString(1579636974), false);
                        GetScanner().WriteGotoLabel(GetDepth());
                        SetDepth(0);
                    }
                }

                // The offset is copied out before the depth register is cleared and reused for the
                // length.
                int offset = GetDepth();
                SetDepth(0);
                if (ScanKeyword(StringDecoder2.GetString(1580726757)))
                {
                    ReadInteger();
                    if (GetDepth() < 0)
                    {
                        GetScanner().BeginStatement(StringDecoder2.GetString(1579581961));
                        GetScanner().AddLine(StringDecoder2.GetString(1579581975), true).AddLine(StringDecoder2.GetString(1579636974), false);
                        GetScanner().WriteGotoLabel(GetDepth());
                        SetDepth(0);
                    }
                }

                int length = GetDepth();
                ScanUntilEnd();
                GetScanner().QueueItems(ExpressionParser4.Tokenize(GetPartialStreamMD5(RenderCodeBuffer(), offset, length)), ActionCode.Insert);
                tokenList = savedTokens;
                currentPage = savedPage;
                mode = savedMode;
                result = false;
                break;
            }

            case 29:
                // Stores the bound in the depth register; EmitValue code 29 passes it to
                // random.NextScaled.
                ReadInteger();
                result = true;
                break;

            default:
                result = base.IsPhraseEnd(code);
                break;
        }

        return result;
    }

    /// <summary>
    /// Sets the current file first, because TryOpenReader opens whatever file is current. The
    /// stream is disposed on every path after a successful open.
    /// </summary>
    private string GetFileLength(string path)
    {
        SetCurrentFile(new FilePath(path, true));
        Stream str;
        if (!TryOpenReader(out str))
            return string.Empty;

        try
        {
            // Non-seekable streams cannot report a length, so they give an empty string instead of
            // a number.
            return str.CanSeek ? str.Length.ToString() : string.Empty;
        }
        finally
        {
            str.Dispose();
        }
    }

    /// <summary>
    /// With recordStreamBytes false, the string's own ASCII bytes are hashed; Encoding.ASCII turns
    /// any non-ASCII character into '?' first. With true, the string is a file path and the file's
    /// contents are hashed.
    /// </summary>
    private string GetMD5String(string data, bool recordStreamBytes)
    {
        if (!recordStreamBytes)
        {
            using (MD5 md5 = MD5.Create())
            {
                // BitConverter.ToString gives two uppercase hex digits per byte, so a 16-byte MD5
                // becomes 32 digits plus whatever the Replace call leaves.
                return BitConverter.ToString(md5.ComputeHash(Encoding.ASCII.GetBytes(data))).Replace(StringDecoder2.GetString(1580698598), string.Empty);
            }
        }
        
        SetCurrentFile(new FilePath(data, true));
        Stream str;
        if (!TryOpenReader(out str))
            return string.Empty;
        try
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(str)).Replace(StringDecoder2.GetString(1580698598), string.Empty);
            }
        }
        finally
        {
            str.Dispose();
        }
    }
    
    /// <summary>
    /// Returns up to length bytes of the file, starting at offset, as hex digit pairs. A length of
    /// 0 returns early without opening the file.
    /// </summary>
    private string GetPartialStreamMD5(string file, int offset, int length)
    {
        if (length == 0) return string.Empty;
                
        SetCurrentFile(new FilePath(file, true));
        Stream str;
        if (!TryOpenReader(out str))
            return string.Empty;
        
        try
        {
            str.Position = offset;
            byte[] bytes = new byte[length];
            // A single Read may return fewer bytes than asked for, so only the read count is
            // formatted. A file shorter than offset + length gives a shorter string.
            int read = str.Read(bytes, 0, length);
            return BitConverter.ToString(bytes, 0, read).Replace(StringDecoder2.GetString(1580698598), string.Empty);
        }
        finally
        {
            str.Dispose();
        }
    }
    
    private string GetASCIIString(string str)
    {
        string result = BitConverter.ToString(System.Text.Encoding
            .ASCII.GetBytes(str))
            .Replace(StringDecoder2.GetString(1580698598), string.Empty);
                        
        return result;
    }

    /// <summary>
    /// Keeps only the characters IsHexDigit accepts and decodes them two at a time. Example: "4
    /// 8-6" gives pairs (4,8) and then (6,'0'), because an odd last digit is padded with '0' as its
    /// low digit.
    /// </summary>
    private string GetRLEDecoded(string data)
    {
        StringBuilder sb = new StringBuilder();
        List<char> chars = new List<char>();
        for (int i = 0; i < data.Length;)
        {
            if (!IsHexDigit(data[i]))
            {
                i++;
                continue;
            }
            
            chars.Add(data[i]);
            if (chars.Count == 2)
            {
                sb.Append(DecodeHexPair(chars[0], chars[1]));
                chars.Clear();
            }
                                    
            i++;
        }
        
        if (chars.Count > 0)
            sb.Append(DecodeHexPair(chars[0], '0'));
        
        string result = sb.ToString();
        return result;
    }

    /// <summary>
    /// Reads two balanced texts, resetting currentState.Position to the saved start before the
    /// second. The depth register gets the sign of their ordinal comparison: "abc" against "abd"
    /// gives -1, equal texts give 0.
    /// </summary>
    private void ParseD0CommandArgs()
    {
        int oldPos = currentState.Position;
        ReadBalancedText(false, true);
        string first = RenderCodeBuffer();
        
        currentState.Position = oldPos;
        ReadBalancedText(false, true);
        string second = RenderCodeBuffer();
        
        SetDepth(Math.Sign(string.Compare(first, second, StringComparison.Ordinal)));
    }

    /// <summary>
    /// Reads an optional overlay keyword, then an optional placement keyword, then the layer's
    /// token list, and asks the renderer to add the layer. The returned index goes in the depth
    /// register for EmitValue code 19.
    /// </summary>
    private void BeginLayer()
    {
        bool overlay = ScanKeyword(StringDecoder2.GetString(1580719449));
        LayerKind kind = ScanKeyword(StringDecoder2.GetString(1579582147))
            ? LayerKind.Above
            : ScanKeyword(StringDecoder2.GetString(1580719449)) ? LayerKind.Below : LayerKind.Normal;
        OperandKind savedMode = mode;
        int savedPage = currentPage;
        List<int> savedTokens = tokenList;
        ScanUntilEnd();
        // AddLayer reports failure with a negative index. The message below cites
        // GraphicsRenderer.LayerLimit, and the index is reset to 0.
        SetDepth(((GraphicsRenderer)GetBinder()).AddLayer(tokenList, kind, overlay));
        tokenList = savedTokens;
        currentPage = savedPage;
        mode = savedMode;
        SetFrame(OperandKind2.None);

        if (GetDepth() < 0)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579582166));
            GetScanner().AddLine(string.Format(StringDecoder2.GetString(1579582202), GraphicsRenderer.LayerLimit), true).AddLine(StringDecoder2.GetString(1579582118), false).FinishStatement();
            SetDepth(0);
        }
    }

    /// <summary>
    /// Writes the value for the phrase codes IsPhraseEnd accepted. Codes 18 and 19 write the depth
    /// register it left behind, and code 29 uses that register as the bound for a scaled random
    /// number.
    /// </summary>
    protected override void EmitValue(char code)
    {
        switch ((int)code)
        {
            case 7:
                GetScanner().GetWriter().WriteText(StringDecoder2.GetString(1580708995));
                break;
            case 18:
            case 19:
                GetScanner().GetWriter().WriteInt(GetDepth());
                break;
            case 29:
                GetScanner().GetWriter().WriteInt(random.NextScaled(GetDepth(), ref overflowFlag));
                break;
            case 30:
                GetScanner().GetWriter().WriteInt(random.NextRandomValue(ref overflowFlag));
                break;
            default:
                base.EmitValue(code);
                break;
        }
    }

    /// <summary>
    /// controlParam % 32 picks the test, and values of 32 or more invert it. For example 52 gives
    /// test 20 (reading a name), inverted. Tests other than 20 and 21 go to the base method without
    /// inversion.
    /// </summary>
    protected override bool VisitItem(SpanInfo3 oper, int controlParam, ref bool flag)
    {
        bool result;
        switch (controlParam % 32)
        {
            case 20:
            {
                flag = readingName;
                break;
            }
            case 21:
            {
                OperandKind savedMode = mode;
                mode = OperandKind.Default;
                // Scans the next token in Default mode, then restores the caller's mode so only
                // this one lookup is affected.
                ScanNextToken();
                mode = savedMode;
                IndexedReference reference = GetScanner().LookupReference(currentState.Position);
                // True only when the token is defined, has a reference, and that reference points
                // back to the same kind and ordinal.
                flag = currentState.Kind != TokenKind3.Undefined
                    && (reference != null && currentState.Kind == reference.GetTarget())
                    && currentState.Code == reference.GetOrdinal();
                break;
            }

            default:
                result = base.VisitItem(oper, controlParam, ref flag);
                return result;
        }
        
        flag = controlParam >= 32 ? !flag : flag; 
        result = true;
        return result;
    }
    
    protected override PreprocessorBase.ScanAction NextAction()
    {
        return base.NextAction();
    }
    
    /// <summary>
    /// A current code of '\0' uses the base rule. Otherwise the next token must resolve to a
    /// reference, and the state takes that reference's kind and ordinal with a 4095-biased position
    /// value.
    /// </summary>
    protected override bool CanContinue()
    {
        bool result;
        if (currentState.Code == '\0')
            result = base.CanContinue();
        else
        {
            OperandKind savedMode = mode;
            mode = OperandKind.Default;
            ScanNextToken();
            mode = savedMode;
            IndexedReference reference = GetScanner().LookupReference(currentState.Position);
            if (reference == null)
            {
                result = false;
            }
            else
            {
                currentState.Kind = reference.GetTarget();
                currentState.Code = (char)reference.GetOrdinal();
                currentState.Value = 4095 + currentState.Position;
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Every item gets index 0.
    /// </summary>
    protected override int GetIndex(ResourceHolder4 item)
    {
        return 0;
    }

    /// <summary>
    /// Kind 6 only turns the cursor's flag on; ProcessIntegerToken reads it back as 1.
    /// </summary>
    protected override void ProcessOptionalToken(int kind, SourceCursor cursor)
    {
        if (kind == 6)
        {
            cursor.SetEnabled(true);
            return;
        }

        base.ProcessOptionalToken(kind, cursor);
    }

    public override ExecutionResult Execute()
    {
        // The stopwatch starts right before the base run, so code 16 measures from the start of
        // execution unless command 31 restarts it.
        stopwatch.Start();
        return base.Execute();
    }

    /// <summary>
    /// Command codes below 6 use the base parser. Codes above 256 are reduced by 256 before the
    /// switch, so 262 acts as 6. The TextSegment5 for code 17 is still built with the unreduced
    /// code.
    /// </summary>
    protected override void ParseCommand()
    {
        int code = currentState.Code;
        if (code < 6)
        {
            base.ParseCommand();
            return;
        }

        int commandCode = code;
        if (commandCode > 256)
            commandCode -= 256;

        switch (commandCode)
        {
            case 6:
                AddLayerBatch();
                break;

            case 31:
                stopwatch.Reset();
                stopwatch.Start();
                break;
            
            // Reads a new seed; a negative value is negated before reseeding, so the same number
            // reproduces the same sequence whatever its sign.
            case 33:
                ReadInteger();
                if (GetDepth() < 0)
                {
                    SetDepth(-GetDepth());
                }

                randomSeed = GetDepth();
                random.Seed(randomSeed);
                break;

            case 38:
                AddLayerCommand();
                break;
            
            case 11:
                LoadImage();
                break;
            case 12:
                AddScaledImage();
                break;
            case 14:
                AddClip();
                break;
            case 15:
                AddNoOp();
                break;
            case 17:
                output.Items.Add(new TextSegment5(code, (ITransformable)ReadNameNode()));
                break;

            case 121:
                // Opens a nested group; layerDepth lets command 122 refuse a close with nothing
                // open.
                layerDepth++;
                output.Items.Add(new ElementVisitor3());
                break;
            case 122:
                if (layerDepth == 0)
                {
                    GetScanner().BeginStatement(StringDecoder2.GetString(1579584787))
                        .WriteText(StringDecoder2.GetString(1579584824));
                    // An unmatched close sets the scanner state to Error and adds no item.
                    GetScanner().State = ExecutionResult.Error;
                }
                else
                {
                    layerDepth--;
                    output.Items.Add(new ElementProcessor());
                }
                break;
            
            // Reads six integers and stores them as a payload; ProcessItem later writes them out
            // and passes them to the renderer as a matrix.
            case 123:
                int[] p = new int[6];
                for (int i = 0; i < 6; i++)
                {
                    ReadInteger();
                    p[i] = GetDepth();
                }

                output.Items.Add(new IntArrayPayload(p));
                break;

            default:
                base.ParseCommand();
                break;
        }
    }

    /// <summary>
    /// Stores the placement kind and the current token list so that ProcessItem can pass them to
    /// DrawBatch at render time.
    /// </summary>
    private void AddLayerBatch()
    {
        LayerKind kind = ScanKeyword(StringDecoder2.GetString(1579582147))
            ? LayerKind.Above
            : ScanKeyword(StringDecoder2.GetString(1580719449)) ? LayerKind.Below : LayerKind.Normal;
        ScanUntilEnd();
        output.Items.Add(new IntegerListRecord(kind, tokenList));
    }

    /// <summary>
    /// Reads a layer index, an action keyword, and for Set or Append a token list, then queues an
    /// ArrayOperand for the renderer. When there is no renderer it returns before reading any
    /// argument.
    /// </summary>
    private void AddLayerCommand()
    {
        GraphicsRenderer renderer = (GraphicsRenderer)GetBinder();
        if (renderer == null)
            return;

        ReadInteger();
        // Indexes above the last existing layer, or below zero, are reported and replaced by 0.
        if (GetDepth() > renderer.LayerCount() - 1)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579584912)).WriteInt(GetDepth());
            GetScanner().AddLine(StringDecoder2.GetString(1579584946), true).AddLine(StringDecoder2.GetString(1579584521), false).AddLine(StringDecoder2.GetString(1579584546), false);
            GetScanner().FinishStatement();
            SetDepth(0);
        }

        if (GetDepth() < 0)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579584729));
            GetScanner().AddLine(StringDecoder2.GetString(1579584521), true).AddLine(StringDecoder2.GetString(1579584546), false);
            GetScanner().FinishStatement();
            SetDepth(0);
        }

        Kind6 kind = ScanKeyword(StringDecoder2.GetString(1580438273)) ? Kind6.Set
            : ScanKeyword(StringDecoder2.GetString(1580917443)) ? Kind6.Append
            : ScanKeyword(StringDecoder2.GetString(1580473778)) ? Kind6.Remove
            : ScanKeyword(StringDecoder2.GetString(1580456006)) ? Kind6.Clear
            : Kind6.Invalid;
        // An unknown action writes an error and queues nothing.
        if (kind == Kind6.Invalid)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579584755));
            GetScanner().AddLine(StringDecoder2.GetString(1579584687), true).AddLine(StringDecoder2.GetString(1579585372), false).AddLine(StringDecoder2.GetString(1579585406), false);
            GetScanner().FinishStatement();
        }
        else
        {
            ArrayOperand operand = new ArrayOperand(GetDepth(), kind);
            // The test depends on Set and Append being declared before Remove and Clear in Kind6;
            // only those two read a token list.
            if (kind <= Kind6.Append)
            {
                ScanUntilEnd();
                operand.SetItems(tokenList);
            }

            output.Items.Add(operand);
        }
    }

    /// <summary>
    /// Looks up the layout recorded by LoadImage under the given image number, then picks the
    /// cached page. A page of int.MinValue means page 1, and a page that is not cached falls back
    /// to the int.MinValue entry, which holds the first image loaded for that fingerprint.
    /// </summary>
    private void AddScaledImage()
    {
        ReadInteger();
        LayoutMetrics5 layout;
        if (!layouts.TryGetValue(GetDepth(), out layout))
        {
            GetScanner().WriteQualifiedLine(StringDecoder2.GetString(1579585340), StringDecoder2.GetString(1579585329), true);
        }

        Dictionary<int, ImageBase> pages = imageCache[layout.Label()];
        ImageBase image;
        if (pages.TryGetValue(layout.Left() == int.MinValue ? 1 : layout.Left(), out image))
            output.Items.Add(new ScaledImageLayout(layout, image));
        else
            output.Items.Add(new ScaledImageLayout(layout, pages[int.MinValue]));
    }

    /// <summary>
    /// Refused when output.Mode is 1 or -1. Otherwise reads a range, an optional color, an optional
    /// thickness and a format keyword that must be present.
    /// </summary>
    private void AddClip()
    {
        if (Math.Abs(output.Mode) == 1)
        {
            GetScanner().WriteQualifiedLine(StringDecoder2.GetString(1579585340), StringDecoder2.GetString(1579585534), true);
            return;
        }

        SumElement clip = new SumElement();
        clip.SetStyle(ReadRange(false));
        if (ScanKeyword(StringDecoder2.GetString(1580696711)))
            clip.SetColor(ReadColor());
        if (ScanKeyword(StringDecoder2.GetString(1580693832)))
            ReadThickness(clip);
        ReadFormat(clip);
        output.Items.Add(clip);
    }

    /// <summary>
    /// Follows the same output.Mode rule as AddClip.
    /// </summary>
    private void AddNoOp()
    {
        if (Math.Abs(output.Mode) == 1)
            GetScanner().WriteQualifiedLine(StringDecoder2.GetString(1579585340), StringDecoder2.GetString(1579585460), true);
        else
            output.Items.Add(new NoOpHandler());
    }

    /// <summary>
    /// Parses the range, an optional label, an optional page selector and the file name. It then
    /// loads the image into the cache if its fingerprint and page are new, and records a layout
    /// under the next image number.
    /// </summary>
    private void LoadImage()
    {
        RangeOperand range = ReadRange(false);
        bool hasLabel = ScanKeyword(StringDecoder2.GetString(1580441033));
        if (hasLabel)
            ScanUntilEnd();
        string label = hasLabel ? RenderCodeBuffer() : null;

        int page = int.MinValue;
        // With the first keyword the text is read and its rendering is not kept; with the second,
        // a page number is read. The page stays int.MinValue when neither is present.
        if (ScanKeyword(StringDecoder2.GetString(1579585126)))
        {
            ScanUntilEnd();
            RenderCodeBuffer();
        }
        else if (ScanKeyword(StringDecoder2.GetString(1580719449)))
        {
            ReadInteger();
            page = GetDepth();
        }

        // The optional integer after this keyword is read and not kept.
        if (ScanKeyword(StringDecoder2.GetString(1579585146)))
            ReadInteger();

        ScanUntilEnd();
        SetCurrentFile(new FilePath(RenderCodeBuffer(), true));
        FilePath file = GetCurrentFile();
        Stream stream;
        if (!TryOpenReader(out stream))
        {
            GetScanner().WriteQualifiedLine(StringDecoder2.GetString(1579585340), string.Format(StringDecoder2.GetString(1579585029), GetCurrentFile().FileNameOnly()), true);
        }

        // A bare file name gets a fixed prefix put in front of its full path; only the FilePath
        // given to the loaders changes, not the file that was opened.
        if (file.Directory() == string.Empty)
            file = new FilePath(StringDecoder2.GetString(1580257129) + file.FullPath(), true);

        long length = 0L;
        // Non-seekable streams leave length at 0; under an evaluation licence they throw instead.
        if (stream.CanSeek)
            length = stream.Length;
        else if (LicenseManager.GetLicenseType() == LicenseType.Evaluation)
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1579585060), GetCurrentFile().FileNameOnly()));

        string fingerprint = FixedPointMath.ComputeStreamFingerprint(stream);
        // Bytes are counted only when a new cache entry was made and the length is known, so
        // reusing a cached image adds nothing.
        if (NeedsLoading(fingerprint, page) && TryLoadImage(file, fingerprint, ref stream, page) && length > 0L)
            GetScanner().AddBytes(length);

        stream.Dispose();
        // The pre-increment makes layout numbers 1, 2, 3 and so on. Range fields holding
        // BaseNode.Marker are stored as 0.
        layouts.Add(++imageCount, new LayoutMetrics5(page,
            range.Offset == BaseNode.Marker ? 0 : range.Offset,
            range.Start == BaseNode.Marker ? 0 : range.Start,
            range.Length == BaseNode.Marker ? 0 : range.Length,
            fingerprint, label));
    }

    /// <summary>
    /// Returns true only when the fingerprint is unseen, or seen without an int.MinValue entry. A
    /// raster default serves every page. For a parsed document, a page outside 1..page count writes
    /// a message and nothing is loaded.
    /// </summary>
    private bool NeedsLoading(string key, int page)
    {
        Dictionary<int, ImageBase> pages;
        if (!imageCache.TryGetValue(key, out pages))
            return true;

        if (pages.ContainsKey(page == int.MinValue ? 1 : page))
            return false;

        ImageBase image;
        if (!pages.TryGetValue(int.MinValue, out image))
            return true;

        if (image.GetKind() == ImageBase.ImageKind.Raster)
            return false;

        DocumentParser2 document = (DocumentParser2)image;
        int number = page == int.MinValue ? 1 : page;
        if (number < 1 || number > document.GetPages().Count)
        {
            GetScanner().WriteQualifiedLine(null, string.Format(StringDecoder2.GetString(1579585173), document.GetSourceName(), document.GetPages().Count), true);
        }

        return false;
    }

    /// <summary>
    /// Tries loaders in order: System.Drawing, then ScannedPage, then a filter from the options if
    /// one is set, then streamLoader. The stream is rewound or reopened between attempts. The
    /// return value tells LoadImage whether a new cache entry was made.
    /// </summary>
    private bool TryLoadImage(FilePath file, string key, ref Stream stream, int page)
    {
        try
        {
            using (Image image = Image.FromStream(stream))
            {
                CacheImage(key, new ImageSnapshot(file.FullPath(), image, stream));
                return true;
            }
        }
        catch (ArgumentException)
        {
            RewindStream(ref stream);
        }

        try
        {
            int pageIndex = page == int.MinValue ? 1 : page;
            DocumentParser2 parser = new ScannedPage(file.FullPath(), key, stream, pageIndex);
            if (parser.GetParsed())
            {
                CacheImage(key, parser);
                return true;
            }

            RewindStream(ref stream);
            parser = null;
            bool parsed;
            if (GetOptions().GetFilter() != null)
            {
                StreamParser filtered = new StreamParser(file.FullPath(), key, stream, GetOptions().GetFilter(), pageIndex);
                parser = filtered;
                parsed = filtered.GetParsed();
            }
            else
            {
                parsed = false;
            }

            // A filtered parse is stored under its page number, not int.MinValue. It returns true
            // only if it also created the fingerprint's entry.
            if (parsed)
            {
                bool added = false;
                Dictionary<int, ImageBase> pages;
                if (!imageCache.TryGetValue(key, out pages))
                {
                    imageCache.Add(key, pages = new Dictionary<int, ImageBase>());
                    added = true;
                }

                pages.Add(pageIndex, parser);
                return added;
            }

            // The stream needs rewinding only if the filter parser has read from it.
            if (parser != null)
                RewindStream(ref stream);

            // This last attempt is cached and returns true even when it fails to parse; the
            // failure is only reported through the message that names the file and its extension.
            parser = new StreamParser(file.FullPath(), key, stream, streamLoader, pageIndex);
            if (!parser.GetParsed())
            {
                GetScanner().WriteQualifiedLine(
                    string.Format(StringDecoder2.GetString(1579583837), file.FileNameOnly()),
                    string.Format(StringDecoder2.GetString(1579583826), Path.GetExtension(file.FileNameOnly()).TrimStart('.').ToUpperInvariant()),
                    true);
            }

            CacheImage(key, parser);
            return true;
        }
        catch (NamedCounter error)
        {
            GetScanner().WriteQualifiedLine(null, string.Format(StringDecoder2.GetString(1579585173), error.GetSourceName(), error.GetIndex()), true);
            return false;
        }
    }

    /// <summary>
    /// Starts a new page map holding the image under int.MinValue. Dictionary.Add throws if the
    /// fingerprint already has an entry, so this is only for new fingerprints.
    /// </summary>
    private void CacheImage(string key, ImageBase image)
    {
        Dictionary<int, ImageBase> pages = new Dictionary<int, ImageBase>();
        pages.Add(int.MinValue, image);
        imageCache.Add(key, pages);
    }

    /// <summary>
    /// Seekable streams go back to the start. Other streams are disposed and the current file is
    /// opened again, replacing the caller's reference through ref.
    /// </summary>
    private void RewindStream(ref Stream stream)
    {
        if (stream.CanSeek)
        {
            stream.Seek(0L, SeekOrigin.Begin);
        }
        else
        {
            stream.Dispose();
            if (!TryOpenReader(out stream))
            {
                GetScanner().WriteQualifiedLine(StringDecoder2.GetString(1579585340), string.Format(StringDecoder2.GetString(1579585029), GetCurrentFile().FileNameOnly()), true);
            }
        }
    }

    /// <summary>
    /// Reads one dimension and returns the depth register. Values here are 16.16 fixed point, as
    /// the later divisions by 65536 show.
    /// </summary>
    private int ReadFixed()
    {
        ReadDimension(false, false, false, StringDecoder2.GetString(1580709982));
        return GetDepth();
    }

    /// <summary>
    /// Reads space-separated components in 0..65536, meaning 0..1, until an end token. One or two
    /// components give gray from the first, three give RGB, and four or more give CMYK from the
    /// first four. For example, 32768 becomes 0.5.
    /// </summary>
    private ColorSetting ReadColor()
    {
        List<float> components = new List<float>();
        SkipFiller();
        while (true)
        {
            ReadDimension(false, false, false, StringDecoder2.GetString(1580709982));
            // An out-of-range component is reported and taken as 0 instead of being clamped.
            if (GetDepth() < 0 || GetDepth() > 65536)
            {
                GetScanner().BeginStatement(StringDecoder2.GetString(1579583859));
                GetScanner().AddLine(StringDecoder2.GetString(1579583800), true).AddLine(StringDecoder2.GetString(1579636974), false);
                GetScanner().WriteGotoLabel(GetDepth());
                SetDepth(0);
            }

            components.Add(GetDepth() / 65536f);
            ReadToken();
            // A token with a value below 768 and a kind of Symbol or above ends the list. Any
            // other token is pushed back so the next ReadDimension reads it again.
            if (currentState.Value < 768 && currentState.Kind >= TokenKind3.Symbol)
                break;

            GetScanner().PushValue(currentState.Value);
        }

        ColorSetting color;
        switch (components.Count)
        {
            case 0:
                color = new ColorSetting(ColorSpace5.Gray, (float[])null);
                break;
            case 1:
            case 2:
                color = new ColorSetting(ColorSpace5.Gray, components.GetRange(0, 1).ToArray());
                break;
            case 3:
                color = new ColorSetting(ColorSpace5.Rgb, components.ToArray());
                break;
            default:
                color = new ColorSetting(ColorSpace5.Cmyk, components.GetRange(0, 4).ToArray());
                break;
        }

        return color;
    }

    /// <summary>
    /// Reads a thickness that must not be negative (a negative one is reported and replaced by 0),
    /// then discards tokens up to the same end test ReadColor uses.
    /// </summary>
    private void ReadThickness(SumElement clip)
    {
        SkipFiller();
        ReadDimension(false, false, false, StringDecoder2.GetString(1580709982));
        if (GetDepth() < 0)
        {
            GetScanner().BeginStatement(StringDecoder2.GetString(1579583979));
            GetScanner().AddLine(StringDecoder2.GetString(1579583895), true).AddLine(StringDecoder2.GetString(1579636974), false);
            GetScanner().WriteGotoLabel(GetDepth());
            SetDepth(0);
        }

        clip.SetThickness(new FixedPointValue(GetDepth()));
        do
        {
            ReadToken();
        }
        while (!(currentState.Value < 768 && currentState.Kind >= TokenKind3.Symbol));
    }

    /// <summary>
    /// One of two keywords must come next; each wraps the following text in a different format
    /// node. If neither is found, an error is written and the clip keeps no format.
    /// </summary>
    private void ReadFormat(SumElement clip)
    {
        if (ScanKeyword(StringDecoder2.GetString(1580880397)))
        {
            ScanUntilEnd();
            clip.SetFormat(new TextNode7(RenderCodeBuffer()));
        }
        else if (ScanKeyword(StringDecoder2.GetString(1580436818)))
        {
            ScanUntilEnd();
            clip.SetFormat(new BlockWriter(RenderCodeBuffer()));
        }
        else
        {
            GetScanner().WriteQualifiedLine(StringDecoder2.GetString(1579585340), StringDecoder2.GetString(1579583556), true);
        }
    }

    /// <summary>
    /// Returns null after writing an error when the keyword is missing; ParseCommand still adds a
    /// TextSegment5 with that null.
    /// </summary>
    private NameWriterNode ReadNameNode()
    {
        if (ScanKeyword(StringDecoder2.GetString(1580696750)))
        {
            ScanUntilEnd();
            return new NameWriterNode(RenderCodeBuffer());
        }

        GetScanner().WriteQualifiedLine(StringDecoder2.GetString(1579585340), StringDecoder2.GetString(1579583598), true);
        return null;
    }
    
    protected override byte ReadByteValue()
    {
        // When the depth register holds 18, that value is returned without consulting the base
        // reader.
        byte result = (GetDepth() == 18) ? (byte)18 : base.ReadByteValue();
        return result;
    }

    /// <summary>
    /// Operations from 18 up write the current token list as raw script, split it with
    /// ScriptSplitter, and write the first part on its own lines. A second part, if present, is
    /// written with indentation capped at Inline.
    /// </summary>
    protected override void ApplyPendingIds(int operation)
    {
        if (operation < 18)
            base.ApplyPendingIds(operation);
        else
        {
            OutputMode oldState = GetScanner().Indentation;
            GetScanner().Indentation = OutputMode.Raw;
            // The writer buffer is cleared before rendering, so the script string holds only
            // tokenList and no earlier output.
            GetScanner().GetWriter().Buffer().Length = 0;
            GetScanner().GetWriter().WriteTokens(tokenList);
            string script = GetScanner().GetWriter().Buffer().ToString();
            GetScanner().Indentation = oldState;

            string[] resultCommands = new ScriptSplitter(GetOptions()).Split(script);

            // Nested indentation is stepped back one level for the split output; oldState is
            // restored at the end.
            if (GetScanner().Indentation == OutputMode.Nested)
                GetScanner().Indentation--;
            GetScanner().GetWriter().NewLine();
            GetScanner().GetWriter().WriteTokens(ExpressionParser4.Tokenize(resultCommands[0]));
            GetScanner().GetWriter().NewLine();
            if (resultCommands.Length > 1 && resultCommands[1] != null)
            {
                if (oldState > OutputMode.Inline)
                    GetScanner().Indentation = OutputMode.Inline;
                GetScanner().GetWriter().WriteTokens(ExpressionParser4.Tokenize(resultCommands[1]));
            }
            GetScanner().Indentation = oldState;
        }
    }

    /// <summary>
    /// Sends this class's record kinds to the renderer and leaves the rest to the base method. Most
    /// kinds are skipped without a renderer, but save, restore and matrix use it directly.
    /// </summary>
    internal override void ProcessItem(ResourceHolder4 item, bool posBounds)
    {
        GraphicsRenderer renderer = (GraphicsRenderer)GetBinder();
        
        switch (item.GetKind())
        {
            case NodeKind10.TextSegment:
                if (renderer != null)
                    renderer.RenderCommand((TextSegment5)item);
                return;
            case NodeKind10.IntegerList:
                if (renderer != null)
                    renderer.DrawBatch((IntegerListRecord)item);
                return;
            case NodeKind10.Clip:
                if (renderer != null)
                    renderer.PushClip((SumElement)item);
                return;
            case NodeKind10.ClipEnd:
                if (renderer != null)
                    renderer.PopClip();
                return;
            case NodeKind10.LayerOperand:
                if (renderer != null)
                    renderer.ApplyLayerCommand((ArrayOperand)item);
                return;
            case NodeKind10.SaveState:
                // The written save marker and the renderer's SaveState go together, so the
                // renderer's state stack matches the output; RestoreState mirrors it.
                GetScanner().GetWriter().WriteChar('q');
                GetScanner().GetWriter().WriteChar(' ');
                renderer.SaveState();
                return;
            case NodeKind10.RestoreState:
                GetScanner().GetWriter().WriteChar('Q');
                GetScanner().GetWriter().WriteChar(' ');
                renderer.RestoreState();
                return;
            case NodeKind10.Matrix:
                // Sync is called before the matrix is written, so the renderer's pending output
                // comes first.
                renderer.Sync();
                IntArrayPayload param = (IntArrayPayload)item;
                foreach (int p in param.GetValues())
                {
                    GetScanner().GetWriter().WriteInt(p).WriteText(StringDecoder2.GetString(1580706615));
                }

                GetScanner().GetWriter().WriteText(StringDecoder2.GetString(1579583500));
                ((GraphicsRenderer)GetBinder()).ApplyMatrix(param.GetValues());
                return;
        }

        base.ProcessItem(item, posBounds);
    }

    /// <summary>
    /// Works on a copy, so the caller's list is unchanged. It appends a 4095-biased marker for the
    /// current scanner position, queues the list, and interprets it with RunOperands.
    /// </summary>
    internal bool ProcessOperands(List<int> items)
    {
        List<int> ids = new List<int>(items);
        ids.Add(4095 + GetScanner().Position());
        GetScanner().QueueListSpecial(ids);
        return RunOperands();
    }

    /// <summary>
    /// A postfix interpreter: numbers and bracketed arrays are collected as operands until a run of
    /// letters forms an operator name, which is then applied to them. The result is false if any
    /// restore fails.
    /// </summary>
    private bool RunOperands()
    {
        GraphicsRenderer renderer = (GraphicsRenderer)GetBinder();
        List<object> operands = new List<object>();
        StringBuilder name = new StringBuilder();
        bool result = true;
        while (true)
        {
            if (!NextToken())
            {
                // When input runs out, the scanner is unwound and any pending name is applied, so
                // a trailing operator is not lost.
                GetScanner().Unwind();
                result &= ApplyOperator(name, operands, renderer);
                break;
            }

            char ch = currentState.Code;
            if (ch >= '0' && ch <= '9' || ch == '.' || ch == ',' || ch == '+' || ch == '-')
            {
                // The token is pushed back so ReadFixed reads the whole number, sign and
                // separators included.
                GetScanner().PushValue(currentState.Value);
                operands.Add(ReadFixed());
            }
            else if (ch == '[')
            {
                ReadArray(operands);
            }
            else
            {
                do
                {
                    name.Append(currentState.Code);
                    ScanLoop();
                }
                while (IsOperatorChar() && currentState.Kind != TokenKind3.None);

                result &= ApplyOperator(name, operands, renderer);
                // The character that ended the name is pushed back to start the next operand or
                // operator.
                GetScanner().PushValue(currentState.Value);
            }
        }

        return result;
    }

    private bool IsOperatorChar()
    {
        char ch = currentState.Code;
        return ch >= 'a' && ch <= 'z' || ch >= 'A' && ch <= 'Z' || ch == '*';
    }

    /// <summary>
    /// Collects numbers until ']'. An end of input or any other token also closes the array, and
    /// that token is pushed back so RunOperands sees it.
    /// </summary>
    private void ReadArray(List<object> operands)
    {
        List<int> values = new List<int>();
        while (true)
        {
            if (!NextToken())
            {
                operands.Add(values);
                GetScanner().PushValue(currentState.Value);
                break;
            }

            char ch = currentState.Code;
            if (ch >= '0' && ch <= '9' || ch == '.' || ch == ',' || ch == '+' || ch == '-')
            {
                GetScanner().PushValue(currentState.Value);
                values.Add(ReadFixed());
            }
            else if (ch == ']')
            {
                operands.Add(values);
                break;
            }
            else
            {
                operands.Add(values);
                GetScanner().PushValue(currentState.Value);
                break;
            }
        }
    }

    private bool NextToken()
    {
        ScanUntilNewline();
        return currentState.Kind != TokenKind3.None;
    }

    /// <summary>
    /// Matches the name against known operators and calls the renderer or the path builder. Unknown
    /// names do nothing, and in every case the name and operands are cleared afterwards.
    /// </summary>
    private bool ApplyOperator(StringBuilder nameBuffer, List<object> operands, GraphicsRenderer renderer)
    {
        // Operands with no operator name are dropped.
        if (nameBuffer.Length == 0)
        {
            nameBuffer.Length = 0;
            operands.Clear();
            return true;
        }

        bool result = true;
        string name = nameBuffer.ToString();

        if (name == StringDecoder2.GetString(1580565555))
        {
            renderer.SaveState();
        }
        else if (name == StringDecoder2.GetString(1580566010))
        {
            result &= renderer.RestoreState();
        }
        else if (name == StringDecoder2.GetString(1580723026))
        {
            PadOperands(operands, 6);
            renderer.ApplyMatrix(new int[] { (int)operands[0], (int)operands[1], (int)operands[2], (int)operands[3], (int)operands[4], (int)operands[5] });
        }
        else if (name == StringDecoder2.GetString(1580707625) || name == StringDecoder2.GetString(1580565818))
        {
            PadOperands(operands, 1);
            renderer.SetPaintColor(ColorSpace5.Gray, new float[] { (int)operands[0] / 65536f }, name == StringDecoder2.GetString(1580707625));
        }
        else if (name == StringDecoder2.GetString(1580245650) || name == StringDecoder2.GetString(1580245669))
        {
            PadOperands(operands, 3);
            renderer.SetPaintColor(ColorSpace5.Rgb, new float[] { (int)operands[0] / 65536f, (int)operands[1] / 65536f, (int)operands[2] / 65536f }, name == StringDecoder2.GetString(1580245650));
        }
        else if (name == StringDecoder2.GetString(1580711327) || name == StringDecoder2.GetString(1580565954))
        {
            PadOperands(operands, 4);
            renderer.SetPaintColor(ColorSpace5.Cmyk, new float[] { (int)operands[0] / 65536f, (int)operands[1] / 65536f, (int)operands[2] / 65536f, (int)operands[3] / 65536f }, name == StringDecoder2.GetString(1580711327));
        }
        else if (name == StringDecoder2.GetString(1580711584))
        {
            PadOperands(operands, 2);
            // Y is negated for every path point. Operands 10 and 20 become the point (10, -20).
            pathBuilder.MoveTo(new Point((int)operands[0], -(int)operands[1]));
        }
        else if (name == StringDecoder2.GetString(1580665441))
        {
            PadOperands(operands, 2);
            pathBuilder.LineTo(new Point((int)operands[0], -(int)operands[1]));
        }
        else if (name == StringDecoder2.GetString(1580665465))
        {
            PadOperands(operands, 6);
            pathBuilder.CurveTo(new Point((int)operands[0], -(int)operands[1]), new Point((int)operands[2], -(int)operands[3]), new Point((int)operands[4], -(int)operands[5]));
        }
        else if (name == StringDecoder2.GetString(1581178884))
        {
            PadOperands(operands, 4);
            // Builds the rectangle by hand. Corner operands 10 and 20 with size 30 and 5 give
            // (10,-25), (40,-25), (40,-20), (10,-20), then the subpath is closed.
            Point corner = new Point((int)operands[0], -(int)operands[1]);
            Size size = new Size((int)operands[2], (int)operands[3]);
            pathBuilder.MoveTo(new Point(corner.X, corner.Y - size.Height));
            pathBuilder.LineTo(new Point(corner.X + size.Width, corner.Y - size.Height));
            pathBuilder.LineTo(new Point(corner.X + size.Width, corner.Y));
            pathBuilder.LineTo(corner);
            pathBuilder.CloseSubpath();
        }
        else if (name == StringDecoder2.GetString(1580719636))
        {
            pathBuilder.CloseSubpath();
        }
        else if (name == StringDecoder2.GetString(1580565707)
                 || name == StringDecoder2.GetString(1580566002)
                 || name == StringDecoder2.GetString(1580565794)
                 || name == StringDecoder2.GetString(1580565539)
                 || name == StringDecoder2.GetString(1580207276)
                 || name == StringDecoder2.GetString(1580727562)
                 || name == StringDecoder2.GetString(1580232410)
                 || name == StringDecoder2.GetString(1580711592)
                 || name == StringDecoder2.GetString(1580232429))
        {
            // The name is stored as path data before drawing, so the renderer gets the operator
            // that ended the path.
            pathBuilder.SetPathData(name);
            renderer.DrawPath(pathBuilder);
            pathBuilder = new SvgPathBuilder();
        }
        else if (name == StringDecoder2.GetString(1580565906) || name == StringDecoder2.GetString(1580207020))
        {
            pathBuilder.SetPathData(name);
            renderer.ClipPath(pathBuilder);
            pathBuilder = new SvgPathBuilder();
        }
        else if (name == StringDecoder2.GetString(1580711603))
        {
            pathBuilder = new SvgPathBuilder();
        }
        else if (name == StringDecoder2.GetString(1580719115))
        {
            PadOperands(operands, 1);
            renderer.SetLineWidth((int)operands[0]);
        }
        else if (name == StringDecoder2.GetString(1580565563))
        {
            PadOperands(operands, 1);
            // Join and cap styles are whole numbers, so the fixed value is divided by 65536 with
            // integer division: 131072 gives 2. Width and miter limit are passed as fixed values.
            renderer.SetLineJoin((int)operands[0] / 65536);
        }
        else if (name == StringDecoder2.GetString(1580565970))
        {
            PadOperands(operands, 1);
            renderer.SetMiterLimit((int)operands[0]);
        }
        else if (name == StringDecoder2.GetString(1581203682))
        {
            PadOperands(operands, 1);
            renderer.SetStartCap((int)operands[0] / 65536);
        }
        else if (name == StringDecoder2.GetString(1579583494))
        {
            PadOperands(operands, 1);
            renderer.SetEndCap((int)operands[0] / 65536);
        }
        else if (name == StringDecoder2.GetString(1579583513))
        {
            PadOperands(operands, 1);
            renderer.SetDashCap((int)operands[0] / 65536);
        }
        else if (name == StringDecoder2.GetString(1580565523))
        {
            PadOperands(operands, 2);
            int[] dashes;
            // The dash pattern comes from a bracketed array; any other first operand gives an
            // empty pattern.
            if (operands[0] is List<int>)
                dashes = ((List<int>)operands[0]).ToArray();
            else
                dashes = new int[0];
            renderer.SetDash(dashes, (int)operands[1]);
        }
        else if (name == StringDecoder2.GetString(1579583504) || name == StringDecoder2.GetString(1581209813))
        {
            PadOperands(operands, 1);
            renderer.SetOpacity((int)operands[0] / 65536f, name == StringDecoder2.GetString(1579583504));
        }

        nameBuffer.Length = 0;
        operands.Clear();
        return result;
    }

    /// <summary>
    /// Pads with boxed zeros up to count and never removes extra operands. Operators read from
    /// index 0, so with three operands a two-operand name uses the first two.
    /// </summary>
    private void PadOperands(List<object> operands, int count)
    {
        while (operands.Count < count)
        {
            operands.Add(0);
        }
    }

    /// <summary>
    /// Builds a processor over the same source, context and options, and gives it this processor's
    /// random, seed and writer indent level so nested output continues from here.
    /// </summary>
    protected override ExpressionParser4 CloneForNested()
    {
        ContentProcessor3 cln = new ContentProcessor3(GetSourceFile(), GetContext(), GetOptions());
        cln.random = random;
        cln.randomSeed = randomSeed;
        cln.GetScanner().GetWriter().SetIndentLevel(GetScanner().GetWriter().GetIndentLevel());
        cln.NotifyListeners(CreateToken());

        return cln;
    }
}
