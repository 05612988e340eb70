using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

internal abstract partial class PreprocessorBase
{
    /// <summary>
    /// Values at or above this mark a control-sequence reference: UpdateTokenValue adds it to
    /// endIndex, and ReadFromTokenList sends such values to HandleExtendedCode instead of splitting
    /// them into type and character.
    /// </summary>
    private const int ControlSequenceTokenFlag = 4095;
    /// <summary>
    /// Queued by DispatchToken when it recovers from the Defining, Aligning and Absorbing modes.
    /// </summary>
    private const int RightBraceToken = 637;

    /// <summary>
    /// Settings from the constructor; also consulted for the owner's input source, fonts, layout,
    /// title and writer when files are opened.
    /// </summary>
    private readonly ContextSettings options;
    /// <summary>
    /// Built in the constructor with this instance, so it can call back into the hooks; holds the
    /// frames, line buffer, category and equivalent lookups, and the writer used everywhere below.
    /// </summary>
    private readonly ScriptDecompiler scanner;
    /// <summary>
    /// Set only when the constructor receives a FileSource; when it stays null, the baseDirectory
    /// lookups in LocateReader and LocateStream are skipped.
    /// </summary>
    private string baseDirectory;
    /// <summary>
    /// Printed in the DispatchToken and ReportError messages; ResetState sets it to -1.
    /// </summary>
    internal int currentPage;
    private ParseContext parseContext;
    /// <summary>
    /// Name being looked up; TryOpenReader, TryOpenDataStream and the Locate methods overwrite it
    /// with each candidate or with the name of the entry actually opened.
    /// </summary>
    private FilePath currentFile;
    /// <summary>
    /// When set, MoveToNextLine ends terminal input with a Stop or Relax token instead of
    /// prompting, and it also decides which input-source lookups LocateReader and LocateStream try.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool suppressed;

    protected abstract void OnPrepare();

    protected abstract void BeginErrorReport();

    protected abstract bool HandleExtendedCode(int token);

    protected abstract void OnTextToken();

    protected abstract void OnMacroCall();

    protected abstract ScanAction NextAction();

    protected abstract void OnBeginDocument();

    private CursorState cursorState = null;
    private LicenseRequestKind requestKind = default(LicenseRequestKind);
    /// <summary>
    /// Target of SaveState and RestoreState; a separate instance, so copying never makes the two
    /// states the same object.
    /// </summary>
    private LexState savedState = new LexState();

    /// <summary>
    /// The token being built; every scanning method writes its fields and subclasses read them
    /// after a scan.
    /// </summary>
    protected readonly LexState currentState = new LexState();

    /// <summary>
    /// Normal makes DispatchToken return at once; any other value makes it report and recover when
    /// a Call-or-higher token is met.
    /// </summary>
    internal OperandKind mode = OperandKind.Normal;

    /// <summary>
    /// Set when a file-backed frame has no more lines; HandleClosingBracket then prints ')', closes
    /// the frame and clears it in the same call.
    /// </summary>
    private bool pendingClose = false;
    /// <summary>
    /// ReportError reports only while this is still Call; DispatchToken sets OuterCall in Matching
    /// mode, which silences later ReportError calls.
    /// </summary>
    private TokenKind3 pendingToken = TokenKind3.Call;
    /// <summary>
    /// True only while CaptureRawText is collecting a file name.
    /// </summary>
    private bool capturing = false;

    /// <summary>
    /// When settings are not ready, the scanner's file name is cleared right after the scanner is
    /// created.
    /// </summary>
    protected PreprocessorBase(TextPair3 source, ContextSettings settings)
    {
        if (source is FileSource fileSource)
        {
            baseDirectory = Path.GetDirectoryName(fileSource.GetFirstText());
        }

        options = settings;
        scanner = new ScriptDecompiler(this, source, options);
        parseContext = new ParseContext();

        if (!options.GetIsReady())
        {
            scanner.SetFileName(null);
        }
    }

