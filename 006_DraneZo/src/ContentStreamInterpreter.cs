/*
 * Extends a token-driven parser with commands that push computed text back as tokens (string
 * compare, hex escape and unescape, file size, MD5, file dump), yield numbers (elapsed timer,
 * random values, image count), or add nodes to Context.Nodes (literals, color-stack operations,
 * links, images, save, restore, matrix). RenderElement later turns those nodes into output on the
 * PdfGraphicsWriter returned by GetLinker. ExecutePathList runs a small postfix operator language
 * that builds paths and sets graphics state on the same writer. Commands that parse nested text
 * save State, Marker and Indexes first and restore them afterwards. Images are kept in two maps:
 * images indexed by load count and imageCache keyed by a sampled content hash.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Most overrides take a numeric code from Token.Character and handle only their own codes, passing
/// every other code to the base class.
/// </summary>
internal class ContentStreamInterpreter : ExpressionParser4
{
    /// <summary>
    /// Incremented before each insert in LoadImage, so the first image has key 1 in images;
    /// ExecuteOpcode item 9 reports it.
    /// </summary>
    private int imageCount;
    /// <summary>
    /// Seeded from the clock in InitializeState or reseeded by opcode 33; CreateChild hands this
    /// same object to child parsers, so they continue one shared sequence.
    /// </summary>
    private LaggedFibonacciRandom random;
    /// <summary>
    /// Holds the last seed given to random, reported by ExecuteOpcode item 9 and copied into
    /// children.
    /// </summary>
    private int randomSeed;
    /// <summary>
    /// Latched on the first RefreshConfigState call; configuredValueSet records that the latch has
    /// happened.
    /// </summary>
    private int configuredValue;
    private bool configuredValueSet;
    /// <summary>
    /// True only while ReadControlSequenceName runs, including nested calls; TryVisit test 20
    /// reports it.
    /// </summary>
    private bool inCsname;
    private int storedTotal;
    /// <summary>
    /// Number of save nodes not yet matched by a restore; a restore at depth zero is refused with
    /// an error.
    /// </summary>
    private int saveDepth;
    /// <summary>
    /// Maps content hash to page-to-resource entries; key int.MinValue holds the resource for the
    /// whole file, and other keys are per-page entries added only by the host-loader branch of
    /// LoadImageData.
    /// </summary>
    private readonly Dictionary<string, Dictionary<int, ImageResource>> imageCache = new Dictionary<string, Dictionary<int, ImageResource>>();
    /// <summary>
    /// Maps imageCount values to the size, page, hash and attributes recorded by LoadImage, for
    /// lookup by RefImage.
    /// </summary>
    private readonly Dictionary<int, ImageDimensions> images = new Dictionary<int, ImageDimensions>();
    /// <summary>
    /// Fallback loader used by LoadImageData when the host loader is absent or cannot read the
    /// data.
    /// </summary>
    private readonly IPackageReader defaultLoader = new DefaultResourceLoader();
    /// <summary>
    /// Started by Execute and restarted by opcode 31; GetElapsedTime reads it.
    /// </summary>
    private Stopwatch elapsedTimer = new Stopwatch();
    /// <summary>
    /// Path being built by the path operators; it is replaced with a new empty PathCommand after
    /// each paint, clip or n operator.
    /// </summary>
    private PathCommand currentPath = new PathCommand();

    /// <summary>
    /// Unlike the other constructors, this one skips InitializeState, so random stays null until a
    /// caller assigns it; CreateChild assigns its own generator and seed to each child.
    /// </summary>
    protected ContentStreamInterpreter(StringPair source, GraphicElement3 context, Document7 host)
        : base(source, context, host)
    {
    }

    public ContentStreamInterpreter(GraphicElement3 context, Document7 host)
        : base(context, host)
    {
        InitializeState();
    }

    public ContentStreamInterpreter(string fileName, GraphicElement3 context, Document7 host)
        : base(fileName, context, host)
    {
        InitializeState();
    }

    public ContentStreamInterpreter(Stream stream, GraphicElement3 context, Document7 host)
        : base(stream, context, host)
    {
        InitializeState();
    }

    /// <summary>
    /// Called by the public constructors after the base constructor has set up the scanner, because
    /// it reads trace state and builds the generator from GetScanner().
    /// </summary>
    private void InitializeState()
    {
        if (GetScanner().IsTraceEnabled())
        {
            WriteFirstSlot(4736287);
            WriteSecondSlot(4736287);
        }
        // DateTime.Now is local time, so the seed depends on the machine's time zone as well as
        // the clock.
        TimeSpan sinceEpoch = DateTime.Now - new DateTime(1970, 1, 1);
        int seconds = (int)Math.Truncate(sinceEpoch.TotalSeconds);
        // Fraction of the current second in microseconds, 0 to 999999: ticks are 100 ns, so
        // dividing by 10 gives whole microseconds, and the whole seconds are then removed.
        int microseconds = (int)(sinceEpoch.Ticks / 10L - seconds * 1000000L);
        // For example, 0.25 s into a second whose count ends in 000123 gives 250000 * 1000 + 123 =
        // 250000123; the largest possible seed is 999999000 + 999999, which still fits in an int.
        randomSeed = microseconds * 1000 + seconds % 1000000;
        random = new LaggedFibonacciRandom(GetScanner());
        random.Seed(randomSeed);
    }

    protected override FlowLayouter CreateTokenizer()
    {
        return new TokenReader4();
    }

    protected override PageRenderer8 CreateLinker()
    {
        return new PdfGraphicsWriter();
    }

    /// <summary>
    /// The cast relies on CreateLinker having produced a PdfGraphicsWriter.
    /// </summary>
    protected override void ResetOutput()
    {
        ((PdfGraphicsWriter)GetLinker()).ResetWithColor(Color.Black);
    }

    protected override CodeGenerator CreateCodeGenerator()
    {
        return new ItemMatcher();
    }

    /// <summary>
    /// Reads the scanner's current value for the state descriptor; RefreshConfigState compares this
    /// value against configuredValue.
    /// </summary>
    private int GetStateValue()
    {
        return GetScanner().GetIntFromEnum(DescriptorRegistry.StateDescriptor);
    }

    internal int GetConfiguredValue()
    {
        return configuredValue;
    }

    /// <summary>
    /// WriteFirstSlot and WriteSecondSlot store an int in the scanner under two different
    /// descriptors; InitializeState writes the same constant to both when tracing is on.
    /// </summary>
    internal void WriteFirstSlot(int value)
    {
        GetScanner().SetIntFromItk(DescriptorRegistry.ItemDescriptorOne, value);
    }

    internal void WriteSecondSlot(int value)
    {
        GetScanner().SetIntFromItk(DescriptorRegistry.ItemDescriptorTwo, value);
    }

    internal int GetStoredTotal()
    {
        return storedTotal;
    }

    internal void SetStoredTotal(int value)
    {
        storedTotal = value;
    }

    /// <summary>
    /// The first call records the state value; each later call compares the current value with it
    /// and reports through WriteCall when they differ. The recorded value is never updated
    /// afterwards.
    /// </summary>
    internal void RefreshConfigState()
    {
        if (!configuredValueSet)
        {
            configuredValue = GetStateValue();
            configuredValueSet = true;
        }
        else if (configuredValue != GetStateValue())
        {
            GetScanner().WriteCall(StringTable5.Lookup(-843646817), StringTable5.Lookup(-843646813), false);
        }
    }

    /// <summary>
    /// Only mode 1 does extra work: the current token's control index is looked up, and a cached
    /// reference either rewrites the token in place, which returns false, or puts it back with an
    /// extra token queued.
    /// </summary>
    protected override bool CanLeave(int mode)
    {
        if (mode == 1)
        {
            ControlReference reference = GetScanner().GetCachedValue(Token.ControlIndex);
            if (reference != null)
            {
                // Kinds above MaxCommand are turned into a plain character token whose code packs
                // kind and character, e.g. kind 11 with 'A' (65) gives 256 * 11 + 65 = 2881;
                // ControlIndex is cleared because the token no longer names a control.
                if (reference.GetKind() > TokenKind3.MaxCommand)
                {
                    Token.Kind = reference.GetKind();
                    Token.Character = (char)reference.GetArgumentValue();
                    Token.Code = 256 * (int)Token.Kind + Token.Character;
                    Token.ControlIndex = 0;
                    return false;
                }
                // The current code is emitted back, and a token of 4095 plus ReadKey16 goes to the
                // front of the pending list.
                GetScanner().EmitLiteral(Token.Code);
                GetScanner().GetPendingTokens().Insert(0, 4095 + GetScanner().ReadKey16());
            }
        }
        return true;
    }

    /// <summary>
    /// Reads one statement token and resolves its meaning. It always returns true.
    /// </summary>
    protected override bool IsEnabled()
    {
        ParseStatement();
        ControlReference reference = GetScanner().GetCachedValue(Token.ControlIndex);
        // A cached reference supplies kind and character, and the code becomes 4095 plus the
        // control index.
        if (reference != null)
        {
            Token.Kind = reference.GetKind();
            Token.Character = (char)reference.GetArgumentValue();
            Token.Code = 4095 + Token.ControlIndex;
            return true;
        }
        // When nothing is cached, the token becomes Relax, and both its code and ControlIndex are
        // derived from ReadKey13.
        Token.Kind = TokenKind3.Relax;
        Token.Character = '\0';
        Token.Code = 4095 + GetScanner().ReadKey13();
        Token.ControlIndex = GetScanner().ReadKey13();
        return true;
    }

    /// <summary>
    /// The flag is saved and restored rather than set back to false, so a name read inside another
    /// name read leaves the outer read still flagged.
    /// </summary>
    protected override string ReadControlSequenceName()
    {
        bool saved = inCsname;
        inCsname = true;
        string name = base.ReadControlSequenceName();
        inCsname = saved;
        return name;
    }

    /// <summary>
    /// Leading IgnoreSpaces tokens with character 1 are consumed through IsEnabled; any other
    /// IgnoreSpaces token ends the command at once with the current state.
    /// </summary>
    protected override void ExecuteOpcode(ChangeKind change, bool flag)
    {
        while (Token.Kind == TokenKind3.IgnoreSpaces)
        {
            if (Token.Character != 1)
            {
                FinishCommand(change, flag);
                return;
            }
            IsEnabled();
        }
        // Only LastItem tokens with characters 6, 9, 16, 17 or 18 are answered here; each leaves
        // its number in the state index.
        if (Token.Kind != TokenKind3.LastItem)
        {
            base.ExecuteOpcode(change, flag);
            return;
        }
        int item = Token.Character;
        switch (item)
        {
            case 6:
                SetStateIndex(100);
                break;
            case 9:
                SetStateIndex(imageCount);
                break;
            case 16:
                SetStateIndex(GetElapsedTime());
                break;
            case 17:
                SetStateIndex((int)GetHost().GetEscapeMode());
                break;
            case 18:
                SetStateIndex(randomSeed);
                break;
            default:
                base.ExecuteOpcode(change, flag);
                return;
        }
        // The handler is cleared before finishing, so FinishCommand sees a plain integer result.
        SetStateHandler(ChangeKind.None);
        FinishCommand(change, flag);
    }

    /// <summary>
    /// Returns the stopwatch time as a fixed-point value with 65536 per second, capped at
    /// int.MaxValue.
    /// </summary>
    private int GetElapsedTime()
    {
        TimeSpan elapsed = elapsedTimer.Elapsed;
        int seconds = (int)Math.Truncate(elapsed.TotalSeconds);
        // Microseconds within the current second, 0 to 999999.
        int microseconds = (int)(elapsed.Ticks / 10L - seconds * 1000000L);
        if (seconds <= 32767)
        {
            // Dividing by 100 gives units of 0.1 ms, which are then scaled to 1/65536 s. For
            // example, 2.5 s gives 2 * 65536 + 5000 * 65536 / 10000 = 131072 + 32768 = 163840; at
            // 32767 s the sum is at most 2147483641, so it stays below int.MaxValue.
            return seconds * 65536 + microseconds / 100 * 65536 / 10000;
        }
        return int.MaxValue;
    }

    /// <summary>
    /// Code 6 reads the field as 1 when set and 0 otherwise; WriteFlag sets the same field to true.
    /// </summary>
    protected override int ReadFlag(int code, FieldInfo2 field)
    {
        if (code == 6)
        {
            return field.IsSet() ? 1 : 0;
        }
        return base.ReadFlag(code, field);
    }

    /// <summary>
    /// Handles special characters that need arguments. The cases that push result text as tokens
    /// return false. The cases that return true (7, 18, 19, 29 and 30) leave any value in the state
    /// index for EmitSpecialChar to print.
    /// </summary>
    protected override bool HandleSpecialChar(char code)
    {
        int command = code;
        switch (command)
        {
            // Codes 7 and 30 scan no arguments here; all of their work happens in EmitSpecialChar.
            case 7:
            case 30:
                break;
            case 20:
            {
                // ParseNumberToken overwrites Indexes with the argument's token list and
                // BuildTokenText reads it, so the caller's State, Marker and Indexes are saved
                // here and put back after the result is pushed.
                ParseMode savedState = State;
                int savedMarker = Marker;
                List<int> savedIndexes = Indexes;
                ParseNumberToken();
                // The result string is converted to tokens and inserted into the input, so it is
                // read next as if it had been typed there.
                GetScanner().PushTokens(ScriptParser.ToTokenList(EscapeHex(BuildTokenText())), Action2.Inserted);
                Indexes = savedIndexes;
                Marker = savedMarker;
                State = savedState;
                return false;
            }
            case 21:
            {
                ParseMode savedState = State;
                int savedMarker = Marker;
                List<int> savedIndexes = Indexes;
                ParseNumberToken();
                GetScanner().PushTokens(ScriptParser.ToTokenList(UnescapeHex(BuildTokenText().ToLowerInvariant())), Action2.Inserted);
                Indexes = savedIndexes;
                Marker = savedMarker;
                State = savedState;
                return false;
            }
            case 24:
            {
                ParseMode savedState = State;
                int savedMarker = Marker;
                List<int> savedIndexes = Indexes;
                ParseNumberToken();
                GetScanner().PushTokens(ScriptParser.ToTokenList(GetFileSize(BuildTokenText())), Action2.Inserted);
                Indexes = savedIndexes;
                Marker = savedMarker;
                State = savedState;
                return false;
            }
            case 25:
            {
                ParseMode savedState = State;
                int savedMarker = Marker;
                List<int> savedIndexes = Indexes;
                // The optional keyword must come before the braced argument; it switches the hash
                // from the argument text to the contents of the file it names.
                bool isFile = ScanKeyword(StringTable5.Lookup(-844749243));
                ParseNumberToken();
                GetScanner().PushTokens(ScriptParser.ToTokenList(GetMd5Sum(BuildTokenText(), isFile)), Action2.Inserted);
                Indexes = savedIndexes;
                Marker = savedMarker;
                State = savedState;
                return false;
            }
            case 26:
            {
                ParseMode savedState = State;
                int savedMarker = Marker;
                List<int> savedIndexes = Indexes;
                // Both the offset and the length start at 0 before their optional keywords, so a
                // missing keyword means 0; a negative value is reported and replaced by 0.
                SetStateIndex(0);
                if (ScanKeyword(StringTable5.Lookup(-845016278)))
                {
                    ScanInt();
                    if (GetStateIndex() < 0)
                    {
                        GetScanner().BeginMessage(StringTable5.Lookup(-843646606));
                        GetScanner().AddHelpLine(StringTable5.Lookup(-843646708), true).AddHelpLine(StringTable5.Lookup(-843655288), false);
                        GetScanner().WriteLineNumber(GetStateIndex());
                        SetStateIndex(0);
                    }
                }
                int offset = GetStateIndex();
                SetStateIndex(0);
                if (ScanKeyword(StringTable5.Lookup(-844736312)))
                {
                    ScanInt();
                    if (GetStateIndex() < 0)
                    {
                        GetScanner().BeginMessage(StringTable5.Lookup(-843646664));
                        GetScanner().AddHelpLine(StringTable5.Lookup(-843646510), true).AddHelpLine(StringTable5.Lookup(-843655288), false);
                        GetScanner().WriteLineNumber(GetStateIndex());
                        SetStateIndex(0);
                    }
                }
                // A missing or zero length makes GetFileDump return an empty string without
                // opening the file.
                int length = GetStateIndex();
                ParseNumberToken();
                GetScanner().PushTokens(ScriptParser.ToTokenList(GetFileDump(BuildTokenText(), offset, length)), Action2.Inserted);
                Indexes = savedIndexes;
                Marker = savedMarker;
                State = savedState;
                return false;
            }
            case 18:
            {
                ParseMode savedState = State;
                int savedMarker = Marker;
                List<int> savedIndexes = Indexes;
                // Leaves -1, 0 or 1 in the state index; because the case returns true,
                // EmitSpecialChar prints it.
                CompareStrings();
                Indexes = savedIndexes;
                Marker = savedMarker;
                State = savedState;
                SetStateHandler(ChangeKind.None);
                break;
            }
            case 19:
                InitColorStack();
                break;
            // Scans the bound that EmitSpecialChar case 29 passes to NextSigned.
            case 29:
                ScanInt();
                break;
            default:
                return base.HandleSpecialChar(code);
        }
        return true;
    }

    /// <summary>
    /// Returns the file's length in bytes as decimal text. The result is empty when the file cannot
    /// be opened or its stream cannot seek, since Length needs seeking.
    /// </summary>
    private string GetFileSize(string fileName)
    {
        // Sets the current source so that TryOpenSource opens this name; the source stays current
        // after the method returns.
        SetCurrentSource(new SourceFile(fileName, true));
        Stream stream;
        if (!TryOpenSource(out stream))
        {
            return string.Empty;
        }
        try
        {
            if (!stream.CanSeek)
            {
                return string.Empty;
            }
            return stream.Length.ToString();
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// With isFile false, the text itself is hashed; Encoding.ASCII turns any non-ASCII character
    /// into '?' before hashing. With isFile true, the text is a file name, and an unopenable file
    /// gives an empty string.
    /// </summary>
    private string GetMd5Sum(string text, bool isFile)
    {
        if (!isFile)
        {
            using (MD5 md5 = MD5.Create())
            {
                // BitConverter.ToString writes each hash byte as two uppercase hex digits with
                // separators, and a table string is then replaced by nothing.
                return BitConverter.ToString(md5.ComputeHash(Encoding.ASCII.GetBytes(text))).Replace(StringTable5.Lookup(-844748075), string.Empty);
            }
        }
        SetCurrentSource(new SourceFile(text, true));
        Stream stream;
        if (!TryOpenSource(out stream))
        {
            return string.Empty;
        }
        try
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace(StringTable5.Lookup(-844748075), string.Empty);
            }
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// Returns up to length bytes starting at byte offset, each as two uppercase hex digits. A
    /// single Read call may return fewer bytes, and only the bytes actually read are converted, so
    /// an offset past the end gives an empty string.
    /// </summary>
    private string GetFileDump(string fileName, int offset, int length)
    {
        if (length == 0)
        {
            return string.Empty;
        }
        SetCurrentSource(new SourceFile(fileName, true));
        Stream stream;
        if (!TryOpenSource(out stream))
        {
            return string.Empty;
        }
        try
        {
            stream.Position = offset;
            byte[] buffer = new byte[length];
            int read = stream.Read(buffer, 0, length);
            return BitConverter.ToString(buffer, 0, read).Replace(StringTable5.Lookup(-844748075), string.Empty);
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// Each character becomes the two uppercase hex digits of its ASCII byte; for example, 'H'
    /// becomes 48 and 'i' becomes 69.
    /// </summary>
    private string EscapeHex(string text)
    {
        return BitConverter.ToString(Encoding.ASCII.GetBytes(text)).Replace(StringTable5.Lookup(-844748075), string.Empty);
    }

    /// <summary>
    /// Decodes hex digit pairs into characters and skips every character that is not a hex digit.
    /// The caller lowercases the text first.
    /// </summary>
    private string UnescapeHex(string text)
    {
        StringBuilder result = new StringBuilder();
        List<char> pair = new List<char>();
        int index = 0;
        while (index < text.Length)
        {
            if (IsHexDigit(text[index]))
            {
                pair.Add(text[index]);
                if (pair.Count == 2)
                {
                    result.Append(DecodeHexPair(pair[0], pair[1]));
                    pair.Clear();
                }
            }
            index++;
        }
        // A leftover odd digit is padded on the right with '0'; for example, "48 6" decodes the
        // pairs 48 and 60.
        if (pair.Count > 0)
        {
            result.Append(DecodeHexPair(pair[0], '0'));
        }
        return result.ToString();
    }

    /// <summary>
    /// Reads two balanced texts and leaves the sign of their ordinal comparison in the state index,
    /// e.g. "abc" against "abd" gives -1.
    /// </summary>
    private void CompareStrings()
    {
        int start = Token.ControlIndex;
        ScanToks(false, true);
        string first = BuildTokenText();
        // Token.ControlIndex is put back to its value before the first scan, so the second scan
        // starts with the same index.
        Token.ControlIndex = start;
        ScanToks(false, true);
        string second = BuildTokenText();
        SetStateIndex(Math.Sign(string.Compare(first, second, StringComparison.Ordinal)));
    }

    /// <summary>
    /// Creates a new color stream on the writer from the scanned keywords and initial token list,
    /// and leaves its index in the state index.
    /// </summary>
    private void InitColorStack()
    {
        // The first keyword sets pageMode. The kind is then chosen from two further keyword
        // checks, the second of which uses the same table string as this one.
        bool pageMode = ScanKeyword(StringTable5.Lookup(-844729412));
        ColorSpaceKind3 kind = ScanKeyword(StringTable5.Lookup(-843646578)) ? ColorSpaceKind3.Direct : ScanKeyword(StringTable5.Lookup(-844729412)) ? ColorSpaceKind3.Page : ColorSpaceKind3.Origin;
        ParseMode savedState = State;
        int savedMarker = Marker;
        List<int> savedIndexes = Indexes;
        ParseNumberToken();
        // A negative return from AddStream means the writer refused the stream; the error that
        // follows cites maxStreamCount.
        SetStateIndex(((PdfGraphicsWriter)GetLinker()).AddStream(Indexes, kind, pageMode));
        Indexes = savedIndexes;
        Marker = savedMarker;
        State = savedState;
        SetStateHandler(ChangeKind.None);
        if (GetStateIndex() >= 0)
        {
            return;
        }
        GetScanner().BeginMessage(StringTable5.Lookup(-843646575));
        GetScanner().AddHelpLine(string.Format(StringTable5.Lookup(-843646539), PdfGraphicsWriter.maxStreamCount), true).AddHelpLine(StringTable5.Lookup(-843646367), false).EmitStatement();
        SetStateIndex(0);
    }

    /// <summary>
    /// Prints the values that HandleSpecialChar prepared: codes 18 and 19 print the state index,
    /// code 29 prints a random value bounded by the scanned int, and code 30 prints a value from
    /// NextRejection. Any arithmetic error is recorded in arithmeticError.
    /// </summary>
    protected override void EmitSpecialChar(char code)
    {
        int command = code;
        switch (command)
        {
            case 7:
                GetScanner().GetWriter().WriteString(StringTable5.Lookup(-844753496));
                return;
            case 18:
            case 19:
                GetScanner().GetWriter().WriteInt(GetStateIndex());
                return;
            case 29:
                GetScanner().GetWriter().WriteInt(random.NextSigned(GetStateIndex(), ref arithmeticError));
                return;
            case 30:
                GetScanner().GetWriter().WriteInt(random.NextRejection(ref arithmeticError));
                return;
            default:
                base.EmitSpecialChar(code);
                return;
        }
    }

    /// <summary>
    /// Only code % 32 values of 20 and 21 are handled here. Codes of 32 and above invert the
    /// result, e.g. code 52 gives test 20 and the result !inCsname.
    /// </summary>
    protected override bool TryVisit(BlockHeader header, int code, ref bool result)
    {
        int test = code % 32;
        if (test == 20)
        {
            result = inCsname;
        }
        else if (test == 21)
        {
            ParseMode savedState = State;
            State = ParseMode.Normal;
            ReadTokens();
            State = savedState;
            ControlReference reference = GetScanner().GetCachedValue(Token.ControlIndex);
            // True only when the token just read is defined and its kind and character match the
            // reference cached for its control index.
            result = Token.Kind != TokenKind3.UndefinedControlSequence && reference != null && Token.Kind == reference.GetKind() && Token.Character == reference.GetArgumentValue();
        }
        else
        {
            return base.TryVisit(header, code, ref result);
        }
        // Runs for both handled tests and returns true so the base class does not evaluate the
        // code again.
        result = code >= 32 ? !result : result;
        return true;
    }

    protected override SourceParser.StepResult ReadAction()
    {
        return base.ReadAction();
    }

    /// <summary>
    /// With character 0 the base class decides. Otherwise one token is read in Normal mode and
    /// resolved through the cache, returning false when no reference exists.
    /// </summary>
    protected override bool ShouldSkipOpcode()
    {
        if (Token.Character == 0)
        {
            return base.ShouldSkipOpcode();
        }
        ParseMode savedState = State;
        State = ParseMode.Normal;
        ReadTokens();
        State = savedState;
        ControlReference reference = GetScanner().GetCachedValue(Token.ControlIndex);
        if (reference == null)
        {
            return false;
        }
        Token.Kind = reference.GetKind();
        Token.Character = (char)reference.GetArgumentValue();
        Token.Code = 4095 + Token.ControlIndex;
        return true;
    }

    /// <summary>
    /// Every element measures 0 here.
    /// </summary>
    protected override int Measure(ElementBase14 element)
    {
        return 0;
    }

    protected override void WriteFlag(int code, FieldInfo2 field)
    {
        if (code == 6)
        {
            field.SetValue(true);
            return;
        }
        base.WriteFlag(code, field);
    }

    /// <summary>
    /// Stopwatch.Start has no effect on a running watch, so calling Execute again does not reset
    /// the time; only opcode 31 does.
    /// </summary>
    public override LoadedResult Execute()
    {
        elapsedTimer.Start();
        return base.Execute();
    }

    private void TraceCommand(string name, bool flag)
    {
    }

    /// <summary>
    /// Character codes below 6 go straight to the base class; larger codes above 256 are reduced by
    /// 256 first, so 262 and 6 reach the same case.
    /// </summary>
    protected override void DispatchOpcode()
    {
        int code = Token.Character;
        if (code < 6)
        {
            base.DispatchOpcode();
            return;
        }
        int operation = code;
        if (operation > 256)
        {
            operation -= 256;
        }
        switch (operation)
        {
            case 6:
                AddLiteral();
                return;
            // Reset then Start restarts the elapsed time from zero.
            case 31:
                elapsedTimer.Reset();
                elapsedTimer.Start();
                return;
            // The seed is scanned as an int and made non-negative, e.g. -42 becomes 42, before the
            // generator is reseeded with it.
            case 33:
                ScanInt();
                if (GetStateIndex() < 0)
                {
                    SetStateIndex(-GetStateIndex());
                }
                randomSeed = GetStateIndex();
                random.Seed(randomSeed);
                return;
            case 38:
                AddColorStack();
                return;
            case 11:
                TraceCommand(StringTable5.Lookup(-843646446), true);
                LoadImage();
                return;
            case 12:
                RefImage();
                return;
            case 14:
                StartLink();
                return;
            case 15:
                EndLink();
                return;
            case 17:
                TraceCommand(StringTable5.Lookup(-843646430), true);
                // The node keeps the unadjusted code, which may still be above 256, together with
                // the scanned file spec; ScanFileSpec returns null when its keyword is missing.
                Context.Nodes.Add(new NumberedEntry(code, ScanFileSpec()));
                return;
            case 121:
                TraceCommand(StringTable5.Lookup(-843646401), false);
                saveDepth++;
                Context.Nodes.Add(new SaveStateNode());
                return;
            case 122:
                TraceCommand(StringTable5.Lookup(-843646272), false);
                // At depth zero an error is issued, outputState is marked, and no node is added,
                // so restores cannot outnumber saves.
                if (saveDepth == 0)
                {
                    GetScanner().BeginMessage(StringTable5.Lookup(-843646242)).WriteString(StringTable5.Lookup(-843646217));
                    GetScanner().outputState = LoadedResult.ErrorMessageIssued;
                    return;
                }
                saveDepth--;
                Context.Nodes.Add(new RestoreStateNode());
                return;
            case 123:
                TraceCommand(StringTable5.Lookup(-843646310), false);
                // Reads exactly six integers in order into the matrix node.
                int[] matrix = new int[6];
                for (int i = 0; i < 6; i++)
                {
                    ScanInt();
                    matrix[i] = GetStateIndex();
                }
                Context.Nodes.Add(new MatrixNode(matrix));
                return;
            default:
                base.DispatchOpcode();
                return;
        }
    }

    /// <summary>
    /// Reads an optional kind keyword, using the same keyword logic as InitColorStack, and adds a
    /// literal node built from the token list. Indexes is not restored afterwards.
    /// </summary>
    private void AddLiteral()
    {
        TraceCommand(StringTable5.Lookup(-843646282), true);
        ColorSpaceKind3 kind = ScanKeyword(StringTable5.Lookup(-843646578)) ? ColorSpaceKind3.Direct : ScanKeyword(StringTable5.Lookup(-844729412)) ? ColorSpaceKind3.Page : ColorSpaceKind3.Origin;
        ParseNumberToken();
        Context.Nodes.Add(new IndexListNode(kind, Indexes));
    }

    /// <summary>
    /// Validates a stream index and an operation keyword, then adds a color-stack node to
    /// Context.Nodes; operations that carry data also capture a token list.
    /// </summary>
    private void AddColorStack()
    {
        TraceCommand(StringTable5.Lookup(-843646140), true);
        PdfGraphicsWriter writer = (PdfGraphicsWriter)GetLinker();
        // Without a writer, nothing is scanned and no node is added.
        if (writer == null)
        {
            return;
        }
        ScanInt();
        // Valid indexes run from 0 to StreamCount() - 1; an index that is too high is reported and
        // replaced with 0, even when no streams exist.
        if (GetStateIndex() > writer.StreamCount() - 1)
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843646113)).WriteInt(GetStateIndex());
            GetScanner().AddHelpLine(StringTable5.Lookup(-843646083), true).AddHelpLine(StringTable5.Lookup(-843646152), false).AddHelpLine(StringTable5.Lookup(-843645971), false);
            GetScanner().EmitStatement();
            SetStateIndex(0);
        }
        if (GetStateIndex() < 0)
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843646072));
            GetScanner().AddHelpLine(StringTable5.Lookup(-843646152), true).AddHelpLine(StringTable5.Lookup(-843645971), false);
            GetScanner().EmitStatement();
            SetStateIndex(0);
        }
        // The keywords are tried in the order Set, Push, Pop, Current; if none matches, an error
        // is issued and no node is added.
        SlotKind kind = ScanKeyword(StringTable5.Lookup(-845007707)) ? SlotKind.Set
            : ScanKeyword(StringTable5.Lookup(-844424416)) ? SlotKind.Push
            : ScanKeyword(StringTable5.Lookup(-844779475)) ? SlotKind.Pop
            : ScanKeyword(StringTable5.Lookup(-844991597)) ? SlotKind.Current
            : SlotKind.Invalid;
        if (kind == SlotKind.Invalid)
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843646018));
            GetScanner().AddHelpLine(StringTable5.Lookup(-843643814), true).AddHelpLine(StringTable5.Lookup(-843643893), false).AddHelpLine(StringTable5.Lookup(-843643863), false);
            GetScanner().EmitStatement();
            return;
        }
        SlotElement element = new SlotElement(GetStateIndex(), kind);
        // Depends on the enum order: Set and Push, at or below Push, read a token list, while Pop
        // and Current do not.
        if (kind <= SlotKind.Push)
        {
            ParseNumberToken();
            element.SetSlotItems(Indexes);
        }
        Context.Nodes.Add(element);
    }

    /// <summary>
    /// Finds the image recorded under the scanned number and adds a node pairing its dimensions
    /// with the cached resource.
    /// </summary>
    private void RefImage()
    {
        TraceCommand(StringTable5.Lookup(-843643682), true);
        ScanInt();
        ImageDimensions image;
        if (!images.TryGetValue(GetStateIndex(), out image))
        {
            GetScanner().WriteCall(StringTable5.Lookup(-843643669), StringTable5.Lookup(-843643664), true);
        }
        Dictionary<int, ImageResource> pages = imageCache[image.GetHash()];
        ImageResource resource;
        // A page of int.MinValue means none was given and is looked up as page 1; a missing page
        // entry falls back to the whole-file resource stored under int.MinValue.
        if (pages.TryGetValue(image.GetPage() == int.MinValue ? 1 : image.GetPage(), out resource))
        {
            Context.Nodes.Add(new ScaledImageElement(image, resource));
            return;
        }
        Context.Nodes.Add(new ScaledImageElement(image, pages[int.MinValue]));
    }

    /// <summary>
    /// A Context.Mode of 1 or -1 is rejected with a report and no node. Otherwise the link reads
    /// dimensions, an optional color, an optional border and a required action, in that order.
    /// </summary>
    private void StartLink()
    {
        TraceCommand(StringTable5.Lookup(-843643747), true);
        if (Math.Abs(Context.Mode) == 1)
        {
            GetScanner().WriteCall(StringTable5.Lookup(-843643669), StringTable5.Lookup(-843643735), true);
            return;
        }
        ElementNode5 link = new ElementNode5();
        link.SetDimensions(ScanDimensions(false));
        if (ScanKeyword(StringTable5.Lookup(-844749415)))
        {
            link.SetColor(ScanColor());
        }
        if (ScanKeyword(StringTable5.Lookup(-844704985)))
        {
            ScanBorder(link);
        }
        ScanLinkAction(link);
        Context.Nodes.Add(link);
    }

    private void EndLink()
    {
        TraceCommand(StringTable5.Lookup(-843643547), true);
        if (Math.Abs(Context.Mode) == 1)
        {
            GetScanner().WriteCall(StringTable5.Lookup(-843643669), StringTable5.Lookup(-843643533), true);
            return;
        }
        Context.Nodes.Add(new LinkEndNode());
    }

    /// <summary>
    /// Scans the image options and file name, loads the file into imageCache when NeedsLoad says
    /// so, and records its dimensions under the next imageCount.
    /// </summary>
    private void LoadImage()
    {
        TripleValueNode dimensions = ScanDimensions(false);
        // The attribute text is kept only when its keyword is present; otherwise attributes is
        // null.
        bool hasAttributes = ScanKeyword(StringTable5.Lookup(-845007011));
        if (hasAttributes)
        {
            ParseNumberToken();
        }
        string attributes = hasAttributes ? BuildTokenText() : null;
        int page = int.MinValue;
        // The first keyword's text is read and discarded. Only the second keyword sets page;
        // otherwise page stays int.MinValue.
        if (ScanKeyword(StringTable5.Lookup(-843643615)))
        {
            ParseNumberToken();
            BuildTokenText();
        }
        else if (ScanKeyword(StringTable5.Lookup(-844729412)))
        {
            ScanInt();
            page = GetStateIndex();
        }
        // The integer after this keyword is scanned but not stored.
        if (ScanKeyword(StringTable5.Lookup(-843643595)))
        {
            ScanInt();
        }
        ParseNumberToken();
        SetCurrentSource(new SourceFile(BuildTokenText(), true));
        SourceFile source = GetCurrentSource();
        Stream stream;
        if (!TryOpenSource(out stream))
        {
            GetScanner().WriteCall(StringTable5.Lookup(-843643669), string.Format(StringTable5.Lookup(-843643452), GetCurrentSource().GetFileName()), true);
        }
        // A source with no directory is rebuilt from a table prefix and its full path before it is
        // handed to the image readers.
        if (source.GetDirectory() == string.Empty)
        {
            source = new SourceFile(string.Concat(StringTable5.Lookup(-845061900), source.GetFullPath()), true);
        }
        // Size stays 0 for streams that cannot seek, and then no byte count is added even when
        // loading succeeds.
        long size = 0L;
        if (stream.CanSeek)
        {
            size = stream.Length;
        }
        string hash = SafeIntMath.ComputeSampledHash(stream);
        // Bytes are counted only when NeedsLoad is true, the load reports success, and the size is
        // known; LoadImageData returns false when it only adds a page to an existing entry.
        if (NeedsLoad(hash, page) && LoadImageData(source, hash, ref stream, page) && size > 0L)
        {
            GetScanner().AddByteCount(size);
        }
        stream.Dispose();
        // The count is incremented before the insert, so keys start at 1 and match the value
        // reported by ExecuteOpcode item 9.
        imageCount++;
        // Dimensions equal to BlockNode3.NullFlag are stored as 0.
        images.Add(imageCount, new ImageDimensions(
            page,
            dimensions.Width == BlockNode3.NullFlag ? 0 : dimensions.Width,
            dimensions.Height == BlockNode3.NullFlag ? 0 : dimensions.Height,
            dimensions.Depth == BlockNode3.NullFlag ? 0 : dimensions.Depth,
            hash,
            attributes));
    }

    /// <summary>
    /// Decides whether the file with this hash must be read again for the requested page; a page of
    /// int.MinValue counts as page 1.
    /// </summary>
    private bool NeedsLoad(string hash, int page)
    {
        Dictionary<int, ImageResource> pages;
        if (!imageCache.TryGetValue(hash, out pages))
        {
            return true;
        }
        // An exact page entry means nothing needs loading.
        if (pages.ContainsKey(page == int.MinValue ? 1 : page))
        {
            return false;
        }
        ImageResource resource;
        // A hash known without a whole-file entry needs loading.
        if (!pages.TryGetValue(int.MinValue, out resource))
        {
            return true;
        }
        // A whole-file resource of kind 0 answers for every page, so nothing is loaded.
        if (resource.GetKind() == 0)
        {
            return false;
        }
        ImageSizeReader reader = (ImageSizeReader)resource;
        int pageNumber = page == int.MinValue ? 1 : page;
        // A multi-frame resource must contain the page. For example, page 5 of a 3-frame file is
        // reported with the format name and the count 3, and the method still returns false.
        if (pageNumber < 1 || pageNumber > reader.GetFrames().Count)
        {
            GetScanner().WriteCall(null, string.Format(StringTable5.Lookup(-843643421), reader.GetFormatName(), reader.GetFrames().Count), true);
        }
        return false;
    }

    /// <summary>
    /// Tries the readers in turn: first Image.FromStream, then PageImageReader, then the host
    /// loader, and finally the default loader. Between attempts the stream is rewound or reopened
    /// through the ref parameter.
    /// </summary>
    private bool LoadImageData(SourceFile source, string hash, ref Stream stream, int page)
    {
        try
        {
            // Image.FromStream throws ArgumentException for data it cannot decode, which moves on
            // to the next reader.
            using (Image image = Image.FromStream(stream))
            {
                CacheImage(hash, new BitmapImageResource(source.GetFullPath(), image, stream));
                return true;
            }
        }
        catch (ArgumentException)
        {
            RewindStream(ref stream);
        }
        try
        {
            // A missing page (int.MinValue) is treated as page 1 for all of the page-aware
            // readers.
            int pageNumber = page == int.MinValue ? 1 : page;
            ImageSizeReader reader = new PageImageReader(source.GetFullPath(), hash, stream, pageNumber);
            if (reader.IsLoaded())
            {
                CacheImage(hash, reader);
                return true;
            }
            RewindStream(ref stream);
            reader = null;
            // The host loader is tried only when the host provides one.
            if (GetHost().GetResourceLoader() != null)
            {
                EntryStreamReader entryReader = new EntryStreamReader(source.GetFullPath(), hash, stream, GetHost().GetResourceLoader(), pageNumber);
                reader = entryReader;
                if (entryReader.IsLoaded())
                {
                    bool added = false;
                    Dictionary<int, ImageResource> pages;
                    if (!imageCache.TryGetValue(hash, out pages))
                    {
                        imageCache.Add(hash, pages = new Dictionary<int, ImageResource>());
                        added = true;
                    }
                    // A page read by the host loader is stored under its page number, next to any
                    // whole-file entry.
                    pages.Add(pageNumber, entryReader);
                    // True only when the hash was new, so LoadImage adds the file's bytes once per
                    // file and not once per page.
                    return added;
                }
            }
            // reader is non-null here only when the host loader was tried, which moved the stream,
            // so it is rewound again.
            if (reader != null)
            {
                RewindStream(ref stream);
            }
            // The default loader is the last attempt. A failure is reported with the file's
            // extension in uppercase and without its dot, but the reader is still cached and true
            // is returned.
            reader = new EntryStreamReader(source.GetFullPath(), hash, stream, defaultLoader, pageNumber);
            if (!reader.IsLoaded())
            {
                GetScanner().WriteCall(
                    string.Format(StringTable5.Lookup(-843643493), source.GetFileName()),
                    string.Format(StringTable5.Lookup(-843643476), Path.GetExtension(source.GetFileName()).TrimStart(new char[] { '.' }).ToUpperInvariant()),
                    true);
            }
            CacheImage(hash, reader);
            return true;
        }
        catch (OffsetToken error)
        {
            // An OffsetToken thrown by a reader is reported with its message and offset, and the
            // load counts as failed.
            GetScanner().WriteCall(null, string.Format(StringTable5.Lookup(-843643421), error.GetMessage(), error.GetOffset()), true);
            return false;
        }
    }

    /// <summary>
    /// Stores the resource as the whole-file entry under int.MinValue in a new per-hash map.
    /// </summary>
    private void CacheImage(string hash, ImageResource resource)
    {
        Dictionary<int, ImageResource> pages = new Dictionary<int, ImageResource>();
        // imageCache.Add throws if the hash is already present, so callers must only cache hashes
        // not yet in the map.
        pages.Add(int.MinValue, resource);
        imageCache.Add(hash, pages);
    }

    /// <summary>
    /// A seekable stream goes back to byte 0; otherwise it is disposed and the current source is
    /// opened again, and a failure to reopen is reported.
    /// </summary>
    private void RewindStream(ref Stream stream)
    {
        if (stream.CanSeek)
        {
            stream.Seek(0L, SeekOrigin.Begin);
            return;
        }
        stream.Dispose();
        if (!TryOpenSource(out stream))
        {
            GetScanner().WriteCall(StringTable5.Lookup(-843643669), string.Format(StringTable5.Lookup(-843643452), GetCurrentSource().GetFileName()), true);
        }
    }

    /// <summary>
    /// Scans a dimension with a table unit string and returns the state index; callers treat 65536
    /// as one unit.
    /// </summary>
    private int ScanScaledNumber()
    {
        ScanDimen(false, false, false, StringTable5.Lookup(-844752525));
        return GetStateIndex();
    }

    /// <summary>
    /// Reads a braced list of color components, each from 0 to 65536 and scaled to 0..1 (32768
    /// gives 0.5). The number of components chooses the color space.
    /// </summary>
    private FloatArrayValue ScanColor()
    {
        List<float> components = new List<float>();
        ScanLeftBrace();
        while (true)
        {
            ScanDimen(false, false, false, StringTable5.Lookup(-844752525));
            // A component outside 0..65536 is reported and replaced by 0.
            if (GetStateIndex() < 0 || GetStateIndex() > 65536)
            {
                GetScanner().BeginMessage(StringTable5.Lookup(-843643315));
                GetScanner().AddHelpLine(StringTable5.Lookup(-843643386), true).AddHelpLine(StringTable5.Lookup(-843655288), false);
                GetScanner().WriteLineNumber(GetStateIndex());
                SetStateIndex(0);
            }
            components.Add(GetStateIndex() / 65536f);
            ParseStatement();
            // The loop stops on a character-class token (code below 768) whose kind is EndGroup or
            // higher; any other token is put back to start the next component.
            if (Token.Code < 768 && Token.Kind >= TokenKind3.EndGroup)
            {
                break;
            }
            GetScanner().EmitLiteral(Token.Code);
        }
        switch (components.Count)
        {
            case 0:
                return new FloatArrayValue(ColorSpace4.Gray, (float[])null);
            // One or two components give gray from the first only; four or more give CMYK from the
            // first four.
            case 1:
            case 2:
                return new FloatArrayValue(ColorSpace4.Gray, components.GetRange(0, 1).ToArray());
            case 3:
                return new FloatArrayValue(ColorSpace4.Rgb, components.ToArray());
            default:
                return new FloatArrayValue(ColorSpace4.Cmyk, components.GetRange(0, 4).ToArray());
        }
    }

    /// <summary>
    /// Reads one non-negative border width, replacing a negative value with 0 after a report.
    /// </summary>
    private void ScanBorder(ElementNode5 link)
    {
        ScanLeftBrace();
        ScanDimen(false, false, false, StringTable5.Lookup(-844752525));
        if (GetStateIndex() < 0)
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843643339));
            GetScanner().AddHelpLine(StringTable5.Lookup(-843643167), true).AddHelpLine(StringTable5.Lookup(-843655288), false);
            GetScanner().WriteLineNumber(GetStateIndex());
            SetStateIndex(0);
        }
        link.SetBorder(new BorderWidth(GetStateIndex()));
        // The rest of the brace group is discarded up to the same closing test that ScanColor
        // uses.
        do
        {
            ParseStatement();
        }
        while (Token.Code >= 768 || Token.Kind < TokenKind3.EndGroup);
    }

    /// <summary>
    /// Exactly one of two keywords must be present, each followed by text that becomes the action;
    /// with neither, the problem is reported and no action is set.
    /// </summary>
    private void ScanLinkAction(ElementNode5 link)
    {
        if (ScanKeyword(StringTable5.Lookup(-844379642)))
        {
            ParseNumberToken();
            link.SetAction(new PrimaryLinkAction(BuildTokenText()));
            return;
        }
        if (ScanKeyword(StringTable5.Lookup(-845011229)))
        {
            ParseNumberToken();
            link.SetAction(new SecondaryLinkAction(BuildTokenText()));
            return;
        }
        GetScanner().WriteCall(StringTable5.Lookup(-843643669), StringTable5.Lookup(-843643246), true);
    }

    /// <summary>
    /// Returns the text after the keyword, or reports the problem and returns null when the keyword
    /// is absent.
    /// </summary>
    private TextNode4 ScanFileSpec()
    {
        if (ScanKeyword(StringTable5.Lookup(-844749392)))
        {
            ParseNumberToken();
            return new TextNode4(BuildTokenText());
        }
        GetScanner().WriteCall(StringTable5.Lookup(-843643669), StringTable5.Lookup(-843643224), true);
        return null;
    }

    /// <summary>
    /// Returns 18 whenever the state index equals 18.
    /// </summary>
    protected override byte ReadOperandCode()
    {
        if (GetStateIndex() == 18)
        {
            return 18;
        }
        return base.ReadOperandCode();
    }

    /// <summary>
    /// Sections from 18 up render Indexes as a command string, run it through ConvertCommand, and
    /// print the returned lines; lower sections go to the base class.
    /// </summary>
    protected override void StoreSection(int section)
    {
        if (section < 18)
        {
            base.StoreSection(section);
            return;
        }
        // Switching to NewString with a cleared buffer captures the written tokens as a string
        // instead of printing them; the saved mode is restored before the command runs.
        PrintMode savedMode = GetScanner().Interaction;
        GetScanner().Interaction = PrintMode.NewString;
        GetScanner().GetWriter().GetBuffer().Length = 0;
        GetScanner().GetWriter().WriteTokens(Indexes);
        string command = GetScanner().GetWriter().GetBuffer().ToString();
        GetScanner().Interaction = savedMode;
        string[] output = new ConvertCommand(GetHost()).Execute(command);
        // When both terminal and log are in use, output[0] goes to the log only.
        if (GetScanner().Interaction == PrintMode.TermAndLog)
        {
            GetScanner().Interaction = PrintMode.LogOnly;
        }
        GetScanner().GetWriter().EndLine();
        GetScanner().GetWriter().WriteTokens(ScriptParser.ToTokenList(output[0]));
        GetScanner().GetWriter().EndLine();
        // A second output line, if present, goes to the terminal only when the saved mode was
        // above TermOnly, and the saved mode is restored afterwards.
        if (output.Length > 1 && output[1] != null)
        {
            if (savedMode > PrintMode.TermOnly)
            {
                GetScanner().Interaction = PrintMode.TermOnly;
            }
            GetScanner().GetWriter().WriteTokens(ScriptParser.ToTokenList(output[1]));
        }
        GetScanner().Interaction = savedMode;
    }

    /// <summary>
    /// Turns nodes added by this class into output. The first five kinds are skipped when there is
    /// no writer; save, restore and matrix write text and call the writer directly.
    /// </summary>
    internal override void RenderElement(ElementBase14 element, bool flag)
    {
        PdfGraphicsWriter writer = (PdfGraphicsWriter)GetLinker();
        switch (element.GetKind())
        {
            case NodeKind9.DrawCommand:
                if (writer != null)
                {
                    writer.ProcessDrawCommand((NumberedEntry)element);
                }
                return;
            case NodeKind9.Literal:
                if (writer != null)
                {
                    writer.ProcessStream((IndexListNode)element);
                }
                return;
            case NodeKind9.LinkStart:
                if (writer != null)
                {
                    writer.PushElement((ElementNode5)element);
                }
                return;
            case NodeKind9.LinkEnd:
                if (writer != null)
                {
                    writer.PopElement();
                }
                return;
            case NodeKind9.ColorStack:
                if (writer != null)
                {
                    writer.ApplyStreamOperation((SlotElement)element);
                }
                return;
            // Writes the save character and a space, and records the state on the writer; restore
            // mirrors it with 'Q'.
            case NodeKind9.Save:
                GetScanner().GetWriter().WriteChar('q');
                GetScanner().GetWriter().WriteChar(' ');
                writer.SaveState();
                return;
            case NodeKind9.Restore:
                GetScanner().GetWriter().WriteChar('Q');
                GetScanner().GetWriter().WriteChar(' ');
                writer.RestoreState();
                return;
            // Writes each of the six values followed by a table separator, then a table suffix,
            // and applies the same values to the writer's state.
            case NodeKind9.SetMatrix:
                writer.EnsureInitialized();
                MatrixNode matrix = (MatrixNode)element;
                foreach (int value in matrix.GetValues())
                {
                    GetScanner().GetWriter().WriteInt(value).WriteString(StringTable5.Lookup(-844756260));
                }
                GetScanner().GetWriter().WriteString(StringTable5.Lookup(-843643062));
                ((PdfGraphicsWriter)GetLinker()).ApplyMatrix(matrix.GetValues());
                return;
        }
        base.RenderElement(element, flag);
    }

    /// <summary>
    /// The caller's list is copied, and one token (4095 plus ReadKey13) is appended before the
    /// tokens are pushed for InterpretOperators to read.
    /// </summary>
    internal bool ExecutePathList(List<int> items)
    {
        List<int> tokens = new List<int>(items);
        tokens.Add(4095 + GetScanner().ReadKey13());
        GetScanner().PushLiteralRangeAlt(tokens);
        return InterpretOperators();
    }

    /// <summary>
    /// Reads postfix input: numbers and arrays gather as operands until an operator name ends, and
    /// then ApplyOperator runs them. The return value is false if any operator failed.
    /// </summary>
    private bool InterpretOperators()
    {
        PdfGraphicsWriter writer = (PdfGraphicsWriter)GetLinker();
        List<object> operands = new List<object>();
        StringBuilder name = new StringBuilder();
        bool succeeded = true;
        while (HasMoreTokens())
        {
            // A digit, '.', ',', '+' or '-' starts a number; the token is put back so
            // ScanScaledNumber reads the whole value.
            if (Token.Character >= '0' && Token.Character <= '9' || Token.Character == '.' || Token.Character == ',' || Token.Character == '+' || Token.Character == '-')
            {
                GetScanner().EmitLiteral(Token.Code);
                operands.Add(ScanScaledNumber());
            }
            else if (Token.Character == '[')
            {
                ScanArray(operands);
            }
            else
            {
                // The first character is always taken as the start of the name, even when it is
                // not a letter; letters and '*' are then appended until the name ends or Relax is
                // reached.
                do
                {
                    name.Append(Token.Character);
                    ParseUntilOutput();
                }
                while (IsOperatorChar() && Token.Kind != TokenKind3.Relax);
                // The token that ended the name is put back, so it is read again as the start of
                // the next item.
                succeeded &= ApplyOperator(name, operands, writer);
                GetScanner().EmitLiteral(Token.Code);
            }
        }
        // Any name still pending at the end is applied; with an empty name this only clears
        // leftover operands.
        GetScanner().CloseFrame();
        succeeded &= ApplyOperator(name, operands, writer);
        return succeeded;
    }

    /// <summary>
    /// Only ASCII letters and '*' can continue an operator name.
    /// </summary>
    private bool IsOperatorChar()
    {
        return Token.Character >= 'a' && Token.Character <= 'z'
            || Token.Character >= 'A' && Token.Character <= 'Z'
            || Token.Character == '*';
    }

    /// <summary>
    /// Collects scaled numbers into one List&lt;int&gt; operand; the first non-number token ends
    /// the array and is put back unless it is ']'.
    /// </summary>
    private void ScanArray(List<object> operands)
    {
        List<int> values = new List<int>();
        while (HasMoreTokens())
        {
            if ((Token.Character < '0' || Token.Character > '9') && Token.Character != '.' && Token.Character != ',' && Token.Character != '+' && Token.Character != '-')
            {
                operands.Add(values);
                if (Token.Character != ']')
                {
                    GetScanner().EmitLiteral(Token.Code);
                }
                return;
            }
            GetScanner().EmitLiteral(Token.Code);
            values.Add(ScanScaledNumber());
        }
        // When the input ends inside an array, the values gathered so far are still added as an
        // operand, and the end token is put back.
        operands.Add(values);
        GetScanner().EmitLiteral(Token.Code);
    }

    /// <summary>
    /// Skips newlines and reports whether the current token is anything other than Relax.
    /// </summary>
    private bool HasMoreTokens()
    {
        SkipNewlines();
        return Token.Kind != TokenKind3.Relax;
    }

    /// <summary>
    /// Runs one operator on the gathered operands, then clears both the name and the operands.
    /// Unknown names and names longer than two characters do nothing, and the method returns true
    /// for them.
    /// </summary>
    private bool ApplyOperator(StringBuilder name, List<object> operands, PdfGraphicsWriter writer)
    {
        // Operands with no operator name are discarded.
        if (name.Length == 0)
        {
            name.Length = 0;
            operands.Clear();
            return true;
        }
        bool succeeded = true;
        string op = name.ToString();
        // In single-character operators, y operands are negated before they reach currentPath, and
        // operand values are cast to int, with 65536 per unit.
        if (op.Length == 1)
        {
            switch (op[0])
            {
                case 'q':
                    writer.SaveState();
                    break;
                case 'Q':
                    succeeded &= writer.RestoreState();
                    break;
                case 'G':
                case 'g':
                    // PadArguments supplies zeros for missing operands, so a bare 'm' moves to (0,
                    // 0); extra operands beyond the needed count are ignored, because indexing
                    // starts at the first one.
                    PadArguments(operands, 1);
                    writer.SetPaintColor(ColorSpace4.Gray, new float[] { (int)operands[0] / 65536f }, op == StringTable5.Lookup(-844755262));
                    break;
                case 'K':
                case 'k':
                    PadArguments(operands, 4);
                    writer.SetPaintColor(ColorSpace4.Cmyk, new float[] { (int)operands[0] / 65536f, (int)operands[1] / 65536f, (int)operands[2] / 65536f, (int)operands[3] / 65536f }, op == StringTable5.Lookup(-844751692));
                    break;
                case 'm':
                    PadArguments(operands, 2);
                    currentPath.MoveTo(new Point((int)operands[0], -(int)operands[1]));
                    break;
                case 'l':
                    PadArguments(operands, 2);
                    currentPath.LineTo(new Point((int)operands[0], -(int)operands[1]));
                    break;
                case 'c':
                    PadArguments(operands, 6);
                    currentPath.CurveTo(new Point((int)operands[0], -(int)operands[1]), new Point((int)operands[2], -(int)operands[3]), new Point((int)operands[4], -(int)operands[5]));
                    break;
                case 'h':
                    currentPath.ClosePath();
                    break;
                // Each painting letter stores its name on the path, draws it, and starts a new
                // path.
                case 'B':
                case 'F':
                case 'S':
                case 'b':
                case 'f':
                case 's':
                    currentPath.SetOperator(op);
                    writer.DrawPath(currentPath);
                    currentPath = new PathCommand();
                    break;
                // 'W' adds the path to the writer rather than drawing it, then starts a new path.
                case 'W':
                    currentPath.SetOperator(op);
                    writer.AddPath(currentPath);
                    currentPath = new PathCommand();
                    break;
                case 'n':
                    currentPath = new PathCommand();
                    break;
                case 'w':
                    PadArguments(operands, 1);
                    writer.SetLineWidth((int)operands[0]);
                    break;
                case 'j':
                    PadArguments(operands, 1);
                    // Join, cap and similar style settings are whole numbers taken by integer
                    // division, e.g. 131072 / 65536 = 2; width and miter limit pass through
                    // unscaled.
                    writer.SetLineJoin((int)operands[0] / 65536);
                    break;
                case 'M':
                    PadArguments(operands, 1);
                    writer.SetMiterLimit((int)operands[0]);
                    break;
                case 'd':
                    PadArguments(operands, 2);
                    int[] pattern;
                    // A dash pattern needs an array as its first operand; anything else gives an
                    // empty pattern, and the second operand is the phase.
                    if (operands[0] is List<int>)
                    {
                        pattern = ((List<int>)operands[0]).ToArray();
                    }
                    else
                    {
                        pattern = new int[0];
                    }
                    writer.SetDashPattern(pattern, (int)operands[1]);
                    break;
            }
        }
        else if (op.Length == 2)
        {
            // Two-character names are sorted by their second character and then compared as a
            // whole against table strings; names that match no string do nothing.
            switch (op[1])
            {
                case '*':
                    if (op == StringTable5.Lookup(-845045723) || op == StringTable5.Lookup(-845036961) || op == StringTable5.Lookup(-845036954))
                    {
                        currentPath.SetOperator(op);
                        writer.DrawPath(currentPath);
                        currentPath = new PathCommand();
                    }
                    else if (op == StringTable5.Lookup(-845042395))
                    {
                        currentPath.SetOperator(op);
                        writer.AddPath(currentPath);
                        currentPath = new PathCommand();
                    }
                    break;
                case 'D':
                    if (op == StringTable5.Lookup(-843643033))
                    {
                        PadArguments(operands, 1);
                        writer.SetDashCap((int)operands[0] / 65536);
                    }
                    break;
                case 'E':
                    if (op == StringTable5.Lookup(-843643056))
                    {
                        PadArguments(operands, 1);
                        writer.SetEndCap((int)operands[0] / 65536);
                    }
                    break;
                case 'S':
                    if (op == StringTable5.Lookup(-844184498))
                    {
                        PadArguments(operands, 1);
                        writer.SetStartCap((int)operands[0] / 65536);
                    }
                    break;
                case 'G':
                case 'g':
                    if (op == StringTable5.Lookup(-845085041) || op == StringTable5.Lookup(-845084936))
                    {
                        PadArguments(operands, 3);
                        writer.SetPaintColor(ColorSpace4.Rgb, new float[] { (int)operands[0] / 65536f, (int)operands[1] / 65536f, (int)operands[2] / 65536f }, op == StringTable5.Lookup(-845084936));
                    }
                    break;
                case 'P':
                case 'p':
                    if (op == StringTable5.Lookup(-844180733) || op == StringTable5.Lookup(-843643026))
                    {
                        PadArguments(operands, 1);
                        writer.SetFlatness((int)operands[0] / 65536f, op == StringTable5.Lookup(-843643026));
                    }
                    break;
                case 'm':
                    if (op == StringTable5.Lookup(-844740031))
                    {
                        PadArguments(operands, 6);
                        writer.ApplyMatrix(new int[] { (int)operands[0], (int)operands[1], (int)operands[2], (int)operands[3], (int)operands[4], (int)operands[5] });
                    }
                    break;
                case 'e':
                    // Builds a closed rectangle from a corner (x, -y) and size (w, h). For
                    // example, x=0, y=0, w=10, h=5 visits (0,-5), (10,-5), (10,0) and (0,0).
                    if (op == StringTable5.Lookup(-844162280))
                    {
                        PadArguments(operands, 4);
                        Point corner = new Point((int)operands[0], -(int)operands[1]);
                        Size extent = new Size((int)operands[2], (int)operands[3]);
                        currentPath.MoveTo(new Point(corner.X, corner.Y - extent.Height));
                        currentPath.LineTo(new Point(corner.X + extent.Width, corner.Y - extent.Height));
                        currentPath.LineTo(new Point(corner.X + extent.Width, corner.Y));
                        currentPath.LineTo(corner);
                        currentPath.ClosePath();
                    }
                    break;
            }
        }
        name.Length = 0;
        operands.Clear();
        return succeeded;
    }

    /// <summary>
    /// Appends boxed zeros until the list holds count items; it never removes items.
    /// </summary>
    private void PadArguments(List<object> operands, int count)
    {
        while (operands.Count < count)
        {
            operands.Add(0);
        }
    }

    /// <summary>
    /// The child receives the parent's generator object and seed, so random values continue one
    /// shared sequence. It also copies the writer's indent level and starts with the item built
    /// from the current state.
    /// </summary>
    protected override ScriptParser CreateChild()
    {
        ContentStreamInterpreter child = new ContentStreamInterpreter(GetSourceProvider(), GetHostContext(), GetHost());
        child.random = random;
        child.randomSeed = randomSeed;
        child.GetScanner().GetWriter().SetIndentLevel(GetScanner().GetWriter().GetIndentLevel());
        child.WriteNode(BuildItem());
        return child;
    }
}
