using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

internal sealed class ScriptDecompiler : DecompilerBase
{
    private readonly PreprocessorBase preprocessor;
    private readonly OutputWriter writer;
    private readonly IResourceSource3 resourceSource;
    private readonly FontSubsetWriter2 fontSubsetWriter;
    private readonly DateTime creationTime;
    private string headerText;
    internal ExecutionResult State;
    /// <summary>
    /// This holds one saved value, not a stack. BeginIndent and WriteLineBreaks both overwrite it
    /// and EndIndent restores from it, so an EndIndent returns to the most recent save and indent
    /// brackets must not be nested or interleaved with WriteLineBreaks.
    /// </summary>
    private OutputMode savedIndentation;
    /// <summary>
    /// Position in the root-first frame list that GetFrameList gives after Reverse. WriteLineBreaks
    /// and FlushStatement leave it on the last frame they examined, and GetFrameAtIndex,
    /// DescribeSource and the interactive E command read it afterwards.
    /// </summary>
    private int frameIndex;
    private int depthSaved;
    private FilePath outputPath;
    private string fileName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DataKind context;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool debugFlag;
    private int counterValue = 0;
    private long bytesRead = 0L;
    /// <summary>
    /// Current line text for each block, keyed by frame number. OpenBlock stores an empty line for
    /// each new level; key 0 is the root line that GetLineZero and WriteHeaderBlock print.
    /// </summary>
    private Dictionary<int, ByteString> lineData = new Dictionary<int, ByteString>();
    private int resetCounter = 0;
    /// <summary>
    /// Holds one queue of text pieces per PushSplit call. TryDequeue hands out lines from the top
    /// queue only, and CloseFrame pops that queue when it closes a frame in state 18 or 19.
    /// </summary>
    private Stack<Queue<string>> splitQueues = new Stack<Queue<string>>();
    internal OutputMode Indentation = OutputMode.Normal;
    internal StoreMode Phase = StoreMode.Interactive;
    internal bool Verbose = true;
    /// <summary>
    /// Counts statements finished outside the interactive phase. FinishStatement aborts when it
    /// reaches 100, and choosing Q, R or S at the prompt resets it to 0.
    /// </summary>
    private int retryCount = 0;
    /// <summary>
    /// Follow-up lines for the message being built. AddLine replaces or extends them, and
    /// FinishStatement or the H command prints them.
    /// </summary>
    private List<string> pendingLines = new List<string>();
    /// <summary>
    /// While set, FinishStatement and the H command print the offsets of list slot 09 instead of
    /// pendingLines; WriteRaw sets it only around its own FinishStatement call.
    /// </summary>
    private bool useRawPending = false;
    /// <summary>
    /// FlushPending reports through ReportStructureError while this is nonzero, and the report
    /// resets it to 0.
    /// </summary>
    private int pendingCount = 0;
    /// <summary>
    /// When false, ReportStructureError returns at once. The digit commands, PushValueLine and
    /// PushValueSpecial clear it around work that may unwind frames and set it again afterwards.
    /// </summary>
    private bool enabled = true;
    /// <summary>
    /// Last accepted value of counter slot 18. CheckIndentChange compares against it, and 0 means
    /// nothing has been accepted yet.
    /// </summary>
    private int lastArrayLength = 0;
    /// <summary>
    /// Clones of the frames below the top one. The top frame lives in currentFrame and is never in
    /// this stack, so the stack count is one less than the number of frames and equals the current
    /// frame's index in the reversed GetFrameList.
    /// </summary>
    private readonly Stack<DecodeFrame> frameStack = new Stack<DecodeFrame>();
    /// <summary>
    /// Largest stack count seen before a push. PushFrame aborts through WriteIndexedAssign when a
    /// new maximum reaches 5000.
    /// </summary>
    private int maxDepth = 0;
    private DecodeFrame currentFrame = new DecodeFrame();
    /// <summary>
    /// Number of open blocks. OpenBlock raises it and aborts at 10, CloseFrame lowers it, and it
    /// indexes scopeStarts, spanDepths and savedLines.
    /// </summary>
    private int level = 0;
    /// <summary>
    /// Raised by PushSplit when its b argument is positive. FinishAll writes one closing text per
    /// unit and counts back to 0, and ResetState also clears it.
    /// </summary>
    internal int PendingIndent = 0;
    /// <summary>
    /// Input reader for each frame number, stored through SetCurrentReader. CloseFrame counts its
    /// stream length and closes it through the writer when the frame has a source.
    /// </summary>
    private readonly Dictionary<int, StreamReader> readers = new Dictionary<int, StreamReader>();
    internal int CurrentLine = 0;
    /// <summary>
    /// CurrentLine saved when each level was opened. CloseFrame restores it, and DescribeSource
    /// shows entry n + 1 as the line where level n stood when level n + 1 began.
    /// </summary>
    private readonly Dictionary<int, int> savedLines = new Dictionary<int, int>();
    /// <summary>
    /// Integer lists keyed by segment number. An Action5 frame records the count in Extra when
    /// queued, and Unwind removes keys from Count - 1 downward until that count is reached again,
    /// so keys are assumed to run from 0 to Count - 1.
    /// </summary>
    private Dictionary<int, List<int>> segments = new Dictionary<int, List<int>>();
    private int markerValue = 0;
    /// <summary>
    /// Per-level flag read and written by GetFlag and SetFlag. OpenBlock creates the entry as false
    /// only while tracking is enabled.
    /// </summary>
    private Dictionary<int, bool> frameFlags = new Dictionary<int, bool>();
    /// <summary>
    /// Base-class stack base recorded per level while tracking. OpenBlock stores it at block start,
    /// OnExit and CloseScopes compare it and move it, and WriteScopes pops levels until the stack
    /// top matches it.
    /// </summary>
    private Dictionary<int, int> scopeStarts = new Dictionary<int, int>();
    /// <summary>
    /// Top index of spanStack recorded per level while tracking. PopScope, CloseSpans and
    /// WriteScopes compare it with the current top index to find spans opened since the block
    /// began; ResetState puts -1 at level 0.
    /// </summary>
    private Dictionary<int, int> spanDepths = new Dictionary<int, int>();
    /// <summary>
    /// Innermost span. spanStack holds the enclosing ones, and PushScope pushes the old current
    /// span before replacing it, so the bottom of spanStack is the span that was current before the
    /// first push.
    /// </summary>
    private SpanInfo3 currentSpan = new SpanInfo3();
    private Stack<SpanInfo3> spanStack = new Stack<SpanInfo3>();
    /// <summary>
    /// Buffer counters and item lists. PushBuffer saves a clone on lineStateStack and PopBuffer
    /// restores it.
    /// </summary>
    private LineState lineState = new LineState();
    private Stack<LineState> lineStateStack = new Stack<LineState>();
    /// <summary>
    /// Set by WriteRaw the first time it prints its long message while the phase value is below 3.
    /// After that WriteRaw prints only a one-line message.
    /// </summary>
    private bool syntaxReported = false;

    /// <summary>
    /// The base class receives the owner's options and a flag that is true when the owner has no
    /// loader or a FileStreamLoader. The writer is created before the primary-pass steps because
    /// Open, Initialize and EmitCurrentTime use it. A failed Open makes the constructor throw
    /// StopSignal, and the font subset writer is created last.
    /// </summary>
    internal ScriptDecompiler(PreprocessorBase a, TextPair3 b, ContextSettings c) : base(c.GetOwner().GetOptions(), c.GetOwner().GetLoader() == null || c.GetOwner().GetLoader() is FileStreamLoader)
    {
        this.preprocessor = a;
        this.resourceSource = c.GetLayout();
        SetContext(DataKind.Full);
        SetDebugFlag(c.GetIsOpen());
        this.State = ExecutionResult.Stopped;
        this.writer = new OutputWriter(this, c);
        if (this.IsPrimaryPass())
        {
            this.fileName = StringDecoder2.GetString(1579588123);
        }
        this.creationTime = c.GetLastUpdated();
        // No frame has been pushed yet, so b becomes the source of the root frame.
        this.SetFrameSource(b);
        if (this.IsPrimaryPass())
        {
            if (!this.writer.Open())
            {
                throw new StopSignal();
            }
            this.Initialize();
            this.EmitCurrentTime();
        }
        this.fontSubsetWriter = new FontSubsetWriter2(this, c);
    }

    internal OutputWriter GetWriter()
    {
        OutputWriter result = this.writer;
        return result;
    }

    internal override DateTime GetTimestamp()
    {
        // A creationTime equal to default(DateTime) counts as unset and falls back to the base
        // timestamp.
        DateTime dateTime = this.creationTime == default(DateTime) ? base.GetTimestamp() : this.creationTime;
        return dateTime;
    }

    internal long GetBytesRead()
    {
        long result = this.bytesRead;
        return result;
    }

    internal DataKind GetContext()
    {
        ScriptDecompiler self = this;
        DataKind result = self.context;
        return result;
    }

    internal void SetContext(DataKind a)
    {
        this.context = a;
    }

    internal bool GetDebugFlag()
    {
        ScriptDecompiler self = this;
        bool result = self.debugFlag;
        return result;
    }

    internal void SetDebugFlag(bool a)
    {
        this.debugFlag = a;
    }

    internal int GetScopeDepth()
    {
        int result = this.spanStack.Count;
        return result;
    }

    internal Dictionary<int, string[]> GetStringTable()
    {
        Dictionary<int, string[]> result = null;
        return result;
    }

    internal int GetRetryCount()
    {
        int result = this.retryCount;
        return result;
    }

    internal void SetRetryCount(int a)
    {
        this.retryCount = a;
    }

    internal int GetPendingCount()
    {
        int result = this.pendingCount;
        return result;
    }

    internal bool IsEnabled()
    {
        bool result = this.enabled;
        return result;
    }