    /// <summary>
    /// Delegates through the ResourceLoader7 invoker, passing this instance and the state as
    /// arguments.
    /// </summary>
    internal virtual void NotifyListeners(CursorState state)
    {
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetCodeStream(), "QtpGPCi+'k", new object[] { this, state });
    }

    /// <summary>
    /// Delegates through the ResourceLoader7 invoker with this instance and casts the result to
    /// CursorState.
    /// </summary>
    internal CursorState CreateToken()
    {
        return (CursorState)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), ";/9o^Ci+'j", new object[] { this });
    }

    internal void SetTokenResult(LicenseRequestKind kind)
    {
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetCodeStream(), "oP82WCi+'j", new object[] { this, kind });
    }

    internal bool IsFinished
    {
        get
        {
            return (bool)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "IVW\\6Ci+'h", new object[] { this });
        }
    }

    /// <summary>
    /// Byte count kept by the scanner; MoveToNextLine adds the length of each terminal line it
    /// reads through AddBytes.
    /// </summary>
    internal long GetOffset()
    {
        return GetScanner().GetBytesRead();
    }

    protected ContextSettings GetOptions()
    {
        return options;
    }

    protected ScriptDecompiler GetScanner()
    {
        return scanner;
    }

    protected bool IsSuppressed()
    {
        return suppressed;
    }

    protected void SetSuppressed(bool value)
    {
        suppressed = value;
    }

    /// <summary>
    /// True when scanner counter slot 52 lies outside 0..255, for example -1; in that case no
    /// default character is appended to a new line and FrameEnd is lowered by one instead.
    /// </summary>
    protected bool HasInvalidCharacter()
    {
        return scanner.GetCounterSlot52() < 0 || scanner.GetCounterSlot52() > 255;
    }

    protected bool IsPendingClose()
    {
        return pendingClose;
    }

    protected void SetPendingClose(bool value)
    {
        pendingClose = value;
    }

    internal TokenKind3 GetPendingToken()
    {
        return pendingToken;
    }

    internal void SetPendingToken(TokenKind3 value)
    {
        pendingToken = value;
    }

    /// <summary>
    /// These accessors read and write the ParseContext made in the constructor; no scanning code in
    /// this class reads those fields itself.
    /// </summary>
    internal int GetDepth()
    {
        return parseContext.depth;
    }

    internal void SetDepth(int value)
    {
        parseContext.depth = value;
    }

    internal TextPlacement GetSection()
    {
        return parseContext.section;
    }

    internal void SetSection(TextPlacement value)
    {
        parseContext.section = value;
    }

    internal List<int> GetPositions()
    {
        return parseContext.positions;
    }

    internal void SetPositions(List<int> value)
    {
        parseContext.positions = value;
    }

    internal OperandKind2 GetFrame()
    {
        return parseContext.frame;
    }

    internal void SetFrame(OperandKind2 value)
    {
        parseContext.frame = value;
    }

    internal int GetLevel()
    {
        return parseContext.level;
    }

    internal void SetLevel(int value)
    {
        parseContext.level = value;
    }

    internal BorderSpec GetCursor()
    {
        return parseContext.cursor;
    }

    internal void SetCursor(BorderSpec value)
    {
        parseContext.cursor = value;
    }

    protected FilePath GetCurrentFile()
    {
        return currentFile;
    }

    protected void SetCurrentFile(FilePath value)
    {
        currentFile = value;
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
    /// Copies field by field, so tokenArgs and tokenSource are shared by reference between the two
    /// states.
    /// </summary>
    internal void SaveState()
    {
        savedState.CopyFrom(currentState);
    }

    internal void RestoreState()
    {
        currentState.CopyFrom(savedState);
    }

    /// <summary>
    /// Runs the OnPrepare hook inside one BeginIndent/EndIndent(false) pair; RunStateMachine calls
    /// this while counter slot 37 is positive.
    /// </summary>
    protected void PrepareScan()
    {
        GetScanner().BeginIndent();
        OnPrepare();
        GetScanner().EndIndent(false);
    }

    internal void ResetState()
    {
        scanner.ResetState();
        mode = OperandKind.Normal;
        currentPage = -1;
    }

    /// <summary>
    /// Every call here passes currentState. The offending token is turned into a space, and its
    /// control sequence is queued back when possible. Then either a report is printed and closing
    /// tokens are queued for modes above Skipping, or a different report is printed and the frozen
    /// fi is pushed. Verbose stays off throughout, and the finally block turns it back on even if a
    /// report throws.
    /// </summary>
    protected void DispatchToken(LexState state)
    {
        if (mode == OperandKind.Normal)
        {
            return;
        }

        scanner.Verbose = false;

        try
        {
            if (state.endIndex != 0)
            {
                // The control sequence is put back only when reading from a token list, when the
                // frame state is below 1, or when a frame source exists; otherwise it is dropped.
                if (scanner.GetFrameType() == InputState.TokenList || scanner.GetFrameState() < 1 || scanner.GetFrameSource() != null)
                {
                    scanner.QueueIndex(ControlSequenceTokenFlag + state.endIndex);
                }

                // Turns the token into a plain space, so the caller receives harmless input.
                state.tokenType = TokenKind3.Spacer;
                state.currentChar = ' ';
            }

            // Modes above Skipping, which include the four in the switch, take this branch; other
            // non-Normal modes take the else branch.
            if (mode > OperandKind.Skipping)
            {
                BeginErrorReport();
                scanner.BeginStatement(state.endIndex == 0 ? StringDecoder2.GetString(1579608666) : StringDecoder2.GetString(1579609021));

                if (state.endIndex != 0)
                {
                    state.endIndex = 0;
                }

                scanner.GetWriter().Print(StringDecoder2.GetString(1579608677));
                // Each case fills this list with what its mode needs. For example, Aligning queues
                // the frozen cr as ControlSequenceTokenFlag + GetFrozenCr(), followed by
                // RightBraceToken.
                List<int> tokens = new List<int>();

                switch (mode)
                {
                    case OperandKind.Defining:
                        scanner.GetWriter().Print(StringDecoder2.GetString(1579608690));
                        tokens.Add(RightBraceToken);
                        break;
                    case OperandKind.Matching:
                        scanner.GetWriter().Print(StringDecoder2.GetString(1580374556));
                        tokens.Add(scanner.GetParToken());
                        // Matching also sets OuterCall, so later ReportError calls return without
                        // printing.
                        pendingToken = TokenKind3.OuterCall;
                        break;
                    case OperandKind.Aligning:
                        scanner.GetWriter().Print(StringDecoder2.GetString(1579608605));
                        tokens.Add(ControlSequenceTokenFlag + scanner.GetFrozenCr());
                        tokens.Add(RightBraceToken);
                        break;
                    case OperandKind.Absorbing:
                        scanner.GetWriter().Print(StringDecoder2.GetString(1580690984));
                        tokens.Add(RightBraceToken);
                        break;
                }
                // The queued list is read back by ReadFromTokenList, so the recovery tokens become
                // the next input.
                scanner.QueueListSpecial(tokens);

                scanner.GetWriter().Print(StringDecoder2.GetString(1580957304)).PrintInt(currentPage);
                scanner.AddLine(StringDecoder2.GetString(1579608594), true).AddLine(StringDecoder2.GetString(1579608793), false).AddLine(StringDecoder2.GetString(1579608713), false).AddLine(StringDecoder2.GetString(1579608753), false);
                scanner.FinishStatement();
            }
            else
            {
                // Prints the scope key and the saved depth instead of queueing closing tokens.
                scanner.BeginStatement(StringDecoder2.GetString(1579611515)).PrintCommand(TokenKind3.IfTest, scanner.GetScopeKey(), null).Print(StringDecoder2.GetString(1579611397)).PrintLineNumber(scanner.GetDepthSaved());
                scanner.AddLine(StringDecoder2.GetString(1579611452), true).AddLine(StringDecoder2.GetString(1579611619), false).AddLine(StringDecoder2.GetString(1579611581), false);
                if (state.endIndex != 0)
                {
                    state.endIndex = 0;
                }
                else
                {
                    // The pending line message is set only when the offending token was a
                    // character, not a name.
                    scanner.SetPendingLine(0, StringDecoder2.GetString(1579611263));
                }
                // Because every call passes currentState, the value set here is the same one
                // pushed on the next line.
                state.tokenValue = ControlSequenceTokenFlag + scanner.GetFrozenFi();
                scanner.PushValueSpecial(currentState.tokenValue);
            }
        }
        finally
        {
            scanner.Verbose = true;
        }
    }

    /// <summary>
    /// Loops until one token is complete. Each pass clears the name fields and then reads from the
    /// line or from the queued list. ScanInputBuffer returns -1 to retry, 1 when MoveToNextLine has
    /// already set a final token, and 0 for a normal token; ReadFromTokenList returns false to
    /// retry.
    /// </summary>
    protected void ScanNextToken()
    {
        while (true)
        {
            currentState.endIndex = 0;
            currentState.tokenText = null;
            currentState.tokenSource = null;
            int result = 0;

            if (scanner.GetFrameType() != InputState.TokenList)
            {
                result = ScanInputBuffer();

                if (result == -1)
                {
                    continue;
                }

                if (result == 1)
                {
                    return;
                }
            }
            else if (!ReadFromTokenList())
            {
                continue;
            }

            // A token whose type lies from TabMark through CarRet, met at buffer limit 0, ends a
            // template cell. The type saved in the current line record and the character swap
            // places, the matching template part is queued, and the loop reads from it.
            if (currentState.tokenType >= TokenKind3.TabMark && currentState.tokenType <= TokenKind3.CarRet && scanner.GetBufferLimit() == 0)
            {
                // Fails in Aligning mode, or when the record index is -1 or past the end of the
                // list, because no record can be used then.
                if (mode == OperandKind.Aligning || scanner.GetBufferA() == -1 || !(scanner.GetBufferA() < scanner.GetBufferLines().Count))
                {
                    scanner.FailWith(StringDecoder2.GetString(1579609137));
                }

                TableLayoutState2 record = (TableLayoutState2)scanner.GetBufferLines()[scanner.GetBufferA()];
                currentState.tokenType = (TokenKind3)record.ExtraInfo;
                // The record's former ExtraInfo has just become the token type; the current
                // character is stored in its place.
                record.ExtraInfo = currentState.currentChar;

                if (currentState.tokenType == TokenKind3.Omit)
                {
                    // A saved type of Omit queues the shared omit template instead of the record's
                    // own part.
                    scanner.QueueItems(scanner.GetOmitTemplate(), ActionCode.VTemplate);
                }
                else
                {
                    scanner.QueueItems(record.TemplatePart, ActionCode.VTemplate);
                }

                // Moves the limit far from zero, so the zero test above fails for the following
                // tokens until the limit is set again.
                scanner.SetBufferLimit(1000000);
            }
            else if (result == 0)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Returns HandleCharacter's result, or -1 or 1 from the line loaders. A -3 from either means
    /// no token was made, so the loop repeats. A -2 means caret notation replaced currentChar, so
    /// its category is looked up again before use.
    /// </summary>
    private int ScanInputBuffer()
    {
        int result;

        while (true)
        {
            // FrameLimit is the next index to read and FrameEnd is inclusive, so limit <= end
            // means at least one character remains on the line.
            if (scanner.GetFrameLimit() <= scanner.GetFrameEnd())
            {
                // In Normal mode the start index of this token is recorded; it is reset to 0 when
                // a new line is loaded.
                if (scanner.GetFrameLimit() > 0 && mode == OperandKind.Normal)
                {
                    scanner.SetFrameFlag(scanner.GetFrameLimit());
                }

                currentState.currentChar = scanner.GetCurrentLineData().CharAt(scanner.GetFrameLimit());
                scanner.SetFrameLimit(scanner.GetFrameLimit() + 1);

                do
                {
                    currentState.tokenType = scanner.GetCategory(currentState.currentChar);
                    result = HandleCharacter();
                }
                while (result == -2);
            }
            else
            {
                if (mode == OperandKind.Normal)
                {
                    scanner.SetFrameFlag(0);
                }

                // The first character of the next line is classified with frame type NewLine.
                scanner.SetFrameType(InputState.NewLine);
                result = MoveToNextLine();

                if (result == 1)
                {
                    return result;
                }

                // Pending items are flushed after each new line is loaded.
                scanner.FlushPending();
            }

            if (result != -3)
            {
                return result;
            }
        }
    }

    /// <summary>
    /// The switch key adds the numeric frame type to the numeric category, so each label stands for
    /// one pairing, and the groups share behaviour across frame types. Returns 0 when currentState
    /// holds a token, -3 to drop the character, -2 to reclassify a decoded character, and -1 after
    /// a printed error, which makes the scan start over.
    /// </summary>
    private int HandleCharacter()
    {
        IndexedReference reference;

        switch ((int)scanner.GetFrameType() + (int)currentState.tokenType)
        {
            case 10:
            case 26:
            case 27:
            case 42:
            case 43:
                // These pairings drop the character without producing a token.
                return -3;

            case 1:
            case 17:
            case 33:
                // These pairings start a control-sequence name at FrameLimit.
                ScanControlSequence();
                break;

            case 14:
            case 30:
            case 46:
                // The character code plus GetDataStart gives its equivalent-table index; the token
                // takes that entry's type, ordinal, source and argument list.
                currentState.endIndex = currentState.currentChar + scanner.GetDataStart();
                currentState.tokenText = currentState.currentChar.ToString();
                reference = (IndexedReference)scanner.GetEquivalent(currentState.endIndex);
                currentState.tokenSource = reference.GetReference();
                currentState.tokenType = reference.GetTarget();
                currentState.currentChar = (char)reference.GetOrdinal();
                currentState.tokenArgs = reference is IntListValue listValue ? listValue.GetItems() : null;
                scanner.SetFrameType(InputState.MidLine);
                // Only Call-or-higher meanings go to DispatchToken, which does nothing in Normal
                // mode.
                if (currentState.tokenType >= TokenKind3.Call)
                {
                    DispatchToken(currentState);
                }
                break;

            case 8:
            case 24:
            case 40:
                // Returns -2 only when a replacement character was produced; otherwise the
                // character is kept and the frame type becomes MidLine.
                if (TryDecodeCaretNotation())
                {
                    return -2;
                }
                break;

            case 16:
            case 32:
            case 48:
                // Prints a two-line help with Verbose off around FinishStatement, then returns -1,
                // so ScanNextToken starts a fresh pass with no token.
                scanner.BeginStatement(StringDecoder2.GetString(1579611171));
                scanner.AddLine(StringDecoder2.GetString(1579611345), true).AddLine(StringDecoder2.GetString(1579636818), false);
                scanner.Verbose = false;
                scanner.FinishStatement();
                scanner.Verbose = true;
                return -1;

            case 11:
                // Becomes a space token and switches the frame type to SkipBlanks.
                scanner.SetFrameType(InputState.SkipBlanks);
                currentState.currentChar = ' ';
                break;

            case 6:
                // FrameEnd + 1 makes the rest of the line unreadable, so the line ends here with a
                // single space token.
                scanner.SetFrameLimit(scanner.GetFrameEnd() + 1);
                currentState.tokenType = TokenKind3.Spacer;
                currentState.currentChar = ' ';
                break;

            case 15:
            case 22:
            case 31:
            case 47:
                // Drops the rest of the line and produces no token.
                scanner.SetFrameLimit(scanner.GetFrameEnd() + 1);
                return -3;

            case 38:
                scanner.SetFrameLimit(scanner.GetFrameEnd() + 1);
                // Drops the rest of the line and produces the name at GetParLocation, looked up
                // like any other name.
                currentState.endIndex = scanner.GetParLocation();
                currentState.tokenText = StringDecoder2.GetString(1580947078);
                reference = (IndexedReference)scanner.GetEquivalent(currentState.endIndex);
                currentState.tokenSource = reference.GetReference();
                currentState.tokenType = reference.GetTarget();
                currentState.currentChar = (char)reference.GetOrdinal();
                currentState.tokenArgs = reference is IntListValue parListValue ? parListValue.GetItems() : null;
                if (currentState.tokenType >= TokenKind3.Call)
                {
                    DispatchToken(currentState);
                }
                break;

            case 2:
                // Brace-type pairings change the buffer limit by one, the same count that
                // ScanNextToken tests for zero; cases 18, 19, 34 and 35 also move to MidLine.
                scanner.SetBufferLimit(scanner.GetBufferLimit() + 1);
                break;

            case 18:
            case 34:
                scanner.SetFrameType(InputState.MidLine);
                scanner.SetBufferLimit(scanner.GetBufferLimit() + 1);
                break;

            case 3:
                scanner.SetBufferLimit(scanner.GetBufferLimit() - 1);
                break;

            case 19:
            case 35:
                scanner.SetFrameType(InputState.MidLine);
                scanner.SetBufferLimit(scanner.GetBufferLimit() - 1);
                break;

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
                // These pairings only switch to MidLine and return the character token unchanged.
                scanner.SetFrameType(InputState.MidLine);
                break;
        }

        return 0;
    }

    /// <summary>
    /// Called after currentChar has been consumed. Needs the next character to repeat currentChar,
    /// with one more character after it, and refuses that character if it is 128 or above. Two
    /// lowercase hex digits decode as a pair: "41" gives 4*16+1 = 65. Otherwise the character
    /// shifts by 64: '?' (63) gives 127 and 'A' (65) gives 1. On success FrameLimit moves past
    /// everything used.
    /// </summary>
    private bool TryDecodeCaretNotation()
    {
        if (currentState.currentChar != scanner.GetCurrentLineData().CharAt(scanner.GetFrameLimit()) || !(scanner.GetFrameLimit() < scanner.GetFrameEnd()))
        {
            scanner.SetFrameType(InputState.MidLine);
            return false;
        }

        char first = scanner.GetCurrentLineData().CharAt(scanner.GetFrameLimit() + 1);
        if (first >= 128)
        {
            scanner.SetFrameType(InputState.MidLine);
            return false;
        }

        // Steps over the repeated character and the first payload character.
        scanner.SetFrameLimit(scanner.GetFrameLimit() + 2);

        // No second character fits when FrameLimit has passed the inclusive FrameEnd, so the ±64
        // form is used.
        if (!IsHexDigit(first) || scanner.GetFrameLimit() > scanner.GetFrameEnd())
        {
            currentState.currentChar = (char)(first < '@' ? first + 64 : first - 64);
            return true;
        }

        char second = scanner.GetCurrentLineData().CharAt(scanner.GetFrameLimit());
        if (!IsHexDigit(second))
        {
            currentState.currentChar = (char)(first < '@' ? first + 64 : first - 64);
            return true;
        }

        // Consumes the second hex digit as well.
        scanner.SetFrameLimit(scanner.GetFrameLimit() + 1);
        currentState.currentChar = DecodeHexPair(first, second);
        return true;
    }

    /// <summary>
    /// Only digits and lowercase a to f count, so uppercase letters take the ±64 path.
    /// </summary>
    protected bool IsHexDigit(char value)
    {
        return value >= '0' && value <= '9' || value >= 'a' && value <= 'f';
    }

    /// <summary>
    /// Both inputs must satisfy IsHexDigit; for example 'a','3' gives highValue 10 and the result
    /// 16*10+3 = 163.
    /// </summary>
    protected char DecodeHexPair(char high, char low)
    {
        char highValue = (char)(high <= '9' ? high - '0' : high - 'a' + 10);
        return (char)(low <= '9' ? 16 * highValue + low - '0' : 16 * highValue + low - 'a' + 10);
    }

    /// <summary>
    /// Called with FrameLimit just past the escape character. At the end of the line it gives the
    /// empty name at GetDataLength. A run of two or more letters is looked up by its text with
    /// GetStringId; anything else is a one-character name at GetDataEnd plus the character code.
    /// Caret sequences inside a name are rewritten in the line by ReduceCaretInName and the scan
    /// restarts on the shorter line. The entry found fills currentState, then OnNameToken and, for
    /// Call-or-higher types, DispatchToken run.
    /// </summary>
    private void ScanControlSequence()
    {
        if (scanner.GetFrameLimit() > scanner.GetFrameEnd())
        {
            currentState.endIndex = scanner.GetDataLength();
            currentState.tokenText = string.Empty;
        }
        else
        {
            bool longName = false;

            while (true)
            {
                int index = scanner.GetFrameLimit();
                currentState.currentChar = scanner.GetCurrentLineData().CharAt(index);
                TokenKind3 category = scanner.GetCategory(currentState.currentChar);
                index++;
                // A letter or space leaves the frame in SkipBlanks, and any other character leaves
                // it in MidLine.
                scanner.SetFrameType(category == TokenKind3.Letter || category == TokenKind3.Spacer ? InputState.SkipBlanks : InputState.MidLine);

                // The loop stops at the first non-letter or when index passes the inclusive
                // FrameEnd, with index always one past the last character read.
                if (category == TokenKind3.Letter && index <= scanner.GetFrameEnd())
                {
                    do
                    {
                        currentState.currentChar = scanner.GetCurrentLineData().CharAt(index);
                        category = scanner.GetCategory(currentState.currentChar);
                        index++;
                    }
                    while (category == TokenKind3.Letter && index <= scanner.GetFrameEnd());

                    if (ReduceCaretInName(index, category))
                    {
                        continue;
                    }

                    // A stop on a non-letter has already moved index past it, so index steps back
                    // to leave that character out.
                    if (category != TokenKind3.Letter)
                    {
                        index--;
                    }

                    // Only runs longer than one character form a multi-letter name. For example,
                    // FrameLimit 3 with letters at 3..5 and a space at 6 gives index 6 and a name
                    // of length 3.
                    if (index > scanner.GetFrameLimit() + 1)
                    {
                        currentState.tokenText = scanner.GetCurrentLineData().Substring(scanner.GetFrameLimit(), index - scanner.GetFrameLimit()).ToString();
                        currentState.endIndex = scanner.GetStringId(currentState.tokenText);
                        scanner.SetFrameLimit(index);
                        longName = true;
                    }
                }
                else
                {
                    if (ReduceCaretInName(index, category))
                    {
                        continue;
                    }
                }

                break;
            }

            if (!longName)
            {
                // A single character, letter or not, is looked up by code, and FrameLimit moves
                // one past it.
                currentState.endIndex = scanner.GetDataEnd() + scanner.GetCurrentLineData().CharAt(scanner.GetFrameLimit());
                currentState.tokenText = scanner.GetCurrentLineData().CharAt(scanner.GetFrameLimit()).ToString();
                scanner.SetFrameLimit(scanner.GetFrameLimit() + 1);
            }
        }

        IndexedReference reference = (IndexedReference)scanner.GetEquivalent(currentState.endIndex);
        currentState.tokenType = reference.GetTarget();
        currentState.currentChar = (char)reference.GetOrdinal();
        currentState.tokenSource = reference.GetReference();
        currentState.tokenArgs = reference is IntListValue listValue ? listValue.GetItems() : null;
        OnNameToken();

        if (currentState.tokenType >= TokenKind3.Call)
        {
            DispatchToken(currentState);
        }
    }

    /// <summary>
    /// index is one past currentChar. Returns true only when currentChar has category SupMark,
    /// repeats at index, and index is before FrameEnd; a next character at 128 or above cancels.
    /// length is 2, or 3 with a hex pair. For carets at 10 and 11 with hex digits at 12 and 13,
    /// AppendLine gets start 10, span 4 and the decoded character, and FrameEnd drops by 3.
    /// </summary>
    private bool ReduceCaretInName(int index, TokenKind3 category)
    {
        if (index >= scanner.GetFrameEnd() || scanner.GetCurrentLineData().CharAt(index) != currentState.currentChar || category != TokenKind3.SupMark)
        {
            return false;
        }

        char nextChar = scanner.GetCurrentLineData().CharAt(index + 1);
        if (nextChar >= 128)
        {
            return false;
        }

        int length = 2;
        char secondChar = '\0';

        if (IsHexDigit(nextChar) && index + 2 <= scanner.GetFrameEnd())
        {
            secondChar = scanner.GetCurrentLineData().CharAt(index + 2);
            if (IsHexDigit(secondChar))
            {
                length++;
            }
        }

        char replacement = length > 2 ? DecodeHexPair(nextChar, secondChar) : (char)(nextChar < '@' ? nextChar + 64 : nextChar - 64);
        scanner.AppendLine(index - 1, length + 1, replacement);
        scanner.SetFrameEnd(scanner.GetFrameEnd() - length);
        return true;
    }

    protected virtual void OnNameToken()
    {
    }

    /// <summary>
    /// A queued int at or above ControlSequenceTokenFlag goes to HandleExtendedCode; any other
    /// packs type*256 + character, so 833 gives type 3 and character 65. At the end of the list the
    /// frame is unwound, and false asks ScanNextToken for another pass.
    /// </summary>
    private bool ReadFromTokenList()
    {
        if (scanner.GetFrameLimit() == scanner.GetFrameEnd())
        {
            scanner.Unwind();
            return false;
        }

        int token = scanner.GetFrameOffsets()[scanner.GetFrameLimit()];
        scanner.SetFrameLimit(scanner.GetFrameLimit() + 1);

        if (token >= ControlSequenceTokenFlag)
        {
            return HandleExtendedCode(token);
        }

        currentState.tokenType = (TokenKind3)(token / 256);
        currentState.currentChar = (char)(token % 256);

        switch (currentState.tokenType)
        {
            case TokenKind3.LeftBrace:
                scanner.SetBufferLimit(scanner.GetBufferLimit() + 1);
                break;
            case TokenKind3.RightBrace:
                scanner.SetBufferLimit(scanner.GetBufferLimit() - 1);
                break;
            case TokenKind3.CarRet:
                // A CarRet-type entry refers to a parameter: its character is a 1-based number
                // added to GetFrameExtra, so character 2 with extra 5 picks segment 6. That
                // segment is queued and read on the next pass.
                scanner.QueueItems(scanner.GetSegment(scanner.GetFrameExtra() + currentState.currentChar - 1), ActionCode.Parameter);
                return false;
        }

        return true;
    }

    /// <summary>
    /// With a frame source the next line comes from HandleClosingBracket. Otherwise this is
    /// terminal input: a suppressed run or a non-empty frame ends with a Stop or Relax token and
    /// returns 1, and an open frame stack is closed and -1 retries. Failing both, a line is
    /// prompted for, counted, given its end character, and -3 rescans it from index 0.
    /// </summary>
    private int MoveToNextLine()
    {
        if (scanner.GetFrameSource() != null)
        {
            return HandleClosingBracket();
        }

        if (IsSuppressed())
        {
            // Stop is returned only when the frame is empty; otherwise Relax.
            currentState.tokenType = scanner.IsFrameEmpty() ? TokenKind3.Stop : TokenKind3.Relax;
            currentState.currentChar = '\0';
            return 1;
        }

        if (!scanner.IsFrameEmpty())
        {
            currentState.tokenType = TokenKind3.Relax;
            currentState.currentChar = '\0';
            return 1;
        }

        if (scanner.GetFrameStackCount() > 0)
        {
            scanner.CloseFrame();
            return -1;
        }

        if (scanner.Indentation < OutputMode.LogOnly)
        {
            scanner.WriteHeaderBlock();
        }

        // In phases up to NonstopMode no line is read: OnUnexpectedEnd runs, then FailWith is
        // called.
        if (scanner.Phase <= OutputMode.NonstopMode)
        {
            OnUnexpectedEnd();
            scanner.FailWith(StringDecoder2.GetString(1579611285));
        }

        // Raises FrameEnd by one, the reverse of the decrease made below when the last line was
        // loaded.
        if (HasInvalidCharacter())
        {
            scanner.SetFrameEnd(scanner.GetFrameEnd() + 1);
        }

        if (scanner.GetFrameEnd() == 0)
        {
            scanner.GetWriter().PrintNewLine(StringDecoder2.GetString(1579611976));
        }

        scanner.GetWriter().PrintLine();
        scanner.TryReadString(StringDecoder2.GetString(1580707054));

        // FrameEnd is inclusive, so the full length stays only when AppendDefaultLine adds a
        // character; otherwise it is cut to the last real index.
        scanner.SetFrameEnd(scanner.GetCurrentLineData().GetLength());
        scanner.AddBytes(scanner.GetFrameEnd());

        if (HasInvalidCharacter())
        {
            scanner.SetFrameEnd(scanner.GetFrameEnd() - 1);
        }
        else
        {
            scanner.AppendDefaultLine();
        }

        scanner.SetFrameLimit(0);
        return -3;
    }

    protected virtual void OnUnexpectedEnd() { }

    /// <summary>
    /// Reads the next line of a file-backed frame. When the reader is empty, the close happens at
    /// once: ')' ends the name printed by BeginInclude, PendingIndent drops, a frame closes when
    /// GetFrameNumber is positive, DispatchToken reports an unfinished mode, and -1 retries.
    /// Otherwise the line is prepared as in MoveToNextLine and -3 is returned.
    /// </summary>
    protected virtual int HandleClosingBracket()
    {
        // The line counter rises even when no further line is read.
        scanner.CurrentLine++;

        if (!pendingClose)
        {
            if (scanner.TryReadFromReader(true))
            {
                TrimTrailingSpace();
            }
            else
            {
                pendingClose = true;
            }
        }

        if (pendingClose)
        {
            scanner.GetWriter().PrintChar(')');
            scanner.PendingIndent--;
            pendingClose = false;

            if (scanner.GetFrameNumber() > 0)
            {
                scanner.CloseFrame();
            }

            DispatchToken(currentState);
            return -1;
        }

        if (HasInvalidCharacter())
        {
            scanner.SetFrameEnd(scanner.GetFrameEnd() - 1);
        }
        else
        {
            scanner.AppendDefaultLine();
        }

        scanner.SetFrameLimit(0);

        return -3;
    }

    /// <summary>
    /// FrameEnd is always set to the line length. Only when counter slot 29 is positive and the
    /// phase is past NonstopMode are trailing spaces trimmed, the line echoed and a prompt shown; a
    /// non-empty reply then replaces the line.
    /// </summary>
    protected void TrimTrailingSpace()
    {
        scanner.SetFrameEnd(scanner.GetCurrentLineData().GetLength());
        if (scanner.GetCounterSlot29() <= 0 || scanner.Phase <= OutputMode.NonstopMode)
        {
            return;
        }

        scanner.SetFrameEnd(scanner.GetCurrentLineData() == null ? 0 : scanner.GetCurrentLineData().TrimTrailing(' ').GetLength());
        scanner.GetWriter().PrintLine();

        if (scanner.GetCurrentLineData() != null && scanner.GetCurrentLineData().GetLength() > 0)
        {
            scanner.GetWriter().Print(scanner.GetCurrentLineData().Substring(0, scanner.GetFrameEnd()).ToString());
        }

        ByteString buffer = scanner.GetWriter().PromptLine(StringDecoder2.GetString(1579612028));
        if (buffer.GetLength() > 0)
        {
            scanner.SetCurrentLineData(buffer);
            scanner.SetFrameEnd(scanner.GetCurrentLineData().GetLength());
        }
    }

    /// <summary>
    /// New names can be created only during ScanNextToken; the flag is turned back on before the
    /// value is packed.
    /// </summary>
    internal void ReadToken()
    {
        scanner.SetNoNewControlSequence(false);
        ScanNextToken();
        scanner.SetNoNewControlSequence(true);
        UpdateTokenValue();
    }

    /// <summary>
    /// Character tokens pack as type*256 + character, so type 11 with 97 gives 2913; name tokens
    /// pack as ControlSequenceTokenFlag + endIndex, so endIndex 10 gives 4105.
    /// </summary>
    protected void UpdateTokenValue()
    {
        currentState.tokenValue = currentState.endIndex == 0 ? (int)currentState.tokenType * 256 + currentState.currentChar : ControlSequenceTokenFlag + currentState.endIndex;
    }

    /// <summary>
    /// Repeats ScanNextToken until a command is reached. Types up to MaxCommand stop at once, types
    /// below Call go to OnTextToken, EndTemplate and above become Endv with the frozen end-template
    /// index, and the other call types go to OnMacroCall before scanning again.
    /// </summary>
    protected void ScanLoop()
    {
        while (true)
        {
            ScanNextToken();

            if (currentState.tokenType <= TokenKind3.MaxCommand)
            {
                break;
            }

            if (currentState.tokenType < TokenKind3.Call)
            {
                OnTextToken();
                continue;
            }

            if (currentState.tokenType >= TokenKind3.EndTemplate)
            {
                currentState.endIndex = scanner.GetFrozenEndTemplate();
                currentState.tokenType = TokenKind3.Endv;
                break;
            }
            OnMacroCall();
        }

        UpdateTokenValue();
    }

    /// <summary>
    /// Starts from the token already in currentState, not from a new one.
    /// </summary>
    protected void SkipUntilVisible()
    {
        while (currentState.tokenType > TokenKind3.MaxCommand)
        {
            OnTextToken();
            ScanNextToken();
        }

        UpdateTokenValue();
    }

    /// <summary>
    /// Prints a report with currentPage, then pushes the current token value back as a line, but
    /// only while pendingToken is still Call.
    /// </summary>
    protected void ReportError()
    {
        if (pendingToken != TokenKind3.Call)
        {
            return;
        }

        BeginErrorReport();
        scanner.BeginStatement(StringDecoder2.GetString(1579612023)).PrintInt(currentPage).Print(StringDecoder2.GetString(1579611925));
        scanner.AddLine(StringDecoder2.GetString(1579611937), true).AddLine(StringDecoder2.GetString(1579612128), false).AddLine(StringDecoder2.GetString(1579612071), false);

        scanner.PushValueLine(currentState.tokenValue);
    }

    /// <summary>
    /// Each pass runs a full ScanLoop; Spacer and Relax results are both passed over.
    /// </summary>
    protected void ScanUntilSeparator()
    {
        do
        {
            ScanLoop();
        }
        while (currentState.tokenType == TokenKind3.Spacer || currentState.tokenType == TokenKind3.Relax);
    }

    protected void ScanUntilNewline()
    {
        do
        {
            ScanLoop();
        }
        while (currentState.tokenType == TokenKind3.Spacer);
    }

    /// <summary>
    /// An '&amp;' at FrameLimit begins a name that runs up to the next space; a space is appended
    /// to the line first so that search always stops. The name is tried directly, then with a
    /// non-FileStreamLoader owner source. Without '&amp;' that source is asked for its default
    /// stream. Both paths end at the fallback source, and the method returns false only when a
    /// fallback exists and yields no stream.
    /// </summary>
    protected bool TryOpenStream(out Stream stream)
    {
        stream = null;
        int index = scanner.GetFrameLimit();

        if (index < scanner.GetFrameEnd() && scanner.GetCurrentLineData().CharAt(scanner.GetFrameLimit()) == '&')
        {
            scanner.SetFrameLimit(scanner.GetFrameLimit() + 1);
            index = scanner.GetFrameLimit();
            scanner.SetCurrentLineData(ByteString.Append(scanner.GetCurrentLineData(), ' '));

            while (scanner.GetCurrentLineData().CharAt(index) != ' ')
            {
                index++;
            }

            currentFile = new FilePath(scanner.GetCurrentLineData().Substring(scanner.GetFrameLimit(), index - scanner.GetFrameLimit()).ToString(), true);

            if (CanOpenDirectly(currentFile) && (stream = scanner.GetWriter().OpenStream(currentFile)) != null)
            {
                scanner.SetFrameLimit(index);
                return true;
            }

            if (options.GetOwner().GetInputSource() != null && !(options.GetOwner().GetInputSource() is FileStreamLoader))
            {
                if ((stream = options.GetOwner().GetInputSource().OpenStream(currentFile.FileNameOnly())) != null)
                {
                    scanner.SetFrameLimit(index);
                    return true;
                }
            }

            if (options.GetOwner().GetResources().GetFallbackSource() != null)
            {
                scanner.GetWriter().Warn(StringDecoder2.GetString(1579611745) + options.GetOwner().GetResources().GetFallbackSource().GetShortName().ToUpperInvariant() + StringDecoder2.GetString(1580704052));
            }
        }
        else
        {
            if (options.GetOwner().GetInputSource() != null && !(options.GetOwner().GetInputSource() is FileStreamLoader))
            {
                if ((stream = options.GetOwner().GetInputSource().OpenStream(null)) != null)
                {
                    scanner.SetFrameLimit(index);
                    return true;
                }
            }
        }

        if (options.GetOwner().GetResources().GetFallbackSource() != null && (stream = options.GetOwner().GetResources().GetFallbackSource().OpenStream(null)) == null)
        {
            scanner.GetWriter().Warn(StringDecoder2.GetString(1579611692) + options.GetOwner().GetResources().GetFallbackSource().GetShortName() + StringDecoder2.GetString(1579611700));
            return false;
        }

        scanner.SetFrameLimit(index);
        return true;
    }

    /// <summary>
    /// Collects a file name: leading spaces are skipped, and each character token of type up to
    /// OtherChar and code up to 255 goes to MoreName until it returns false. A token that fails the
    /// test is pushed back for later reading, and EndFileName turns the buffer into currentFile.
    /// </summary>
    protected void CaptureRawText()
    {
        var buffer = new StringBuilder();
        capturing = true;
        scanner.GetWriter().BeginFileName();
        ScanUntilNewline();

        while (true)
        {
            if (currentState.tokenType > TokenKind3.OtherChar || currentState.currentChar > (char)255)
            {
                scanner.PushValue(currentState.tokenValue);
                break;
            }

            if (!scanner.GetWriter().MoreName(currentState.currentChar, buffer))
            {
                break;
            }

            ScanLoop();
        }

        currentFile = scanner.GetWriter().EndFileName(buffer);
        capturing = false;
    }

    /// <summary>
    /// Enumerating currentFile yields candidate paths, and each is tried through LocateReader,
    /// which may rename currentFile to what it opened. If every candidate fails, currentFile goes
    /// back to its value on entry.
    /// </summary>
    protected bool TryOpenReader(out StreamReader reader)
    {
        reader = null;
        var original = currentFile;
        foreach (FilePath candidate in currentFile)
        {
            currentFile = candidate;

            if (LocateReader(out reader))
            {
                return true;
            }
        }

        currentFile = original;
        return false;
    }

    /// <summary>
    /// Direct opening is allowed when the visible option is set or the path is rooted.
    /// </summary>
    private bool CanOpenDirectly(FilePath value)
    {
        return options.GetIsVisible() || Path.IsPathRooted(value.FullPath());
    }

    /// <summary>
    /// Tries in order: a direct open; baseDirectory plus the bare name; for bare names when
    /// suppressed, a FileStreamLoader source; the primary and secondary fonts; the layout; and
    /// last, when not suppressed, the owner source with a translated name. Frame-enabled starts
    /// true and is turned off for source and layout hits. A primary file still not found, with the
    /// enabled option set, gets a message and an AlternatingLineReader.
    /// </summary>
    private bool LocateReader(out StreamReader reader)
    {
        scanner.SetFrameEnabled(true);

        reader = null;
        if (CanOpenDirectly(currentFile))
        {
            if ((reader = scanner.GetWriter().OpenReader(currentFile)) != null)
            {
                return true;
            }
        }

        if (options.GetIsVisible() && !string.IsNullOrEmpty(baseDirectory))
        {
            var combined = new FilePath(Path.Combine(baseDirectory, currentFile.FileNameOnly()), true);
            if ((reader = scanner.GetWriter().OpenReader(combined)) != null)
            {
                return true;
            }
        }

        if (string.IsNullOrEmpty(currentFile.Directory()) && IsSuppressed())
        {
            if (options.GetOwner().GetInputSource() != null && options.GetOwner().GetInputSource() is FileStreamLoader && (reader = options.GetOwner().GetInputSource().OpenReader(currentFile.FileNameOnly())) != null)
            {
                scanner.SetFrameEnabled(false);
                return true;
            }
        }

        // The primary font is searched by full path and the other two by bare name; each hit
        // replaces currentFile with the entry's name.
        StreamEntry entry;
        if (options.GetPrimaryFont() != null && (entry = options.GetPrimaryFont().Load(currentFile.FullPath(), false)).GetStream() != null)
        {
            reader = scanner.GetWriter().OpenReader(entry.GetStream());
            currentFile = new FilePath(entry.GetName(), true);
            return true;
        }

        if (options.GetSecondaryFont() != null && (entry = options.GetSecondaryFont().Load(currentFile.FileNameOnly(), true)).GetStream() != null)
        {
            reader = scanner.GetWriter().OpenReader(entry.GetStream());
            currentFile = new FilePath(entry.GetName(), true);
            return true;
        }

        if (options.GetLayout() != null && (entry = options.GetLayout().Load(currentFile.FileNameOnly(), false)).GetStream() != null)
        {
            scanner.SetFrameEnabled(false);
            reader = scanner.GetWriter().OpenReader(entry.GetStream());
            currentFile = new FilePath(entry.GetName(), true);
            return true;
        }

        if (string.IsNullOrEmpty(currentFile.Directory()) && !IsSuppressed() && options.GetOwner().GetInputSource() != null)
        {
            var translated = new FilePath(NameMapper.Translate(currentFile.FullPath()), true);
            reader = options.GetOwner().GetInputSource().OpenReader(translated.FileNameOnly());

            if (reader != null)
            {
                scanner.SetFrameEnabled(false);
                return true;
            }

            if (currentFile.IsPrimary() && options.GetIsEnabled())
            {
                scanner.GetWriter().PrintNewLine(string.Format(StringDecoder2.GetString(1579611840), translated.FileNameOnly()));
                reader = new ResourceSource2.AlternatingLineReader();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same candidate loop as TryOpenReader, but with LocateStream; currentFile is put
    /// back when every candidate fails.
    /// </summary>
    protected bool TryOpenDataStream(out Stream stream)
    {
        stream = null;

        var original = currentFile;
        foreach (FilePath candidate in currentFile)
        {
            currentFile = candidate;

            if (LocateStream(out stream))
            {
                return true;
            }
        }

        currentFile = original;

        return false;
    }

    /// <summary>
    /// Follows the LocateReader order but returns raw streams, never changes frame-enabled and has
    /// no placeholder reader. The layout is searched by full path here, and the translated name is
    /// stored in currentFile before its entry is checked.
    /// </summary>
    private bool LocateStream(out Stream stream)
    {
        stream = null;

        if (CanOpenDirectly(currentFile))
        {
            if ((stream = scanner.GetWriter().OpenStream(currentFile)) != null)
            {
                return true;
            }
        }

        if (options.GetIsVisible() && !string.IsNullOrEmpty(baseDirectory))
        {
            var combined = new FilePath(Path.Combine(baseDirectory, currentFile.FileNameOnly()), true);
            if ((stream = scanner.GetWriter().OpenStream(combined)) != null)
            {
                return true;
            }
        }

        StreamEntry entry;
        if (string.IsNullOrEmpty(currentFile.Directory()) && IsSuppressed())
        {
            if (options.GetOwner().GetInputSource() != null && options.GetOwner().GetInputSource() is FileStreamLoader && (entry = options.GetOwner().GetInputSource().GetEntry(currentFile.FileNameOnly(), true)).GetStream() != null)
            {
                stream = entry.GetStream();
                currentFile = new FilePath(entry.GetName(), true);
                return true;
            }
        }

        if (options.GetPrimaryFont() != null && (entry = options.GetPrimaryFont().Load(currentFile.FullPath(), true)).GetStream() != null)
        {
            stream = entry.GetStream();
            currentFile = new FilePath(entry.GetName(), true);
            return true;
        }

        if (options.GetSecondaryFont() != null && (entry = options.GetSecondaryFont().Load(currentFile.FileNameOnly(), true)).GetStream() != null)
        {
            stream = entry.GetStream();
            currentFile = new FilePath(entry.GetName(), true);
            return true;
        }

        if (options.GetLayout() != null && (entry = options.GetLayout().Load(currentFile.FullPath(), false)).GetStream() != null)
        {
            stream = entry.GetStream();
            currentFile = new FilePath(entry.GetName(), true);
            return true;
        }

        if (string.IsNullOrEmpty(currentFile.Directory()) && !IsSuppressed() && options.GetOwner().GetInputSource() != null)
        {
            currentFile = new FilePath(NameMapper.Translate(currentFile.FullPath()), true);
            entry = options.GetOwner().GetInputSource().GetEntry(currentFile.FileNameOnly(), true);

            if (entry.GetStream() != null)
            {
                stream = entry.GetStream();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The default extension is added only when the name has none. Each failed attempt closes the
    /// block it opened and asks ResolvePath for a new name, so the loop runs until some reader
    /// opens.
    /// </summary>
    private void OpenInputFile()
    {
        CaptureRawText();

        if (string.IsNullOrEmpty(currentFile.Extension()))
        {
            currentFile = new FilePath(currentFile.FullPath() + StringDecoder2.GetString(1580285925), true);
        }

        while (true)
        {
            scanner.OpenBlock();

            if (TryOpenReader(out StreamReader reader))
            {
                scanner.SetCurrentReader(reader);
                break;
            }

            scanner.CloseFrame();
            currentFile = scanner.ResolvePath(currentFile, StringDecoder2.GetString(1579609917), StringDecoder2.GetString(1580285925));
        }

        scanner.SetFrameSource(new FileSource(currentFile.FullPath(), currentFile.FileNameOnly()));
    }

    /// <summary>
    /// A configured title takes the place of the path; only the file name without extension becomes
    /// the job name, so "dir/report.txt" gives "report".
    /// </summary>
    protected void SetTitle(string path)
    {
        scanner.GetWriter().SetJobName(Path.GetFileNameWithoutExtension(string.IsNullOrEmpty(options.GetTitle()) ? path : options.GetTitle()));

        if (options.GetWriter() is FlushableWriter writer)
        {
            writer.SetOutputPath(scanner.GetWriter().GetJobName());
        }
    }

    /// <summary>
    /// Opens a file named in the input and sets the job name and header the first time. It then
    /// prints '(' and the full or short name, chosen by auto-save, and raises PendingIndent, which
    /// HandleClosingBracket lowers when it prints ')'. The first line is read, trimmed and prepared
    /// with FrameLimit 0.
    /// </summary>
    internal void BeginInclude()
    {
        OpenInputFile();

        if (string.IsNullOrEmpty(scanner.GetWriter().GetJobName()))
        {
            SetTitle(scanner.GetFrameSource().GetFirstText());
            scanner.WriteHeaderBlock();
        }

        var name = options.GetIsAutoSave() ? scanner.GetFrameSource().GetFirstText() : scanner.GetFrameSource().GetSecondText();
        scanner.GetWriter().EnsureLineSpace(name, 2);
        scanner.GetWriter().PrintChar('(');
        scanner.PendingIndent++;
        scanner.GetWriter().PrintSlow(name);
        scanner.SetFrameType(InputState.NewLine);
        scanner.CurrentLine = 1;
        scanner.TryReadFromReader(false);
        TrimTrailingSpace();
        if (HasInvalidCharacter())
        {
            scanner.SetFrameEnd(scanner.GetFrameEnd() - 1);
        }
        else
        {
            scanner.AppendDefaultLine();
        }

        scanner.SetFrameLimit(0);
    }

    /// <summary>
    /// Queues the every-job list when one exists and reads a first command. While pending items
    /// exist and the scanner is enabled, the current token is pushed back, the items are flushed
    /// and scanning resumes. Otherwise NextAction decides: Stop ends, Scan reads the next command,
    /// and any other action repeats the loop without reading.
    /// </summary>
    internal void RunStateMachine()
    {
        if (scanner.GetListSlot07() != null)
        {
            scanner.QueueItems(scanner.GetListSlot07(), ActionCode.EveryJobText);
        }

        ScanLoop();

        while (true)
        {
            if (scanner.GetPendingCount() != 0 && scanner.IsEnabled())
            {
                scanner.PushValue(currentState.tokenValue);
                scanner.FlushPending();
                ScanLoop();
                continue;
            }

            if (scanner.GetCounterSlot37() > 0)
            {
                PrepareScan();
            }

            ScanAction action = NextAction();

            if (action == ScanAction.Stop) break;
            if (action == ScanAction.Scan) ScanLoop();
        }
    }

    internal virtual void OnInitialize() { }

    /// <summary>
    /// Treats the frame source's first text as the run's input: it is trimmed, loaded as the
    /// current line, and OnBeginDocument is called unless suppressed. A StreamTextProvider is then
    /// read through its own reader; other sources name a file, resolved as in OpenInputFile. Job
    /// name, header and the '(' name output follow, then the first line is loaded and OnFinished
    /// runs.
    /// </summary>
    protected void ProcessDirective()
    {
        ResetState();
        pendingClose = false;

        string text = scanner.GetFrameSource().GetFirstText().Trim();
        scanner.SetCurrentLineData(new ByteString(text));
        scanner.SetFrameEnd(text.Length);
        scanner.SetFrameLimit(text.Length);

        if (!IsSuppressed())
        {
            OnBeginDocument();
        }

        GetScanner().GetFormatter().Reset();

        if (HasInvalidCharacter())
        {
            scanner.SetFrameEnd(scanner.GetFrameEnd() - 1);
        }
        else
        {
            scanner.AppendDefaultLine();
        }

        scanner.EmitCurrentTime();
        // Batch mode prints nothing; every other phase prints to the terminal only.
        scanner.Indentation = scanner.Phase == OutputMode.BatchMode ? OutputMode.NoPrint : OutputMode.TermOnly;

        if (scanner.GetFrameSource() is StreamTextProvider provider)
        {
            // The source is cleared before OpenBlock and set again after it.
            scanner.SetFrameSource(null);
            scanner.OpenBlock();
            scanner.SetFrameSource(provider);
            scanner.SetCurrentReader(provider.CreateReader());
        }
        else
        {
            currentFile = new FilePath(scanner.GetFrameSource().GetFirstText(), true);
            scanner.SetFrameSource(null);

            if (string.IsNullOrEmpty(currentFile.Extension()))
            {
                currentFile = new FilePath(currentFile.FullPath() + StringDecoder2.GetString(1580285925), true);
            }

            while (true)
            {
                scanner.OpenBlock();

                if (TryOpenReader(out StreamReader reader))
                {
                    scanner.SetCurrentReader(reader);
                    break;
                }

                scanner.CloseFrame();
                currentFile = scanner.ResolvePath(currentFile, StringDecoder2.GetString(1579609917), StringDecoder2.GetString(1580285925));
            }

            scanner.SetFrameSource(new FileSource(currentFile.FullPath(), currentFile.FileNameOnly()));
        }

        if (string.IsNullOrEmpty(scanner.GetWriter().GetJobName()))
        {
            scanner.GetWriter().SetJobName(Path.GetFileNameWithoutExtension(scanner.GetFrameSource().GetFirstText()));
        }

        scanner.WriteHeaderBlock();

        var name = options.GetIsAutoSave() ? scanner.GetFrameSource().GetFirstText() : scanner.GetFrameSource().GetSecondText();
        scanner.GetWriter().EnsureLineSpace(name, 2);
        scanner.GetWriter().PrintChar('(');
        scanner.PendingIndent++;
        scanner.GetWriter().PrintSlow(name);
        scanner.SetFrameType(InputState.NewLine);
        scanner.CurrentLine = 1;
        scanner.TryReadFromReader(false);
        TrimTrailingSpace();

        if (HasInvalidCharacter())
        {
            scanner.SetFrameEnd(scanner.GetFrameEnd() - 1);
        }
        else
        {
            scanner.AppendDefaultLine();
        }

        scanner.SetFrameLimit(0);
        OnFinished();
    }

    /// <summary>
    /// Takes the first line from the writer and throws StopSignal when there is none; scanning
    /// starts at the returned start index. An include begins only when a character remains there
    /// and its category is not Relax.
    /// </summary>
    protected void ProcessDocument()
    {
        ResetState();
        pendingClose = false;

        if (!scanner.GetWriter().TryReadFirstLine(out ByteString line, out int start))
        {
            throw new StopSignal();
        }

        scanner.SetCurrentLineData(line);
        scanner.SetFrameLimit(start);
        scanner.SetFrameEnd(line.GetLength());

        if (!IsSuppressed())
        {
            OnBeginDocument();
        }

        GetScanner().GetFormatter().Reset();

        if (HasInvalidCharacter())
        {
            scanner.SetFrameEnd(scanner.GetFrameEnd() - 1);
        }
        else
        {
            scanner.AppendDefaultLine();
        }

        scanner.EmitCurrentTime();
        scanner.Indentation = scanner.Phase == OutputMode.BatchMode ? OutputMode.NoPrint : OutputMode.TermOnly;

        if (scanner.GetFrameLimit() < scanner.GetFrameEnd() && scanner.GetCategory(scanner.GetCurrentLineData().CharAt(scanner.GetFrameLimit())) != TokenKind3.Relax)
        {
            BeginInclude();
        }
    }

    protected virtual void OnFinished() { }

    /// <summary>
    /// One token: tokenType and currentChar for characters, endIndex for names (0 means none),
    /// tokenValue as packed by UpdateTokenValue, plus the name text, argument list and source taken
    /// from the equivalent entry.
    /// </summary>
    internal sealed class LexState
    {
        internal TokenKind3 tokenType;
        internal char currentChar;
        internal int endIndex;
        internal int tokenValue;
        internal string tokenText;
        internal List<int> tokenArgs;
        internal StreamNode tokenSource;

        internal void CopyFrom(LexState other)
        {
            tokenType = other.tokenType;
            currentChar = other.currentChar;
            endIndex = other.endIndex;
            tokenValue = other.tokenValue;
            tokenText = other.tokenText;
            tokenSource = other.tokenSource;
            tokenArgs = other.tokenArgs;
        }
    }

    /// <summary>
    /// Plain field holder, reached only through the outer class's Get and Set accessors.
    /// </summary>
    internal sealed class ParseContext
    {
        internal int depth;
        internal TextPlacement section;
        internal List<int> positions;
        internal OperandKind2 frame;
        internal int level;
        internal BorderSpec cursor;
    }
}
