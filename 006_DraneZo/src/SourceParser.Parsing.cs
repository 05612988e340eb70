/*
 * Turns input characters, and the codes stored in token lists, into tokens held in Token, which
 * records a kind, a character, a symbol and a combined code. It expands doubled-mark escapes such
 * as ^^M and ^^41, and it resolves control sequences through the scanner's cell table. When a line
 * runs out, it fetches the next line, closes a finished file or reports that input has ended.
 * ParseFromPath, ParseFromStream and ParseFile open the first input through a chain of lookups.
 * ReadTokens is the basic step; ParseUntilOutput and RunMainLoop build on it and pass tokens to
 * the abstract hooks a subclass supplies. Most methods read and change the scanner's location,
 * limit, scan flags and align state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal abstract partial class SourceParser
{
    /// <summary>
    /// Document passed to the constructor. It supplies the settings, the file, font and package
    /// indexes, the job name and the output that the lookup and naming code consult.
    /// </summary>
    private readonly Document7 host;

    /// <summary>
    /// Built in the constructor around this parser. It owns the current line, location and limit,
    /// token lists, scan flags, align state and the writer that nearly every method here goes
    /// through.
    /// </summary>
    private readonly Emitter3 scanner;

    /// <summary>
    /// Set only when the constructor receives a FileSource3, to the directory of its first value.
    /// TryOpenCandidate uses it as an extra place to look for a file name.
    /// </summary>
    private string baseDirectory;

    private PendingState pendingState;

    private BindFlags bindFlags;

    /// <summary>
    /// Snapshot target for SaveLookahead and RestoreLookahead; it is separate from Token so that
    /// one token can be held while another is read.
    /// </summary>
    private readonly SourceParser.TokenState savedToken = new SourceParser.TokenState();

    /// <summary>
    /// Normal turns EmitToken into a no-op. Values above Skipping choose the message and the
    /// recovery codes in EmitToken; other non-Normal values take its conditional-skipping branch.
    /// </summary>
    internal ParseMode State;

    /// <summary>
    /// Written into EmitToken and FinishOutput messages with WriteControlSequence; ResetState sets
    /// it to -1.
    /// </summary>
    internal int Marker;

    /// <summary>
    /// When true at a line end, HandleBlockEnd skips reading and closes the current file instead.
    /// It becomes true when ReadLine(true) fails and is cleared as soon as the close is handled.
    /// </summary>
    private bool inParenthesis;

    /// <summary>
    /// Current token, filled field by field by ReadFromBuffer, ScanControlSequence and
    /// ReadFromTokenList; ComputeToken derives its Code.
    /// </summary>
    protected readonly SourceParser.TokenState Token = new SourceParser.TokenState();

    private SourceParser.ParseState parseState;

    private SourceFile currentSource;

    /// <summary>
    /// True only while CaptureText is collecting a name.
    /// </summary>
    private bool capturing;

    /// <summary>
    /// Changes what ReadNextLine does when terminal input is exhausted and which provider branches
    /// TryOpenCandidate tries.
    /// </summary>
    private bool nested;

    /// <summary>
    /// FinishOutput acts only while this is Call; EmitToken sets it to OuterCall in the Matching
    /// state.
    /// </summary>
    private TokenKind3 mode = TokenKind3.Call;

    protected abstract void OnBeginBlock();

    protected abstract void OnEmitHeader();

    /// <summary>
    /// Receives the token-list entries of 4095 or more. Returning false makes ReadTokens read again
    /// instead of finishing the token.
    /// </summary>
    protected abstract bool HandleExtendedToken(int token);

    protected abstract void OnMarkup();

    protected abstract void OnDirective();

    /// <summary>
    /// RunMainLoop calls this for each command token. Stop ends the loop, Continue reads the next
    /// token, and Reswitch or any other value runs it again on the same token.
    /// </summary>
    protected abstract SourceParser.StepResult ReadAction();

    protected abstract void OnInitialize();

    internal bool IsComplete
    {
        get
        {
            object[] array = new object[1] { this };
            return (bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "V8:'d`Pffk", array);
        }
    }

    /// <summary>
    /// baseDirectory is filled only for file sources. When the host has no output path, the
    /// scanner's output path is cleared right after the scanner is built.
    /// </summary>
    protected SourceParser(StringPair source, Document7 document)
    {
        if (source is FileSource3)
        {
            baseDirectory = Path.GetDirectoryName(((FileSource3)source).GetFirst());
        }
        host = document;
        scanner = new Emitter3(this, source, host);
        parseState = new SourceParser.ParseState();
        if (!host.HasOutputPath())
        {
            scanner.SetOutputPath(null);
        }
    }

    internal virtual void WriteNode(PendingState pending)
    {
        object[] array = new object[2] { this, pending };
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "&])B%`Pffp", array);
    }

    internal PendingState BuildItem()
    {
        object[] array = new object[1] { this };
        return (PendingState)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "fYPJB`Pffm", array);
    }

    internal void WriteResult(BindFlags flags)
    {
        object[] array = new object[2] { this, flags };
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "Z,+>p`Pffm", array);
    }

    /// <summary>
    /// Total of the line lengths that ReadNextLine adds with AddByteCount for each line it takes
    /// in.
    /// </summary>
    internal long GetTicks()
    {
        return GetScanner().GetByteCount();
    }

    protected Document7 GetHost()
    {
        return host;
    }

    protected Emitter3 GetScanner()
    {
        return scanner;
    }

    protected bool IsNested()
    {
        return nested;
    }

    protected void SetNested(bool value)
    {
        nested = value;
    }

    /// <summary>
    /// True when the end-line character is negative or above 255, for example -1 or 300; 13 gives
    /// false. Callers then drop the last line position by decrementing the limit instead of calling
    /// AppendEndLineChar.
    /// </summary>
    protected bool IsByteRange()
    {
        if (scanner.GetEndLineChar() >= 0)
        {
            return scanner.GetEndLineChar() > 255;
        }
        return true;
    }

    protected bool GetInParenthesis()
    {
        return inParenthesis;
    }

    protected void SetInParenthesis(bool value)
    {
        inParenthesis = value;
    }

    internal TokenKind3 GetMode()
    {
        return mode;
    }

    internal void SetMode(TokenKind3 value)
    {
        mode = value;
    }

    internal int GetStateIndex()
    {
        return parseState.Index;
    }

    internal void SetStateIndex(int value)
    {
        parseState.Index = value;
    }

    internal Spacing2 GetStateBuffer()
    {
        return parseState.Buffer;
    }

    internal void SetStateBuffer(Spacing2 value)
    {
        parseState.Buffer = value;
    }

    internal List<int> GetPendingCodes()
    {
        return parseState.Pending;
    }

    internal void SetPendingCodes(List<int> value)
    {
        parseState.Pending = value;
    }

    internal ChangeKind GetStateHandler()
    {
        return parseState.Handler;
    }

    internal void SetStateHandler(ChangeKind value)
    {
        parseState.Handler = value;
    }

    internal int GetStateOffset()
    {
        return parseState.Offset;
    }

    internal void SetStateOffset(int value)
    {
        parseState.Offset = value;
    }

    internal CellRef GetStateRecord()
    {
        return parseState.Record;
    }

    internal void SetStateRecord(CellRef value)
    {
        parseState.Record = value;
    }

    protected SourceFile GetCurrentSource()
    {
        return currentSource;
    }

    protected void SetCurrentSource(SourceFile value)
    {
        currentSource = value;
    }

    protected bool IsCapturing()
    {
        return capturing;
    }

    protected void SetCapturing(bool value)
    {
        capturing = value;
    }

    /// <summary>
    /// CopyFrom copies field by field, so the Codes list and Tag become shared references rather
    /// than duplicates.
    /// </summary>
    internal void SaveLookahead()
    {
        savedToken.CopyFrom(Token);
    }

    internal void RestoreLookahead()
    {
        Token.CopyFrom(savedToken);
    }

    /// <summary>
    /// Saves the scanner's output mode around OnBeginBlock and restores it with false. RunMainLoop
    /// calls it only when command tracing is above zero.
    /// </summary>
    protected void PrepareBlock()
    {
        scanner.SaveOutputMode();
        OnBeginBlock();
        GetScanner().RestoreOutputMode(false);
    }

    /// <summary>
    /// Returns the scanner and the parser to plain reading, with no marker recorded.
    /// </summary>
    internal void ResetState()
    {
        scanner.ResetState();
        State = ParseMode.Normal;
        Marker = -1;
    }

    /// <summary>
    /// Reports a token that arrives while State is not Normal, then leaves the caller a harmless
    /// token to continue with. interruptAllowed stays false for the whole report, and the finally
    /// block restores it even when ThrowError or InsertError throws.
    /// </summary>
    protected void EmitToken(SourceParser.TokenState token)
    {
        if (State == ParseMode.Normal)
        {
            return;
        }
        scanner.interruptAllowed = false;
        try
        {
            // For a control sequence, its code 4095 + Symbol is pushed back under the three
            // scanner conditions below. The token is then turned into a space (Spacer, ' ') so
            // that the caller does not act on it.
            if (token.Symbol != 0)
            {
                if (scanner.GetScanFlags() == ScanFlags.TokenList || scanner.GetNameIndex() < 1 || scanner.GetInputSource() != null)
                {
                    scanner.PushBackToken(4095 + token.Symbol);
                }
                token.Kind = TokenKind3.Spacer;
                token.Character = ' ';
            }
            // States above Skipping get a message naming the interrupted construct, plus a list of
            // codes to reinsert; Skipping and lower non-Normal states use the conditional branch
            // further down.
            if (State > ParseMode.Skipping)
            {
                OnEmitHeader();
                scanner.BeginMessage((token.Symbol == 0) ? StringTable5.Lookup(-843636615) : StringTable5.Lookup(-843636656));
                if (token.Symbol != 0)
                {
                    token.Symbol = 0;
                }
                scanner.GetWriter().Write(StringTable5.Lookup(-843636728));
                // Recovery codes per state: Defining adds the fixed code 637; Matching adds the
                // scanner's unused cell and switches mode to OuterCall; Aligning adds 4095 +
                // ReadKey7() and then 637; Absorbing adds 637.
                List<int> list = new List<int>();
                switch (State)
                {
                    case ParseMode.Defining:
                        scanner.GetWriter().Write(StringTable5.Lookup(-843636703));
                        list.Add(637);
                        break;
                    case ParseMode.Matching:
                        scanner.GetWriter().Write(StringTable5.Lookup(-844939683));
                        list.Add(scanner.GetUnusedCellA());
                        mode = TokenKind3.OuterCall;
                        break;
                    case ParseMode.Aligning:
                        scanner.GetWriter().Write(StringTable5.Lookup(-843636688));
                        list.Add(4095 + scanner.ReadKey7());
                        list.Add(637);
                        break;
                    case ParseMode.Absorbing:
                        scanner.GetWriter().Write(StringTable5.Lookup(-844709241));
                        list.Add(637);
                        break;
                }
                // The recovery codes are handed to the scanner before the message is finished and
                // EmitStatement is called.
                scanner.PushLiteralRangeAlt(list);
                scanner.GetWriter().Write(StringTable5.Lookup(-844449871)).WriteControlSequence(Marker);
                scanner.AddHelpLine(StringTable5.Lookup(-843636543), true).AddHelpLine(StringTable5.Lookup(-843636484), false)
                    .AddHelpLine(StringTable5.Lookup(-843636564), false)
                    .AddHelpLine(StringTable5.Lookup(-843636380), false);
                scanner.EmitStatement();
                return;
            }
            // Conditional-skipping branch: the message names the current if test and the line
            // where skipping began.
            scanner.BeginMessage(StringTable5.Lookup(-843636454)).WriteCommand(TokenKind3.IfTest, scanner.GetCurrentIf(), null).Write(StringTable5.Lookup(-843636440))
                .WriteInt(scanner.GetSkipLine());
            scanner.AddHelpLine(StringTable5.Lookup(-843636257), true).AddHelpLine(StringTable5.Lookup(-843636334), false).AddHelpLine(StringTable5.Lookup(-843636144), false);
            // For a control sequence only the symbol is cleared; otherwise the first help line is
            // replaced. The code from ReadKey10() is inserted either way.
            if (token.Symbol != 0)
            {
                token.Symbol = 0;
            }
            else
            {
                scanner.SetHelpLine(0, StringTable5.Lookup(-843636194));
            }
            // All callers in this class pass Token itself, so the code just set on token is the
            // one that InsertError receives.
            token.Code = 4095 + scanner.ReadKey10();
            scanner.InsertError(Token.Code);
        }
        finally
        {
            scanner.interruptAllowed = true;
        }
    }

    /// <summary>
    /// Loops until Token holds a finished token. ReadFromBuffer returns -1 to mean try again, 1 for
    /// end of input (Token is already set) and 0 for a token ready. In token-list mode, a false
    /// from ReadFromTokenList means try again, for example after a list closed or a parameter list
    /// began.
    /// </summary>
    protected void ReadTokens()
    {
        do
        {
            // Symbol, Text and Tag are cleared on every pass so that a character token never
            // carries over fields from an earlier control sequence.
            Token.Symbol = 0;
            Token.Text = null;
            Token.Tag = null;
            int num = 0;
            if (scanner.GetScanFlags() != ScanFlags.TokenList)
            {
                num = ReadFromBuffer();
                if (num == -1)
                {
                    continue;
                }
                if (num == 1)
                {
                    break;
                }
            }
            else if (!ReadFromTokenList())
            {
                continue;
            }
            // An alignment-kind token (TabMark through CarRet) seen at align state 0 ends a
            // template part. The kind stored in the current marker's ExtraInfo replaces the
            // token's kind, ExtraInfo receives the token's character, and the next template is
            // started as a token list.
            if (Token.Kind >= TokenKind3.TabMark && Token.Kind <= TokenKind3.CarRet && scanner.GetAlignState() == 0)
            {
                // Error when already in the Aligning state, or when the align index is -1 or past
                // the end of the align stack.
                if (State == ParseMode.Aligning || scanner.GetAlignIndex() == -1 || scanner.GetAlignIndex() >= scanner.GetAlignStack().Count)
                {
                    scanner.ThrowError(StringTable5.Lookup(-843638001));
                }
                Marker2 marker = (Marker2)scanner.GetAlignStack()[scanner.GetAlignIndex()];
                Token.Kind = (TokenKind3)marker.ExtraInfo;
                marker.ExtraInfo = Token.Character;
                // Omit uses the scanner's region base list in place of the marker's template.
                if (Token.Kind == TokenKind3.Omit)
                {
                    scanner.BeginTokenList(scanner.GetRegionBaseB(), Action2.VTemplate);
                }
                else
                {
                    scanner.BeginTokenList(marker.Template, Action2.VTemplate);
                }
                // Align state 1000000 keeps alignment tokens read from the inserted template from
                // starting this step again while braces nest inside it; the loop then reads from
                // that list.
                scanner.SetAlignState(1000000);
            }
            else if (num == 0)
            {
                // Reached from the buffer path with a ready token; the token-list path also leaves
                // num at 0 and ends here.
                break;
            }
        }
        while (true);
    }

    /// <summary>
    /// Reads the next character of the current line while location &lt;= limit. A -3 from
    /// ProcessCharacter means the character was dropped, and the do-while reads on. Past the limit
    /// it calls ReadNextLine: 1 is returned at once, -3 means a fresh line is ready and reading
    /// goes on, and -1 goes back to ReadTokens.
    /// </summary>
    private int ReadFromBuffer()
    {
        int result;
        do
        {
            // Token start follows the location only in the Normal state and at positions after 0.
            if (scanner.GetLocation() <= scanner.GetLimit())
            {
                if (scanner.GetLocation() > 0 && State == ParseMode.Normal)
                {
                    scanner.SetTokenStart(scanner.GetLocation());
                }
                Token.Character = scanner.GetCurrentToken().CharAt(scanner.GetLocation());
                scanner.SetLocation(scanner.GetLocation() + 1);
                // A -2 means TryReadSuperscript replaced the character, so it is classified and
                // processed again; ^^M becomes character 13 and is then handled by that
                // character's kind.
                do
                {
                    Token.Kind = scanner.GetGgxFromKey(Token.Character);
                    result = ProcessCharacter();
                }
                while (result == -2);
                continue;
            }
            // Line exhausted: the scan state becomes NewLine before the next line is fetched, so
            // that its start is handled as a line start.
            if (State == ParseMode.Normal)
            {
                scanner.SetTokenStart(0);
            }
            scanner.SetScanFlags(ScanFlags.NewLine);
            result = ReadNextLine();
            if (result == 1)
            {
                return result;
            }
            // Pending output is flushed before scanning continues with the new line.
            scanner.FlushPending();
        }
        while (result == -3);
        return result;
    }

    /// <summary>
    /// Chooses the action by the sum of the scan-flag value and the kind; cases 16 apart are one
    /// kind under the offsets 0, 16 and 32. It returns 0 when a token is ready, -1 after an error,
    /// -2 to reclassify a replaced character and -3 to drop the character.
    /// </summary>
    private int ProcessCharacter()
    {
        switch ((int)scanner.GetScanFlags() + (int)Token.Kind)
        {
            // Kind 10 is dropped under every offset. Kind 11 is dropped at offsets 16 and 32
            // (cases 27 and 43); at offset 0, case 11 keeps it.
            case 10:
            case 26:
            case 27:
            case 42:
            case 43:
                return -3;
            // Kind 1 starts a control-sequence name that is read from the characters that follow.
            case 1:
            case 17:
            case 33:
                ScanControlSequence();
                break;
            // Kind 14 acts as a one-character control sequence whose symbol is the character plus
            // ReadKey1(); its meaning is copied from that cell, exactly as ScanControlSequence
            // does for named sequences.
            case 14:
            case 30:
            case 46:
                Token.Symbol = Token.Character + scanner.ReadKey1();
                Token.Text = Token.Character.ToString();
                Token.Tag = ((ControlReference)scanner.GetCell(Token.Symbol)).GetArgumentData();
                Token.Kind = ((ControlReference)scanner.GetCell(Token.Symbol)).GetKind();
                Token.Character = (char)((ControlReference)scanner.GetCell(Token.Symbol)).GetArgumentValue();
                Token.Codes = (((ControlReference)scanner.GetCell(Token.Symbol)) is IndexedSelection) ? ((IndexedSelection)scanner.GetCell(Token.Symbol)).GetIndices() : null;
                scanner.SetScanFlags(ScanFlags.MidLine);
                if (Token.Kind >= TokenKind3.OuterCall)
                {
                    EmitToken(Token);
                }
                break;
            // Kind 8 is turned into a decoded character when it is doubled; otherwise
            // TryReadSuperscript sets MidLine and the character stays a token.
            case 8:
            case 24:
            case 40:
                if (TryReadSuperscript())
                {
                    return -2;
                }
                break;
            // Kind 16 produces an error with help lines, with interrupts blocked during
            // EmitStatement, and returns -1 so that ReadTokens reads again.
            case 16:
            case 32:
            case 48:
                scanner.BeginMessage(StringTable5.Lookup(-843636014));
                scanner.AddHelpLine(StringTable5.Lookup(-843636092), true).AddHelpLine(StringTable5.Lookup(-843655412), false);
                scanner.interruptAllowed = false;
                scanner.EmitStatement();
                scanner.interruptAllowed = true;
                return -1;
            // At offset 0, kind 11 becomes a plain space and switches to SkipBlanks, so that the
            // following kind-11 characters hit cases 27 and 43 and are dropped.
            case 11:
                scanner.SetScanFlags(ScanFlags.SkipBlanks);
                Token.Character = ' ';
                break;
            // Kind 6 at offset 0 discards the rest of the line and becomes a space token.
            case 6:
                scanner.SetLocation(scanner.GetLimit() + 1);
                Token.Kind = TokenKind3.Spacer;
                Token.Character = ' ';
                break;
            // Kind 15 under any offset, and kind 6 at offset 16, discard the rest of the line and
            // produce no token.
            case 15:
            case 22:
            case 31:
            case 47:
                scanner.SetLocation(scanner.GetLimit() + 1);
                return -3;
            // Kind 6 at offset 32 discards the line and yields the control token of the string
            // base cell.
            case 38:
                scanner.SetLocation(scanner.GetLimit() + 1);
                Token.Symbol = scanner.GetStringBaseCell();
                Token.Text = StringTable5.Lookup(-844445493);
                Token.Tag = ((ControlReference)scanner.GetCell(Token.Symbol)).GetArgumentData();
                Token.Kind = ((ControlReference)scanner.GetCell(Token.Symbol)).GetKind();
                Token.Character = (char)((ControlReference)scanner.GetCell(Token.Symbol)).GetArgumentValue();
                Token.Codes = (((ControlReference)scanner.GetCell(Token.Symbol)) is IndexedSelection) ? ((IndexedSelection)scanner.GetCell(Token.Symbol)).GetIndices() : null;
                if (Token.Kind >= TokenKind3.OuterCall)
                {
                    EmitToken(Token);
                }
                break;
            // Kinds 2 and 3 raise and lower the align state; ReadTokens only inserts templates at
            // align state 0.
            case 2:
                scanner.SetAlignState(scanner.GetAlignState() + 1);
                break;
            case 18:
            case 34:
                scanner.SetScanFlags(ScanFlags.MidLine);
                scanner.SetAlignState(scanner.GetAlignState() + 1);
                break;
            case 3:
                scanner.SetAlignState(scanner.GetAlignState() - 1);
                break;
            case 19:
            case 35:
                scanner.SetScanFlags(ScanFlags.MidLine);
                scanner.SetAlignState(scanner.GetAlignState() - 1);
                break;
            // Other kinds at offsets 16 and 32 simply switch to MidLine; at offset 0 they reach
            // the default and leave the flags unchanged.
            case 20:
            case 21:
            case 23:
            case 25:
            case 28:
            case 29:
            case 36:
            case 37:
            case 39:
            case 41:
            case 44:
            case 45:
                scanner.SetScanFlags(ScanFlags.MidLine);
                break;
        }
        return 0;
    }

    /// <summary>
    /// Decodes a doubled mark at location - 1 and location. If the character after the pair is 0x80
    /// or above, or no such pair is present, it returns false and sets MidLine.
    /// </summary>
    private bool TryReadSuperscript()
    {
        if (Token.Character != scanner.GetCurrentToken().CharAt(scanner.GetLocation()) || scanner.GetLocation() >= scanner.GetLimit())
        {
            scanner.SetScanFlags(ScanFlags.MidLine);
            return false;
        }
        if (scanner.GetCurrentToken().CharAt(scanner.GetLocation() + 1) >= '\u0080')
        {
            scanner.SetScanFlags(ScanFlags.MidLine);
            return false;
        }
        char c = scanner.GetCurrentToken().CharAt(scanner.GetLocation() + 1);
        scanner.SetLocation(scanner.GetLocation() + 2);
        // Two-character form: a character at or above '@' loses 64 and one below it gains 64, so
        // ^^M gives 13 and ^^? gives 127. This form is also used when a lowercase hex digit ends
        // the line.
        if (!IsHexDigit(c) || scanner.GetLocation() > scanner.GetLimit())
        {
            if (c >= '@')
            {
                Token.Character = (char)(c - 64);
            }
            else
            {
                Token.Character = (char)(c + 64);
            }
            return true;
        }
        // When two lowercase hex digits follow, for example ^^41, they give character 65 and
        // consume one more position.
        char c2 = scanner.GetCurrentToken().CharAt(scanner.GetLocation());
        if (!IsHexDigit(c2))
        {
            Token.Character = ((c >= '@') ? ((char)(c - 64)) : ((char)(c + 64)));
            return true;
        }
        scanner.SetLocation(scanner.GetLocation() + 1);
        Token.Character = DecodeHexPair(c, c2);
        return true;
    }

    /// <summary>
    /// Accepts only 0-9 and lowercase a-f; 'A' is rejected, so ^^A takes the minus-64 route and
    /// gives character 1.
    /// </summary>
    protected bool IsHexDigit(char value)
    {
        if (value >= '0')
        {
            if (value <= '9')
            {
                return true;
            }
            if (value >= 'a')
            {
                return value <= 'f';
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Expects characters that IsHexDigit accepts: '7' and 'f' give 7*16 + 15 = 127, and '4' and
    /// '1' give 65.
    /// </summary>
    protected char DecodeHexPair(char high, char low)
    {
        char c = ((high > '9') ? ((char)(high - 97 + 10)) : ((char)(high - 48)));
        if (low > '9')
        {
            return (char)(16 * c + low - 97 + 10);
        }
        return (char)(16 * c + low - 48);
    }

    /// <summary>
    /// Reads a control-sequence name after the escape character, looks up its cell and copies the
    /// kind, argument value, data and any index list into Token. An escape at the end of the line
    /// gets symbol ReadKey3() and an empty name.
    /// </summary>
    private void ScanControlSequence()
    {
        int num;
        if (scanner.GetLocation() > scanner.GetLimit())
        {
            Token.Symbol = scanner.ReadKey3();
            Token.Text = string.Empty;
        }
        else
        {
            // The loop restarts whenever ReduceExpanded shortens the line, so the name is re-read
            // from the same location with the decoded character in place.
            while (true)
            {
                num = scanner.GetLocation();
                Token.Character = scanner.GetCurrentToken().CharAt(num);
                TokenKind3 kind = scanner.GetGgxFromKey(Token.Character);
                num++;
                // A name that starts with a letter or a space makes the following spaces skipped;
                // any other single-character name leaves MidLine.
                scanner.SetScanFlags((kind == TokenKind3.Letter || kind == TokenKind3.Spacer) ? ScanFlags.SkipBlanks : ScanFlags.MidLine);
                // After the inner loop, num is one past the first non-letter, or past the limit if
                // letters run to the end of the line.
                if (kind == TokenKind3.Letter && num <= scanner.GetLimit())
                {
                    while (true)
                    {
                        Token.Character = scanner.GetCurrentToken().CharAt(num);
                        kind = scanner.GetGgxFromKey(Token.Character);
                        num++;
                        if (kind != TokenKind3.Letter || num > scanner.GetLimit())
                        {
                            break;
                        }
                    }
                    if (ReduceExpanded(num, kind))
                    {
                        continue;
                    }
                    // Steps back over the non-letter so that num marks the end of the name. For
                    // "\a1", num drops back to location + 1, which makes it a one-character name.
                    if (kind != TokenKind3.Letter)
                    {
                        num--;
                    }
                    // Two or more letters are interned through GetStringId; for "\ab" at the
                    // line's end the name is "ab" and location moves past it.
                    if (num > scanner.GetLocation() + 1)
                    {
                        Token.Text = scanner.GetCurrentToken().Substring(scanner.GetLocation(), num - scanner.GetLocation()).ToString();
                        Token.Symbol = scanner.GetStringId(Token.Text);
                        scanner.SetLocation(num);
                        break;
                    }
                }
                else if (ReduceExpanded(num, kind))
                {
                    continue;
                }
                // One-character names map to ReadKey2() plus the character code, and location
                // steps over that character.
                Token.Symbol = scanner.ReadKey2() + scanner.GetCurrentToken().CharAt(scanner.GetLocation());
                Token.Text = scanner.GetCurrentToken().CharAt(scanner.GetLocation()).ToString();
                scanner.SetLocation(scanner.GetLocation() + 1);
                break;
            }
        }
        ControlReference reference = (ControlReference)scanner.GetCell(Token.Symbol);
        Token.Kind = reference.GetKind();
        Token.Character = (char)reference.GetArgumentValue();
        Token.Tag = reference.GetArgumentData();
        Token.Codes = ((reference is IndexedSelection) ? ((IndexedSelection)reference).GetIndices() : null);
        // Hook for subclasses; it runs after the cell's meaning is copied into Token and before
        // any EmitToken report.
        OnSymbolRead();
        if (Token.Kind >= TokenKind3.OuterCall)
        {
            EmitToken(Token);
        }
    }

    /// <summary>
    /// Handles a doubled mark inside a name: position - 1 holds a SupMark character and position
    /// holds the same character again. The sequence is collapsed to one character in the line and
    /// the limit shrinks to match, so that ScanControlSequence can re-read the name.
    /// </summary>
    private bool ReduceExpanded(int position, TokenKind3 kind)
    {
        if (position >= scanner.GetLimit() || scanner.GetCurrentToken().CharAt(position) != Token.Character || kind != TokenKind3.SupMark)
        {
            return false;
        }
        char c = scanner.GetCurrentToken().CharAt(position + 1);
        if (c >= '\u0080')
        {
            return false;
        }
        // Counts the characters after the first mark: 2 for ^^X, or 3 when two lowercase hex
        // digits follow.
        int num = 2;
        char c2 = '\0';
        if (IsHexDigit(c) && position + 2 <= scanner.GetLimit() && IsHexDigit(c2 = scanner.GetCurrentToken().CharAt(position + 2)))
        {
            num++;
        }
        char character = ((num > 2) ? DecodeHexPair(c, c2) : ((c >= '@') ? ((char)(c - 64)) : ((char)(c + 64))));
        // Replaces num + 1 characters with one: ^^62 (4 characters) becomes 'b' and the limit
        // drops by 3; ^^M (3 characters) drops it by 2.
        scanner.ReplaceChars(position - 1, num + 1, character);
        scanner.SetLimit(scanner.GetLimit() - num);
        return true;
    }

    protected virtual void OnSymbolRead()
    {
    }

    /// <summary>
    /// Reads one stored code. Codes below 4095 unpack as kind = code / 256 and character = code %
    /// 256, so 3137 gives kind 12 and character 65. Returns false when nothing usable was produced
    /// and ReadTokens must read again.
    /// </summary>
    private bool ReadFromTokenList()
    {
        // End of the list: the frame is closed and reading continues in the outer source.
        if (scanner.GetLocation() == scanner.GetLimit())
        {
            scanner.CloseFrame();
            return false;
        }
        int num = scanner.GetTokenBuffer()[scanner.GetLocation()];
        scanner.SetLocation(scanner.GetLocation() + 1);
        if (num >= 4095)
        {
            return HandleExtendedToken(num);
        }
        Token.Kind = (TokenKind3)(num / 256);
        Token.Character = (char)(num % 256);
        switch (Token.Kind)
        {
            case TokenKind3.LeftBrace:
                scanner.SetAlignState(scanner.GetAlignState() + 1);
                break;
            case TokenKind3.RightBrace:
                scanner.SetAlignState(scanner.GetAlignState() - 1);
                break;
            // In a stored list, a CarRet code refers to a parameter: character 2 starts the list
            // at GetParamStart() + 1, and reading continues from there.
            case TokenKind3.CarRet:
                scanner.BeginTokenList(scanner.GetParameter(scanner.GetParamStart() + Token.Character - 1), Action2.Parameter);
                return false;
            default:
                return true;
            case TokenKind3.MathShift:
            case TokenKind3.TabMark:
                break;
        }
        return true;
    }

    /// <summary>
    /// Runs when the terminal line or the file line is used up. With an input source it defers to
    /// HandleBlockEnd. Otherwise it ends reading with Stop or Relax, pops a level, or takes a new
    /// terminal line and returns -3 so that ReadFromBuffer keeps reading.
    /// </summary>
    private int ReadNextLine()
    {
        if (scanner.GetInputSource() != null)
        {
            return HandleBlockEnd();
        }
        // Nested reading ends with a Stop token when interactive and Relax otherwise; 1 tells
        // ReadTokens that the token is final.
        if (IsNested())
        {
            Token.Kind = scanner.IsInteractive() ? TokenKind3.Stop : TokenKind3.Relax;
            Token.Character = '\0';
            return 1;
        }
        if (!scanner.IsInteractive())
        {
            Token.Kind = TokenKind3.Relax;
            Token.Character = '\0';
            return 1;
        }
        // Open levels remain: one is closed and -1 makes ReadTokens try again at the outer level.
        if (scanner.GetInputDepth() > 0)
        {
            scanner.CloseNode();
            return -1;
        }
        if (scanner.selector < PrintMode.LogOnly)
        {
            scanner.OpenFile();
        }
        // At Nonstop or lower interaction, no terminal input can be taken, so the hook runs and an
        // error is thrown.
        if (scanner.interaction <= PrintMode.Nonstop)
        {
            OnUnexpectedEnd();
            scanner.ThrowError(StringTable5.Lookup(-843636040));
        }
        // Adds back the position that the byte-range rule removed from the previous line before
        // prompting.
        if (IsByteRange())
        {
            scanner.SetLimit(scanner.GetLimit() + 1);
        }
        if (scanner.GetLimit() == 0)
        {
            scanner.GetWriter().WriteLine(StringTable5.Lookup(-843635861));
        }
        scanner.GetWriter().BreakLine();
        scanner.TryRegisterName(StringTable5.Lookup(-844755688));
        // The new line's full length is counted into GetTicks before the end-line handling, so the
        // count includes any byte-range position.
        scanner.SetLimit(scanner.GetCurrentToken().GetLength());
        scanner.AddByteCount(scanner.GetLimit());
        if (IsByteRange())
        {
            scanner.SetLimit(scanner.GetLimit() - 1);
        }
        else
        {
            scanner.AppendEndLineChar();
        }
        // -3 lets ReadFromBuffer continue reading the new line from its first character.
        scanner.SetLocation(0);
        return -3;
    }

    protected virtual void OnUnexpectedEnd()
    {
    }

    /// <summary>
    /// Advances to the next file line. If none remains, or inParenthesis was already set, it writes
    /// ')', lowers openParens, closes the node when any are open and reports through EmitToken a
    /// file that ended in a non-Normal state, then returns -1. Otherwise it prepares the line and
    /// returns -3.
    /// </summary>
    protected virtual int HandleBlockEnd()
    {
        scanner.lineNumber++;
        // A failed ReadLine marks the file finished, and the close is handled in the block below.
        if (!inParenthesis)
        {
            if (scanner.ReadLine(true))
            {
                SkipBlankLine();
            }
            else
            {
                inParenthesis = true;
            }
        }
        // Matches the '(' and openParens increment that ParseFile and ParseFromPath write when a
        // file is opened.
        if (inParenthesis)
        {
            scanner.GetWriter().WriteChar(')');
            scanner.openParens--;
            inParenthesis = false;
            if (scanner.GetOpenCount() > 0)
            {
                scanner.CloseNode();
            }
            EmitToken(Token);
            return -1;
        }
        // Same end-line rule as everywhere else: drop the last position for byte-range values, or
        // append the end-line character.
        if (IsByteRange())
        {
            scanner.SetLimit(scanner.GetLimit() - 1);
        }
        else
        {
            scanner.AppendEndLineChar();
        }
        scanner.SetLocation(0);
        return -3;
    }

    /// <summary>
    /// Sets the limit to the full line length. Only when pausing is above zero and interaction is
    /// above Nonstop does it trim trailing spaces, show the line and prompt; a non-empty answer is
    /// pushed as the new line and sets the limit.
    /// </summary>
    protected void SkipBlankLine()
    {
        scanner.SetLimit(scanner.GetCurrentToken().GetLength());
        if (scanner.GetPausing() > 0 && scanner.interaction > PrintMode.Nonstop)
        {
            scanner.SetLimit((scanner.GetCurrentToken() == null) ? 0 : scanner.GetCurrentToken().TrimEnd(' ').GetLength());
            scanner.GetWriter().BreakLine();
            if (scanner.GetCurrentToken() != null && scanner.GetCurrentToken().GetLength() > 0)
            {
                scanner.GetWriter().Write(scanner.GetCurrentToken().Substring(0, scanner.GetLimit()).ToString());
            }
            ByteString value = scanner.GetWriter().Prompt(StringTable5.Lookup(-843635937));
            if (value.GetLength() > 0)
            {
                scanner.PushToken(value);
                scanner.SetLimit(scanner.GetCurrentToken().GetLength());
            }
        }
    }

    /// <summary>
    /// IsBuilding is false only while the token is read and becomes true again before the code is
    /// computed.
    /// </summary>
    internal void ParseStatement()
    {
        scanner.SetIsBuilding(false);
        ReadTokens();
        scanner.SetIsBuilding(true);
        ComputeToken();
    }

    /// <summary>
    /// Packs the token into one int: a character token is kind * 256 + character (kind 12, 'A'
    /// gives 3137), and a control sequence is 4095 + Symbol. ReadFromTokenList unpacks the same
    /// scheme.
    /// </summary>
    protected void ComputeToken()
    {
        Token.Code = ((Token.Symbol == 0) ? ((int)Token.Kind * 256 + Token.Character) : (4095 + Token.Symbol));
    }

    /// <summary>
    /// Reads until it gets a token of kind MaxCommand or lower. Kinds above MaxCommand and below
    /// Call go to OnMarkup. Kinds from Call to below EndTemplate go to OnDirective. EndTemplate or
    /// above becomes an EndV token with symbol ReadKey12() and ends the loop.
    /// </summary>
    protected void ParseUntilOutput()
    {
        while (true)
        {
            ReadTokens();
            if (Token.Kind <= TokenKind3.MaxCommand)
            {
                break;
            }
            if (Token.Kind < TokenKind3.Call)
            {
                OnMarkup();
            }
            else
            {
                if (Token.Kind >= TokenKind3.EndTemplate)
                {
                    Token.Symbol = scanner.ReadKey12();
                    Token.Kind = TokenKind3.EndV;
                    break;
                }
                OnDirective();
            }
        }
        ComputeToken();
    }

    /// <summary>
    /// Starts from the current token without reading first, and sends every kind above MaxCommand
    /// to OnMarkup, including the Call-range kinds that ParseUntilOutput routes to OnDirective.
    /// </summary>
    protected void ParseWhileMarkup()
    {
        while (Token.Kind > TokenKind3.MaxCommand)
        {
            OnMarkup();
            ReadTokens();
        }
        ComputeToken();
    }

    /// <summary>
    /// Does nothing unless mode is Call. Otherwise it reports the token with the Marker name and
    /// help lines and hands its code to EmitLiteralNoBreak.
    /// </summary>
    protected void FinishOutput()
    {
        if (mode != TokenKind3.Call)
        {
            return;
        }
        OnEmitHeader();
        scanner.BeginMessage(StringTable5.Lookup(-843635930)).WriteControlSequence(Marker).Write(StringTable5.Lookup(-843635912));
        scanner.AddHelpLine(StringTable5.Lookup(-843635756), true).AddHelpLine(StringTable5.Lookup(-843635821), false).AddHelpLine(StringTable5.Lookup(-843633578), false);
        scanner.EmitLiteralNoBreak(Token.Code);
    }

    /// <summary>
    /// Skips Spacer and Relax tokens; SkipNewlines below skips only Spacer tokens.
    /// </summary>
    protected void ParseLoop()
    {
        do
        {
            ParseUntilOutput();
        }
        while (Token.Kind == TokenKind3.Spacer || Token.Kind == TokenKind3.Relax);
    }

    protected void SkipNewlines()
    {
        do
        {
            ParseUntilOutput();
        }
        while (Token.Kind == TokenKind3.Spacer);
    }

    /// <summary>
    /// Finds the stream named on the current line. An '&amp;' at location names an entry, tried
    /// first through the writer and then through a non-default input provider. A non-default
    /// provider with no name, then the fallback reader, come next. It also returns true with stream
    /// null when nothing matched and no fallback reader is set, so callers must check stream as
    /// well.
    /// </summary>
    protected bool TryOpenStream(out Stream stream)
    {
        stream = null;
        Stream opened;
        bool formatNamed = false;
        int num = scanner.GetLocation();
        if (num < scanner.GetLimit())
        {
            if (scanner.GetCurrentToken().CharAt(scanner.GetLocation()) == '&')
            {
                formatNamed = true;
                scanner.SetLocation(scanner.GetLocation() + 1);
                num = scanner.GetLocation();
                // A space is appended to the line first so that the scan for the end of the name
                // always stops; "&fmt x" yields "fmt", and location moves to the space.
                scanner.PushToken(ByteString.Append(scanner.GetCurrentToken(), ' '));
                while (scanner.GetCurrentToken().CharAt(num) != ' ')
                {
                    num++;
                }
                currentSource = new SourceFile(scanner.GetCurrentToken().Substring(scanner.GetLocation(), num - scanner.GetLocation()).ToString(), true);
                opened = scanner.GetWriter().OpenStream(currentSource);
                stream = opened;
                if (opened != null)
                {
                    scanner.SetLocation(num);
                    return true;
                }
                if (host.GetSettings().GetInputProvider() != null && !(host.GetSettings().GetInputProvider() is DefaultStreamOpener))
                {
                    stream = (opened = host.GetSettings().GetInputProvider().OpenStream(currentSource.GetFileName()));
                    if (opened != null)
                    {
                        scanner.SetLocation(num);
                        return true;
                    }
                }
                if (host.GetSettings().GetSecurity().GetFallbackReader() != null)
                {
                    scanner.GetWriter().Warn(StringTable5.Lookup(-843633644) + host.GetSettings().GetSecurity().GetFallbackReader().FileStem().ToUpperInvariant() + StringTable5.Lookup(-844757322));
                }
            }
        }
        // A provider lookup without a name is tried only when no '&' name was given.
        if (!formatNamed && host.GetSettings().GetInputProvider() != null && !(host.GetSettings().GetInputProvider() is DefaultStreamOpener))
        {
            stream = (opened = host.GetSettings().GetInputProvider().OpenStream(null));
            if (opened != null)
            {
                scanner.SetLocation(num);
                return true;
            }
        }
        // A fallback reader that yields nothing makes the method warn and return false.
        if (host.GetSettings().GetSecurity().GetFallbackReader() != null)
        {
            stream = (opened = host.GetSettings().GetSecurity().GetFallbackReader().OpenStream(null));
            if (opened == null)
            {
                scanner.GetWriter().Warn(StringTable5.Lookup(-843633457) + host.GetSettings().GetSecurity().GetFallbackReader().FileStem() + StringTable5.Lookup(-843633433));
                return false;
            }
        }
        scanner.SetLocation(num);
        return true;
    }

    /// <summary>
    /// Builds a file name from character tokens, after leading spaces are skipped, until MoreName
    /// refuses one. The first token that is not a character (kind above OtherChar or character
    /// above 0xFF) is handed back through EmitLiteral. The result replaces currentSource.
    /// </summary>
    protected void CaptureText()
    {
        StringBuilder stringBuilder = new StringBuilder();
        capturing = true;
        scanner.GetWriter().BeginName();
        SkipNewlines();
        while (true)
        {
            if (Token.Kind > TokenKind3.OtherChar || Token.Character > '\u00ff')
            {
                scanner.EmitLiteral(Token.Code);
                break;
            }
            if (!scanner.GetWriter().MoreName(Token.Character, stringBuilder))
            {
                break;
            }
            ParseUntilOutput();
        }
        currentSource = scanner.GetWriter().EndName(stringBuilder);
        capturing = false;
    }

    /// <summary>
    /// Tries each candidate name produced by enumerating currentSource. On success currentSource
    /// holds the candidate, or the path that the lookup resolved; on failure the original is
    /// restored.
    /// </summary>
    protected bool TryOpenSource(out StreamReader reader)
    {
        reader = null;
        SourceFile original = currentSource;
        foreach (SourceFile item in currentSource)
        {
            currentSource = item;
            if (TryOpenCandidate(out reader))
            {
                return true;
            }
        }
        currentSource = original;
        return false;
    }

    /// <summary>
    /// Lookup order: the writer, baseDirectory plus the file name, a DefaultStreamOpener provider
    /// (nested, no directory), then the file index by full path, the font index and the package
    /// index by file name, and last the translated name through a provider (not nested, no
    /// directory). TrackFile starts true and is cleared for provider and package hits.
    /// </summary>
    private bool TryOpenCandidate(out StreamReader reader)
    {
        scanner.SetTrackFile(true);
        reader = scanner.GetWriter().OpenReader(currentSource);
        if (reader != null)
        {
            return true;
        }
        if (!string.IsNullOrEmpty(baseDirectory))
        {
            SourceFile candidate = new SourceFile(Path.Combine(baseDirectory, currentSource.GetFileName()), true);
            reader = scanner.GetWriter().OpenReader(candidate);
            if (reader != null)
            {
                return true;
            }
        }
        // This branch needs a provider that is a DefaultStreamOpener and nested reading; the final
        // branch instead needs non-nested reading and accepts any provider.
        if (string.IsNullOrEmpty(currentSource.GetDirectory()) && IsNested() && host.GetSettings().GetInputProvider() != null && host.GetSettings().GetInputProvider() is DefaultStreamOpener)
        {
            reader = host.GetSettings().GetInputProvider().OpenReader(currentSource.GetFileName());
            if (reader != null)
            {
                scanner.SetTrackFile(false);
                return true;
            }
        }
        if (host.GetFileIndex() != null)
        {
            ArchiveEntry entry = host.GetFileIndex().Find(currentSource.GetFullPath(), false);
            if (entry.GetStream() != null)
            {
                reader = scanner.GetWriter().OpenReader(entry.GetStream());
                currentSource = new SourceFile(entry.GetPath(), true);
                return true;
            }
        }
        if (host.GetFontIndex() != null)
        {
            ArchiveEntry entry = host.GetFontIndex().Find(currentSource.GetFileName(), true);
            if (entry.GetStream() != null)
            {
                reader = scanner.GetWriter().OpenReader(entry.GetStream());
                currentSource = new SourceFile(entry.GetPath(), true);
                return true;
            }
        }
        if (host.GetPackageIndex() != null)
        {
            ArchiveEntry entry = host.GetPackageIndex().Find(currentSource.GetFileName(), false);
            if (entry.GetStream() != null)
            {
                scanner.SetTrackFile(false);
                reader = scanner.GetWriter().OpenReader(entry.GetStream());
                currentSource = new SourceFile(entry.GetPath(), true);
                return true;
            }
        }
        if (string.IsNullOrEmpty(currentSource.GetDirectory()) && !IsNested() && host.GetSettings().GetInputProvider() != null)
        {
            SourceFile translated = new SourceFile(TranslationTable.Translate(currentSource.GetFullPath()), true);
            reader = host.GetSettings().GetInputProvider().OpenReader(translated.GetFileName());
            if (reader != null)
            {
                scanner.SetTrackFile(false);
                return true;
            }
            // A visible name that is still missing, when the host ignores missing files, logs a
            // message and returns true with an empty ResourceReader.AlternatingLineReader, so
            // opening does not fail.
            if (currentSource.IsVisible() && host.IgnoreMissingFiles())
            {
                scanner.GetWriter().WriteLine(string.Format(StringTable5.Lookup(-843633421), translated.GetFileName()));
                reader = new ResourceReader.AlternatingLineReader();
                return true;
            }
        }
        return false;
    }

    protected bool TryOpenSource(out Stream stream)
    {
        stream = null;
        SourceFile original = currentSource;
        foreach (SourceFile item in currentSource)
        {
            currentSource = item;
            if (TryOpenCandidate(out stream))
            {
                return true;
            }
        }
        currentSource = original;
        return false;
    }

    /// <summary>
    /// Same order as the reader version, but the package index is searched by full path and
    /// DefaultStreamOpener entries update currentSource. The translated name replaces currentSource
    /// before it is looked up, and no missing-file fallback exists.
    /// </summary>
    private bool TryOpenCandidate(out Stream stream)
    {
        stream = scanner.GetWriter().OpenStream(currentSource);
        if (stream != null)
        {
            return true;
        }
        if (!string.IsNullOrEmpty(baseDirectory))
        {
            SourceFile candidate = new SourceFile(Path.Combine(baseDirectory, currentSource.GetFileName()), true);
            stream = scanner.GetWriter().OpenStream(candidate);
            if (stream != null)
            {
                return true;
            }
        }
        ArchiveEntry entry;
        if (string.IsNullOrEmpty(currentSource.GetDirectory()) && IsNested() && host.GetSettings().GetInputProvider() != null && host.GetSettings().GetInputProvider() is DefaultStreamOpener)
        {
            entry = host.GetSettings().GetInputProvider().OpenEntry(currentSource.GetFileName(), true);
            if (entry.GetStream() != null)
            {
                stream = entry.GetStream();
                currentSource = new SourceFile(entry.GetPath(), true);
                return true;
            }
        }
        if (host.GetFileIndex() != null)
        {
            entry = host.GetFileIndex().Find(currentSource.GetFullPath(), true);
            if (entry.GetStream() != null)
            {
                stream = entry.GetStream();
                currentSource = new SourceFile(entry.GetPath(), true);
                return true;
            }
        }
        if (host.GetFontIndex() != null)
        {
            entry = host.GetFontIndex().Find(currentSource.GetFileName(), true);
            if (entry.GetStream() != null)
            {
                stream = entry.GetStream();
                currentSource = new SourceFile(entry.GetPath(), true);
                return true;
            }
        }
        if (host.GetPackageIndex() != null)
        {
            entry = host.GetPackageIndex().Find(currentSource.GetFullPath(), false);
            if (entry.GetStream() != null)
            {
                stream = entry.GetStream();
                currentSource = new SourceFile(entry.GetPath(), true);
                return true;
            }
        }
        if (string.IsNullOrEmpty(currentSource.GetDirectory()) && !IsNested() && host.GetSettings().GetInputProvider() != null)
        {
            currentSource = new SourceFile(TranslationTable.Translate(currentSource.GetFullPath()), true);
            entry = host.GetSettings().GetInputProvider().OpenEntry(currentSource.GetFileName(), true);
            if (entry.GetStream() != null)
            {
                stream = entry.GetStream();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes the name from the input with CaptureText, adds the default extension when the name has
    /// none, and installs the first file that opens as the reader and input source.
    /// </summary>
    private void OpenInputFile()
    {
        CaptureText();
        if (string.IsNullOrEmpty(currentSource.GetExtension()))
        {
            currentSource = new SourceFile(currentSource.GetFullPath() + StringTable5.Lookup(-845114940), true);
        }
        StreamReader reader;
        // Each attempt pushes a node and pops it on failure; the loop ends only on success, and
        // RotateFile supplies the next name to try.
        while (true)
        {
            scanner.PushNode();
            if (TryOpenSource(out reader))
            {
                break;
            }
            scanner.CloseNode();
            currentSource = scanner.RotateFile(currentSource, StringTable5.Lookup(-843637808), StringTable5.Lookup(-845114940));
        }
        scanner.SetReader(reader);
        scanner.SetInputSource(new FileSource3(currentSource.GetFullPath(), currentSource.GetFileName()));
    }

    /// <summary>
    /// The host's job name takes precedence over the name passed in; either way the extension is
    /// stripped, and an OutputCapture output gets the same base name.
    /// </summary>
    protected void SetOutputName(string name)
    {
        scanner.GetWriter().SetJobName(Path.GetFileNameWithoutExtension(string.IsNullOrEmpty(host.GetJobName()) ? name : host.GetJobName()));
        OutputCapture capture = host.GetOutput() as OutputCapture;
        if (capture != null)
        {
            capture.SetBaseName(scanner.GetWriter().GetJobName());
        }
    }

    internal void ParseFile()
    {
        OpenInputFile();
        if (string.IsNullOrEmpty(scanner.GetWriter().GetJobName()))
        {
            SetOutputName(scanner.GetInputSource().GetFirst());
            scanner.OpenFile();
        }
        string fileName = (host.UseFullNames() ? scanner.GetInputSource().GetFirst() : scanner.GetInputSource().GetSecond());
        scanner.GetWriter().WriteFileName(fileName, 2);
        scanner.GetWriter().WriteChar('(');
        scanner.openParens++;
        scanner.GetWriter().WriteText(fileName);
        scanner.SetScanFlags(ScanFlags.NewLine);
        scanner.lineNumber = 1;
        scanner.ReadLine(false);
        SkipBlankLine();
        if (IsByteRange())
        {
            scanner.SetLimit(scanner.GetLimit() - 1);
        }
        else
        {
            scanner.AppendEndLineChar();
        }
        scanner.SetLocation(0);
    }

    /// <summary>
    /// Drives command execution: it queues the every-job list first, then repeatedly reads a
    /// command token and lets ReadAction act on it. A pending interrupt, when one is allowed,
    /// pushes the token back with EmitLiteral and flushes output instead, then reads again.
    /// </summary>
    internal void RunMainLoop()
    {
        if (scanner.GetEveryJob() != null)
        {
            scanner.BeginTokenList(scanner.GetEveryJob(), Action2.EveryJobText);
        }
        SourceParser.StepResult result;
        do
        {
            ParseUntilOutput();
            while (true)
            {
                result = SourceParser.StepResult.Continue;
                // ReadAction runs when no interrupt is pending or interrupts are disallowed;
                // tracing above zero wraps the token in PrepareBlock first.
                if (scanner.GetInterrupt() == 0 || !scanner.CanInterrupt())
                {
                    if (scanner.GetTracingCommands() > 0)
                    {
                        PrepareBlock();
                    }
                    result = ReadAction();
                    if (result != SourceParser.StepResult.Reswitch)
                    {
                        if (result == SourceParser.StepResult.Stop)
                        {
                            break;
                        }
                        if (result == SourceParser.StepResult.Continue)
                        {
                            break;
                        }
                    }
                    continue;
                }
                scanner.EmitLiteral(Token.Code);
                scanner.FlushPending();
                break;
            }
        }
        while (result == SourceParser.StepResult.Continue);
    }

    internal virtual void OnParseComplete()
    {
    }

    protected void ParseFromPath()
    {
        ResetState();
        inParenthesis = false;
        // The path text is also set as the line limit before the end-line rule adjusts it.
        string text = scanner.GetInputSource().GetFirst().Trim();
        scanner.PushToken(new ByteString(text));
        scanner.SetLimit(text.Length);
        scanner.SetLocation(text.Length);
        if (!IsNested())
        {
            OnInitialize();
        }
        GetScanner().GetHelper().Initialize();
        if (IsByteRange())
        {
            scanner.SetLimit(scanner.GetLimit() - 1);
        }
        else
        {
            scanner.AppendEndLineChar();
        }
        scanner.InitializeTimeValues();
        scanner.selector = ((scanner.interaction == PrintMode.Batch) ? PrintMode.NoPrint : PrintMode.TerminalOnly);
        // The input source is cleared before PushNode and restored after, so the pushed node does
        // not carry it.
        if (scanner.GetInputSource() is StreamSourceProvider)
        {
            StreamSourceProvider provider = (StreamSourceProvider)scanner.GetInputSource();
            scanner.SetInputSource(null);
            scanner.PushNode();
            scanner.SetInputSource(provider);
            scanner.SetReader(provider.GetReader());
        }
        else
        {
            currentSource = new SourceFile(scanner.GetInputSource().GetFirst(), true);
            scanner.SetInputSource(null);
            if (string.IsNullOrEmpty(currentSource.GetExtension()))
            {
                currentSource = new SourceFile(currentSource.GetFullPath() + StringTable5.Lookup(-845114940), true);
            }
            StreamReader reader;
            while (true)
            {
                scanner.PushNode();
                if (TryOpenSource(out reader))
                {
                    break;
                }
                scanner.CloseNode();
                currentSource = scanner.RotateFile(currentSource, StringTable5.Lookup(-843637808), StringTable5.Lookup(-845114940));
            }
            scanner.SetReader(reader);
            scanner.SetInputSource(new FileSource3(currentSource.GetFullPath(), currentSource.GetFileName()));
        }
        if (string.IsNullOrEmpty(scanner.GetWriter().GetJobName()))
        {
            scanner.GetWriter().SetJobName(Path.GetFileNameWithoutExtension(scanner.GetInputSource().GetFirst()));
        }
        scanner.OpenFile();
        string fileName = (host.UseFullNames() ? scanner.GetInputSource().GetFirst() : scanner.GetInputSource().GetSecond());
        scanner.GetWriter().WriteFileName(fileName, 2);
        scanner.GetWriter().WriteChar('(');
        scanner.openParens++;
        scanner.GetWriter().WriteText(fileName);
        scanner.SetScanFlags(ScanFlags.NewLine);
        scanner.lineNumber = 1;
        scanner.ReadLine(false);
        SkipBlankLine();
        if (IsByteRange())
        {
            scanner.SetLimit(scanner.GetLimit() - 1);
        }
        else
        {
            scanner.AppendEndLineChar();
        }
        scanner.SetLocation(0);
        OnParseEnd();
    }

    /// <summary>
    /// Starts a run from the first line that the writer supplies, and throws ParseException5 when
    /// there is none. If text remains after location and its first character is not of kind Relax,
    /// that text is opened as a file through ParseFile.
    /// </summary>
    protected void ParseFromStream()
    {
        ResetState();
        inParenthesis = false;
        ByteString line;
        int location;
        if (!scanner.GetWriter().TryReadFirstLine(out line, out location))
        {
            throw new ParseException5();
        }
        scanner.PushToken(line);
        scanner.SetLocation(location);
        scanner.SetLimit(line.GetLength());
        if (!IsNested())
        {
            OnInitialize();
        }
        GetScanner().GetHelper().Initialize();
        if (IsByteRange())
        {
            scanner.SetLimit(scanner.GetLimit() - 1);
        }
        else
        {
            scanner.AppendEndLineChar();
        }
        scanner.InitializeTimeValues();
        scanner.selector = ((scanner.interaction == PrintMode.Batch) ? PrintMode.NoPrint : PrintMode.TerminalOnly);
        // Location below the limit means the first line still holds unread text after the start
        // position.
        if (scanner.GetLocation() < scanner.GetLimit() && scanner.GetGgxFromKey(scanner.GetCurrentToken().CharAt(scanner.GetLocation())) != TokenKind3.Relax)
        {
            ParseFile();
        }
    }

    protected virtual void OnParseEnd()
    {
    }

    /// <summary>
    /// Holds one token. Code is derived by ComputeToken, and Tag, Codes and the control-sequence
    /// kind are copied from the symbol's cell.
    /// </summary>
    internal sealed class TokenState
    {
        internal TokenKind3 Kind;

        internal char Character;

        internal int Symbol;

        internal int Code;

        internal string Text;

        internal List<int> Codes;

        internal AssignmentSource Tag;

        /// <summary>
        /// Copies every field; Text, Codes and Tag are references, so both instances share the same
        /// list and source objects afterwards.
        /// </summary>
        internal void CopyFrom(SourceParser.TokenState other)
        {
            Kind = other.Kind;
            Character = other.Character;
            Symbol = other.Symbol;
            Code = other.Code;
            Text = other.Text;
            Tag = other.Tag;
            Codes = other.Codes;
        }
    }

    /// <summary>
    /// Fields that the parser exposes only through its GetState* and SetState* accessor pairs; this
    /// class does not read them itself.
    /// </summary>
    internal sealed class ParseState
    {
        internal int Index;

        internal Spacing2 Buffer;

        internal List<int> Pending;

        internal ChangeKind Handler;

        internal int Offset;

        internal CellRef Record;
    }
}