    /// <summary>
    /// Each GetRequestSlot, GetListSlot, GetCounterSlot and GetLimitSlot accessor from here on
    /// forwards one fixed key to the base class's RequestSlot, GetListFor, OptionValue or
    /// LimitValue. The matching setters write through the same key, so these values are stored in
    /// the base class, not in fields of this class.
    /// </summary>
    internal TextPlacement GetRequestSlot01()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option0);
        return result;
    }

    internal TextPlacement GetRequestSlot02()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option1);
        return result;
    }

    internal TextPlacement GetRequestSlot03()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option2);
        return result;
    }

    internal TextPlacement GetRequestSlot04()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option3);
        return result;
    }

    internal TextPlacement GetRequestSlot05()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option4);
        return result;
    }

    internal TextPlacement GetRequestSlot06()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option5);
        return result;
    }

    internal TextPlacement GetRequestSlot07()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option6);
        return result;
    }

    internal TextPlacement GetRequestSlot08()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option7);
        return result;
    }

    internal TextPlacement GetRequestSlot09()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option8);
        return result;
    }

    internal TextPlacement GetRequestSlot10()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option9);
        return result;
    }

    internal TextPlacement GetRequestSlot11()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option10);
        return result;
    }

    internal void SetRequestSlot11(TextPlacement a)
    {
        this.RequestSlot(TokenType.Option10, a);
    }

    internal TextPlacement GetRequestSlot12()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option11);
        return result;
    }

    internal TextPlacement GetRequestSlot13()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option12);
        return result;
    }

    internal TextPlacement GetRequestSlot14()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option13);
        return result;
    }

    internal TextPlacement GetRequestSlot15()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option14);
        return result;
    }

    internal TextPlacement GetRequestSlot16()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option15);
        return result;
    }

    internal TextPlacement GetRequestSlot17()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option16);
        return result;
    }

    internal TextPlacement GetRequestSlot18()
    {
        TextPlacement result = this.RequestSlot(TokenType.Option17);
        return result;
    }

    internal List<int> GetListSlot01()
    {
        List<int> result = this.GetListFor(this.GetListId01());
        return result;
    }

    internal List<int> GetListSlot02()
    {
        List<int> result = this.GetListFor(this.GetListId02());
        return result;
    }

    internal List<int> GetListSlot03()
    {
        List<int> result = this.GetListFor(this.GetListId03());
        return result;
    }

    internal List<int> GetListSlot04()
    {
        List<int> result = this.GetListFor(this.GetListId04());
        return result;
    }

    internal List<int> GetListSlot05()
    {
        List<int> result = this.GetListFor(this.GetListId05());
        return result;
    }

    internal List<int> GetListSlot06()
    {
        List<int> result = this.GetListFor(this.GetListId06());
        return result;
    }

    internal List<int> GetListSlot07()
    {
        List<int> result = this.GetListFor(this.GetListId07());
        return result;
    }

    internal List<int> GetListSlot08()
    {
        List<int> result = this.GetListFor(this.GetListId08());
        return result;
    }

    internal List<int> GetListSlot09()
    {
        List<int> result = this.GetListFor(this.GetListId09());
        return result;
    }

    internal List<int> GetListSlot10()
    {
        List<int> result = this.GetListFor(this.GetListId10());
        return result;
    }

    internal int GetCounterSlot01()
    {
        int result = this.OptionValue(NamedValue3.Option0);
        return result;
    }

    internal int GetCounterSlot02()
    {
        int result = this.OptionValue(NamedValue3.Option1);
        return result;
    }

    internal int GetCounterSlot03()
    {
        int result = this.OptionValue(NamedValue3.Option2);
        return result;
    }

    internal int GetCounterSlot04()
    {
        int result = this.OptionValue(NamedValue3.Option3);
        return result;
    }

    internal int GetCounterSlot05()
    {
        int result = this.OptionValue(NamedValue3.Option4);
        return result;
    }

    internal int GetCounterSlot06()
    {
        int result = this.OptionValue(NamedValue3.Option5);
        return result;
    }

    internal int GetCounterSlot07()
    {
        int result = this.OptionValue(NamedValue3.Option6);
        return result;
    }

    internal int GetCounterSlot08()
    {
        int result = this.OptionValue(NamedValue3.Option7);
        return result;
    }

    internal int GetCounterSlot09()
    {
        int result = this.OptionValue(NamedValue3.Option8);
        return result;
    }

    internal int GetCounterSlot10()
    {
        int result = this.OptionValue(NamedValue3.Option9);
        return result;
    }

    internal int GetCounterSlot11()
    {
        int result = this.OptionValue(NamedValue3.Option10);
        return result;
    }

    internal int GetCounterSlot12()
    {
        int result = this.OptionValue(NamedValue3.Option11);
        return result;
    }

    internal int GetCounterSlot13()
    {
        int result = this.OptionValue(NamedValue3.Option12);
        return result;
    }

    internal int GetCounterSlot14()
    {
        int result = this.OptionValue(NamedValue3.Option13);
        return result;
    }

    internal int GetCounterSlot15()
    {
        int result = this.OptionValue(NamedValue3.Option14);
        return result;
    }

    internal int GetCounterSlot16()
    {
        int result = this.OptionValue(NamedValue3.Option15);
        return result;
    }

    internal int GetCounterSlot17()
    {
        int result = this.OptionValue(NamedValue3.Option16);
        return result;
    }

    internal int GetCounterSlot18()
    {
        int result = this.OptionValue(NamedValue3.Option17);
        return result;
    }

    internal void SetCounterSlot18(int a)
    {
        this.OptionValue(NamedValue3.Option17, a);
    }

    internal int GetCounterSlot19()
    {
        int result = this.OptionValue(NamedValue3.Option18);
        return result;
    }

    internal int GetCounterSlot20()
    {
        int result = this.OptionValue(NamedValue3.Option19);
        return result;
    }

    internal int GetCounterSlot21()
    {
        int result = this.OptionValue(NamedValue3.Option20);
        return result;
    }

    internal int GetCounterSlot22()
    {
        int result = this.OptionValue(NamedValue3.Option21);
        return result;
    }

    internal int GetCounterSlot23()
    {
        int result = this.OptionValue(NamedValue3.Option22);
        return result;
    }

    internal int GetCounterSlot24()
    {
        int result = this.OptionValue(NamedValue3.Option23);
        return result;
    }

    internal int GetCounterSlot25()
    {
        int result = this.OptionValue(NamedValue3.Option24);
        return result;
    }

    internal int GetCounterSlot26()
    {
        int result = this.OptionValue(NamedValue3.Option25);
        return result;
    }

    internal int GetCounterSlot27()
    {
        int result = this.OptionValue(NamedValue3.Option26);
        return result;
    }

    internal void SetCounterSlot27(int a)
    {
        this.OptionValue(NamedValue3.Option26, a);
    }

    internal int GetCounterSlot28()
    {
        int result = this.OptionValue(NamedValue3.Option27);
        return result;
    }

    internal void SetCounterSlot28(int a)
    {
        this.OptionValue(NamedValue3.Option27, a);
    }

    internal int GetCounterSlot29()
    {
        int result = this.OptionValue(NamedValue3.Option28);
        return result;
    }

    internal int GetCounterSlot30()
    {
        int result = this.OptionValue(NamedValue3.Option29);
        return result;
    }

    internal void SetCounterSlot30(int a)
    {
        this.OptionValue(NamedValue3.Option29, a);
    }

    internal int GetCounterSlot31()
    {
        int result = this.OptionValue(NamedValue3.Option30);
        return result;
    }

    internal int GetCounterSlot32()
    {
        int result = this.OptionValue(NamedValue3.Option31);
        return result;
    }

    internal void SetCounterSlot32(int a)
    {
        this.OptionValue(NamedValue3.Option31, a);
    }

    internal int GetCounterSlot33()
    {
        int result = this.OptionValue(NamedValue3.Option32);
        return result;
    }

    internal int GetCounterSlot34()
    {
        int result = this.OptionValue(NamedValue3.Option33);
        return result;
    }

    internal int GetCounterSlot35()
    {
        int result = this.OptionValue(NamedValue3.Option34);
        return result;
    }

    internal int GetCounterSlot36()
    {
        int result = this.OptionValue(NamedValue3.Option35);
        return result;
    }

    internal int GetCounterSlot37()
    {
        int result = this.OptionValue(NamedValue3.Option36);
        return result;
    }

    /// <summary>
    /// The trace-level readers gate output. OnTraceMessage and WriteIokLineIfDebug need
    /// GetTraceLevel above 0; TraceIfEnabled and WriteIokLineIfTracing need GetDetailTraceLevel;
    /// WriteDepthTrace needs GetDepthTraceLevel. The scope writers need GetScopeTraceLevel, and a
    /// value above 1 also makes them print the frame context.
    /// </summary>
    private int GetTraceLevel()
    {
        int result = this.OptionValue(NamedValue3.Option37);
        return result;
    }

    private int GetDetailTraceLevel()
    {
        int result = this.OptionValue(ErrorCatalog2.ErrorInvalidFormat);
        return result;
    }

    private int GetDepthTraceLevel()
    {
        int result = this.OptionValue(ErrorCatalog2.ErrorMissingFont);
        return result;
    }

    private int GetScopeTraceLevel()
    {
        int result = this.OptionValue(ErrorCatalog2.ErrorScopeLevel);
        return result;
    }

    internal int GetCounterSlot38()
    {
        int result = this.OptionValue(ErrorCatalog2.ErrorStackOverflow);
        return result;
    }

    internal int GetCounterSlot39()
    {
        int result = this.OptionValue(ErrorCatalog2.ErrorStackUnderflow);
        return result;
    }

    internal int GetCounterSlot40()
    {
        int result = this.OptionValue(ErrorCatalog2.ErrorRangeCheck);
        return result;
    }

    internal int GetCounterSlot41()
    {
        int result = this.OptionValue(ErrorCatalog2.ErrorTypeCheck);
        return result;
    }

    internal int GetDepthCounter()
    {
        int result = this.GetDepthValue(0);
        return result;
    }

    /// <summary>
    /// True only when the base depth value at index 0 is positive; zero and negative values both
    /// give false.
    /// </summary>
    internal bool HasDepth()
    {
        bool result = this.GetDepthCounter() > 0;
        return result;
    }

    internal int GetCounterSlot42()
    {
        int result = this.OptionValue(NamedValue3.Option38);
        return result;
    }

    internal int GetCounterSlot43()
    {
        int result = this.OptionValue(NamedValue3.Option39);
        return result;
    }

    internal int GetCounterSlot44()
    {
        int result = this.OptionValue(NamedValue3.Option40);
        return result;
    }

    internal int GetCounterSlot45()
    {
        int result = this.OptionValue(NamedValue3.Option41);
        return result;
    }

    internal int GetCounterSlot46()
    {
        int result = this.OptionValue(NamedValue3.Option42);
        return result;
    }

    internal int GetCounterSlot47()
    {
        int result = this.OptionValue(NamedValue3.Option43);
        return result;
    }

    internal int GetCounterSlot48()
    {
        int result = this.OptionValue(NamedValue3.Option44);
        return result;
    }

    internal int GetCounterSlot49()
    {
        int result = this.OptionValue(NamedValue3.Option45);
        return result;
    }

    internal int GetCounterSlot50()
    {
        int result = this.OptionValue(NamedValue3.Option46);
        return result;
    }

    internal int GetCounterSlot51()
    {
        int result = this.OptionValue(NamedValue3.Option47);
        return result;
    }

    internal int GetCounterSlot52()
    {
        int result = this.OptionValue(NamedValue3.Option48);
        return result;
    }

    internal int GetCounterSlot53()
    {
        int result = this.OptionValue(NamedValue3.Option49);
        return result;
    }

    internal void SetCounterSlot53(int a)
    {
        this.OptionValue(NamedValue3.Option49, a);
    }

    internal int GetCounterSlot54()
    {
        int result = this.OptionValue(NamedValue3.Option50);
        return result;
    }

    internal int GetCounterSlot55()
    {
        int result = this.OptionValue(NamedValue3.Option51);
        return result;
    }

    internal int GetCounterSlot56()
    {
        int result = this.OptionValue(NamedValue3.Option52);
        return result;
    }

    internal int GetCounterSlot57()
    {
        int result = this.OptionValue(NamedValue3.Option53);
        return result;
    }

    internal int GetCounterSlot58()
    {
        int result = this.OptionValue(NamedValue3.Option54);
        return result;
    }

    internal int GetLimitSlot01()
    {
        int result = this.LimitValue(ResultCode.Kind0);
        return result;
    }

    internal int GetLimitSlot02()
    {
        int result = this.LimitValue(ResultCode.Kind1);
        return result;
    }

    internal int GetLimitSlot03()
    {
        int result = this.LimitValue(ResultCode.Kind2);
        return result;
    }

    internal int GetLimitSlot04()
    {
        int result = this.LimitValue(ResultCode.Kind3);
        return result;
    }

    internal int GetLimitSlot05()
    {
        int result = this.LimitValue(ResultCode.Kind4);
        return result;
    }

    internal int GetLimitSlot06()
    {
        int result = this.LimitValue(ResultCode.Kind5);
        return result;
    }

    internal int GetLimitSlot07()
    {
        int result = this.LimitValue(ResultCode.Kind6);
        return result;
    }

    internal int GetLimitSlot08()
    {
        int result = this.LimitValue(ResultCode.Kind7);
        return result;
    }

    internal int GetLimitSlot09()
    {
        int result = this.LimitValue(ResultCode.Kind8);
        return result;
    }

    internal void SetLimitSlot09(int a)
    {
        this.LimitValue(ResultCode.Kind8, a);
    }

    internal int GetLimitSlot10()
    {
        int result = this.LimitValue(ResultCode.Kind9);
        return result;
    }

    internal void SetLimitSlot10(int a)
    {
        this.LimitValue(ResultCode.Kind9, a);
    }

    internal int GetLimitSlot11()
    {
        int result = this.LimitValue(ResultCode.Kind10);
        return result;
    }

    internal int GetLimitSlot12()
    {
        int result = this.LimitValue(ResultCode.Kind11);
        return result;
    }

    internal int GetLimitSlot13()
    {
        int result = this.LimitValue(ResultCode.Kind12);
        return result;
    }

    internal int GetLimitSlot14()
    {
        int result = this.LimitValue(ResultCode.Kind13);
        return result;
    }

    internal int GetLimitSlot15()
    {
        int result = this.LimitValue(ResultCode.Kind14);
        return result;
    }

    internal int GetLimitSlot16()
    {
        int result = this.LimitValue(ResultCode.Kind15);
        return result;
    }

    internal int GetLimitSlot17()
    {
        int result = this.LimitValue(ResultCode.Kind16);
        return result;
    }

    internal void SetLimitSlot17(int a)
    {
        this.LimitValue(ResultCode.Kind16, a);
    }

    internal int GetLimitSlot18()
    {
        int result = this.LimitValue(ResultCode.Kind17);
        return result;
    }

    internal int GetLimitSlot19()
    {
        int result = this.LimitValue(ResultCode.Kind18);
        return result;
    }

    internal int GetLimitSlot20()
    {
        int result = this.LimitValue(ResultCode.Kind19);
        return result;
    }

    internal int GetLimitSlot21()
    {
        int result = this.LimitValue(ResultCode.Kind20);
        return result;
    }

    /// <summary>
    /// Returns null instead of throwing when no root line has been stored.
    /// </summary>
    internal ByteString GetLineZero()
    {
        ByteString result = this.lineData.ContainsKey(0) ? this.lineData[0] : null;
        return result;
    }

    /// <summary>
    /// Builds a snapshot: the current frame first, then frameStack from top to bottom, which is the
    /// enumeration order of Stack. Callers that Reverse it get the root first and the current frame
    /// last. Example: with R pushed first, then P, and current frame C, the list is C, P, R, and
    /// reversed it is R, P, C.
    /// </summary>
    internal List<DecodeFrame> GetFrameList()
    {
        List<DecodeFrame> list = new List<DecodeFrame>(this.frameStack);
        list.Insert(0, this.currentFrame);
        List<DecodeFrame> result = list;
        return result;
    }

    /// <summary>
    /// Reads the root-first list at frameIndex, so the result is whichever frame WriteLineBreaks or
    /// FlushStatement stopped at. An index beyond the current frame throws.
    /// </summary>
    internal DecodeFrame GetFrameAtIndex()
    {
        List<DecodeFrame> list = this.GetFrameList();
        list.Reverse();
        DecodeFrame result = list[this.frameIndex];
        return result;
    }

    internal int GetMaxDepth()
    {
        int result = this.maxDepth;
        return result;
    }

    internal int GetFrameStackCount()
    {
        int result = this.frameStack.Count;
        return result;
    }

    internal FrameType GetFrameType()
    {
        FrameType result = this.currentFrame.Type;
        return result;
    }

    internal void SetFrameType(FrameType a)
    {
        this.currentFrame.Type = a;
    }

    /// <summary>
    /// Frame number and action code share the Kind field. OpenBlock stores the level here, while
    /// QueueItems and PushValue store an ActionCode through SetFrameKind, so the value is a level
    /// only on block frames. readers, lineData and frameFlags all key on it.
    /// </summary>
    internal int GetFrameNumber()
    {
        int result = this.currentFrame.Kind;
        return result;
    }

    internal void SetFrameNumber(int a)
    {
        this.currentFrame.Kind = a;
    }

    /// <summary>
    /// Works on Index, the read position. WriteSourceLine treats it as a character position and
    /// marks it, while DescribeKind and PushValue treat it as a position in the offset list.
    /// </summary>
    internal int GetFrameLimit()
    {
        int result = this.currentFrame.Index;
        return result;
    }

    internal void SetFrameLimit(int a)
    {
        this.currentFrame.Index = a;
    }

    internal int GetFrameFlag()
    {
        int result = this.currentFrame.Mode;
        return result;
    }

    internal void SetFrameFlag(int a)
    {
        this.currentFrame.Mode = a;
    }

    /// <summary>
    /// DecodeFrame.GetEnd returns the offset count for type-0 frames and the stored end for others,
    /// so SetFrameEnd has no effect on type-0 frames.
    /// </summary>
    internal int GetFrameEnd()
    {
        int result = this.currentFrame.GetEnd();
        return result;
    }

    internal void SetFrameEnd(int a)
    {
        ScriptDecompiler self = this;
        self.currentFrame.SetEnd(a);
    }

    internal int GetFrameState()
    {
        int result = this.currentFrame.State;
        return result;
    }

    internal void SetFrameState(int a)
    {
        this.currentFrame.State = a;
    }

    internal TextPair3 GetFrameSource()
    {
        TextPair3 result = this.currentFrame.Source;
        return result;
    }

    internal void SetFrameSource(TextPair3 a)
    {
        this.currentFrame.Source = a;
    }

    internal int GetLevel()
    {
        int result = this.level;
        return result;
    }

    /// <summary>
    /// A frame is empty when it has no source and state 0, which is how OpenBlock leaves a new
    /// block. PushSplit's FileSource or any nonzero state makes it non-empty, so WriteStatementLoop
    /// closes only interactive blocks.
    /// </summary>
    internal bool IsFrameEmpty()
    {
        bool result = this.currentFrame.Source == null && this.currentFrame.State == 0;
        return result;
    }

    /// <summary>
    /// Returns the reader registered for the current frame number. The dictionary indexer throws
    /// KeyNotFoundException if SetCurrentReader never stored one for that level.
    /// </summary>
    internal StreamReader GetCurrentReader()
    {
        StreamReader result = this.readers[this.GetFrameNumber()];
        return result;
    }

    internal void SetCurrentReader(StreamReader a)
    {
        ScriptDecompiler self = this;
        self.readers[self.GetFrameNumber()] = a;
    }

    internal List<int> GetFrameOffsets()
    {
        List<int> result = this.currentFrame.Offsets;
        return result;
    }

    internal void SetFrameOffsets(List<int> a)
    {
        this.currentFrame.Offsets = a;
    }

    internal ActionCode GetFrameKind()
    {
        ActionCode result = this.currentFrame.GetKind();
        return result;
    }

    internal void SetFrameKind(ActionCode a)
    {
        ScriptDecompiler self = this;
        self.currentFrame.SetKind(a);
    }

    internal int GetFrameStart()
    {
        int result = this.currentFrame.Start;
        return result;
    }

    internal void SetFrameStart(int a)
    {
        this.currentFrame.Start = a;
    }

    internal int GetFrameExtra()
    {
        int result = this.currentFrame.Extra;
        return result;
    }

    internal void SetFrameExtra(int a)
    {
        this.currentFrame.Extra = a;
    }

    internal int GetMarkerValue()
    {
        int result = this.markerValue;
        return result;
    }

    internal void SetMarkerValue(int a)
    {
        this.markerValue = a;
    }

    internal int GetSegmentCount()
    {
        int result = this.segments.Count;
        return result;
    }

    internal int GetBufferLimit()
    {
        int result = this.lineState.Limit;
        return result;
    }

    internal void SetBufferLimit(int a)
    {
        this.lineState.Limit = a;
    }

    internal int GetIndex()
    {
        int result = this.frameIndex;
        return result;
    }

    internal void SetIndex(int a)
    {
        this.frameIndex = a;
    }

    /// <summary>
    /// An entry exists only for levels that OpenBlock created while tracking was enabled. Reading
    /// any other level throws.
    /// </summary>
    internal bool GetFlag()
    {
        bool result = this.frameFlags[this.currentFrame.Kind];
        return result;
    }

    internal void SetFlag(bool a)
    {
        ScriptDecompiler self = this;
        self.frameFlags[self.currentFrame.Kind] = a;
    }

    /// <summary>
    /// Gives -1 for an empty stack, which matches the -1 that ResetState stores in spanDepths[0],
    /// so the root level compares equal while no span is open.
    /// </summary>
    private int GetTopSpanIndex()
    {
        int result = this.spanStack.Count == 0 ? -1 : this.spanStack.Count - 1;
        return result;
    }

    /// <summary>
    /// Returns null when no span is stacked; FinishAll loops on this to close every remaining span.
    /// </summary>
    internal SpanInfo3 PeekScope()
    {
        SpanInfo3 result = this.spanStack.Count == 0 ? null : this.spanStack.Peek();
        return result;
    }

    internal SizeClass GetScopeItem()
    {
        SizeClass result = this.currentSpan.GetKind();
        return result;
    }

    internal void SetScopeItem(SizeClass a)
    {
        ScriptDecompiler self = this;
        self.currentSpan.SetKind(a);
    }

    internal int GetScopeKey()
    {
        int result = this.currentSpan.GetStartIndex();
        return result;
    }

    internal int GetScopeValue()
    {
        int result = this.currentSpan.GetLength();
        return result;
    }

    internal List<SpanInfo3> ListScopes()
    {
        List<SpanInfo3> result = new List<SpanInfo3>(this.spanStack);
        return result;
    }

    internal int GetDepthSaved()
    {
        int result = this.depthSaved;
        return result;
    }

    internal void SetDepthSaved(int a)
    {
        this.depthSaved = a;
    }

    internal int GetCounterValue()
    {
        int result = this.counterValue;
        return result;
    }

    internal void SetCounterValue(int a)
    {
        this.counterValue = a;
    }

    internal List<ResourceBase2> GetBufferLines()
    {
        List<ResourceBase2> result = this.lineState.GetItems();
        return result;
    }

    internal void SetBufferLines(List<ResourceBase2> a)
    {
        ScriptDecompiler self = this;
        self.lineState.SetItems(a);
    }

    internal int GetBufferA()
    {
        int result = this.lineState.ItemA;
        return result;
    }

    internal void SetBufferA(int a)
    {
        this.lineState.ItemA = a;
    }

    internal int GetBufferB()
    {
        int result = this.lineState.ItemB;
        return result;
    }

    internal void SetBufferB(int a)
    {
        this.lineState.ItemB = a;
    }

    internal int GetBufferC()
    {
        int result = this.lineState.ItemC;
        return result;
    }

    internal void SetBufferC(int a)
    {
        this.lineState.ItemC = a;
    }

    internal List<ResourceBase2> GetBufferItems()
    {
        List<ResourceBase2> result = this.lineState.Extra;
        return result;
    }

    internal void SetBufferItems(List<ResourceBase2> a)
    {
        this.lineState.Extra = a;
    }

    /// <summary>
    /// Detaches the node at slot a by storing null there, finishes the pending statement, and then
    /// writes the node inside an indent bracket. The node is disposed at the end, so it must be
    /// non-null (EmitByteIfNeeded checks this) and callers must not use it afterwards.
    /// FinishStatement runs before BeginIndent because it overwrites the saved indentation that
    /// EndIndent restores.
    /// </summary>
    internal void EmitByteLine(byte a)
    {
        BaseNode node = this.NodeAt(a);
        this.NodeAt(a, (StyledElement2)null);
        this.FinishStatement();
        this.BeginIndent();
        this.writer.WriteToken(StringDecoder2.GetString(1579587555));
        this.writer.WriteNode(node);
        this.EndIndent(true);
        node.Dispose();
    }

    /// <summary>
    /// Acts only when slot a holds a node whose category value is 0. It then prepares a three-line
    /// message and hands off to EmitByteLine.
    /// </summary>
    internal void EmitByteIfNeeded(byte a)
    {
        BaseNode node = this.NodeAt(a);
        if (node == null || (int)node.GetCategory() != 0)
        {
            return;
        }

        this.BeginStatement(StringDecoder2.GetString(1579588139));
        this.AddLine(StringDecoder2.GetString(1579588318), true).AddLine(StringDecoder2.GetString(1579588239), false).AddLine(StringDecoder2.GetString(1579588287), false);
        this.EmitByteLine(a);
    }

    internal string GetFileName()
    {
        string result = this.fileName;
        return result;
    }

    internal void SetFileName(string a)
    {
        this.fileName = a;
    }

    internal bool IsFrameEnabled()
    {
        bool result = this.currentFrame.IsEnabled();
        return result;
    }

    internal void SetFrameEnabled(bool a)
    {
        ScriptDecompiler self = this;
        self.currentFrame.SetEnabled(a);
    }

    internal FontSubsetWriter2 GetFormatter()
    {
        FontSubsetWriter2 result = this.fontSubsetWriter;
        return result;
    }

    internal void EmitOpcode(Opcode a)
    {
        this.BeginUndoFrame(a);
    }

    internal void FinishLine()
    {
        this.EndScope();
    }

    internal ByteString GetCurrentLineData()
    {
        ByteString result = this.lineData[this.GetFrameNumber()];
        return result;
    }

    internal void SetCurrentLineData(ByteString a)
    {
        ScriptDecompiler self = this;
        self.lineData[self.GetFrameNumber()] = a;
    }

    /// <summary>
    /// Replaces the current frame's line with the result of ReplaceAt. AppendDefaultLine uses it to
    /// place the counter-slot-52 character at the frame end; WriteSourceLine and WriteHeaderBlock
    /// treat that same character as a terminator and do not print it.
    /// </summary>
    internal void AppendLine(int a, int b, char c)
    {
        this.SetCurrentLineData(this.GetCurrentLineData().ReplaceAt(a, b, c));
    }

    internal void AppendDefaultLine()
    {
        this.AppendLine(this.GetFrameEnd(), 1, (char)this.GetCounterSlot52());
    }

    internal bool TryReadFromReader(bool a)
    {
        bool result = this.TryReadLine(this.GetCurrentReader(), a);
        return result;
    }

    /// <summary>
    /// At end of input OutputWriter.ReadLine returns null; the stored line then stays unchanged and
    /// the method returns false.
    /// </summary>
    internal bool TryReadLine(TextReader a, bool b)
    {
        ByteString line = OutputWriter.ReadLine(a, b);
        bool result;

        if (line == null)
        {
            result = false;
        }
        else
        {
            this.SetCurrentLineData(line);
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Unlike TryReadLine, this stores the prompt result even when it is null, so after a false
    /// result the current line data is null.
    /// </summary>
    internal bool TryReadString(string a)
    {
        this.SetCurrentLineData(this.writer.Prompt(a));
        bool result;

        if (this.GetCurrentLineData() == null)
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Formats the header once and keeps it in headerText. WriteHeaderBlock writes that field
    /// later, so this must run first for a header to be supplied.
    /// </summary>
    internal void WriteHeader()
    {
        this.headerText = string.Format(StringDecoder2.GetString(1579607397), new object[]
        {
            StringDecoder2.GetString(1579607318),
            StringDecoder2.GetString(1580670058),
            StringDecoder2.GetString(1579607334),
            StringDecoder2.GetString(1579607493)
        });
        this.writer.SetHeader(this.headerText);
    }

    internal OutputWriter OpenWriter()
    {
        OutputWriter result = this.writer.WriteName(this.outputPath.FileNameOnly());
        return result;
    }

    /// <summary>
    /// Starts a message with a line break only when the context value is at least 1, then the lead
    /// token and a. It returns the writer so callers can chain more text before AddLine sets the
    /// follow-up lines.
    /// </summary>
    internal OutputWriter BeginStatement(string a)
    {
        if ((int)this.GetContext() >= 1)
        {
            this.writer.BreakLine();
        }
        this.writer.WriteToken(StringDecoder2.GetString(1579607518)).Write(a);
        OutputWriter result = this.writer;
        return result;
    }

    internal ScriptDecompiler Begin()
    {
        ScriptDecompiler result = this.AddLine(null, true);
        return result;
    }

    /// <summary>
    /// A true b discards earlier lines first, so a chain starts with true and continues with false.
    /// A null a performs only that reset, which Begin relies on. Every added line is also handed to
    /// the writer through AddPending.
    /// </summary>
    internal ScriptDecompiler AddLine(string a, bool b)
    {
        if (b)
        {
            this.pendingLines.Clear();
        }

        ScriptDecompiler result;

        if (a == null)
        {
            result = this;
        }
        else
        {
            this.pendingLines.Add(a);
            this.writer.AddPending(a);
            result = this;
        }

        return result;
    }

    /// <summary>
    /// The index must already exist in pendingLines; the List indexer throws otherwise.
    /// </summary>
    internal void SetPendingLine(int a, string b)
    {
        ScriptDecompiler self = this;
        self.pendingLines[a] = b;
    }

    /// <summary>
    /// Closes the current message and decides what happens next. A State value below 2 is raised to
    /// Error, and the frame context is printed by WriteLineBreaks. When Phase is Interactive the
    /// command prompt takes over. In any other phase the pending lines (or raw offsets when
    /// useRawPending is set) are printed, with Indentation lowered by one while the phase value is
    /// above 0.
    /// </summary>
    internal void FinishStatement()
    {
        if ((int)this.State < 2)
        {
            this.State = ExecutionResult.Error;
        }
        this.writer.WriteChar('.');
        this.writer.EndToken();
        this.WriteLineBreaks();
        if (this.Phase == StoreMode.Interactive)
        {
            this.ProcessInteractive();
        }
        else
        {
            // Outside the interactive phase every finished statement counts. The 100th one writes
            // a closing token, sets State to Stopped and throws ProcessAbortException instead of
            // printing.
            this.retryCount++;
            if (this.retryCount == 100)
            {
                this.writer.WriteToken(StringDecoder2.GetString(1579607505));
                this.State = ExecutionResult.Stopped;
                throw new ProcessAbortException();
            }
            if ((int)this.Phase > 0)
            {
                this.Indentation -= 1;
            }
            if (this.useRawPending)
            {
                this.writer.WriteLine();
                this.WritePendingOffsets();
            }
            else
            {
                foreach (string str in this.pendingLines)
                {
                    this.writer.WriteToken(str);
                }
            }
            this.writer.WriteLine();
            if ((int)this.Phase > 0)
            {
                this.Indentation += 1;
            }
            this.writer.WriteLine();
        }
    }

    /// <summary>
    /// Command loop run after each interactive message. Each pass first closes finished interactive
    /// blocks through WriteStatementLoop and then prompts, and an empty reply returns to the
    /// caller. Only the first character selects the command; a character at or above 'a' is
    /// upper-cased by subtracting 32, so 'q' becomes 'Q'. Unknown or disallowed commands show
    /// WriteUnknownCommand's help text and prompt again.
    /// </summary>
    private void ProcessInteractive()
    {
        for (; ; )
        {
            this.WriteStatementLoop();
            ByteString line = this.writer.Prompt(StringDecoder2.GetString(1579607424));
            if (line.GetLength() == 0)
            {
                return;
            }
            char c = line.CharAt(0);
            if (c >= 'a')
            {
                c = (char)((int)c + 65 - 97);
            }
            bool handled = false;
            switch (c)
            {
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
                    // Digit commands work only while Verbose is set; ReportStructureError clears
                    // it for its prompt, and then a digit falls through to the help text. The
                    // preprocessor state is saved, the buffer limit is raised to 1,000,000 and
                    // enabled is cleared so ReportStructureError stays silent, and all three are
                    // restored afterwards.
                    if (this.Verbose)
                    {
                        this.preprocessor.SaveState();
                        int limit = this.GetBufferLimit();
                        this.SetBufferLimit(1000000);
                        this.enabled = false;
                        // count starts as the character code of the first digit and is reduced
                        // below to the numeric value.
                        int count = c;
                        if (line.GetLength() > 1)
                        {
                            char next = line.CharAt(1);
                            if (next >= '0' && next <= '9')
                            {
                                // With two digits, 528 is 11 times the code of '0', so both
                                // character offsets are removed at once. For "12": 49 * 10 + 50 -
                                // 528 = 12.
                                count = count * 10 + next - 528;
                            }
                            else
                            {
                                count -= 48;
                            }
                        }
                        else
                        {
                            // This is the one-digit form: subtracting the code of '0' leaves the
                            // digit value. A second character that is not a digit is handled the
                            // same way above, so only the typed digit counts.
                            count -= 48;
                        }
                        // Asks the preprocessor for count tokens between SaveState and
                        // RestoreState, then sets up a fresh pair of pending lines and reprints
                        // the frame context.
                        while (count > 0)
                        {
                            this.preprocessor.ReadToken();
                            count--;
                        }
                        this.preprocessor.RestoreState();
                        this.SetBufferLimit(limit);
                        this.enabled = true;
                        this.AddLine(StringDecoder2.GetString(1579607451), true).AddLine(StringDecoder2.GetString(1579607111), false);
                        this.WriteLineBreaks();
                        handled = true;
                    }
                    break;
                // Available only when WriteLineBreaks left frameIndex above 0 and that frame's
                // source is a FileSource. It prints the file name and CurrentLine, sets Phase to
                // Stopped and aborts. Otherwise handled stays false and the help text is shown.
                case 'E':
                    if (this.GetIndex() > 0)
                    {
                        FileSource source = this.GetFrameAtIndex().Source as FileSource;
                        if (source != null)
                        {
                            this.writer.WriteToken(StringDecoder2.GetString(1579607052)).WriteName(Path.GetFileName(source.GetFirstText())).Write(StringDecoder2.GetString(1579594947)).WriteNumber(this.CurrentLine);
                            this.Phase = StoreMode.Stopped;
                            throw new ProcessAbortException();
                        }
                    }
                    break;
                // Prints the current follow-up text: the raw offsets once, clearing useRawPending,
                // or pendingLines, which get a default pair when empty. It then replaces
                // pendingLines with a fixed four-line set, so a second H shows that set.
                case 'H':
                    if (this.useRawPending)
                    {
                        this.WritePendingOffsets();
                        this.useRawPending = false;
                    }
                    else
                    {
                        if (this.pendingLines.Count == 0)
                        {
                            this.AddLine(StringDecoder2.GetString(1579607059), true).AddLine(StringDecoder2.GetString(1579607258), false);
                        }
                        foreach (string value in this.pendingLines)
                        {
                            this.writer.Write(value).WriteLine();
                        }
                    }
                    this.AddLine(StringDecoder2.GetString(1579607183), true).AddLine(StringDecoder2.GetString(1579607258), false).AddLine(StringDecoder2.GetString(1579607230), false).AddLine(StringDecoder2.GetString(1579607928), false);
                    handled = true;
                    break;
                // Opens a new block whose line is the rest of the reply with a space added in
                // front, or a fresh prompt when nothing follows the letter. For inline text the
                // limit starts at 1 so the added space is already behind the limit, and the end is
                // the last character. Returning lets decoding continue inside this block.
                case 'I':
                    this.OpenBlock();
                    this.SetCurrentLineData(line.GetLength() > 1 ? ByteString.Prepend(' ', line.Substring(1)) : this.writer.Prompt(StringDecoder2.GetString(1579607844)));
                    this.SetFrameLimit(line.GetLength() > 1 ? 1 : 0);
                    this.SetFrameEnd(this.GetCurrentLineData().GetLength() - 1);
                    return;
                // Q, R and S set Phase to the letter's code minus that of 'Q', giving 0, 1 and 2,
                // and reset retryCount; Q also lowers Indentation by one. The loop then returns,
                // and later FinishStatement calls prompt again only if Phase equals Interactive.
                case 'Q':
                case 'R':
                case 'S':
                    this.retryCount = 0;
                    this.Phase = (StoreMode)(0 + c - 81);
                    this.writer.Write(StringDecoder2.GetString(1579607866));
                    switch (c)
                    {
                        case 'Q':
                            this.writer.WriteWord(StringDecoder2.GetString(1579596726));
                            this.Indentation -= 1;
                            break;
                        case 'R':
                            this.writer.WriteWord(StringDecoder2.GetString(1579596358));
                            break;
                        case 'S':
                            this.writer.WriteWord(StringDecoder2.GetString(1579596368));
                            break;
                    }
                    this.writer.Write(StringDecoder2.GetString(1581071795)).WriteLine();
                    return;
                case 'X':
                    this.Phase = StoreMode.Stopped;
                    throw new ProcessAbortException();
            }
            if (!handled)
            {
                this.WriteUnknownCommand();
            }
        }
    }

    /// <summary>
    /// Help text. The E line is added only when frameIndex is above 0 and the digit line only while
    /// Verbose is set; these match the conditions under which those commands are accepted.
    /// </summary>
    private void WriteUnknownCommand()
    {
        this.writer.Write(StringDecoder2.GetString(1579608006)).WriteToken(StringDecoder2.GetString(1579607939)).WriteToken(StringDecoder2.GetString(1579607628));
        if (this.GetIndex() > 0)
        {
            this.writer.Write(StringDecoder2.GetString(1579607634));
        }
        if (this.Verbose)
        {
            this.writer.WriteToken(StringDecoder2.GetString(1579607671));
        }
        this.writer.WriteToken(StringDecoder2.GetString(1579607604));
    }

    /// <summary>
    /// Writes the number in parentheses and finishes the statement, so in the interactive phase it
    /// can open the command prompt.
    /// </summary>
    internal void WriteGotoLabel(int a)
    {
        this.writer.Write(StringDecoder2.GetString(1580210666)).WriteNumber(a).WriteChar(')');
        this.FinishStatement();
    }

    /// <summary>
    /// Indentation becomes Full when the writer is at line start and Normal otherwise. The header
    /// block is written the first time, while the writer has no file name, and the Off phase lowers
    /// Indentation by one.
    /// </summary>
    internal void ResetLine()
    {
        this.Indentation = (this.writer.IsAtLineStart() ? OutputMode.Full : OutputMode.Normal);
        if (string.IsNullOrEmpty(this.writer.GetFileName()))
        {
            this.WriteHeaderBlock();
        }
        if (this.Phase == StoreMode.Off)
        {
            this.Indentation -= 1;
        }
    }

    /// <summary>
    /// Never returns. When Phase is Interactive it is switched to Stopped first, so the
    /// FinishStatement call below never prompts. That call still counts toward the 100-statement
    /// limit, and the State it sets is then replaced by Stopped.
    /// </summary>
    internal void Abort(bool a)
    {
        if (this.Phase == StoreMode.Interactive)
        {
            this.Phase = StoreMode.Stopped;
        }
        if (this.writer.IsAtLineStart())
        {
            this.FinishStatement();
        }
        this.State = ExecutionResult.Stopped;
        throw new ProcessAbortException(a);
    }

    /// <summary>
    /// Always throws through Abort(true), so code placed after a FailWith call never runs.
    /// </summary>
    internal void FailWith(string a)
    {
        this.ResetLine();
        this.BeginStatement(StringDecoder2.GetString(1579607771));
        this.AddLine(a, true);
        this.Abort(true);
    }

    /// <summary>
    /// Reports a limit as a=b and aborts. PushFrame uses it at 5000 stacked frames and OpenBlock at
    /// 10 levels.
    /// </summary>
    internal override void WriteIndexedAssign(string a, int b)
    {
        this.ResetLine();
        this.BeginStatement(StringDecoder2.GetString(1579607782)).Write(a).WriteChar('=').WriteNumber(b).WriteChar(']');
        this.AddLine(StringDecoder2.GetString(1579607682), true).AddLine(StringDecoder2.GetString(1579606351), false);
        this.Abort(true);
    }

    /// <summary>
    /// Picks one of two messages by whether the State value is below 2, and then always aborts.
    /// </summary>
    internal override void WriteCallStatement(string a)
    {
        this.ResetLine();
        if ((int)this.State < 2)
        {
            this.BeginStatement(StringDecoder2.GetString(1579606372)).Write(a).WriteChar(')');
            this.AddLine(StringDecoder2.GetString(1579606286), true);
        }
        else
        {
            this.BeginStatement(StringDecoder2.GetString(1579606323));
            this.AddLine(StringDecoder2.GetString(1579606501), true).AddLine(StringDecoder2.GetString(1579606443), false);
        }
        this.Abort(true);
    }

    internal void FlushPending()
    {
        if (this.pendingCount != 0)
        {
            this.ReportStructureError();
        }
    }

    /// <summary>
    /// Does nothing while enabled is false. Otherwise it forces the interactive phase, raises
    /// Indentation by one from Indented or Silent, and prints a three-line message.
    /// </summary>
    private void ReportStructureError()
    {
        if (!this.enabled)
        {
            return;
        }
        this.Phase = StoreMode.Interactive;
        if (this.Indentation == OutputMode.Indented || this.Indentation == OutputMode.Silent)
        {
            this.Indentation += 1;
        }
        this.BeginStatement(StringDecoder2.GetString(1579606117));
        this.AddLine(StringDecoder2.GetString(1579606134), true).AddLine(StringDecoder2.GetString(1579606022), false).AddLine(StringDecoder2.GetString(1579606211), false);
        // Verbose is cleared only for this FinishStatement, so digit commands are refused at the
        // prompt it opens; pendingCount is cleared after the prompt returns.
        this.Verbose = false;
        this.FinishStatement();
        this.Verbose = true;
        this.pendingCount = 0;
    }

    /// <summary>
    /// Prints an optional parenthesized qualifier a and then b. Begin clears the follow-up lines so
    /// nothing is echoed after it, and Abort(c) throws.
    /// </summary>
    internal void WriteQualifiedLine(string a, string b, bool c)
    {
        this.ResetLine();
        this.BeginStatement(StringDecoder2.GetString(1579584787));
        if (!string.IsNullOrEmpty(a))
        {
            this.writer.Write(StringDecoder2.GetString(1580210666)).Write(a).Write(')');
        }
        this.writer.Write(StringDecoder2.GetString(1580445852)).Write(b);
        this.Begin().Abort(c);
    }

    /// <summary>
    /// Writes without aborting. The only state change is Success becoming Warning.
    /// </summary>
    internal void WriteDeclaration(string a, string b, bool c, bool d)
    {
        if (c)
        {
            this.writer.WriteLine();
        }
        this.writer.Write(StringDecoder2.GetString(1579606157));
        if (!string.IsNullOrEmpty(a))
        {
            this.writer.Write(a).Write(StringDecoder2.GetString(1580445852));
        }
        this.writer.Write(b);
        if (d)
        {
            this.writer.WriteLine();
        }
        if (this.State == ExecutionResult.Success)
        {
            this.State = ExecutionResult.Warning;
        }
    }

    /// <summary>
    /// Always saves Indentation for EndIndent. It lowers Indentation by one only when counter slot
    /// 30 is not positive and Indentation is Full, and in that case Success also becomes Warning.
    /// </summary>
    internal void BeginIndent()
    {
        this.savedIndentation = this.Indentation;
        if (this.GetCounterSlot30() > 0 || this.Indentation != OutputMode.Full)
        {
            return;
        }
        this.Indentation -= 1;
        if (this.State == ExecutionResult.Success)
        {
            this.State = ExecutionResult.Warning;
        }
    }

    /// <summary>
    /// Restores whatever BeginIndent or WriteLineBreaks saved last, after an empty token and an
    /// optional line break.
    /// </summary>
    internal void EndIndent(bool a)
    {
        this.writer.WriteToken(string.Empty);
        if (a)
        {
            this.writer.WriteLine();
        }
        this.Indentation = this.savedIndentation;
    }

    /// <summary>
    /// Keeps counter slot 18 stable once accepted. A change against lastArrayLength is reported and
    /// reverted. Otherwise a value outside 1 to 32768 is reported and replaced with 1000 before it
    /// is accepted. Example: slot 18 is 0 at first, so it becomes 1000 and is remembered; if it
    /// later reads 500, the change is reported and 1000 is written back.
    /// </summary>
    internal void CheckIndentChange()
    {
        if (this.lastArrayLength > 0 && this.lastArrayLength != this.GetCounterSlot18())
        {
            this.BeginStatement(StringDecoder2.GetString(1579606166)).WriteNumber(this.GetCounterSlot18()).Write(StringDecoder2.GetString(1579606195)).WriteToken(StringDecoder2.GetString(1579606858));
            this.AddLine(StringDecoder2.GetString(1579606911), true).AddLine(StringDecoder2.GetString(1579606846), false);
            this.WriteGotoLabel(this.lastArrayLength);
            this.SetCounterSlot18(this.lastArrayLength);
        }
        else
        {
            if (this.GetCounterSlot18() <= 0 || this.GetCounterSlot18() > 32768)
            {
                this.BeginStatement(StringDecoder2.GetString(1579607032));
                this.AddLine(StringDecoder2.GetString(1579606951), true);
                this.WriteGotoLabel(this.GetCounterSlot18());
                this.SetCounterSlot18(1000);
            }
            this.lastArrayLength = this.GetCounterSlot18();
        }
    }

    /// <summary>
    /// With b set, a is put at the front of the current frame's offset list; that list object is
    /// shared with any clones of the frame. Without b, a new item frame is pushed, and b reports
    /// whether tracking is enabled.
    /// </summary>
    protected override void OnPushValue(int a, ref bool b)
    {
        if (b)
        {
            this.GetFrameOffsets().Insert(0, a);
            return;
        }
        this.PushValue(a);
        b = this.IsTrackingEnabled();
    }

    protected override void OnTraceMessage(int a, string b)
    {
        if (this.IsTraceEnabled() && this.GetTraceLevel() > 0)
        {
            this.WriteTrace(a, b);
        }
    }

    private void TraceIfEnabled(int a, string b)
    {
        if (this.IsTraceEnabled() && this.GetDetailTraceLevel() > 0)
        {
            this.WriteTrace(a, b);
        }
    }

    /// <summary>
    /// Wraps one trace value in braces inside an indent bracket without a line break, so each trace
    /// call writes one inline group.
    /// </summary>
    private void WriteTrace(int a, string b)
    {
        this.BeginIndent();
        this.writer.WriteChar('{').Write(b).WriteChar(' ');
        this.writer.WriteTraceValue(a);
        this.writer.WriteChar('}');
        this.EndIndent(false);
    }

    private void WriteDepthTrace(bool a)
    {
        if (!this.IsTraceEnabled() || this.GetDepthTraceLevel() <= 0)
        {
            return;
        }
        this.BeginIndent();
        this.writer.WriteChar('{').Write(a ? StringDecoder2.GetString(1579606648) : StringDecoder2.GetString(1579606632)).WriteFlag(a).WriteChar('}');
        this.EndIndent(false);
    }

    protected override void WriteIokLineIfTracing(StreamNode a, string b)
    {
        if (this.IsTraceEnabled() && this.GetDetailTraceLevel() > 0)
        {
            this.writer.WriteNodeTrace(a, b);
        }
    }

    protected override void WriteIokLineIfDebug(StreamNode a, string b)
    {
        if (this.IsTraceEnabled() && this.GetTraceLevel() > 0)
        {
            this.writer.WriteNodeTrace(a, b);
        }
    }

    /// <summary>
    /// While tracking, CurrentLine is stored at stack slot 0 and the base stack top is raised by
    /// one. OnExit lowers it again.
    /// </summary>
    protected override void OnBlockStart()
    {
        if (!this.IsTrackingEnabled())
        {
            return;
        }
        this.StackValue(0, this.CurrentLine);
        int num = this.GetStackTop();
        this.SetStackTop(num + 1);
    }

    protected override void OnBlockEnd()
    {
        if (this.IsTrackingEnabled())
        {
            this.WriteDepthTrace(false);
        }
    }

    /// <summary>
    /// Returns false when tracking is off. Without c, a component at a that matches b counts as
    /// resolved: it is traced, released, and true is returned. Every other case is traced as
    /// unresolved and returns false.
    /// </summary>
    protected override bool ResolveMethod(int a, ComponentBase3 b, bool c)
    {
        if (!this.IsTrackingEnabled())
        {
            return false;
        }
        if (!c)
        {
            ComponentBase3 component = this.ComponentAt(a);
            if (component.Matches(b, false))
            {
                this.TraceIfEnabled(a, StringDecoder2.GetString(1579606537));
                this.ReleaseComponent(component);
                return true;
            }
        }
        this.TraceIfEnabled(a, (c ? StringDecoder2.GetString(1579606555) : string.Empty) + StringDecoder2.GetString(1579606571));
        return false;
    }

    protected override void OnTrace(int a)
    {
        if (this.IsTrackingEnabled())
        {
            this.TraceIfEnabled(a, StringDecoder2.GetString(1579606584));
        }
    }

    /// <summary>
    /// While tracking, a depth trace is written, scope marks that still equal the current stack
    /// base are moved to the undo record's base, and the stack top raised by OnBlockStart is
    /// lowered.
    /// </summary>
    protected override void OnExit(DecompilerBase.UndoRecord a)
    {
        if (!this.IsTrackingEnabled())
        {
            return;
        }
        this.WriteDepthTrace(true);
        if (this.scopeStarts[this.level] == this.GetStackBase())
        {
            this.CloseScopes(a);
        }
        int num = this.GetStackTop();
        this.SetStackTop(num - 1);
    }

    /// <summary>
    /// A null node writes straight to slot b. Otherwise d selects the copy path, which stores
    /// without checking, and the default path compares first.
    /// </summary>
    internal void DispatchWrite(StreamNode a, int b, ComponentBase3 c, bool d)
    {
        if (a == null)
        {
            this.SetSlot(b, c, d);
            return;
        }
        if (d)
        {
            this.WriteCopiedValue(a, c);
            return;
        }
        this.WriteSingleValue(a, c);
    }

    /// <summary>
    /// Skips the write when the stream already matches b. Otherwise CommitStatement runs only when
    /// the nesting byte stored in the node differs from the current nesting, so one node is
    /// committed once per nesting level. The node then takes b and the current nesting, and is
    /// released.
    /// </summary>
    private void WriteSingleValue(StreamNode a, ComponentBase3 b)
    {
        a.IncrementUsage();
        if (a.GetStream().Matches(b, true))
        {
            this.WriteIokLineIfTracing(a, StringDecoder2.GetString(1579606537));
            this.Reporter.Release(a);
            return;
        }
        this.WriteIokLineIfTracing(a, StringDecoder2.GetString(1579606571));
        if (a.ReadByte() != this.GetNesting())
        {
            this.CommitStatement(a);
        }
        a.SetStream(b);
        a.WriteByte(this.GetNesting());
        this.WriteIokLineIfTracing(a, StringDecoder2.GetString(1579606584));
        this.Reporter.Release(a);
    }

    /// <summary>
    /// Stores b unconditionally and writes 1 as the node's nesting byte without calling
    /// CommitStatement.
    /// </summary>
    private void WriteCopiedValue(StreamNode a, ComponentBase3 b)
    {
        a.IncrementUsage();
        this.WriteIokLineIfTracing(a, StringDecoder2.GetString(1579606733));
        a.WriteByte(1);
        a.SetStream(b);
        this.WriteIokLineIfTracing(a, StringDecoder2.GetString(1579606584));
        this.Reporter.Release(a);
    }

    /// <summary>
    /// Walks levels downward from the current one while the level's scope mark equals the stack
    /// base, stopping before level 0, and moves each mark to the undo record's base. With scope
    /// tracing on, it also looks for the frame owning each level; if any has a source, a notice is
    /// printed and Success becomes Warning.
    /// </summary>
    private void CloseScopes(DecompilerBase.UndoRecord a)
    {
        List<DecodeFrame> list = this.GetFrameList();
        list.Reverse();
        int num = this.level;
        int num2 = list.Count - 1;
        bool flag = false;
        while (this.scopeStarts[num] == this.GetStackBase() && num > 0)
        {
            if (this.GetScopeTraceLevel() > 0)
            {
                // Walks back from the current frame past item frames, whose Kind is an action
                // code, and past blocks deeper than num, stopping at the frame whose number is num
                // or lower.
                while ((int)list[num2].Type == 0 || list[num2].Kind > num)
                {
                    num2--;
                }
                if (list[num2].Source != null)
                {
                    flag = true;
                }
            }
            this.scopeStarts[num] = a.StackBase;
            num--;
        }
        if (!flag)
        {
            return;
        }
        this.writer.WriteToken(StringDecoder2.GetString(1579606741)).WriteFlag(true).Write(StringDecoder2.GetString(1579606754)).WriteLine();
        if (this.GetScopeTraceLevel() > 1)
        {
            this.WriteLineBreaks();
        }
        if (this.State == ExecutionResult.Success)
        {
            this.State = ExecutionResult.Warning;
        }
    }

    /// <summary>
    /// Same walk as CloseScopes but over span marks. Each level whose recorded span index equals
    /// the current top index is set one lower, and the walk stops at the first level that differs;
    /// it relies on such a level existing below.
    /// </summary>
    private void CloseSpans()
    {
        List<DecodeFrame> list = this.GetFrameList();
        list.Reverse();
        int num = this.level;
        int num2 = list.Count - 1;
        bool flag = false;
        while (this.spanDepths[num] == this.GetTopSpanIndex())
        {
            if (this.GetScopeTraceLevel() > 0)
            {
                while ((int)list[num2].Type == 0 || list[num2].Kind > num)
                {
                    num2--;
                }
                if (list[num2].Source != null)
                {
                    flag = true;
                }
            }
            this.spanDepths[num] = this.GetTopSpanIndex() - 1;
            num--;
        }
        if (!flag)
        {
            return;
        }
        this.writer.WriteToken(StringDecoder2.GetString(1579606741)).WriteTokenKind(TokenKind3.Kind105, this.GetScopeKey(), null).WriteSize(this.GetScopeValue()).Write(StringDecoder2.GetString(1579606754)).WriteLine();
        if (this.GetScopeTraceLevel() > 1)
        {
            this.WriteLineBreaks();
        }
        if (this.State == ExecutionResult.Success)
        {
            this.State = ExecutionResult.Warning;
        }
    }

    /// <summary>
    /// Does nothing unless scope tracing is on and the current level's stack or span mark has
    /// moved. Stack top, nesting and opcode are saved, levels above the recorded base are popped
    /// and listed one per PopLevel(false) with nesting lowered each time, and then all three are
    /// restored before the spans are listed.
    /// </summary>
    internal void WriteScopes()
    {
        if (this.GetScopeTraceLevel() <= 0 || (this.scopeStarts[this.level] == this.GetStackBase() && this.spanDepths[this.level] == this.GetTopSpanIndex()))
        {
            return;
        }
        int num = this.GetStackTop();
        byte nesting = this.GetNesting();
        Opcode opcode = this.GetOpcode();
        this.SetStackTop(this.GetStackBase());
        while (this.scopeStarts[this.level] != this.GetStackTop())
        {
            byte current = this.GetNesting();
            this.SetNesting((byte)(current - 1));
            this.writer.WriteToken(StringDecoder2.GetString(1579606663)).WriteFlag(true).Write(StringDecoder2.GetString(1579606694));
            this.PopLevel(false);
        }
        this.SetStackTop(num);
        this.SetNesting(nesting);
        this.SetOpcode(opcode);
        SpanInfo3 element = this.currentSpan;
        List<SpanInfo3> list = this.ListScopes();
        list.Reverse();
        num = this.GetTopSpanIndex();
        while (this.spanDepths[this.level] != num)
        {
            this.writer.WriteToken(StringDecoder2.GetString(1579606663)).WriteTokenKind(TokenKind3.Kind105, element.GetStartIndex(), null);
            if (element.GetKind() == SizeClass.Large)
            {
                this.writer.WriteWord(StringDecoder2.GetString(1580880824));
            }
            this.writer.WriteSize(element.GetLength()).Write(StringDecoder2.GetString(1579606694));
            // Lists the current span first, then stacked spans from the top down, until num
            // reaches the recorded depth. Example: recorded depth 0 and two stacked spans (top
            // index 1): the current span is written, num becomes 0, and the loop stops.
            element = list[num--];
        }
        this.writer.WriteLine();
        if (this.GetScopeTraceLevel() > 1)
        {
            this.WriteLineBreaks();
        }
        if (this.State == ExecutionResult.Success)
        {
            this.State = ExecutionResult.Warning;
        }
    }

    internal List<int> GetSegment(int a)
    {
        List<int> result = this.segments[a];
        return result;
    }

    internal void SetSegment(int a, List<int> b)
    {
        ScriptDecompiler self = this;
        self.segments[a] = b;
    }

    /// <summary>
    /// The Id starts at -1 for frames without a source. Source frames get a line number instead:
    /// the innermost block shows CurrentLine with its position and flag, and an outer block shows
    /// the line saved when the next level was opened.
    /// </summary>
    private void DescribeSource(Record a)
    {
        a.SetId(-1);
        if (this.GetFrameSource() == null)
        {
            if (this.IsFrameEmpty())
            {
                this.writer.WriteToken((this.frameIndex == 0) ? StringDecoder2.GetString(1579609437) : StringDecoder2.GetString(1579609421)).WriteChar(' ');
                a.SetTag((this.frameIndex == 0) ? StringDecoder2.GetString(1579609437) : StringDecoder2.GetString(1579609431));
            }
            else
            {
                a.SetTag(StringDecoder2.GetString(1579609444));
                this.writer.WriteToken(StringDecoder2.GetString(1579609444));
                // State 17 is shown as '*'; any other state is shown as state minus 1, both in the
                // output and in the record tag.
                if (this.GetFrameState() == 17)
                {
                    this.writer.WriteChar('*');
                }
                else
                {
                    this.writer.WriteNumber(this.GetFrameState() - 1);
                }
                string tag = a.GetTag();
                string value;
                if (this.GetFrameState() != 17)
                {
                    value = (this.GetFrameState() - 1).ToString();
                }
                else
                {
                    value = StringDecoder2.GetString(1580707054);
                }
                a.SetTag(tag + value + StringDecoder2.GetString(1580706472));
                this.writer.WriteChar('>').WriteChar(' ');
            }
            return;
        }
        if (this.GetFrameNumber() != this.level)
        {
            this.writer.WriteToken(StringDecoder2.GetString(1581171733)).WriteNumber(this.savedLines[this.GetFrameNumber() + 1]).WriteChar(' ');
            a.SetId(this.savedLines[this.GetFrameNumber() + 1]);
            return;
        }
        this.writer.WriteToken(StringDecoder2.GetString(1581171733)).WriteNumber(this.CurrentLine).WriteChar(' ');
        a.SetId(this.CurrentLine);
        a.SetOffset(this.GetFrameLimit());
        a.SetLength(this.GetFrameFlag());
    }

    /// <summary>
    /// Maps the frame's action code to a label. Action3 uses two labels depending on whether the
    /// limit has reached the end of the offset list. Action5 has no label and prints its start
    /// position on a new line, and codes not listed use a default label.
    /// </summary>
    private void DescribeKind(Record a)
    {
        string text = null;
        switch (this.GetFrameKind())
        {
            case ActionCode.Action0:
                text = StringDecoder2.GetString(1579609467);
                break;
            case ActionCode.Action1:
            case ActionCode.Action2:
                text = StringDecoder2.GetString(1579609349);
                break;
            case ActionCode.Action3:
                text = ((this.GetFrameLimit() == this.GetFrameOffsets().Count) ? StringDecoder2.GetString(1579609401) : StringDecoder2.GetString(1579609367));
                break;
            case ActionCode.Action4:
                text = StringDecoder2.GetString(1579609542);
                break;
            case ActionCode.Action5:
                break;
            case ActionCode.Action6:
                text = StringDecoder2.GetString(1579609583);
                break;
            case ActionCode.Action7:
                text = StringDecoder2.GetString(1579609599);
                break;
            case ActionCode.Action8:
                text = StringDecoder2.GetString(1579609481);
                break;
            case ActionCode.Action9:
                text = StringDecoder2.GetString(1579609498);
                break;
            case ActionCode.Action10:
                text = StringDecoder2.GetString(1579609504);
                break;
            case ActionCode.Action11:
                text = StringDecoder2.GetString(1579609165);
                break;
            case ActionCode.Action12:
                text = StringDecoder2.GetString(1579609182);
                break;
            case ActionCode.Action13:
                text = StringDecoder2.GetString(1579609192);
                break;
            case ActionCode.Action14:
                text = StringDecoder2.GetString(1579609211);
                break;
            case ActionCode.Action15:
                text = StringDecoder2.GetString(1579609097);
                break;
            case ActionCode.Action16:
                text = StringDecoder2.GetString(1579609115);
                break;
            default:
                text = StringDecoder2.GetString(1580711568);
                break;
        }
        a.SetMode(this.GetFrameKind());
        if (this.GetFrameKind() == ActionCode.Action5)
        {
            this.writer.WriteLine().WriteStart(this.GetFrameStart());
            a.SetTag(this.writer.FormatStart(this.GetFrameStart()));
            return;
        }
        this.writer.WriteToken(text);
        a.SetTag(text.Trim());
    }

    /// <summary>
    /// Prints the current line up to the frame end. The end character itself is left out when it is
    /// the counter-slot-52 terminator, and the mark is placed before the character at the frame
    /// limit. Example: end 2 with the terminator at index 2 prints indexes 0 and 1; without the
    /// terminator it prints indexes 0 to 2. An empty line or a count of 0 prints nothing.
    /// </summary>
    private int WriteSourceLine()
    {
        this.writer.BeginRecord(out int num);
        int result;
        if (this.GetCurrentLineData().IsEmpty())
        {
            result = num;
        }
        else
        {
            int num2 = (this.GetCurrentLineData().CharAt(this.GetFrameEnd()) == this.GetCounterSlot52()) ? this.GetFrameEnd() : (this.GetFrameEnd() + 1);
            if (num2 <= 0)
            {
                result = num;
            }
            else
            {
                for (int i = 0; i <= num2 - 1; i++)
                {
                    if (i == this.GetFrameLimit())
                    {
                        this.writer.MarkPosition();
                    }
                    this.writer.Write(this.GetCurrentLineData().CharAt(i));
                }
                result = num;
            }
        }
        return result;
    }

    /// <summary>
    /// Prints the frame's offsets up to its limit, with 100000 passed as the writer's cap.
    /// </summary>
    private int WriteOffsets()
    {
        this.writer.BeginRecord(out int result);
        this.writer.WriteOffsets(this.GetFrameOffsets(), this.GetFrameLimit(), 100000);
        return result;
    }

    /// <summary>
    /// Prints the frame context from the current frame toward the root: the current frame, up to
    /// counter slot 58 further printed frames, one separator token, and finally the stop frame.
    /// currentFrame is temporarily pointed at each examined frame so the accessors read it, and is
    /// restored to the top frame at the end. Example with slot 58 = 1 and four frames: frames 3 and
    /// 2 print, frame 1 becomes the separator, and root frame 0 prints and ends the loop.
    /// </summary>
    internal void WriteLineBreaks()
    {
        int num = -1;
        List<DecodeFrame> list = this.GetFrameList();
        list.Reverse();
        this.frameIndex = this.GetFrameStackCount();
        bool flag = false;
        while (true)
        {
            this.currentFrame = list[this.frameIndex];
            // flag is false whenever this line runs because the loop breaks once it is true. It
            // marks the stop frame: a non-item frame that has a source in state 0, or the root.
            flag = !flag && (int)this.GetFrameType() != 0 && ((this.GetFrameSource() != null && this.GetFrameState() == 0) || this.frameIndex == 0);
            if (this.frameIndex == this.GetFrameStackCount() || flag || num < this.GetCounterSlot58())
            {
                // Fully read Action3 item frames below the top are skipped without printing or
                // counting toward the slot-58 limit.
                if (this.frameIndex == this.GetFrameStackCount() || (int)this.GetFrameType() != 0 || this.GetFrameKind() != ActionCode.Action3 || this.GetFrameLimit() < this.GetFrameEnd())
                {
                    this.writer.BeginEntry();
                    this.savedIndentation = this.Indentation;
                    Record a = new Record();
                    if (this.writer.GetRecorder() != null)
                    {
                        this.writer.GetRecorder().GetRecords().Add(a);
                    }
                    int num2;
                    if ((int)this.GetFrameType() != 0)
                    {
                        this.DescribeSource(a);
                        num2 = this.WriteSourceLine();
                    }
                    else
                    {
                        this.DescribeKind(a);
                        num2 = this.WriteOffsets();
                    }
                    this.Indentation = this.savedIndentation;
                    this.writer.EndRecord(num2, a);
                    num++;
                }
            }
            else if (num == this.GetCounterSlot58())
            {
                this.writer.WriteToken(StringDecoder2.GetString(1581071795));
                num++;
            }
            if (flag)
            {
                break;
            }
            this.frameIndex--;
        }
        this.currentFrame = list[list.Count - 1];
    }

    /// <summary>
    /// Pushes a clone of the current frame; the caller then reshapes currentFrame into the new top.
    /// The clone shares Source and Offsets with the frame it copies.
    /// </summary>
    internal void PushFrame()
    {
        if (this.GetFrameStackCount() > this.maxDepth)
        {
            this.maxDepth = this.GetFrameStackCount();
            if (this.GetFrameStackCount() == 5000)
            {
                this.WriteIndexedAssign(StringDecoder2.GetString(1579609128), 5000);
            }
        }
        this.frameStack.Push(this.currentFrame.Clone());
    }

    private void PopFrame()
    {
        this.currentFrame = this.frameStack.Pop();
    }

    internal void QueueListSpecial(List<int> a)
    {
        this.QueueItems(a, ActionCode.Action4);
    }

    internal void QueueIndex(int a)
    {
        this.QueueSingle(a, ActionCode.Action3);
    }

    internal void QueueSingle(int a, ActionCode b)
    {
        List<int> list = new List<int>();
        list.Add(a);
        this.QueueItems(list, b);
    }

    /// <summary>
    /// Pushes an item frame that reads list a from position 0. Action5 instead records the current
    /// segment count in Extra so Unwind can drop later segments. Codes above Action5 also print a
    /// queue trace when counter slot 31 is above 1.
    /// </summary>
    internal void QueueItems(List<int> a, ActionCode b)
    {
        this.PushFrame();
        this.SetFrameType(FrameType.Items);
        this.SetFrameOffsets(a);
        this.SetFrameKind(b);
        if ((int)b < 5)
        {
            this.SetFrameLimit(0);
        }
        else if (b == ActionCode.Action5)
        {
            this.SetFrameExtra(this.GetSegmentCount());
        }
        else
        {
            this.SetFrameLimit(0);
            if (this.GetCounterSlot31() <= 1)
            {
                return;
            }
            this.BeginIndent();
            this.writer.WriteToken(string.Empty);
            switch (b)
            {
                case ActionCode.Action14:
                    this.writer.WriteWord(StringDecoder2.GetString(1580375662));
                    break;
                case ActionCode.Action16:
                    this.writer.WriteWord(StringDecoder2.GetString(1580434468));
                    break;
                default:
                    // The token id is the action code minus 6, added to the first list id.
                    this.writer.WriteTokenKind(TokenKind3.Kind72, (int)b - 6 + this.GetListId01(), null);
                    break;
            }
            this.writer.Write(StringDecoder2.GetString(1580268348)).WriteOffsets(a);
            this.EndIndent(false);
        }
    }

    /// <summary>
    /// Pops the top frame after code-specific cleanup. Action5 removes segments added since it was
    /// queued. Action1 fails when the buffer limit is at or below 500000 and otherwise sets the
    /// limit to 0. After the pop, any pending structure count is reported.
    /// </summary>
    internal void Unwind()
    {
        if ((int)this.GetFrameKind() >= 3)
        {
            if (this.GetFrameKind() == ActionCode.Action5)
            {
                while (this.GetSegmentCount() > this.GetFrameExtra())
                {
                    this.segments.Remove(this.GetSegmentCount() - 1);
                }
            }
        }
        else if (this.GetFrameKind() == ActionCode.Action1)
        {
            if (this.lineState.Limit <= 500000)
            {
                this.FailWith(StringDecoder2.GetString(1579609137));
            }
            this.lineState.Limit = 0;
        }
        this.PopFrame();
        this.FlushPending();
    }

    /// <summary>
    /// Before pushing, every finished item frame on top (limit equal to end) is unwound, except
    /// Action2 frames; FlushStatement expects to find one of those fully read. The new frame holds
    /// just a, as an Action3 list at position 0.
    /// </summary>
    internal void PushValue(int a)
    {
        while ((int)this.GetFrameType() == 0 && this.GetFrameLimit() == this.GetFrameEnd() && this.GetFrameKind() != ActionCode.Action2)
        {
            this.Unwind();
        }
        List<int> list = new List<int>();
        list.Add(a);
        // Values below 512 lower the buffer limit and values from 512 to 767 raise it; 768 and
        // above leave it alone. Example: pushing 100 and then 600 leaves the limit unchanged.
        if (a < 768)
        {
            if (a < 512)
            {
                this.lineState.Limit--;
            }
            else
            {
                this.lineState.Limit++;
            }
        }
        this.PushFrame();
        this.SetFrameType(FrameType.Items);
        this.SetFrameOffsets(list);
        this.SetFrameKind(ActionCode.Action3);
        this.SetFrameLimit(0);
    }

    /// <summary>
    /// enabled is cleared around PushValue so the unwinding it does cannot print a structure report
    /// before the statement itself is finished.
    /// </summary>
    internal void PushValueLine(int a)
    {
        this.enabled = false;
        this.PushValue(a);
        this.enabled = true;
        this.FinishStatement();
    }

    internal void PushValueSpecial(int a)
    {
        this.enabled = false;
        this.PushValue(a);
        this.SetFrameKind(ActionCode.Action4);
        this.enabled = true;
        this.FinishStatement();
    }

    /// <summary>
    /// Opens the next level, aborting through WriteIndexedAssign when 10 levels are already open.
    /// The new block frame stores the level as its frame number, an empty line and no source, and
    /// the current line is saved for CloseFrame to restore. While tracking, the level's stack base
    /// and span index are recorded for the scope checks.
    /// </summary>
    internal void OpenBlock()
    {
        if (this.level == 10)
        {
            this.WriteIndexedAssign(StringDecoder2.GetString(1579609342), 10);
        }
        this.level++;
        this.PushFrame();
        this.SetFrameNumber(this.level);
        if (this.IsTrackingEnabled())
        {
            this.frameFlags[this.GetFrameNumber()] = false;
            this.scopeStarts[this.GetFrameNumber()] = this.GetStackBase();
            this.spanDepths[this.GetFrameNumber()] = this.GetTopSpanIndex();
        }
        this.savedLines[this.GetFrameNumber()] = this.CurrentLine;
        this.lineData[this.GetFrameNumber()] = ByteString.Empty;
        this.SetFrameType(FrameType.Block);
        this.SetFrameSource(null);
        this.SetFrameState(0);
    }

    /// <summary>
    /// Reverses OpenBlock: CurrentLine goes back to its saved value, split frames drop their queue,
    /// and a frame with a source adds the reader's stream length to bytesRead when the stream can
    /// seek and read. When the length cannot be read and the license type is Strict, it throws
    /// InvalidOperationException instead.
    /// </summary>
    internal void CloseFrame()
    {
        this.CurrentLine = this.savedLines[this.GetFrameNumber()];
        if (this.GetFrameState() == 18 || this.GetFrameState() == 19)
        {
            this.PopSplit();
        }
        else if (this.GetFrameSource() != null)
        {
            Stream baseStream = this.GetCurrentReader().BaseStream;
            if (baseStream != null && baseStream.CanSeek && baseStream.CanRead)
            {
                this.AddBytes(baseStream.Length);
            }
            else if (LicenseManager.GetLicenseType() == LicenseType.Strict)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1579609222));
            }
            // A StreamTextProvider reader is closed only when more than one frame is stacked; any
            // other source's reader is always closed.
            if (!(this.GetFrameSource() is StreamTextProvider) || this.frameStack.Count > 1)
            {
                this.writer.CloseReader(this.GetCurrentReader());
            }
        }
        this.PopFrame();
        this.level--;
    }

    /// <summary>
    /// Closes finished interactive blocks: non-item, empty frames whose limit has passed their end,
    /// as long as a frame is stacked below.
    /// </summary>
    internal void WriteStatementLoop()
    {
        while ((int)this.GetFrameType() != 0 && this.IsFrameEmpty() && this.GetFrameStackCount() > 0 && this.GetFrameLimit() > this.GetFrameEnd())
        {
            this.CloseFrame();
        }
        this.writer.WriteLine();
    }

    internal void ResetState()
    {
        this.frameStack.Clear();
        this.maxDepth = 0;
        this.level = 0;
        this.PendingIndent = 0;
        this.resetCounter = 0;
        if (this.IsTrackingEnabled())
        {
            this.scopeStarts[0] = 0;
            this.spanDepths[0] = -1;
        }
        this.segments.Clear();
        this.currentFrame.Type = FrameType.Root;
        this.SetFrameNumber(0);
        this.CurrentLine = 0;
        this.lineState.Limit = 1000000;
    }

    /// <summary>
    /// The character code becomes the span's start index and CurrentLine its line.
    /// </summary>
    internal void PushScope(char a)
    {
        this.spanStack.Push(this.currentSpan);
        this.currentSpan = new SpanInfo3((int)a, this.CurrentLine);
    }

    /// <summary>
    /// While tracking, spans opened since the current block began are reported by CloseSpans before
    /// the pop. Popping with an empty stack throws.
    /// </summary>
    internal void PopScope()
    {
        if (this.IsTrackingEnabled() && this.spanDepths[this.level] == this.GetTopSpanIndex())
        {
            this.CloseSpans();
        }
        this.currentSpan = this.spanStack.Pop();
    }

    /// <summary>
    /// Reports the failed path and asks for a replacement. When the phase value is below 2 it fails
    /// through FailWith instead, so the open-file loops in WriteHeaderBlock and OpenStream end
    /// either with a usable path or an abort. The reply is trimmed of leading spaces and taken
    /// character by character while AppendPathChar accepts them.
    /// </summary>
    internal FilePath ResolvePath(FilePath a, string b, string c)
    {
        if (b == StringDecoder2.GetString(1579609917))
        {
            this.BeginStatement(StringDecoder2.GetString(1579610059));
        }
        else
        {
            this.BeginStatement(StringDecoder2.GetString(1579610093));
        }
        this.writer.WritePath(a).Write(StringDecoder2.GetString(1580205516));
        if (c == StringDecoder2.GetString(1580285925))
        {
            this.WriteLineBreaks();
        }
        this.writer.WriteToken(StringDecoder2.GetString(1579610099)).Write(b);
        if ((int)this.Phase < 2)
        {
            this.FailWith(StringDecoder2.GetString(1579610004));
        }
        ByteString line = this.writer.Prompt(StringDecoder2.GetString(1580445852));
        StringBuilder stringBuilder = new StringBuilder();
        this.writer.ResetInput();
        int i = 0;
        while (i < line.GetLength() && line.CharAt(i) == ' ')
        {
            i++;
        }
        while (i != line.GetLength() && this.writer.AppendPathChar(line.CharAt(i), stringBuilder))
        {
            i++;
        }
        FilePath path = this.writer.ToPath(stringBuilder);
        // A reply without an extension gets c. Example: a reply of name with c equal to ".x"
        // becomes name.x in the reply's directory.
        if (path.Extension() == string.Empty)
        {
            path = new FilePath(path.Directory() + Path.GetFileNameWithoutExtension(path.FileNameOnly()) + c, true);
        }
        return this.writer.NormalizePath(path);
    }

    /// <summary>
    /// Below context 2 no file is written; context 1 only raises Indentation by 2. Otherwise it
    /// opens the output file, re-prompting until TryOpenOutput succeeds, then writes the header,
    /// file name, a local-time stamp, an optional tracking marker and the root line, and leaves
    /// Indentation 2 above its value on entry.
    /// </summary>
    internal void WriteHeaderBlock()
    {
        if ((int)this.GetContext() < 2)
        {
            if ((int)this.GetContext() >= 1)
            {
                this.Indentation += 2;
            }
            return;
        }
        OutputMode saved = this.Indentation;
        if (string.IsNullOrEmpty(this.writer.GetFileName()))
        {
            this.writer.SetFileName(StringDecoder2.GetString(1579609667));
        }
        this.outputPath = this.writer.ChangeExtension(new FileInfo(this.writer.GetFileName()), StringDecoder2.GetString(1580277917));
        while (!this.writer.TryOpenOutput(this.resourceSource, this.outputPath))
        {
            this.Indentation = OutputMode.Normal;
            this.outputPath = this.ResolvePath(this.outputPath, StringDecoder2.GetString(1579609686), StringDecoder2.GetString(1580277917));
        }
        this.Indentation = OutputMode.Indented;
        this.writer.SetHeaderWritten(true);
        this.writer.WriteHeaderText(this.headerText);
        this.writer.WriteName(this.GetFileName()).Write(StringDecoder2.GetString(1580665401));
        // Uses the clock at call time, not GetTimestamp.
        this.writer.Write(DateTime.Now.ToString(StringDecoder2.GetString(1579609723)));
        if (this.IsTrackingEnabled())
        {
            this.writer.WriteToken(StringDecoder2.GetString(1579592213));
        }
        this.writer.WriteToken(StringDecoder2.GetString(1580264560));
        List<DecodeFrame> list = this.GetFrameList();
        DecodeFrame first = list[list.Count - 1];
        ByteString line = this.GetLineZero();
        if (first.GetEnd() < line.GetLength())
        {
            int num = first.GetEnd();
            // The terminator test and the length check both use the root frame's end.
            if (line.CharAt(first.GetEnd()) == this.GetCounterSlot52())
            {
                num--;
            }
            for (int i = 0; i <= num; i++)
            {
                this.writer.Write(line.CharAt(i));
            }
        }
        this.writer.WriteLine();
        this.Indentation = saved + 2;
    }

    /// <summary>
    /// Saves a clone of the buffer state. Because the clone shares the Extra list, the live state
    /// gets a new Extra list here; PopBuffer clears only that new list before restoring the saved
    /// state.
    /// </summary>
    internal void PushBuffer()
    {
        this.lineStateStack.Push(this.lineState.Clone());
        this.lineState.Extra = new List<ResourceBase2>();
    }

    internal void PopBuffer()
    {
        this.lineState.Extra.Clear();
        this.lineState = this.lineStateStack.Pop();
    }

    /// <summary>
    /// Walks down from the current frame past fully read non-Action2 item frames. The frame reached
    /// must be a fully read Action2 item frame; otherwise the statement fails through FailWith.
    /// </summary>
    internal void FlushStatement()
    {
        List<DecodeFrame> list = this.GetFrameList();
        list.Reverse();
        this.frameIndex = this.GetFrameStackCount();
        while (list[this.frameIndex].GetKind() != ActionCode.Action2 && list[this.frameIndex].Index == list[this.frameIndex].GetEnd() && list[this.frameIndex].Type == FrameType.Items)
        {
            this.frameIndex--;
        }
        if (list[this.frameIndex].GetKind() != ActionCode.Action2 || list[this.frameIndex].Index < list[this.frameIndex].GetEnd() || (int)list[this.frameIndex].Type != 0)
        {
            this.FailWith(StringDecoder2.GetString(1579609137));
        }
    }

    /// <summary>
    /// When list slot 09 exists, the statement echoes that list's offsets. Otherwise the long
    /// explanation is printed once while the phase value is below 3, and later calls print only a
    /// one-line message.
    /// </summary>
    internal void WriteRaw(string a)
    {
        this.BeginStatement(string.Empty).WriteName(a);
        if (this.GetListSlot09() != null)
        {
            this.useRawPending = true;
            this.FinishStatement();
            this.useRawPending = false;
            return;
        }
        if (this.syntaxReported)
        {
            this.AddLine(StringDecoder2.GetString(1579609600), true);
            this.FinishStatement();
            this.useRawPending = false;
            return;
        }
        if ((int)this.Phase < 3)
        {
            this.syntaxReported = true;
        }
        this.AddLine(StringDecoder2.GetString(1579609662), true).AddLine(StringDecoder2.GetString(1579609825), false).AddLine(StringDecoder2.GetString(1579609747), false).AddLine(StringDecoder2.GetString(1579608406), false);
        this.FinishStatement();
        this.useRawPending = false;
    }

    private void WritePendingOffsets()
    {
        this.writer.WriteOffsets(this.GetListSlot09());
    }

    /// <summary>
    /// Returns false and prints a notice when no span is stacked. Otherwise it numbers entries from
    /// the stack count down, printing the current span and then the stacked ones from the top. The
    /// bottom span, the one current before the first PushScope, is loaded on the last pass but not
    /// printed.
    /// </summary>
    internal bool WriteScopeList()
    {
        this.BeginIndent();
        this.writer.WriteToken(string.Empty).WriteLine();
        List<SpanInfo3> list = this.ListScopes();
        int i = list.Count;
        if (i == 0)
        {
            this.writer.WriteToken(StringDecoder2.GetString(1579608326)).Write(StringDecoder2.GetString(1579608347));
            return false;
        }
        int num = this.GetScopeKey();
        int num2 = this.GetScopeValue();
        SizeClass kind = this.GetScopeItem();
        int num3 = 0;
        while (num3 < list.Count)
        {
            this.writer.WriteToken(StringDecoder2.GetString(1579608382)).WriteNumber(i--).Write(StringDecoder2.GetString(1580445852)).WriteTokenKind(TokenKind3.Kind105, num, null);
            if (kind == SizeClass.Large)
            {
                this.writer.WriteWord(StringDecoder2.GetString(1580880824));
            }
            this.writer.WriteSize(num2);
            num = list[num3].GetStartIndex();
            num2 = list[num3].GetLength();
            kind = list[num3].GetKind();
            num3++;
        }
        return true;
    }

    /// <summary>
    /// Lists the open nesting levels one parenthesized entry at a time until the opcode reaches
    /// Opcode.End. Each entry ends with PopLevel(true). Stack top, nesting and opcode are saved
    /// before and restored after, so the caller's state is unchanged. mode switches between the Op6
    /// forms, and Op7 sets it to -1.
    /// </summary>
    internal void WriteSwitch(List<StateNode3> a, int b, int c)
    {
        int num = a.Count - 1;
        int top = this.GetStackTop();
        byte nesting = this.GetNesting();
        Opcode opcode = this.GetOpcode();
        this.SetStackTop(this.GetStackBase());
        byte current = this.GetNesting();
        this.SetNesting((byte)(current - 1));
        int mode = 1;
        this.writer.WriteToken(string.Empty).WriteLine();
        for (; ; )
        {
            int stage = 0;
            this.writer.WriteToken(StringDecoder2.GetString(1579608326)).WriteFlag(true);
            if (this.GetOpcode() == Opcode.End)
            {
                break;
            }
            int num2 = 0;
            // Walks a backward from the end, skipping entries whose Depth is 102. At index 0, num2
            // is forced to 1 so the loop ends and num stays 0.
            do
            {
                if (num < a.Count)
                {
                    num2 = a[num].Depth;
                }
                if (num > 0)
                {
                    num--;
                }
                else
                {
                    num2 = 1;
                }
            }
            while (num2 == 102);
            this.writer.Write(StringDecoder2.GetString(1580210666));
            string text = null;
            switch (this.GetOpcode())
            {
                case Opcode.Op1:
                    num++;
                    stage = 2;
                    break;
                case Opcode.Op2:
                case Opcode.Op3:
                    text = StringDecoder2.GetString(1579594879);
                    break;
                case Opcode.Op4:
                    text = StringDecoder2.GetString(1579635980);
                    break;
                case Opcode.Op5:
                    text = StringDecoder2.GetString(1579594864);
                    break;
                // Op6 alternates. From a nonzero mode it writes one of two forms, moves num back
                // by mode when num allows it, and sets mode to 0. The next Op6 then writes a label
                // chosen by num2 == -1 and sets mode back to 1.
                case Opcode.Op6:
                    if (mode == 0)
                    {
                        text = num2 == -1 ? StringDecoder2.GetString(1579595483) : StringDecoder2.GetString(1580369309);
                        mode = 1;
                        stage = 1;
                    }
                    else
                    {
                        this.writer.Write(mode == 1 ? StringDecoder2.GetString(1579608521) : StringDecoder2.GetString(1580671752));
                        if (num >= mode)
                        {
                            num -= mode;
                        }
                        mode = 0;
                        stage = 3;
                    }
                    break;
                case Opcode.Op7:
                    num++;
                    mode = -1;
                    this.BeginStatement(StringDecoder2.GetString(1579594059));
                    stage = 2;
                    break;
                case Opcode.Op8:
                    this.writer.Write(StringDecoder2.GetString(1580592964));
                    stage = 3;
                    break;
                case Opcode.Op9:
                    stage = 2;
                    break;
                case Opcode.Op10:
                case Opcode.Op13:
                    this.writer.WriteWord((this.GetOpcode() == Opcode.Op10) ? StringDecoder2.GetString(1579635244) : StringDecoder2.GetString(1579595448));
                    for (int i = 1; i <= 3; i++)
                    {
                        if (i <= this.StackValue(-2))
                        {
                            this.writer.Write(StringDecoder2.GetString(1581224346));
                        }
                    }
                    stage = 2;
                    break;
                case Opcode.Op11:
                    {
                        int num4 = this.StackValue(-2);
                        this.writer.WriteWord((num4 == 255) ? StringDecoder2.GetString(1579593804) : StringDecoder2.GetString(1579633457));
                        if (num4 != 255)
                        {
                            this.writer.WriteNumber(num4);
                        }
                        stage = 2;
                        break;
                    }
                case Opcode.Op12:
                    text = StringDecoder2.GetString(1579633478);
                    stage = 1;
                    break;
                case Opcode.Op14:
                    num++;
                    this.writer.WriteWord(StringDecoder2.GetString(1579595305));
                    stage = 3;
                    break;
                case Opcode.Op15:
                    if (num2 == 203)
                    {
                        this.writer.WriteChar('$');
                    }
                    else if (a[num].Depth == 203)
                    {
                        this.writer.WriteTokenKind(TokenKind3.Kind48, this.StackValue(-2), null);
                        stage = 3;
                        break;
                    }
                    this.writer.WriteChar('$');
                    stage = 3;
                    break;
                case Opcode.Op16:
                    this.writer.WriteWord(StringDecoder2.GetString(1580691475));
                    stage = 3;
                    break;
            }
            // stage decides the tail. At 0 the value at StackValue(-4) is written first; at 0 or 1
            // the text and an optional offset follow; at 0, 1 or 2 a '{' is added; and every entry
            // ends with ')'.
            if (stage == 0)
            {
                int num5 = this.StackValue(-4);
                if (num5 != 0)
                {
                    // Values below 2^30 print as a signed offset. Values from 2^30 up to b print
                    // as a number relative to 2^30, with an extra word and 32768 subtracted at
                    // 2^30 + 32768 and above; values from b up print relative to c - 100. Example:
                    // 1073774600 gets the word, drops to 1073741832, and prints 8.
                    if (num5 < 1073741824)
                    {
                        this.writer.WriteTokenKind((Math.Abs(a[num].Depth) == 1) ? TokenKind3.Kind21 : TokenKind3.Kind22, (num5 > 0) ? 0 : 1, null);
                        this.writer.WriteOffset(Math.Abs(num5));
                    }
                    else if (num5 < b)
                    {
                        if (num5 >= 1073774592)
                        {
                            this.writer.WriteWord(StringDecoder2.GetString(1580225143));
                            num5 -= 32768;
                        }
                        this.writer.WriteWord(StringDecoder2.GetString(1579594006)).WriteNumber(num5 - 1073741824).WriteChar('=');
                    }
                    else
                    {
                        this.writer.WriteTokenKind(TokenKind3.Kind31, num5 - (c - 100), null);
                    }
                }
            }
            if (stage <= 1)
            {
                this.writer.WriteWord(text);
                int num6 = this.StackValue(-2);
                if (num6 != 0)
                {
                    this.writer.WriteChar(' ').Write((this.StackValue(-3) == 0) ? StringDecoder2.GetString(1580630917) : StringDecoder2.GetString(1579608539)).WriteOffset(num6).Write(StringDecoder2.GetString(1580709982));
                }
            }
            if (stage <= 2)
            {
                this.writer.WriteChar('{');
            }
            this.writer.WriteChar(')');
            this.PopLevel(true);
        }
        this.SetStackTop(top);
        this.SetNesting(nesting);
        this.SetOpcode(opcode);
    }

    /// <summary>
    /// Opens the secondary output beside the current file, prompting for a new name until the
    /// resource source returns a stream. The returned stream comes from that source's entry.
    /// </summary>
    internal Stream OpenStream()
    {
        FilePath path = this.writer.ChangeExtension(new FileInfo(this.writer.GetFileName()), StringDecoder2.GetString(1579608558));
        StreamEntry entry = this.resourceSource.OpenOutputFile(path.FileNameOnly());
        while (entry.GetStream() == null)
        {
            path = this.ResolvePath(path, StringDecoder2.GetString(1579608547), StringDecoder2.GetString(1579608558));
            entry = this.resourceSource.OpenOutputFile(path.FileNameOnly());
        }
        this.writer.WriteToken(StringDecoder2.GetString(1579608456)).WriteName(path.FileNameOnly()).WriteToken(string.Empty).WriteName(this.GetFileName());
        return entry.GetStream();
    }

    /// <summary>
    /// Writes the components as runs: a count of literal items, those items, then how many
    /// following items match the last literal. Example from start 0 with A B B B C: 2, then A and
    /// B, then 2 repeats; next 1, then C, then 0 repeats.
    /// </summary>
    internal void WriteRanges(BinaryRecordWriter a)
    {
        int i = this.GetDataStart();
        int num;
        int end;
        do
        {
            bool found = false;
            num = i;
            while (num < this.GetComponentCount() - 1)
            {
                if (this.ComponentAt(num).Matches(this.ComponentAt(num + 1), true))
                {
                    found = true;
                    break;
                }
                num++;
            }
            if (found)
            {
                num++;
                end = num;
                while (num < this.GetComponentCount() - 1)
                {
                    if (!this.ComponentAt(num).Matches(this.ComponentAt(num + 1), true))
                    {
                        break;
                    }
                    num++;
                }
            }
            else
            {
                end = this.GetComponentCount();
            }
            for (a.WriteInt32(end - i); i < end; i++)
            {
                a.WriteSubtable(this.ComponentAt(i));
            }
            i = num + 1;
            a.WriteInt32(i - end);
        }
        while (i < this.GetComponentCount());
        // Continues the same run layout for indexes up to GetEntryCount(), using EntryAt keys to
        // find repeats while writing ComponentAt items. Then the header and string table follow,
        // and the record, byte and string counts are printed.
        do
        {
            bool found = false;
            num = i;
            while (num < this.GetEntryCount())
            {
                if (this.EntryAt(num).GetKey() == this.EntryAt(num + 1).GetKey())
                {
                    found = true;
                    break;
                }
                num++;
            }
            if (found)
            {
                num++;
                end = num;
                while (num < this.GetEntryCount())
                {
                    if (this.EntryAt(num).GetKey() != this.EntryAt(num + 1).GetKey())
                    {
                        break;
                    }
                    num++;
                }
            }
            else
            {
                end = this.GetEntryCount() + 1;
            }
            for (a.WriteInt32(end - i); i < end; i++)
            {
                a.WriteSubtable(this.ComponentAt(i));
            }
            i = num + 1;
            a.WriteInt32(i - end);
        }
        while (i <= this.GetEntryCount());
        this.WriteHeaderRecord(a);
        this.WriteStringTable(a);
        this.writer.WriteLine().WriteNumber(a.GetRecordCount()).Write(StringDecoder2.GetString(1579608491)).WriteChar('&').WriteNumber(a.GetByteCount());
        this.writer.WriteLine().WriteNumber(this.GetStringsAdded()).Write(StringDecoder2.GetString(1579608149));
    }

    /// <summary>
    /// Reads the layout back. Each literal count must be at least 1 and each repeat count at least
    /// 0, and neither may pass GetEntryCount() + 1; otherwise CorruptDataException is thrown.
    /// Literal items go through ReadCommand, and each repeat copies the component just before the
    /// run.
    /// </summary>
    internal void WriteRangesAlt(ResourceReader2 a)
    {
        int i = this.GetDataStart();
        bool flag;
        do
        {
            int num = a.ReadInt32();
            if (num < 1 || i + num > this.GetEntryCount() + 1)
            {
                throw new CorruptDataException();
            }
            for (int j = i; j <= i + num - 1; j++)
            {
                a.ReadCommand(j, this);
            }
            i += num;
            num = a.ReadInt32();
            if (num < 0 || i + num > this.GetEntryCount() + 1)
            {
                throw new CorruptDataException();
            }
            for (int k = i; k <= i + num - 1; k++)
            {
                this.ComponentAt(k, this.ComponentAt(i - 1));
            }
            i += num;
            flag = (i <= this.GetEntryCount());
        }
        while (flag);
        this.ReadHeader(a);
        this.ReadStringTable(a);
    }

    /// <summary>
    /// Drains all frames: item frames are unwound and blocks are closed. With b set it stops there.
    /// Otherwise it writes pending split closings, reports unclosed nesting, and lists that nesting
    /// through WriteSwitch when tracking; a must then be an ExpressionParser4, because it is cast
    /// directly.
    /// </summary>
    internal void FinishAll(PreprocessorBase a, bool b)
    {
        this.FinishData();
        while (this.GetFrameStackCount() > 0)
        {
            if (this.GetFrameType() == FrameType.Items)
            {
                this.Unwind();
            }
            else
            {
                this.CloseFrame();
            }
        }
        if (b)
        {
            return;
        }
        while (this.PendingIndent > 0)
        {
            this.writer.Write(StringDecoder2.GetString(1580335178));
            this.PendingIndent--;
        }
        if (this.GetNesting() > 1)
        {
            this.writer.WriteToken(StringDecoder2.GetString(1580704169)).WriteWord(StringDecoder2.GetString(1579608176)).Write(StringDecoder2.GetString(1579608092)).WriteNumber(this.GetNesting() - 1).WriteChar(')');
            if (this.IsTrackingEnabled())
            {
                ExpressionParser4 parser = (ExpressionParser4)(object)a;
                this.WriteSwitch(parser.GetAllFrames(), parser.GetFirstCodeKind(), parser.GetSecondCodeKind());
            }
        }
        // Every span still open is reported and popped, which may also trigger CloseSpans while
        // tracking.
        while (this.PeekScope() != null)
        {
            this.writer.WriteToken(StringDecoder2.GetString(1580704169)).WriteWord(StringDecoder2.GetString(1579608125)).Write(StringDecoder2.GetString(1579608270)).WriteTokenKind(TokenKind3.Kind105, this.GetScopeKey(), null);
            if (this.currentSpan.GetLength() != 0)
            {
                this.writer.Write(StringDecoder2.GetString(1579608258)).WriteNumber(this.GetScopeValue());
            }
            this.writer.Write(StringDecoder2.GetString(1579608274));
            this.PopScope();
        }
        // The closing note is written only when State is not Success, either State is Warning or
        // the phase value is below 3, and Indentation is Full; Indentation is switched to Normal
        // only for that write.
        if (this.State == ExecutionResult.Success)
        {
            return;
        }
        if (this.State != ExecutionResult.Warning && (int)this.Phase >= 3)
        {
            return;
        }
        if (this.Indentation != OutputMode.Full)
        {
            return;
        }
        this.Indentation = OutputMode.Normal;
        this.writer.Write(StringDecoder2.GetString(1579608315));
        this.Indentation = OutputMode.Full;
    }

    internal void PushSplit(string a, int b)
    {
        Queue<string> queue = new Queue<string>();
        string[] array = a.Split((char)this.GetCounterSlot53(), StringSplitOptions.None);
        foreach (string item in array)
        {
            queue.Enqueue(item);
        }
        this.splitQueues.Push(queue);
        this.OpenBlock();
        this.CurrentLine = 0;
        this.SetFrameEnd(0);
        this.SetFrameLimit(this.GetFrameEnd() + 1);
        this.SetFrameState((b > 0) ? 19 : 18);
        if (b > 0)
        {
            this.writer.WritePadded(string.Empty, 3);
            this.writer.Write(StringDecoder2.GetString(1579608252));
            this.PendingIndent++;
        }
        this.SetFrameSource(new FileSource());
    }

    /// <summary>
    /// Reads from the top queue only and never pops it. An exhausted queue returns false while the
    /// block stays open until CloseFrame.
    /// </summary>
    internal bool TryDequeue()
    {
        bool result;
        if (this.splitQueues.Count == 0)
        {
            result = false;
        }
        else
        {
            Queue<string> queue = this.splitQueues.Peek();
            if (queue.Count == 0)
            {
                result = false;
            }
            else
            {
                this.SetCurrentLineData(new ByteString(queue.Dequeue()));
                result = true;
            }
        }
        return result;
    }

    private void PopSplit()
    {
        this.splitQueues.Pop();
    }

    /// <summary>
    /// Counts bytes only while the current frame is enabled.
    /// </summary>
    internal void AddBytes(long a)
    {
        if (this.IsFrameEnabled())
        {
            this.bytesRead += a;
        }
    }

    /// <summary>
    /// One entry of the decoding stack. Item frames (type 0) read an offset list and keep an action
    /// code in Kind, while block frames read a text line and keep their level in Kind. Clone copies
    /// fields one by one.
    /// </summary>
    internal sealed class DecodeFrame
    {
        internal int Mode;

        /// <summary>
        /// Used only by non-item frames; for type 0 GetEnd ignores it.
        /// </summary>
        private int end;

        /// <summary>
        /// Holds either an ActionCode set through SetKind or a frame number, depending on the frame
        /// type.
        /// </summary>
        internal int Kind;

        internal int Index;

        internal int State;

        internal TextPair3 Source;

        internal List<int> Offsets;

        internal int Start;

        internal int Extra;

        private bool enabled = true;

        internal FrameType Type = FrameType.Root;

        internal int GetEnd()
        {
            int result = ((int)this.Type == 0) ? this.Offsets.Count : this.end;
            return result;
        }

        internal void SetEnd(int a)
        {
            this.end = a;
        }

        internal ActionCode GetKind()
        {
            ActionCode result = (ActionCode)this.Kind;
            return result;
        }

        internal void SetKind(ActionCode a)
        {
            this.Kind = (int)a;
        }

        internal bool IsEnabled()
        {
            bool result = this.enabled;
            return result;
        }

        internal void SetEnabled(bool a)
        {
            this.enabled = a;
        }

        /// <summary>
        /// A shallow copy: Source and Offsets stay shared, so inserting into the clone's offsets
        /// changes the original's list too. end is copied through GetEnd, so a type-0 clone stores
        /// the offset count as its end.
        /// </summary>
        internal DecodeFrame Clone()
        {
            DecodeFrame copy = new DecodeFrame();
            copy.Mode = this.Mode;
            copy.Type = this.Type;
            copy.Kind = this.Kind;
            copy.Index = this.Index;
            copy.SetEnd(this.GetEnd());
            copy.State = this.State;
            copy.Source = this.Source;
            copy.Offsets = this.Offsets;
            copy.SetKind(this.GetKind());
            copy.Start = this.Start;
            copy.Extra = this.Extra;
            copy.enabled = this.enabled;
            return copy;
        }
    }

    /// <summary>
    /// Buffer counters saved and restored as a unit by PushBuffer and PopBuffer.
    /// </summary>
    internal sealed class LineState
    {
        internal List<ResourceBase2> Items;

        internal int ItemA;

        internal int ItemB;

        internal int ItemC;

        /// <summary>
        /// Starts at 1,000,000, the same value ResetState restores. PushValue moves it by one per
        /// value, the digit commands raise it temporarily, and an Action1 unwind needs it above
        /// 500000.
        /// </summary>
        internal int Limit;

        internal List<ResourceBase2> Extra;

        internal LineState()
        {
            this.Limit = 1000000;
        }

        internal List<ResourceBase2> GetItems()
        {
            List<ResourceBase2> result = this.Items;
            return result;
        }

        internal void SetItems(List<ResourceBase2> a)
        {
            this.Items = a;
        }

        /// <summary>
        /// Shares the Items and Extra lists rather than copying them; PushBuffer relies on this by
        /// giving the live state a new Extra list after cloning.
        /// </summary>
        internal LineState Clone()
        {
            LineState copy = new LineState();
            copy.SetItems(this.GetItems());
            copy.ItemA = this.ItemA;
            copy.ItemB = this.ItemB;
            copy.ItemC = this.ItemC;
            copy.Limit = this.Limit;
            copy.Extra = this.Extra;
            return copy;
        }
    }
}
