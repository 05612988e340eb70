/*
 * Drives diagnostic and trace output for an execution state. It keeps a stack of LineState records
 * for nested input nodes and token or item frames, and prints them as context whenever a message
 * is emitted. Messages are built with BeginMessage and AddMessage. EmitStatement then prints the
 * context through EmitOutput and either runs the interactive prompt loop or counts the error,
 * throwing lzq on the hundredth. The current LineState is held outside lineStack: push methods
 * save a clone, then the accessors edit currentLine in place, and EmitOutput briefly points
 * currentLine at each stacked entry so the same accessors describe it. Per-node data lives in
 * dictionaries keyed by the node depth stored in the line's code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
internal sealed class Emitter3 : ExecutionState
{
    /// <summary>
    /// Per-scope counters and item lists. PushScope saves a Clone and PopScope restores it, so
    /// scalar fields changed inside a scope revert on pop, while lists reached through shared
    /// references do not.
    /// </summary>
    internal sealed class ScopeState
    {
        internal List<Node2> sourceItems;

        internal int itemIndex;

        internal int itemCount;

        internal int itemStep;

        /// <summary>
        /// Starts at 1000000. EmitLiteral lowers it for tokens below 512 and raises it for tokens
        /// 512 to 767, and CloseFrame checks it when an action 1 frame closes.
        /// </summary>
        internal int budget;

        internal List<Node2> pendingItems;

        internal ScopeState()
        {
            budget = 1000000;
        }

        internal List<Node2> GetSourceItems()
        {
            return sourceItems;
        }

        internal void SetSourceItems(List<Node2> items)
        {
            sourceItems = items;
        }

        /// <summary>
        /// Shallow copy: sourceItems and pendingItems are the same list objects as in the original,
        /// which is why PushScope gives the live scope a fresh pendingItems list right after
        /// cloning.
        /// </summary>
        internal ScopeState Clone()
        {
            ScopeState copy = new ScopeState();
            copy.SetSourceItems(GetSourceItems());
            copy.itemIndex = itemIndex;
            copy.itemCount = itemCount;
            copy.itemStep = itemStep;
            copy.budget = budget;
            copy.pendingItems = pendingItems;
            return copy;
        }
    }

    /// <summary>
    /// One entry of the context stack. Kind 0 marks an item frame whose content is the items list;
    /// any other kind marks an input node whose text sits in the tokens dictionary under the node's
    /// code.
    /// </summary>
    internal sealed class LineState
    {
        internal int startOffset;

        private int length;

        private bool enabled = true;

        /// <summary>
        /// ResetState puts back this same initial value; the methods of this class only test the
        /// kind for zero versus nonzero.
        /// </summary>
        internal ScanFlags kind = (ScanFlags)33;

        /// <summary>
        /// Holds the node depth for input nodes (set by PushNode) and the Action2 value for item
        /// frames (set by PushRange and read back through GetCode).
        /// </summary>
        internal int code;

        /// <summary>
        /// Cursor within the line or item list. It is compared with the length to tell whether a
        /// frame is finished, and WriteTokenLine and WriteItemLine use it as the wrap point.
        /// </summary>
        internal int countA;

        /// <summary>
        /// Zero for a plain node. BeginSplitInput sets 18 or 19, which CloseNode uses to pop the
        /// split queue; DescribeNode prints 17 as '*' and other values as countB - 1.
        /// </summary>
        internal int countB;

        internal StringPair source;

        internal List<int> items;

        /// <summary>
        /// markerA is printed as a character for action 5 frames. markerB records the markerLists
        /// count when the frame is pushed, so CloseFrame can trim back to it.
        /// </summary>
        internal int markerA;

        internal int markerB;

        /// <summary>
        /// For item frames the length is always the item count and the stored field is ignored;
        /// items [5, 9] give 2 whatever SetLength stored.
        /// </summary>
        internal int GetLength()
        {
            if ((int)kind == 0)
            {
                return items.Count;
            }

            return length;
        }

        internal void SetLength(int value)
        {
            length = value;
        }

        internal Action2 GetCode()
        {
            return (Action2)code;
        }

        internal void SetCode(Action2 value)
        {
            code = (int)value;
        }

        internal bool IsEnabled()
        {
            return enabled;
        }

        internal void SetEnabled(bool value)
        {
            enabled = value;
        }

        /// <summary>
        /// Copies every field, but the items list is shared rather than duplicated, so edits to
        /// that list are seen through both copies. For an item frame the derived length,
        /// items.Count, ends up in the copy's length field.
        /// </summary>
        internal LineState Clone()
        {
            LineState copy = new LineState();
            copy.startOffset = startOffset;
            copy.kind = kind;
            copy.code = code;
            copy.countA = countA;
            copy.SetLength(GetLength());
            copy.countB = countB;
            copy.source = source;
            copy.items = items;
            copy.SetCode(GetCode());
            copy.markerA = markerA;
            copy.markerB = markerB;
            copy.enabled = enabled;
            return copy;
        }
    }

    /// <summary>
    /// Total of stream lengths added by CloseNode through AddByteCount, counted only while the
    /// current line is enabled.
    /// </summary>
    private long byteCount;

    /// <summary>
    /// Set by WriteHeader and written at the top of each new output file by OpenFile, so
    /// WriteHeader must run first.
    /// </summary>
    private string header;

    /// <summary>
    /// Text buffer of each input node, keyed by the node's code, which is its depth. Entry 0 is the
    /// outermost input, read by GetTokenEntry and OpenFile.
    /// </summary>
    private Dictionary<int, ByteString> tokens = new Dictionary<int, ByteString>();

    internal PrintMode printMode = (PrintMode)17;

    /// <summary>
    /// Value 3 makes EmitStatement run the prompt loop. ThrowAndStop and the E and X commands lower
    /// it to 2, and the Q, R and S commands set it to 0, 1 or 2.
    /// </summary>
    internal piw interactionMode = (piw)3;

    internal bool deletionsAllowed = true;

    /// <summary>
    /// Lines gathered by AddMessage for the current message. EmitStatement prints them when not
    /// interactive, and the H command prints them on request.
    /// </summary>
    private List<string> messages = new List<string>();

    /// <summary>
    /// One queue of pending lines per split-input node. BeginSplitInput pushes it, and CloseNode
    /// pops it when it closes a node whose countB is 18 or 19.
    /// </summary>
    private Stack<Queue<string>> splitInputs = new Stack<Queue<string>>();

    private int splitCount;

    /// <summary>
    /// The open block header is held outside blockStack. EnterFrame pushes the previous header and
    /// LeaveFrame pops it back, so the stack holds only the enclosing headers.
    /// </summary>
    private BlockHeader currentBlock = new BlockHeader();

    private Stack<BlockHeader> blockStack = new Stack<BlockHeader>();

    private int blockCounter;

    /// <summary>
    /// Raised in steps: WriteBlockHeader, SaveOutputMode and the unwind reports move it from 0 to
    /// 1, EmitStatement raises it to at least 2, and stops set 3. FinishEmit reads it to decide on
    /// its closing note.
    /// </summary>
    internal LoadedResult outputState;

    /// <summary>
    /// Counts non-interactive EmitStatement calls. The hundredth aborts the run, and the Q, R and S
    /// commands reset it to 0.
    /// </summary>
    private int retryCount;

    private bool useHelpTokens;

    /// <summary>
    /// When nonzero, FlushPending calls FlushNow, which resets it to 0 after prompting.
    /// </summary>
    private int interruptCount;

    /// <summary>
    /// Cleared around work that FlushNow must not interrupt, such as the single-literal pushes and
    /// the digit command's re-parsing.
    /// </summary>
    private bool interruptsAllowed = true;

    private PrintMode savedPrintMode;

    /// <summary>
    /// Holds the first magnification accepted by CheckMagnification; later, different values are
    /// reported and reverted to it.
    /// </summary>
    private int magnificationSet;

    /// <summary>
    /// Saved clones of earlier line states. currentLine is the live top and is not inside the
    /// stack, so the full context has stack depth plus one entries.
    /// </summary>
    private readonly Stack<LineState> lineStack = new Stack<LineState>();

    /// <summary>
    /// Highest stack depth seen since ResetState; the limit of 5000 is tested only when this grows.
    /// </summary>
    private int maxDepth;

    private LineState currentLine = new LineState();

    /// <summary>
    /// Number of open input nodes, at most 10. It is also the code given to the newest node and the
    /// key for its per-node dictionary entries.
    /// </summary>
    private int nodeDepth;

    /// <summary>
    /// Raised by BeginSplitInput when its mode is above 0. FinishEmit appends one closing string
    /// for each open group and counts this back to 0.
    /// </summary>
    internal int openGroups;

    /// <summary>
    /// Reader of each input node, keyed by node code like tokens.
    /// </summary>
    private readonly Dictionary<int, StreamReader> readers = new Dictionary<int, StreamReader>();

    /// <summary>
    /// Position of the innermost node only. PushNode saves the outer value in savedLineNumbers
    /// under the new node's code, and CloseNode restores it.
    /// </summary>
    internal int lineNumber;

    private readonly Dictionary<int, int> savedLineNumbers = new Dictionary<int, int>();

    /// <summary>
    /// Treated as holding the keys 0 to Count-1: CloseFrame shrinks it by removing the key Count-1
    /// repeatedly.
    /// </summary>
    private Dictionary<int, List<int>> markerLists = new Dictionary<int, List<int>>();

    private int counter;

    /// <summary>
    /// Index into the bottom-first context list, where 0 is the oldest entry and the stack depth is
    /// the current line. EmitOutput and CheckTrailing set it; GetCurrentLineState, DescribeNode,
    /// the E command and PrintHelp read it.
    /// </summary>
    private int lineIndex;

    private Dictionary<int, bool> nodeFlags = new Dictionary<int, bool>();

    /// <summary>
    /// Per node depth, the journal frame mark and top block index recorded by PushNode when
    /// IsSourceRlc() holds. FlushAll, LeaveFrame and OnFrameRestored compare them with the current
    /// values to find journal entries and blocks opened after that node.
    /// </summary>
    private Dictionary<int, int> journalMarks = new Dictionary<int, int>();

    private Dictionary<int, int> blockMarks = new Dictionary<int, int>();

    private int savedIndex;

    private readonly SourceParser parser;

    private readonly DocumentPrinter printer;

    private readonly ArchiveBase archive;

    private readonly SourceCache cache;

    /// <summary>
    /// Assigned only by OpenFile, possibly after RotateFile prompts for another name; GetSubEmitter
    /// reads it.
    /// </summary>
    private SourceFile outputFile;

    /// <summary>
    /// Once set, WriteText prints a short line instead of the four-line help text.
    /// </summary>
    private bool longHelpShown;

    private string outputPath;

    private OutputKind sinkKind;

    private bool seekable;

    /// <summary>
    /// Document time returned by GetNow. The default DateTime value means the base class clock is
    /// used instead.
    /// </summary>
    private readonly DateTime startTime;

    private ScopeState scope = new ScopeState();

    private Stack<ScopeState> scopeStack = new Stack<ScopeState>();

    /// <summary>
    /// The second base argument is true when the document has no stream opener or has the default
    /// one. When tracing is enabled, a failed InitSymbolTable throws ParseException5 before any
    /// default cells or time values are built. The SourceCache is created last and receives this
    /// instance.
    /// </summary>
    internal Emitter3(SourceParser sourceParser, StringPair source, Document7 document)
        : base(document.ctiv().aiwn(), document.ctiv().aiwo() == null || document.ctiv().aiwo() is DefaultStreamOpener)
    {
        parser = sourceParser;
        archive = document.ctiy();
        SetSink((OutputKind)2);
        SetSeekable(document.ctjz());
        outputState = (LoadedResult)3;
        printer = new DocumentPrinter(this, document);
        if (IsTraceEnabled())
        {
            outputPath = StringTable5.Lookup(-843640475);
        }

        startTime = document.ctji();
        SetLineSource(source);
        if (IsTraceEnabled())
        {
            if (!printer.InitSymbolTable())
            {
                throw new ParseException5();
            }

            BuildDefaultCells();
            InitializeTimeValues();
        }

        cache = new SourceCache(this, document);
    }

    internal DocumentPrinter GetWriter()
    {
        return printer;
    }

    internal override DateTime GetNow()
    {
        if (startTime == default(DateTime))
        {
            return base.GetNow();
        }

        return startTime;
    }

    internal long GetByteCount()
    {
        return byteCount;
    }

    internal OutputKind GetSinkKind()
    {
        return sinkKind;
    }

    internal void SetSink(OutputKind kind)
    {
        sinkKind = kind;
    }

    internal bool IsSeekable()
    {
        return seekable;
    }

    internal void SetSeekable(bool value)
    {
        seekable = value;
    }

    internal int GetFrameCount()
    {
        return blockStack.Count;
    }

    internal Dictionary<int, string[]> GetLineMap()
    {
        return null;
    }

    internal int GetRetryCount()
    {
        return retryCount;
    }

    internal void SetRetryCount(int value)
    {
        retryCount = value;
    }

    internal int GetInterruptCount()
    {
        return interruptCount;
    }

    internal bool AreInterruptsAllowed()
    {
        return interruptsAllowed;
    }

    /// <summary>
    /// Each Spacing2 accessor reads or writes one fixed slot through the base class's GetValueAtRef
    /// and SetValueAtRef; only the GetSpacing10 slot has a setter here.
    /// </summary>
    internal Spacing2 GetSpacing0()
    {
        return GetValueAtRef(Mode3.dhwt);
    }

    internal Spacing2 GetSpacing1()
    {
        return GetValueAtRef(Mode3.dhwu);
    }

    internal Spacing2 GetSpacing2()
    {
        return GetValueAtRef(Mode3.dhwv);
    }

    internal Spacing2 GetSpacing3()
    {
        return GetValueAtRef(Mode3.dhww);
    }

    internal Spacing2 GetSpacing4()
    {
        return GetValueAtRef(Mode3.dhwx);
    }

    internal Spacing2 GetSpacing5()
    {
        return GetValueAtRef(Mode3.dhwy);
    }

    internal Spacing2 GetSpacing6()
    {
        return GetValueAtRef(Mode3.dhwz);
    }

    internal Spacing2 GetSpacing7()
    {
        return GetValueAtRef(Mode3.dhxa);
    }

    internal Spacing2 GetSpacing8()
    {
        return GetValueAtRef(Mode3.dhxb);
    }

    internal Spacing2 GetSpacing9()
    {
        return GetValueAtRef(Mode3.dhxc);
    }

    internal Spacing2 GetSpacing10()
    {
        return GetValueAtRef(Mode3.dhxd);
    }

    internal void SetSpacing10(Spacing2 value)
    {
        SetValueAtRef(Mode3.dhxd, value);
    }

    internal Spacing2 GetSpacing11()
    {
        return GetValueAtRef(Mode3.dhxe);
    }

    internal Spacing2 GetSpacing12()
    {
        return GetValueAtRef(Mode3.dhxf);
    }

    internal Spacing2 GetSpacing13()
    {
        return GetValueAtRef(Mode3.dhxg);
    }

    internal Spacing2 GetSpacing14()
    {
        return GetValueAtRef(Mode3.dhxh);
    }

    internal Spacing2 GetSpacing15()
    {
        return GetValueAtRef(Mode3.dhxi);
    }

    internal Spacing2 GetSpacing16()
    {
        return GetValueAtRef(Mode3.dhxj);
    }

    internal Spacing2 GetSpacing17()
    {
        return GetValueAtRef(Mode3.dhxk);
    }

    /// <summary>
    /// Each list accessor reads a key from the base class and returns the list stored under it.
    /// WriteText treats a non-null GetHelpTokens result as help to print.
    /// </summary>
    internal List<int> GetList25()
    {
        return GetEbzList(ReadKey25());
    }

    internal List<int> GetList26()
    {
        return GetEbzList(ReadKey26());
    }

    internal List<int> GetList27()
    {
        return GetEbzList(ReadKey27());
    }

    internal List<int> GetList28()
    {
        return GetEbzList(ReadKey28());
    }

    internal List<int> GetList29()
    {
        return GetEbzList(ReadKey29());
    }

    internal List<int> GetList30()
    {
        return GetEbzList(ReadKey30());
    }

    internal List<int> GetList31()
    {
        return GetEbzList(ReadKey31());
    }

    internal List<int> GetList32()
    {
        return GetEbzList(ReadKey32());
    }

    internal List<int> GetHelpTokens()
    {
        return GetEbzList(ReadKey33());
    }

    internal List<int> GetList34()
    {
        return GetEbzList(ReadKey34());
    }

    /// <summary>
    /// Integer settings, each read from one fixed BoolDescriptorBase entry. Only a few of them have
    /// setters, such as magnification, the online trace level and the newline character.
    /// </summary>
    internal int GetSetting1()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbh);
    }

    internal int GetSetting2()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbi);
    }

    internal int GetSetting3()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbj);
    }

    internal int GetSetting4()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbk);
    }

    internal int GetSetting5()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbl);
    }

    internal int GetSetting6()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbm);
    }

    internal int GetSetting7()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbn);
    }

    internal int GetSetting8()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbo);
    }

    internal int GetSetting9()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbp);
    }

    internal int GetSetting10()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbq);
    }

    internal int GetSetting11()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbr);
    }

    internal int GetSetting12()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbs);
    }

    internal int GetSetting13()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbt);
    }

    internal int GetSetting14()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbu);
    }

    internal int GetSetting15()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbv);
    }

    internal int GetSetting16()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbw);
    }

    internal int GetSetting17()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbx);
    }

    internal int GetMagnification()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftby);
    }

    internal void SetMagnification(int value)
    {
        SetIntFromEnum(BoolDescriptorBase.ftby, value);
    }

    internal int GetSetting19()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftbz);
    }

    internal int GetSetting20()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftca);
    }

    internal int GetSetting21()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcb);
    }

    internal int GetSetting22()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcc);
    }

    internal int GetSetting23()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcd);
    }

    internal int GetSetting24()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftce);
    }

    internal int GetSetting25()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcf);
    }

    internal int GetSetting26()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcg);
    }

    internal int GetSetting27()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftch);
    }

    internal void SetSetting27(int value)
    {
        SetIntFromEnum(BoolDescriptorBase.ftch, value);
    }

    internal int GetSetting28()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftci);
    }

    internal void SetSetting28(int value)
    {
        SetIntFromEnum(BoolDescriptorBase.ftci, value);
    }

    internal int GetSetting29()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcj);
    }

    internal int GetOnlineTraceLevel()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftck);
    }

    internal void SetOnlineTraceLevel(int value)
    {
        SetIntFromEnum(BoolDescriptorBase.ftck, value);
    }

    internal int GetMacroTraceLevel()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcl);
    }

    internal int GetSetting32()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcm);
    }

    internal void SetSetting32(int value)
    {
        SetIntFromEnum(BoolDescriptorBase.ftcm, value);
    }

    internal int GetSetting33()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcn);
    }

    internal int GetSetting34()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftco);
    }

    internal int GetSetting35()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcp);
    }

    internal int GetSetting36()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcq);
    }

    internal int GetSetting37()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcr);
    }

    /// <summary>
    /// Private trace levels for the cell, assignment, group and nesting reports below. Each report
    /// is active when its level is above 0, and a nesting level above 1 also reprints the context.
    /// </summary>
    private int GetRestoreTraceLevel()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcs);
    }

    private int GetAssignTraceLevel()
    {
        return GetIntFromEnum(ContentFactory.elwa);
    }

    private int GetGroupTraceLevel()
    {
        return GetIntFromEnum(ContentFactory.Entry56);
    }

    private int GetNestingTraceLevel()
    {
        return GetIntFromEnum(ContentFactory.elwe);
    }

    internal int GetEntry60Value()
    {
        return GetIntFromEnum(ContentFactory.Entry60);
    }

    internal int GetEntry61Value()
    {
        return GetIntFromEnum(ContentFactory.Entry61);
    }

    internal int GetEntry62Value()
    {
        return GetIntFromEnum(ContentFactory.Entry62);
    }

    internal int GetEntry63Value()
    {
        return GetIntFromEnum(ContentFactory.Entry63);
    }

    internal int GetTableValue()
    {
        return GetIntFromTable(0);
    }

    /// <summary>
    /// True only for a positive table value; zero and negative values count as absent.
    /// </summary>
    internal bool HasTableValue()
    {
        return GetTableValue() > 0;
    }

    internal int GetSetting39()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftct);
    }

    internal int GetSetting40()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcu);
    }

    internal int GetSetting41()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcv);
    }

    internal int GetSetting42()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcw);
    }

    internal int GetSetting43()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcx);
    }

    internal int GetSetting44()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcy);
    }

    internal int GetSetting45()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftcz);
    }

    internal int GetSetting46()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftda);
    }

    internal int GetSetting47()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftdb);
    }

    internal int GetSetting48()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftdc);
    }

    internal int GetEndLineChar()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftdd);
    }

    internal int GetNewLineChar()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftde);
    }

    internal void SetNewLineChar(int value)
    {
        SetIntFromEnum(BoolDescriptorBase.ftde, value);
    }

    internal int GetSetting51()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftdf);
    }

    internal int GetSetting52()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftdg);
    }

    internal int GetSetting53()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftdh);
    }

    internal int GetSetting54()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftdi);
    }

    internal int GetContextLineLimit()
    {
        return GetIntFromEnum(BoolDescriptorBase.ftdj);
    }

    /// <summary>
    /// Each registry accessor reads or writes one RegistryEntry option through GetIntFromItk and
    /// SetIntFromItk.
    /// </summary>
    internal int GetRegistry0()
    {
        return GetIntFromItk(RegistryEntry.Option0);
    }

    internal int GetRegistry1()
    {
        return GetIntFromItk(RegistryEntry.Option1);
    }

    internal int GetRegistry2()
    {
        return GetIntFromItk(RegistryEntry.Option2);
    }

    internal int GetRegistry3()
    {
        return GetIntFromItk(RegistryEntry.Option3);
    }

    internal int GetRegistry4()
    {
        return GetIntFromItk(RegistryEntry.Option4);
    }

    internal int GetRegistry5()
    {
        return GetIntFromItk(RegistryEntry.Option5);
    }

    internal int GetRegistry6()
    {
        return GetIntFromItk(RegistryEntry.cfde);
    }

    internal int GetRegistry7()
    {
        return GetIntFromItk(RegistryEntry.Option7);
    }

    internal int GetRegistry8()
    {
        return GetIntFromItk(RegistryEntry.Option8);
    }

    internal void SetRegistry8(int value)
    {
        SetIntFromItk(RegistryEntry.Option8, value);
    }

    internal int GetRegistry9()
    {
        return GetIntFromItk(RegistryEntry.Option9);
    }

    internal void SetRegistry9(int value)
    {
        SetIntFromItk(RegistryEntry.Option9, value);
    }

    internal int GetRegistry10()
    {
        return GetIntFromItk(RegistryEntry.Option10);
    }

    internal int GetRegistry11()
    {
        return GetIntFromItk(RegistryEntry.Option11);
    }

    internal int GetRegistry12()
    {
        return GetIntFromItk(RegistryEntry.Option12);
    }

    internal int GetRegistry13()
    {
        return GetIntFromItk(RegistryEntry.Option13);
    }

    internal int GetRegistry14()
    {
        return GetIntFromItk(RegistryEntry.Option14);
    }

    internal int GetRegistry15()
    {
        return GetIntFromItk(RegistryEntry.Option15);
    }

    internal int GetRegistry16()
    {
        return GetIntFromItk(RegistryEntry.Option16);
    }

    internal void SetRegistry16(int value)
    {
        SetIntFromItk(RegistryEntry.Option16, value);
    }

    internal int GetRegistry17()
    {
        return GetIntFromItk(RegistryEntry.Option17);
    }

    internal int GetRegistry18()
    {
        return GetIntFromItk(RegistryEntry.Option18);
    }

    internal int GetRegistry19()
    {
        return GetIntFromItk(RegistryEntry.Option19);
    }

    internal int GetRegistry20()
    {
        return GetIntFromItk(RegistryEntry.Option20);
    }

    /// <summary>
    /// Returns the outermost node's text, or null while no token has been stored under code 0.
    /// </summary>
    internal ByteString GetTokenEntry()
    {
        if (!tokens.ContainsKey(0))
        {
            return null;
        }

        return tokens[0];
    }

    /// <summary>
    /// Builds a fresh list with the current line first, then the stack entries from the most recent
    /// to the oldest. Callers that need bottom-first order reverse it, after which index 0 is the
    /// oldest entry and index GetStackDepth() is the current line.
    /// </summary>
    internal List<LineState> GetLineStates()
    {
        List<LineState> lines = new List<LineState>(lineStack);
        lines.Insert(0, currentLine);
        return lines;
    }

    /// <summary>
    /// Resolves lineIndex in bottom-first order; with two stacked entries, index 2 is the current
    /// line and index 0 the oldest.
    /// </summary>
    internal LineState GetCurrentLineState()
    {
        List<LineState> lines = GetLineStates();
        lines.Reverse();
        return lines[lineIndex];
    }

    internal int GetMaxDepth()
    {
        return maxDepth;
    }

    internal int GetStackDepth()
    {
        return lineStack.Count;
    }

    internal ScanFlags GetLineKind()
    {
        return currentLine.kind;
    }

    internal void SetLineKind(ScanFlags kind)
    {
        currentLine.kind = kind;
    }

    internal int GetLineCode()
    {
        return currentLine.code;
    }

    internal void SetLineCode(int value)
    {
        currentLine.code = value;
    }

    internal int GetLineCountA()
    {
        return currentLine.countA;
    }

    internal void SetLineCountA(int value)
    {
        currentLine.countA = value;
    }

    internal int GetLineStart()
    {
        return currentLine.startOffset;
    }

    internal void SetLineStart(int value)
    {
        currentLine.startOffset = value;
    }

    internal int GetLineLength()
    {
        return currentLine.GetLength();
    }

    internal void SetLineLength(int value)
    {
        currentLine.SetLength(value);
    }

    internal int GetLineCountB()
    {
        return currentLine.countB;
    }

    internal void SetLineCountB(int value)
    {
        currentLine.countB = value;
    }

    internal StringPair GetLineSource()
    {
        return currentLine.source;
    }

    internal void SetLineSource(StringPair source)
    {
        currentLine.source = source;
    }

    internal int GetNodeDepth()
    {
        return nodeDepth;
    }

    /// <summary>
    /// True only when the current line has no source and countB is 0; split-input nodes get a
    /// FileSource3 source and so never qualify.
    /// </summary>
    internal bool IsTopLevel()
    {
        if (currentLine.source != null)
        {
            return false;
        }

        return currentLine.countB == 0;
    }

    /// <summary>
    /// Keyed by the current line's code, so it finds a reader only for a node that stored one with
    /// SetReader; a missing key makes the Dictionary indexer throw KeyNotFoundException.
    /// </summary>
    internal StreamReader GetReader()
    {
        return readers[GetLineCode()];
    }

    internal void SetReader(StreamReader reader)
    {
        readers[GetLineCode()] = reader;
    }

    internal List<int> GetLineItems()
    {
        return currentLine.items;
    }

    internal void SetLineItems(List<int> items)
    {
        currentLine.items = items;
    }

    internal Action2 GetLineAction()
    {
        return currentLine.GetCode();
    }

    internal void SetLineAction(Action2 action)
    {
        currentLine.SetCode(action);
    }

    internal int GetMarkerA()
    {
        return currentLine.markerA;
    }

    internal void SetMarkerA(int value)
    {
        currentLine.markerA = value;
    }

    internal int GetMarkerB()
    {
        return currentLine.markerB;
    }

    internal void SetMarkerB(int value)
    {
        currentLine.markerB = value;
    }

    internal int GetCounter()
    {
        return counter;
    }

    internal void SetCounter(int value)
    {
        counter = value;
    }

    internal int GetMarkerListCount()
    {
        return markerLists.Count;
    }

    internal int GetBudget()
    {
        return scope.budget;
    }

    internal void SetBudget(int value)
    {
        scope.budget = value;
    }

    internal int GetLineIndex()
    {
        return lineIndex;
    }

    internal void SetLineIndex(int value)
    {
        lineIndex = value;
    }

    /// <summary>
    /// The key is stored by PushNode only when IsSourceRlc() holds, or by SetNodeFlag.
    /// </summary>
    internal bool GetNodeFlag()
    {
        return nodeFlags[currentLine.code];
    }

    internal void SetNodeFlag(bool value)
    {
        nodeFlags[currentLine.code] = value;
    }

    /// <summary>
    /// Returns -1 for an empty blockStack, otherwise Count - 1, so the -1 that ResetState stores
    /// for depth 0 matches an empty stack.
    /// </summary>
    private int GetTopBlockIndex()
    {
        if (blockStack.Count == 0)
        {
            return -1;
        }

        return blockStack.Count - 1;
    }

    internal BlockHeader PeekFrame()
    {
        if (blockStack.Count == 0)
        {
            return null;
        }

        return blockStack.Peek();
    }

    internal jpi GetFrameTop()
    {
        return currentBlock.GetBlockType();
    }

    internal void SetFrameTop(jpi type)
    {
        currentBlock.SetBlockType(type);
    }

    internal int GetCurrentBlockLevel()
    {
        return currentBlock.GetBlockLevel();
    }

    internal int GetCurrentBlockIndex()
    {
        return currentBlock.GetBlockIndex();
    }

    /// <summary>
    /// A copy ordered from the most recently pushed header to the oldest; currentBlock is not
    /// included.
    /// </summary>
    internal List<BlockHeader> GetFrameList()
    {
        return new List<BlockHeader>(blockStack);
    }

    internal int GetBlockCounter()
    {
        return blockCounter;
    }

    internal void SetBlockCounter(int value)
    {
        blockCounter = value;
    }

    internal int GetSavedIndex()
    {
        return savedIndex;
    }

    internal void SetSavedIndex(int value)
    {
        savedIndex = value;
    }

    internal List<Node2> GetScopeItems()
    {
        return scope.GetSourceItems();
    }

    internal void SetScopeItems(List<Node2> items)
    {
        scope.SetSourceItems(items);
    }

    internal int GetScopeIndex()
    {
        return scope.itemIndex;
    }

    internal void SetScopeIndex(int value)
    {
        scope.itemIndex = value;
    }

    internal int GetScopeCount()
    {
        return scope.itemCount;
    }

    internal void SetScopeCount(int value)
    {
        scope.itemCount = value;
    }

    internal int GetScopeStep()
    {
        return scope.itemStep;
    }

    internal void SetScopeStep(int value)
    {
        scope.itemStep = value;
    }

    internal List<Node2> GetPendingItems()
    {
        return scope.pendingItems;
    }

    internal void SetPendingItems(List<Node2> items)
    {
        scope.pendingItems = items;
    }

    /// <summary>
    /// Empties the slot before rendering and disposes the block afterwards, so the slot stays null.
    /// The message context is printed through EmitStatement first. The block is rendered between
    /// SaveOutputMode and RestoreOutputMode with a flush.
    /// </summary>
    internal void RenderBlock(byte index)
    {
        BlockNode3 block = GetFbjAt(index);
        SetFbjAt(index, null);
        EmitStatement();
        SaveOutputMode();
        printer.AppendWithSpacing(StringTable5.Lookup(-843641795));
        printer.Render(block);
        RestoreOutputMode(true);
        block.Dispose();
    }

    /// <summary>
    /// Does nothing when the slot is empty or fach() is nonzero. Otherwise it builds a three-line
    /// message and hands the block to RenderBlock.
    /// </summary>
    internal void RenderPendingBlock(byte index)
    {
        BlockNode3 block = GetFbjAt(index);
        if (block == null || (int)block.fach() != 0)
        {
            return;
        }

        BeginMessage(StringTable5.Lookup(-843640459));
        AddMessage(StringTable5.Lookup(-843640552), true).AddMessage(StringTable5.Lookup(-843640375), false).AddMessage(StringTable5.Lookup(-843640327), false);
        RenderBlock(index);
    }

    internal string GetOutputPath()
    {
        return outputPath;
    }

    internal void SetOutputPath(string path)
    {
        outputPath = path;
    }

    internal bool IsCurrentEnabled()
    {
        return currentLine.IsEnabled();
    }

    internal void SetCurrentEnabled(bool value)
    {
        currentLine.SetEnabled(value);
    }

    internal SourceCache GetHelper()
    {
        return cache;
    }

    internal void AddFilter(Frame frame)
    {
        PushFrame(frame);
    }

    internal void ResetFilters()
    {
        PopFrame();
    }

    internal ByteString GetCurrentToken()
    {
        return tokens[GetLineCode()];
    }

    /// <summary>
    /// Overwrites rather than stacks: each node code holds exactly one token.
    /// </summary>
    internal void PushToken(ByteString token)
    {
        tokens[GetLineCode()] = token;
    }

    /// <summary>
    /// ReplaceCharAt returns a new ByteString, which is stored back under the current node's code.
    /// </summary>
    internal void ReplaceTokenChar(int start, int count, char value)
    {
        PushToken(GetCurrentToken().ReplaceCharAt(start, count, value));
    }

    /// <summary>
    /// Writes the end-line character at index GetLineLength(), just past the line's content.
    /// WriteTokenLine and OpenFile look for it there so they can leave it out.
    /// </summary>
    internal void TerminateToken()
    {
        ReplaceTokenChar(GetLineLength(), 1, (char)GetEndLineChar());
    }

    internal bool ReadNextLine(bool force)
    {
        return ReadNextLine(GetReader(), force);
    }

    /// <summary>
    /// On end of input (a null line) the stored token is left unchanged and false is returned.
    /// </summary>
    internal bool ReadNextLine(TextReader reader, bool force)
    {
        ByteString line = DocumentPrinter.ReadInputLine(reader, force);
        if (line == null)
        {
            return false;
        }

        PushToken(line);
        return true;
    }

    /// <summary>
    /// Stores whatever PromptLine returns, including null, then reports whether a line was read.
    /// </summary>
    internal bool TryRegisterName(string prompt)
    {
        PushToken(printer.PromptLine(prompt));
        if (GetCurrentToken() == null)
        {
            return false;
        }

        return true;
    }

    internal void WriteHeader()
    {
        header = string.Format(StringTable5.Lookup(-843640397), new object[] { StringTable5.Lookup(-843640224), StringTable5.Lookup(-844710732), StringTable5.Lookup(-843640208), StringTable5.Lookup(-843640301) });
        printer.WriteStatement(header);
    }

    /// <summary>
    /// Depends on a prior OpenFile call, the only place outputFile is assigned.
    /// </summary>
    internal DocumentPrinter GetSubEmitter()
    {
        return printer.AppendLiteral(outputFile.GetFileName());
    }

    /// <summary>
    /// With a sink kind of 1 or more the printer starts capturing; EmitStatement ends the capture
    /// after adding the final period.
    /// </summary>
    internal DocumentPrinter BeginMessage(string text)
    {
        if ((int)GetSinkKind() >= 1)
        {
            printer.BeginCapture();
        }

        printer.AppendWithSpacing(StringTable5.Lookup(-843640296)).AppendText(text);
        return printer;
    }

    internal Emitter3 AddMessage()
    {
        return AddMessage(null, true);
    }

    /// <summary>
    /// With clear set the list is emptied first, so a chain starts with true and continues with
    /// false. A null line only clears. Each added line is also passed to the printer's current
    /// node.
    /// </summary>
    internal Emitter3 AddMessage(string line, bool clear)
    {
        if (clear)
        {
            messages.Clear();
        }

        if (line == null)
        {
            return this;
        }

        messages.Add(line);
        printer.AddItemToNode(line);
        return this;
    }

    internal void SetMessage(int index, string line)
    {
        messages[index] = line;
    }

    /// <summary>
    /// Closes the message with a period, prints the context, then either hands control to the
    /// prompt loop when interactionMode is 3 or counts the error. The printMode decrement and
    /// increment around the message lines apply only when interactionMode is above 0.
    /// </summary>
    internal void EmitStatement()
    {
        if ((int)outputState < 2)
        {
            outputState = (LoadedResult)2;
        }

        printer.AppendChar('.');
        printer.EndCapture();
        EmitOutput();
        if (interactionMode == (piw)3)
        {
            RunInteractive();
        }
        else
        {
            // The hundredth non-interactive statement since the last reset stops the run:
            // outputState becomes 3 and lzq is thrown.
            retryCount++;
            if (retryCount == 100)
            {
                printer.AppendWithSpacing(StringTable5.Lookup(-843640273));
                outputState = (LoadedResult)3;
                throw new lzq();
            }

            if (interactionMode > 0)
            {
                printMode--;
            }

            // Help tokens requested by WriteText replace the message lines.
            if (useHelpTokens)
            {
                printer.FlushSection();
                WriteHelpList();
            }
            else
            {
                foreach (string item in messages)
                {
                    printer.AppendWithSpacing(item);
                }
            }

            printer.FlushSection();
            if (interactionMode > 0)
            {
                printMode++;
            }

            printer.FlushSection();
        }
    }

    /// <summary>
    /// Prompts until the user enters an empty line or a command that returns or throws. Unknown
    /// input, and commands refused in the current state, print PrintHelp and prompt again.
    /// SkipAhead runs before each prompt so finished top-level inputs are closed first.
    /// </summary>
    private void RunInteractive()
    {
        while (true)
        {
            SkipAhead();
            ByteString input = printer.PromptLine(StringTable5.Lookup(-843640098));
            if (input.GetLength() == 0)
            {
                return;
            }

            char command = input.CharAt(0);
            // Characters from 'a' upward are shifted down by 32 so commands ignore case; 'q' (113)
            // becomes 'Q' (81).
            if (command >= 'a')
            {
                command = (char)(command + 65 - 97);
            }

            bool handled = false;
            if (command <= 'I')
            {
                switch (command)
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
                        // Digits re-parse statements only when deletionsAllowed is set; FlushNow
                        // clears it while it prompts, so there a digit falls through to help.
                        if (deletionsAllowed)
                        {
                            // Saves the parser lookahead, resets the budget to its initial 1000000
                            // and blocks interrupts so FlushNow cannot start a nested prompt; all
                            // three are put back after parsing.
                            parser.SaveLookahead();
                            int savedBudget = GetBudget();
                            SetBudget(1000000);
                            interruptsAllowed = false;
                            // count starts as the character code. With a second digit, count * 10
                            // + next - 528 removes both '0' offsets (48 * 10 + 48 = 528), so input
                            // 12 gives 490 + 50 - 528 = 12. Otherwise 48 is subtracted, so 7 and
                            // 7x both give 7.
                            int count = command;
                            if (input.GetLength() > 1)
                            {
                                char next = input.CharAt(1);
                                if (next >= '0' && next <= '9')
                                {
                                    count = count * 10 + next - 528;
                                }
                                else
                                {
                                    count -= 48;
                                }
                            }
                            else
                            {
                                count -= 48;
                            }

                            while (count > 0)
                            {
                                parser.ParseStatement();
                                count--;
                            }

                            parser.RestoreLookahead();
                            SetBudget(savedBudget);
                            interruptsAllowed = true;
                            AddMessage(StringTable5.Lookup(-843640091), true).AddMessage(StringTable5.Lookup(-843640175), false);
                            EmitOutput();
                            handled = true;
                        }

                        break;
                    case 'E':
                        // Offered only below the current line (lineIndex above 0) and only when
                        // that line's source is a FileSource3. It prints the file name and
                        // lineNumber, lowers interactionMode to 2 and aborts with lzq.
                        if (GetLineIndex() > 0)
                        {
                            FileSource3 source = GetCurrentLineState().source as FileSource3;
                            if (source != null)
                            {
                                printer.AppendWithSpacing(StringTable5.Lookup(-843639990)).AppendLiteral(Path.GetFileName(source.GetFirst())).AppendText(StringTable5.Lookup(-843652099)).AppendInt(lineNumber);
                                interactionMode = (piw)2;
                                throw new lzq();
                            }
                        }

                        break;
                    case 'H':
                        // Prints the help tokens once if present, otherwise the message lines,
                        // supplying a default pair when there are none. Either way, the messages
                        // are then replaced by a fixed four-line text for the next H.
                        if (useHelpTokens)
                        {
                            WriteHelpList();
                            useHelpTokens = false;
                        }
                        else
                        {
                            if (messages.Count == 0)
                            {
                                AddMessage(StringTable5.Lookup(-843639955), true).AddMessage(StringTable5.Lookup(-843640028), false);
                            }

                            foreach (string item in messages)
                            {
                                printer.AppendText(item).FlushSection();
                            }
                        }

                        AddMessage(StringTable5.Lookup(-843639863), true).AddMessage(StringTable5.Lookup(-843640028), false).AddMessage(StringTable5.Lookup(-843639816), false).AddMessage(StringTable5.Lookup(-843637690), false);
                        handled = true;
                        break;
                    case 'I':
                        // Opens a new node whose text is the rest of the input with a leading
                        // space, or a freshly prompted line. countA is then 1 or 0, and the length
                        // is one less than the token length. The loop then returns.
                        PushNode();
                        PushToken((input.GetLength() > 1) ? ByteString.Prepend(' ', input.Substring(1)) : printer.PromptLine(StringTable5.Lookup(-843637646)));
                        SetLineCountA((input.GetLength() > 1) ? 1 : 0);
                        SetLineLength(GetCurrentToken().GetLength() - 1);
                        return;
                }
            }
            else
            {
                switch (command)
                {
                    case 'Q':
                    case 'R':
                    case 'S':
                        // Resets retryCount and maps Q, R and S to interactionMode 0, 1 and 2
                        // (command - 81); Q also lowers printMode by one.
                        retryCount = 0;
                        interactionMode = (piw)(command - 81);
                        printer.AppendText(StringTable5.Lookup(-843637756));
                        switch (command)
                        {
                            case 'Q':
                                printer.AppendPrefixed(StringTable5.Lookup(-843648655));
                                printMode--;
                                break;
                            case 'R':
                                printer.AppendPrefixed(StringTable5.Lookup(-843648767));
                                break;
                            case 'S':
                                printer.AppendPrefixed(StringTable5.Lookup(-843648737));
                                break;
                        }

                        printer.AppendText(StringTable5.Lookup(-844336599)).FlushSection();
                        return;
                    // Leaves with interactionMode 2 by throwing lzq.
                    case 'X':
                        interactionMode = (piw)2;
                        throw new lzq();
                }
            }

            if (!handled)
            {
                PrintHelp();
            }
        }
    }

    /// <summary>
    /// The optional lines follow the same conditions as the E command (lineIndex above 0) and the
    /// digit commands (deletionsAllowed).
    /// </summary>
    private void PrintHelp()
    {
        printer.AppendText(StringTable5.Lookup(-843637744)).AppendWithSpacing(StringTable5.Lookup(-843637539)).AppendWithSpacing(StringTable5.Lookup(-843637622));
        if (GetLineIndex() > 0)
        {
            printer.AppendText(StringTable5.Lookup(-843637588));
        }

        if (deletionsAllowed)
        {
            printer.AppendWithSpacing(StringTable5.Lookup(-843637439));
        }

        printer.AppendWithSpacing(StringTable5.Lookup(-843637502));
    }

    /// <summary>
    /// Appends the value and a closing parenthesis to the message, then emits it.
    /// </summary>
    internal void WriteLineNumber(int value)
    {
        printer.AppendText(StringTable5.Lookup(-845040785)).AppendInt(value).AppendChar(')');
        EmitStatement();
    }

    /// <summary>
    /// Picks printMode 19 for a compact printer and 17 otherwise, then opens the output file if the
    /// printer has no current name, and finally lowers printMode by one when interactionMode is 0.
    /// Example: non-compact with sink kind 2 gives 17, which OpenFile raises to 19, and
    /// interactionMode 0 brings it to 18.
    /// </summary>
    internal void BeginStatement()
    {
        printMode = printer.IsCompact() ? (PrintMode)19 : (PrintMode)17;
        if (string.IsNullOrEmpty(printer.GetCurrentName()))
        {
            OpenFile();
        }

        if ((int)interactionMode == 0)
        {
            printMode--;
        }
    }

    /// <summary>
    /// An interactionMode of 3 is lowered to 2 first, so the EmitStatement below, run only for a
    /// compact printer, does not start the prompt loop. outputState is then set to 3, and lzq
    /// carries the fatal flag.
    /// </summary>
    internal void ThrowAndStop(bool fatal)
    {
        if (interactionMode == (piw)3)
        {
            interactionMode = (piw)2;
        }

        if (printer.IsCompact())
        {
            EmitStatement();
        }

        outputState = (LoadedResult)3;
        throw new lzq(fatal);
    }

    /// <summary>
    /// Builds a one-line message and stops; this method always throws.
    /// </summary>
    internal void ThrowError(string message)
    {
        BeginStatement();
        BeginMessage(StringTable5.Lookup(-843637467));
        AddMessage(message, true);
        ThrowAndStop(true);
    }

    /// <summary>
    /// Reports the name and limit in the form name=limit] followed by two help lines, then stops.
    /// PushNode and PushLineState use it for their depth limits.
    /// </summary>
    internal override void ThrowFormatError(string name, int limit)
    {
        BeginStatement();
        BeginMessage(StringTable5.Lookup(-843637456)).AppendText(name).AppendChar('=').AppendInt(limit)
            .AppendChar(']');
        AddMessage(StringTable5.Lookup(-843637284), true).AddMessage(StringTable5.Lookup(-843637367), false);
        ThrowAndStop(true);
    }

    /// <summary>
    /// Chooses between two message forms depending on whether outputState is still below 2, then
    /// stops.
    /// </summary>
    internal override void __n75c48e75ddce875d5ce0f42f(string message)
    {
        BeginStatement();
        if ((int)outputState < 2)
        {
            BeginMessage(StringTable5.Lookup(-843637326)).AppendText(message).AppendChar(')');
            AddMessage(StringTable5.Lookup(-843637176), true);
        }
        else
        {
            BeginMessage(StringTable5.Lookup(-843637235));
            AddMessage(StringTable5.Lookup(-843637197), true).AddMessage(StringTable5.Lookup(-843637003), false);
        }

        ThrowAndStop(true);
    }

    internal void FlushPending()
    {
        if (interruptCount != 0)
        {
            FlushNow();
        }
    }

    /// <summary>
    /// Does nothing while interruptsAllowed is false. Otherwise it switches to interactive mode,
    /// raising printMode by one if it is 16 or 18, and prompts through EmitStatement.
    /// deletionsAllowed is cleared during the prompt so digit commands are refused, and
    /// interruptCount is reset once the prompt returns.
    /// </summary>
    private void FlushNow()
    {
        if (!interruptsAllowed)
        {
            return;
        }

        interactionMode = (piw)3;
        if (printMode == (PrintMode)18 || printMode == (PrintMode)16)
        {
            printMode++;
        }

        BeginMessage(StringTable5.Lookup(-843637069));
        AddMessage(StringTable5.Lookup(-843636928), true).AddMessage(StringTable5.Lookup(-843636912), false).AddMessage(StringTable5.Lookup(-843636963), false);
        deletionsAllowed = false;
        EmitStatement();
        deletionsAllowed = true;
        interruptCount = 0;
    }

    /// <summary>
    /// A non-empty context appears in parentheses before the message. The empty AddMessage call
    /// clears the help lines before stopping.
    /// </summary>
    internal void WriteCall(string context, string message, bool fatal)
    {
        BeginStatement();
        BeginMessage(StringTable5.Lookup(-843646242));
        if (!string.IsNullOrEmpty(context))
        {
            printer.AppendText(StringTable5.Lookup(-845040785)).AppendText(context).AppendEncoded(')');
        }

        printer.AppendText(StringTable5.Lookup(-845016053)).AppendText(message);
        AddMessage().ThrowAndStop(fatal);
    }

    /// <summary>
    /// Neither throws nor prints context. Flushes are optional on either side, and outputState
    /// moves from 0 to 1.
    /// </summary>
    internal void WriteBlockHeader(string context, string message, bool flushBefore, bool flushAfter)
    {
        if (flushBefore)
        {
            printer.FlushSection();
        }

        printer.AppendText(StringTable5.Lookup(-843636789));
        if (!string.IsNullOrEmpty(context))
        {
            printer.AppendText(context).AppendText(StringTable5.Lookup(-845016053));
        }

        printer.AppendText(message);
        if (flushAfter)
        {
            printer.FlushSection();
        }

        if ((int)outputState == 0)
        {
            outputState = (LoadedResult)1;
        }
    }

    /// <summary>
    /// Must be paired with RestoreOutputMode, which puts back the saved printMode. When online
    /// tracing is off and printMode is 19, printMode drops to 18 until restored, and outputState
    /// moves from 0 to 1.
    /// </summary>
    internal void SaveOutputMode()
    {
        savedPrintMode = printMode;
        if (GetOnlineTraceLevel() > 0 || printMode != (PrintMode)19)
        {
            return;
        }

        printMode--;
        if ((int)outputState == 0)
        {
            outputState = (LoadedResult)1;
        }
    }

    internal void RestoreOutputMode(bool flush)
    {
        printer.AppendWithSpacing(string.Empty);
        if (flush)
        {
            printer.FlushSection();
        }

        printMode = savedPrintMode;
    }

    /// <summary>
    /// The first accepted value is kept in magnificationSet. While none is kept or the value is
    /// unchanged, a value outside 1 to 32768 is reported and replaced by 1000. Once a value is
    /// kept, any different value is reported and put back: after 2000 is accepted, a later 1500 is
    /// reset to 2000.
    /// </summary>
    internal void CheckMagnification()
    {
        if (magnificationSet <= 0 || magnificationSet == GetMagnification())
        {
            if (GetMagnification() <= 0 || GetMagnification() > 32768)
            {
                BeginMessage(StringTable5.Lookup(-843638586));
                AddMessage(StringTable5.Lookup(-843638543), true);
                WriteLineNumber(GetMagnification());
                SetMagnification(1000);
            }

            magnificationSet = GetMagnification();
        }
        else
        {
            BeginMessage(StringTable5.Lookup(-843636768)).AppendInt(GetMagnification()).AppendText(StringTable5.Lookup(-843636851)).AppendWithSpacing(StringTable5.Lookup(-843636844));
            AddMessage(StringTable5.Lookup(-843636807), true).AddMessage(StringTable5.Lookup(-843638664), false);
            WriteLineNumber(magnificationSet);
            SetMagnification(magnificationSet);
        }
    }

    /// <summary>
    /// With insert set, the token goes to the front of the current item frame. Otherwise it is
    /// pushed as a new literal frame, and insert is set to IsSourceRlc() for the caller.
    /// </summary>
    protected override void OnJournalMark(int token, ref bool insert)
    {
        if (insert)
        {
            GetLineItems().Insert(0, token);
        }
        else
        {
            EmitLiteral(token);
            insert = IsSourceRlc();
        }
    }

    /// <summary>
    /// Changes are traced at the restore level, while TraceCell below uses the assignment level.
    /// </summary>
    protected override void OnCellChanged(int index, string label)
    {
        if (CountsStrings() && GetRestoreTraceLevel() > 0)
        {
            WriteCellTrace(index, label);
        }
    }

    private void TraceCell(int index, string label)
    {
        if (CountsStrings() && GetAssignTraceLevel() > 0)
        {
            WriteCellTrace(index, label);
        }
    }

    /// <summary>
    /// Writes {label operand} between SaveOutputMode and RestoreOutputMode without flushing.
    /// </summary>
    private void WriteCellTrace(int index, string label)
    {
        SaveOutputMode();
        printer.AppendChar('{').AppendText(label).AppendChar(' ');
        printer.AppendOperand(index);
        printer.AppendChar('}');
        RestoreOutputMode(false);
    }

    private void WriteFrameTrace(bool leaving)
    {
        if (!CountsStrings() || GetGroupTraceLevel() <= 0)
        {
            return;
        }

        SaveOutputMode();
        printer.AppendChar('{').AppendText(leaving ? StringTable5.Lookup(-843638458) : StringTable5.Lookup(-843638602)).AppendKind(leaving).AppendChar('}');
        RestoreOutputMode(false);
    }

    /// <summary>
    /// Applied changes are traced at the assignment level and skipped ones at the restore level.
    /// </summary>
    protected override void OnChangeApplied(AssignmentSource source, string label)
    {
        if (CountsStrings() && GetAssignTraceLevel() > 0)
        {
            printer.WriteAssignment(source, label);
        }
    }

    protected override void OnChangeSkipped(AssignmentSource source, string label)
    {
        if (CountsStrings() && GetRestoreTraceLevel() > 0)
        {
            printer.WriteAssignment(source, label);
        }
    }

    /// <summary>
    /// Records lineNumber in journal slot 0 and raises the journal top by one; OnFrameRestored
    /// lowers it again.
    /// </summary>
    protected override void OnFrameStart()
    {
        if (!IsSourceRlc())
        {
            return;
        }

        SetJournalValue(0, lineNumber);
        int top = GetJournalTop();
        SetJournalTop(top + 1);
    }

    protected override void OnFrameEnd()
    {
        if (IsSourceRlc())
        {
            WriteFrameTrace(false);
        }
    }

    /// <summary>
    /// Returns true only for a local set whose value compares equal to the stored cell; in that
    /// case the stored value is traced and passed to ReleaseCell. Otherwise it returns false,
    /// tracing the set first whenever IsSourceRlc() holds.
    /// </summary>
    protected override bool TryOverrideSet(int index, CellValue2 value, bool global)
    {
        if (!IsSourceRlc())
        {
            return false;
        }

        if (!global)
        {
            CellValue2 current = GetCell(index);
            if (current.__n1edef9f1220572798b0d7b9b(value, false))
            {
                TraceCell(index, StringTable5.Lookup(-843638441));
                ReleaseCell(current);
                return true;
            }
        }

        TraceCell(index, (global ? StringTable5.Lookup(-843638427) : string.Empty) + StringTable5.Lookup(-843638411));
        return false;
    }

    protected override void OnCellStored(int index)
    {
        if (IsSourceRlc())
        {
            TraceCell(index, StringTable5.Lookup(-843638522));
        }
    }

    /// <summary>
    /// When the current node's recorded journal mark equals GetFrameMark(), UnwindJournal reports
    /// and moves the marks. The journal top is then lowered by one to balance OnFrameStart.
    /// </summary>
    protected override void OnFrameRestored(ExecutionState.JournalEntry entry)
    {
        if (!IsSourceRlc())
        {
            return;
        }

        WriteFrameTrace(true);
        if (journalMarks[nodeDepth] == GetFrameMark())
        {
            UnwindJournal(entry);
        }

        int top = GetJournalTop();
        SetJournalTop(top - 1);
    }

    /// <summary>
    /// A null source goes straight to SetCellChanged; otherwise the global flag picks one of the
    /// two helpers below.
    /// </summary>
    internal void ApplyChange(AssignmentSource source, int index, CellValue2 value, bool global)
    {
        if (source == null)
        {
            SetCellChanged(index, value, global);
        }
        else if (global)
        {
            ApplyGlobalChange(source, value);
        }
        else
        {
            ApplyLocalChange(source, value);
        }
    }

    /// <summary>
    /// If the new value compares equal to amuh(), the change is only traced and the source returned
    /// to the pool. Otherwise RecordChange runs only when amud() differs from GetDepth(), then the
    /// value and current depth are stored. Every path hands the source to dgcp.
    /// </summary>
    private void ApplyLocalChange(AssignmentSource source, CellValue2 value)
    {
        source.amul();
        if (source.amuh().__n1edef9f1220572798b0d7b9b(value, true))
        {
            OnChangeApplied(source, StringTable5.Lookup(-843638441));
            pool.dgcp(source);
            return;
        }

        OnChangeApplied(source, StringTable5.Lookup(-843638411));
        if (source.amud() != GetDepth())
        {
            RecordChange(source);
        }

        source.amui(value);
        source.amue(GetDepth());
        OnChangeApplied(source, StringTable5.Lookup(-843638522));
        pool.dgcp(source);
    }

    /// <summary>
    /// Stores the value with depth 1 unconditionally and never calls RecordChange.
    /// </summary>
    private void ApplyGlobalChange(AssignmentSource source, CellValue2 value)
    {
        source.amul();
        OnChangeApplied(source, StringTable5.Lookup(-843638517));
        source.amue(1);
        source.amui(value);
        OnChangeApplied(source, StringTable5.Lookup(-843638522));
        pool.dgcp(source);
    }

    /// <summary>
    /// Walks node depths down from the current one while each depth's journal mark equals the frame
    /// mark, moving each mark to entry.index; depth 0 is never changed. With nesting tracing on it
    /// also locates each depth's node line and reports only if one of those nodes has a source.
    /// </summary>
    private void UnwindJournal(ExecutionState.JournalEntry entry)
    {
        List<LineState> lines = GetLineStates();
        lines.Reverse();
        int depth = nodeDepth;
        int position = lines.Count - 1;
        bool found = false;
        while (journalMarks[depth] == GetFrameMark() && depth > 0)
        {
            if (GetNestingTraceLevel() > 0)
            {
                // Steps past item frames and deeper nodes, so position ends on the node line whose
                // code is at most depth.
                while ((int)lines[position].kind == 0 || lines[position].code > depth)
                {
                    position--;
                }

                if (lines[position].source != null)
                {
                    found = true;
                }
            }

            journalMarks[depth] = entry.index;
            depth--;
        }

        if (!found)
        {
            return;
        }

        printer.AppendWithSpacing(StringTable5.Lookup(-843638493)).AppendKind(true).AppendText(StringTable5.Lookup(-843638468))
            .FlushSection();
        if (GetNestingTraceLevel() > 1)
        {
            EmitOutput();
        }

        if ((int)outputState == 0)
        {
            outputState = (LoadedResult)1;
        }
    }

    /// <summary>
    /// Same walk as UnwindJournal but over block marks: each matching mark becomes one below the
    /// top block index, and the loop stops at the first depth whose mark differs.
    /// </summary>
    private void UnwindFrames()
    {
        List<LineState> lines = GetLineStates();
        lines.Reverse();
        int depth = nodeDepth;
        int position = lines.Count - 1;
        bool found = false;
        while (blockMarks[depth] == GetTopBlockIndex())
        {
            if (GetNestingTraceLevel() > 0)
            {
                while ((int)lines[position].kind == 0 || lines[position].code > depth)
                {
                    position--;
                }

                if (lines[position].source != null)
                {
                    found = true;
                }
            }

            blockMarks[depth] = GetTopBlockIndex() - 1;
            depth--;
        }

        if (!found)
        {
            return;
        }

        printer.AppendWithSpacing(StringTable5.Lookup(-843638493)).AppendOpcode((TokenKind3)105, GetCurrentBlockLevel(), null).AppendOffset(GetCurrentBlockIndex())
            .AppendText(StringTable5.Lookup(-843638468))
            .FlushSection();
        if (GetNestingTraceLevel() > 1)
        {
            EmitOutput();
        }

        if ((int)outputState == 0)
        {
            outputState = (LoadedResult)1;
        }
    }

    /// <summary>
    /// Returns early unless nesting tracing is on and the node has journal entries or blocks past
    /// its marks. Journal entries are replayed from the frame mark down to the node's mark through
    /// RestoreJournalEntry(false), one depth step and one printed line each; top, depth and frame
    /// are then put back. Blocks are listed next.
    /// </summary>
    internal void FlushAll()
    {
        if (GetNestingTraceLevel() <= 0 || journalMarks[nodeDepth] == GetFrameMark() && blockMarks[nodeDepth] == GetTopBlockIndex())
        {
            return;
        }

        int top = GetJournalTop();
        byte savedDepth = GetDepth();
        Frame savedFrame = GetCurrentFrame();
        SetJournalTop(GetFrameMark());
        while (journalMarks[nodeDepth] != GetJournalTop())
        {
            byte depth = GetDepth();
            SetDepth((byte)(depth - 1));
            printer.AppendWithSpacing(StringTable5.Lookup(-843638319)).AppendKind(true).AppendText(StringTable5.Lookup(-843638288));
            RestoreJournalEntry(false);
        }

        SetJournalTop(top);
        SetDepth(savedDepth);
        SetCurrentFrame(savedFrame);
        // blocks is bottom-first after Reverse, so blocks[top] is the most recent stacked header;
        // printing starts with currentBlock, which is outside the stack.
        BlockHeader block = currentBlock;
        List<BlockHeader> blocks = GetFrameList();
        blocks.Reverse();
        top = GetTopBlockIndex();
        while (blockMarks[nodeDepth] != top)
        {
            printer.AppendWithSpacing(StringTable5.Lookup(-843638319)).AppendOpcode((TokenKind3)105, block.GetBlockLevel(), null);
            if (block.GetBlockType() == (jpi)2)
            {
                printer.AppendPrefixed(StringTable5.Lookup(-844379727));
            }

            printer.AppendOffset(block.GetBlockIndex()).AppendText(StringTable5.Lookup(-843638288));
            block = blocks[top--];
        }

        printer.FlushSection();
        if (GetNestingTraceLevel() > 1)
        {
            EmitOutput();
        }

        if ((int)outputState == 0)
        {
            outputState = (LoadedResult)1;
        }
    }

    internal List<int> GetMarkerList(int index)
    {
        return markerLists[index];
    }

    internal void SetMarkerList(int index, List<int> list)
    {
        markerLists[index] = list;
    }

    /// <summary>
    /// Prints and records where a node line comes from. Sourceless top-level lines get a label that
    /// differs at the bottom index; other sourceless lines show countB-based numbering. An outer
    /// node's position is the value saved when the next inner node was pushed, hence
    /// savedLineNumbers[code + 1], since lineNumber holds only the innermost node's position.
    /// </summary>
    private void DescribeNode(LineSink sink)
    {
        sink.fzcw(-1);
        if (GetLineSource() == null)
        {
            if (IsTopLevel())
            {
                printer.AppendWithSpacing((lineIndex == 0) ? StringTable5.Lookup(-843638373) : StringTable5.Lookup(-843638389)).AppendChar(' ');
                sink.fzdc((lineIndex == 0) ? StringTable5.Lookup(-843638373) : StringTable5.Lookup(-843638367));
                return;
            }

            sink.fzdc(StringTable5.Lookup(-843638350));
            printer.AppendWithSpacing(StringTable5.Lookup(-843638350));
            // countB 17 prints '*'; any other value prints countB - 1, so countB 3 shows 2.
            if (GetLineCountB() == 17)
            {
                printer.AppendChar('*');
            }
            else
            {
                printer.AppendInt(GetLineCountB() - 1);
            }

            sink.fzdc(sink.fzdb() + ((GetLineCountB() == 17) ? StringTable5.Lookup(-844755688) : (GetLineCountB() - 1).ToString()) + StringTable5.Lookup(-844753855));
            printer.AppendChar('>').AppendChar(' ');
        }
        else if (GetLineCode() != nodeDepth)
        {
            printer.AppendWithSpacing(StringTable5.Lookup(-844153047)).AppendInt(savedLineNumbers[GetLineCode() + 1]).AppendChar(' ');
            sink.fzcw(savedLineNumbers[GetLineCode() + 1]);
        }
        else
        {
            printer.AppendWithSpacing(StringTable5.Lookup(-844153047)).AppendInt(lineNumber).AppendChar(' ');
            sink.fzcw(lineNumber);
            sink.fzcy(GetLineCountA());
            sink.fzda(GetLineStart());
        }
    }

    /// <summary>
    /// Action 3 picks its label by whether countA has reached the item count. Action 5 prints
    /// markerA as a character instead of a label, and unknown actions get a default label.
    /// </summary>
    private void DescribeAction(LineSink sink)
    {
        string text = null;
        switch (GetLineAction())
        {
            case (Action2)0:
                text = StringTable5.Lookup(-843638203);
                break;
            case (Action2)1:
            case (Action2)2:
                text = StringTable5.Lookup(-843638189);
                break;
            case (Action2)3:
                text = (GetLineCountA() == GetLineItems().Count) ? StringTable5.Lookup(-843638265) : StringTable5.Lookup(-843638175);
                break;
            case (Action2)4:
                text = StringTable5.Lookup(-843638256);
                break;
            case (Action2)6:
                text = StringTable5.Lookup(-843638231);
                break;
            case (Action2)7:
                text = StringTable5.Lookup(-843638215);
                break;
            case (Action2)8:
                text = StringTable5.Lookup(-843638057);
                break;
            case (Action2)9:
                text = StringTable5.Lookup(-843638044);
                break;
            case (Action2)10:
                text = StringTable5.Lookup(-843638018);
                break;
            case (Action2)11:
                text = StringTable5.Lookup(-843638133);
                break;
            case (Action2)12:
                text = StringTable5.Lookup(-843638120);
                break;
            case (Action2)13:
                text = StringTable5.Lookup(-843638090);
                break;
            case (Action2)14:
                text = StringTable5.Lookup(-843637947);
                break;
            case (Action2)15:
                text = StringTable5.Lookup(-843637929);
                break;
            case (Action2)16:
                text = StringTable5.Lookup(-843637915);
                break;
            case (Action2)5:
                break;
            default:
                text = StringTable5.Lookup(-844750919);
                break;
        }

        sink.fzdi(GetLineAction());
        if (GetLineAction() == (Action2)5)
        {
            printer.FlushSection().AppendCharacter(GetMarkerA());
            sink.fzdc(printer.FormatToken(GetMarkerA()));
        }
        else
        {
            printer.AppendWithSpacing(text);
            sink.fzdc(text.Trim());
        }
    }

    /// <summary>
    /// Prints the node's text up to its length, leaving out the end-line character that
    /// TerminateToken places at index length. With length 5 and that character at index 5, indices
    /// 0 to 4 are printed; otherwise indices 0 to 5. The wrap point is marked at countA, and an
    /// empty token prints nothing.
    /// </summary>
    private int WriteTokenLine()
    {
        int start;
        printer.BeginMeasure(out start);
        if (GetCurrentToken().IsEmpty())
        {
            return start;
        }

        int end = (GetCurrentToken().CharAt(GetLineLength()) == GetEndLineChar()) ? GetLineLength() : (GetLineLength() + 1);
        if (end <= 0)
        {
            return start;
        }

        for (int i = 0; i <= end - 1; i++)
        {
            if (i == GetLineCountA())
            {
                printer.MarkWrapStart();
            }

            printer.AppendEncoded(GetCurrentToken().CharAt(i));
        }

        return start;
    }

    /// <summary>
    /// Prints the items with the wrap point at countA, passing 100000 as the limit to WriteIntList.
    /// </summary>
    private int WriteItemLine()
    {
        int start;
        printer.BeginMeasure(out start);
        printer.WriteIntList(GetLineItems(), GetLineCountA(), 100000);
        return start;
    }

    /// <summary>
    /// Prints the context from the current line outward, pointing currentLine at each entry so all
    /// line accessors describe it, then restores the last list element, the current line. Walking
    /// stops after the first node line with a source and countB 0, or after the bottom entry. Those
    /// two lines always print; others print only while fewer than GetContextLineLimit() have been
    /// shown, and a separator marks the cut once.
    /// </summary>
    internal void EmitOutput()
    {
        int shown = -1;
        List<LineState> lines = GetLineStates();
        lines.Reverse();
        lineIndex = GetStackDepth();
        bool last = false;
        while (true)
        {
            currentLine = lines[lineIndex];
            last = !last && (int)GetLineKind() != 0 && (GetLineSource() != null && GetLineCountB() == 0 || lineIndex == 0);
            if (lineIndex == GetStackDepth() || last || shown < GetContextLineLimit())
            {
                // Finished literal frames (action 3 with countA at or past the length) are skipped
                // unless they are the current line.
                if (lineIndex == GetStackDepth() || (int)GetLineKind() != 0 || GetLineAction() != (Action2)3 || GetLineCountA() < GetLineLength())
                {
                    printer.ResetCount();
                    savedPrintMode = printMode;
                    LineSink sink = new LineSink();
                    if (printer.TopNode() != null)
                    {
                        printer.TopNode().dhct().Add(sink);
                    }

                    int start;
                    if ((int)GetLineKind() != 0)
                    {
                        DescribeNode(sink);
                        start = WriteTokenLine();
                    }
                    else
                    {
                        DescribeAction(sink);
                        start = WriteItemLine();
                    }

                    printMode = savedPrintMode;
                    printer.WriteWrapped(start, sink);
                    shown++;
                }
            }
            else if (shown == GetContextLineLimit())
            {
                printer.AppendWithSpacing(StringTable5.Lookup(-844336599));
                shown++;
            }

            if (last)
            {
                break;
            }

            lineIndex--;
        }

        currentLine = lines[lines.Count - 1];
    }

    /// <summary>
    /// Saves a clone so that currentLine stays the live top to edit. The limit of 5000 is tested
    /// only when the depth exceeds the previous maximum, which happens on each new maximum.
    /// </summary>
    internal void PushLineState()
    {
        if (GetStackDepth() > maxDepth)
        {
            maxDepth = GetStackDepth();
            if (GetStackDepth() == 5000)
            {
                ThrowFormatError(StringTable5.Lookup(-843637898), 5000);
            }
        }

        lineStack.Push(currentLine.Clone());
    }

    private void PopLineState()
    {
        currentLine = lineStack.Pop();
    }

    private void PushLiteralRange(List<int> items)
    {
        PushRange(items, (Action2)3);
    }

    internal void PushLiteralRangeAlt(List<int> items)
    {
        PushRange(items, (Action2)4);
    }

    internal void PushLiteralRange(int token)
    {
        PushRange(token, (Action2)3);
    }

    internal void PushRange(int token, Action2 action)
    {
        List<int> list = new List<int>();
        list.Add(token);
        PushRange(list, action);
    }

    /// <summary>
    /// Actions below 5 start with countA 0. Action 5 instead records the markerLists count in
    /// markerB for CloseFrame. Higher actions start with countA 0 and, at macro trace level 2 or
    /// above, print the items with a label: special labels for 14 and 16, otherwise opcode 72 with
    /// action - 6 + ReadKey25().
    /// </summary>
    internal void PushRange(List<int> items, Action2 action)
    {
        PushLineState();
        SetLineKind((ScanFlags)0);
        SetLineItems(items);
        SetLineAction(action);
        if ((int)action < 5)
        {
            SetLineCountA(0);
            return;
        }

        if (action == (Action2)5)
        {
            SetMarkerB(GetMarkerListCount());
            return;
        }

        SetLineCountA(0);
        if (GetMacroTraceLevel() <= 1)
        {
            return;
        }

        SaveOutputMode();
        printer.AppendWithSpacing(string.Empty);
        switch (action)
        {
            case (Action2)14:
                printer.AppendPrefixed(StringTable5.Lookup(-844942933));
                break;
            case (Action2)16:
                printer.AppendPrefixed(StringTable5.Lookup(-845013079));
                break;
            default:
                printer.AppendOpcode((TokenKind3)72, (int)action - 6 + ReadKey25(), null);
                break;
        }

        printer.AppendText(StringTable5.Lookup(-845062988)).WriteIntList(items);
        RestoreOutputMode(false);
    }

    /// <summary>
    /// Always pops the line and then checks for pending interrupts. Action 5 removes the marker
    /// lists added since its push. Action 1 raises an error if the budget has fallen to 500000 or
    /// lower, and otherwise sets it to 0.
    /// </summary>
    internal void CloseFrame()
    {
        if ((int)GetLineAction() >= 3)
        {
            if (GetLineAction() == (Action2)5)
            {
                while (GetMarkerListCount() > GetMarkerB())
                {
                    markerLists.Remove(GetMarkerListCount() - 1);
                }
            }
        }
        else if (GetLineAction() == (Action2)1)
        {
            if (scope.budget <= 500000)
            {
                ThrowError(StringTable5.Lookup(-843638001));
            }

            scope.budget = 0;
        }

        PopLineState();
        FlushPending();
    }

    /// <summary>
    /// First closes finished item frames on top (countA equal to length, action other than 2),
    /// which can run FlushPending. Tokens below 512 lower the budget by one and tokens from 512 to
    /// 767 raise it; tokens from 768 up leave it unchanged.
    /// </summary>
    internal void EmitLiteral(int token)
    {
        while ((int)GetLineKind() == 0 && GetLineCountA() == GetLineLength() && GetLineAction() != (Action2)2)
        {
            CloseFrame();
        }

        List<int> list = new List<int>();
        list.Add(token);
        if (token < 768)
        {
            if (token < 512)
            {
                scope.budget--;
            }
            else
            {
                scope.budget++;
            }
        }

        PushLineState();
        SetLineKind((ScanFlags)0);
        SetLineItems(list);
        SetLineAction((Action2)3);
        SetLineCountA(0);
    }

    /// <summary>
    /// interruptsAllowed is false only while the literal is pushed, so CloseFrame's FlushPending
    /// cannot prompt halfway; the statement is then emitted with interrupts allowed again.
    /// </summary>
    internal void EmitLiteralNoBreak(int token)
    {
        interruptsAllowed = false;
        EmitLiteral(token);
        interruptsAllowed = true;
        EmitStatement();
    }

    /// <summary>
    /// Same as EmitLiteralNoBreak, except that the pushed frame's action is changed to 4.
    /// </summary>
    internal void EmitLiteralAlt(int token)
    {
        interruptsAllowed = false;
        EmitLiteral(token);
        SetLineAction((Action2)4);
        interruptsAllowed = true;
        EmitStatement();
    }

    /// <summary>
    /// At most 10 nodes may be open; the eleventh push fails through ThrowFormatError. The new
    /// node's code is its depth, and its per-code entries are reset: empty token, saved outer
    /// lineNumber and, when IsSourceRlc() holds, flag, journal mark and block mark.
    /// </summary>
    internal void PushNode()
    {
        if (nodeDepth == 10)
        {
            ThrowFormatError(StringTable5.Lookup(-843637960), 10);
        }

        nodeDepth++;
        PushLineState();
        SetLineCode(nodeDepth);
        if (IsSourceRlc())
        {
            nodeFlags[GetLineCode()] = false;
            journalMarks[GetLineCode()] = GetFrameMark();
            blockMarks[GetLineCode()] = GetTopBlockIndex();
        }

        savedLineNumbers[GetLineCode()] = lineNumber;
        tokens[GetLineCode()] = ByteString.Empty;
        SetLineKind((ScanFlags)1);
        SetLineSource(null);
        SetLineCountB(0);
    }

    /// <summary>
    /// Restores the outer lineNumber. A split-input node (countB 18 or 19) drops its queue; a node
    /// with a source adds its seekable stream's length to the byte count and closes its reader. A
    /// StreamSourceProvider source is not closed while at most one saved entry lies below it.
    /// </summary>
    internal void CloseNode()
    {
        lineNumber = savedLineNumbers[GetLineCode()];
        if (GetLineCountB() == 18 || GetLineCountB() == 19)
        {
            PopSplitInput();
        }
        else if (GetLineSource() != null)
        {
            Stream stream = GetReader().BaseStream;
            if (stream != null && stream.CanSeek && stream.CanRead)
            {
                AddByteCount(stream.Length);
            }

            if (!(GetLineSource() is StreamSourceProvider) || lineStack.Count > 1)
            {
                printer.CloseResource(GetReader());
            }
        }

        PopLineState();
        nodeDepth--;
    }

    /// <summary>
    /// Closes finished top-level nodes (countA past length) from the top of the stack, then
    /// flushes.
    /// </summary>
    internal void SkipAhead()
    {
        while ((int)GetLineKind() != 0 && IsTopLevel() && GetStackDepth() > 0 && GetLineCountA() > GetLineLength())
        {
            CloseNode();
        }

        printer.FlushSection();
    }

    /// <summary>
    /// Returns to an empty context: node depth 0, code 0, initial kind and full budget. With
    /// IsSourceRlc(), the depth 0 marks are seeded with 0 and -1, where -1 matches
    /// GetTopBlockIndex() for an empty block stack.
    /// </summary>
    internal void ResetState()
    {
        lineStack.Clear();
        maxDepth = 0;
        nodeDepth = 0;
        openGroups = 0;
        splitCount = 0;
        if (IsSourceRlc())
        {
            journalMarks[0] = 0;
            blockMarks[0] = -1;
        }

        markerLists.Clear();
        currentLine.kind = (ScanFlags)33;
        SetLineCode(0);
        lineNumber = 0;
        scope.budget = 1000000;
    }

    /// <summary>
    /// The new header records the kind and lineNumber; the previous current header is kept on
    /// blockStack.
    /// </summary>
    internal void EnterFrame(char kind)
    {
        blockStack.Push(currentBlock);
        currentBlock = new BlockHeader(kind, lineNumber);
    }

    /// <summary>
    /// UnwindFrames runs before the pop, while GetTopBlockIndex() still matches the marks it
    /// compares against.
    /// </summary>
    internal void LeaveFrame()
    {
        if (IsSourceRlc() && blockMarks[nodeDepth] == GetTopBlockIndex())
        {
            UnwindFrames();
        }

        currentBlock = blockStack.Pop();
    }

    /// <summary>
    /// Explains why the file cannot be used, then asks for a new name; with interactionMode below 2
    /// it raises an error instead of prompting. Leading spaces are skipped and characters are taken
    /// until TryAppendChar refuses one. A name without an extension gets the given extension in the
    /// same directory.
    /// </summary>
    internal SourceFile RotateFile(SourceFile file, string purpose, string extension)
    {
        if (purpose == StringTable5.Lookup(-843637808))
        {
            BeginMessage(StringTable5.Lookup(-843637782));
        }
        else
        {
            BeginMessage(StringTable5.Lookup(-843637888));
        }

        printer.AppendName(file).AppendText(StringTable5.Lookup(-845045948));
        if (extension == StringTable5.Lookup(-845114940))
        {
            EmitOutput();
        }

        printer.AppendWithSpacing(StringTable5.Lookup(-843637854)).AppendText(purpose);
        if ((int)interactionMode < 2)
        {
            ThrowError(StringTable5.Lookup(-843635641));
        }

        ByteString answer = printer.PromptLine(StringTable5.Lookup(-845016053));
        StringBuilder builder = new StringBuilder();
        printer.NoOperation();
        int position = 0;
        while (position < answer.GetLength() && answer.CharAt(position) == ' ')
        {
            position++;
        }

        while (position != answer.GetLength() && printer.TryAppendChar(answer.CharAt(position), builder))
        {
            position++;
        }

        SourceFile result = printer.CreateName(builder);
        if (result.GetExtension() == string.Empty)
        {
            result = new SourceFile(result.GetDirectory() + Path.GetFileNameWithoutExtension(result.GetFileName()) + extension, true);
        }

        return printer.EncodeName(result);
    }

    /// <summary>
    /// Sink kinds 0 and 1 open no file, and kind 1 only raises printMode by 2. Otherwise a sibling
    /// name is tried, and each refusal by TryOpenOutput leads to RotateFile prompting for another
    /// name. The header, output path, time stamp and outermost input text follow, and printMode
    /// ends two above its entry value, so 17 becomes 19.
    /// </summary>
    internal void OpenFile()
    {
        if ((int)GetSinkKind() < 2)
        {
            if ((int)GetSinkKind() >= 1)
            {
                printMode += 2;
            }

            return;
        }

        PrintMode savedMode = printMode;
        if (string.IsNullOrEmpty(printer.GetCurrentName()))
        {
            printer.SetCurrentName(StringTable5.Lookup(-843635598));
        }

        outputFile = printer.MakeSiblingName(new FileInfo(printer.GetCurrentName()), StringTable5.Lookup(-845118228));
        while (!printer.TryOpenOutput(archive, outputFile))
        {
            printMode = (PrintMode)17;
            outputFile = RotateFile(outputFile, StringTable5.Lookup(-843635707), StringTable5.Lookup(-845118228));
        }

        printMode = (PrintMode)18;
        printer.SetCompact(true);
        printer.WriteText(header);
        printer.AppendLiteral(GetOutputPath()).AppendText(StringTable5.Lookup(-844715257));
        printer.AppendText(DateTime.Now.ToString(StringTable5.Lookup(-843635686)));
        if (IsSourceRlc())
        {
            printer.AppendWithSpacing(StringTable5.Lookup(-843652669));
        }

        printer.AppendWithSpacing(StringTable5.Lookup(-845068296));
        // GetLineStates is not reversed here, so index GetStackDepth() is the oldest entry. Its
        // length bounds the text printed from tokens[0], and an end-line character at that
        // position is left out.
        LineState first = GetLineStates()[GetStackDepth()];
        ByteString entry = GetTokenEntry();
        if (first.GetLength() < entry.GetLength())
        {
            int last = first.GetLength();
            if (entry.CharAt(first.GetLength()) == GetEndLineChar())
            {
                last--;
            }

            for (int i = 0; i <= last; i++)
            {
                printer.AppendEncoded(entry.CharAt(i));
            }
        }

        printer.FlushSection();
        printMode = savedMode + 2;
    }

    /// <summary>
    /// Saves a copy and gives the live scope a new, empty pendingItems list; the other fields carry
    /// over until changed.
    /// </summary>
    internal void PushScope()
    {
        scopeStack.Push(scope.Clone());
        scope.pendingItems = new List<Node2>();
    }

    /// <summary>
    /// Clears the inner pending list before restoring, so the saved copy's own list is left
    /// untouched.
    /// </summary>
    internal void PopScope()
    {
        scope.pendingItems.Clear();
        scope = scopeStack.Pop();
    }

    /// <summary>
    /// Skips finished item frames that are not action 2, moving from the current line outward. It
    /// passes only if it then lands on an item frame of action 2 whose countA has reached its
    /// length, and raises an error otherwise.
    /// </summary>
    internal void CheckTrailing()
    {
        List<LineState> lines = GetLineStates();
        lines.Reverse();
        lineIndex = GetStackDepth();
        while (lines[lineIndex].GetCode() != (Action2)2 && lines[lineIndex].countA == lines[lineIndex].GetLength() && (int)lines[lineIndex].kind == 0)
        {
            lineIndex--;
        }

        if (lines[lineIndex].GetCode() == (Action2)2 && lines[lineIndex].countA >= lines[lineIndex].GetLength() && (int)lines[lineIndex].kind == 0)
        {
            return;
        }

        ThrowError(StringTable5.Lookup(-843638001));
    }

    /// <summary>
    /// Help tokens, when present, are printed instead of messages. Without them, the four-line text
    /// is used the first time and a short line afterwards, but the first time is recorded only when
    /// interactionMode is below 3.
    /// </summary>
    internal void WriteText(string text)
    {
        BeginMessage(string.Empty).AppendLiteral(text);
        if (GetHelpTokens() != null)
        {
            useHelpTokens = true;
            EmitStatement();
            useHelpTokens = false;
        }
        else if (longHelpShown)
        {
            AddMessage(StringTable5.Lookup(-843635661), true);
            EmitStatement();
            useHelpTokens = false;
        }
        else
        {
            if ((int)interactionMode < 3)
            {
                longHelpShown = true;
            }

            AddMessage(StringTable5.Lookup(-843635491), true).AddMessage(StringTable5.Lookup(-843635564), false).AddMessage(StringTable5.Lookup(-843635390), false)
                .AddMessage(StringTable5.Lookup(-843635451), false);
            EmitStatement();
            useHelpTokens = false;
        }
    }

    private void WriteHelpList()
    {
        printer.WriteIntList(GetHelpTokens());
    }

    /// <summary>
    /// Returns false after a fixed line when no block is open. Otherwise it prints Count entries
    /// numbered down from Count: first the current header, then the stacked headers from the most
    /// recent. Each entry's values are loaded after the previous one is printed, so the oldest
    /// stacked header is read but not printed.
    /// </summary>
    internal bool EmitFrameList()
    {
        SaveOutputMode();
        printer.AppendWithSpacing(string.Empty).FlushSection();
        List<BlockHeader> blocks = GetFrameList();
        int remaining = blocks.Count;
        if (remaining == 0)
        {
            printer.AppendWithSpacing(StringTable5.Lookup(-843635403)).AppendText(StringTable5.Lookup(-843635398));
            return false;
        }

        int level = GetCurrentBlockLevel();
        int position = GetCurrentBlockIndex();
        jpi type = GetFrameTop();
        for (int i = 0; i < blocks.Count; i++)
        {
            printer.AppendWithSpacing(StringTable5.Lookup(-843635235)).AppendInt(remaining--).AppendText(StringTable5.Lookup(-845016053))
                .AppendOpcode((TokenKind3)105, level, null);
            if (type == (jpi)2)
            {
                printer.AppendPrefixed(StringTable5.Lookup(-844379727));
            }

            printer.AppendOffset(position);
            level = blocks[i].GetBlockLevel();
            position = blocks[i].GetBlockIndex();
            type = blocks[i].GetBlockType();
        }

        return true;
    }

    /// <summary>
    /// Replays journal frames from the frame mark with the depth one lower, printing one
    /// parenthesised entry per frame and consuming it through RestoreJournalEntry(true) until the
    /// current frame is 0; top, depth and frame are restored afterwards. nodes is walked from its
    /// end in step with the frames, skipping ids of 102, and at index 0 the id is forced to 1.
    /// </summary>
    internal void WriteFormatted(List<CellNode> nodes, int baseCode, int nextCode)
    {
        int index = nodes.Count - 1;
        int savedTop = GetJournalTop();
        byte savedDepth = GetDepth();
        Frame savedFrame = GetCurrentFrame();
        SetJournalTop(GetFrameMark());
        byte depth = GetDepth();
        SetDepth((byte)(depth - 1));
        int pairing = 1;
        printer.AppendWithSpacing(string.Empty).FlushSection();
        while (true)
        {
            // state sets how much follows the frame label: 0 adds the journal value at -4, 1 or
            // less adds the text and amount, and 2 or less adds an opening brace; 3 leaves only
            // the closing parenthesis.
            int state = 0;
            printer.AppendWithSpacing(StringTable5.Lookup(-843635403)).AppendKind(true);
            if ((int)GetCurrentFrame() == 0)
            {
                break;
            }

            int id = 0;
            do
            {
                if (index < nodes.Count)
                {
                    id = nodes[index].Id;
                }

                if (index > 0)
                {
                    index--;
                }
                else
                {
                    id = 1;
                }
            }
            while (id == 102);
            printer.AppendText(StringTable5.Lookup(-845040785));
            string text = null;
            switch (GetCurrentFrame())
            {
                case (Frame)1:
                    index++;
                    state = 2;
                    break;
                case (Frame)2:
                case (Frame)3:
                    text = StringTable5.Lookup(-843652327);
                    break;
                case (Frame)4:
                    text = StringTable5.Lookup(-843660758);
                    break;
                case (Frame)5:
                    text = StringTable5.Lookup(-843652306);
                    break;
                case (Frame)6:
                    // pairing alternates. A Frame 6 seen while pairing is nonzero prints one of
                    // two labels, moves index back by pairing (forward by one when pairing is -1)
                    // and sets pairing to 0. The next Frame 6 prints a label chosen by whether id
                    // is -1 and resets pairing to 1.
                    if (pairing == 0)
                    {
                        text = (id == -1) ? StringTable5.Lookup(-843649659) : StringTable5.Lookup(-844947490);
                        pairing = 1;
                        state = 1;
                    }
                    else
                    {
                        printer.AppendText((pairing == 1) ? StringTable5.Lookup(-843635220) : StringTable5.Lookup(-844725653));
                        if (index >= pairing)
                        {
                            index -= pairing;
                        }

                        pairing = 0;
                        state = 3;
                    }

                    break;
                case (Frame)7:
                    index++;
                    pairing = -1;
                    BeginMessage(StringTable5.Lookup(-843649419));
                    state = 2;
                    break;
                case (Frame)8:
                    printer.AppendText(StringTable5.Lookup(-844873421));
                    state = 3;
                    break;
                case (Frame)9:
                    state = 2;
                    break;
                case (Frame)10:
                case (Frame)13:
                    printer.AppendPrefixed((GetCurrentFrame() == (Frame)10) ? StringTable5.Lookup(-843658806) : StringTable5.Lookup(-843649434));
                    // The string is appended once for each of 1, 2 and 3 that does not exceed the
                    // journal value, so at most three times.
                    for (int j = 1; j <= 3; j++)
                    {
                        if (j <= GetJournalValue(-2))
                        {
                            printer.AppendText(StringTable5.Lookup(-844223716));
                        }
                    }

                    state = 2;
                    break;
                case (Frame)11:
                    {
                        int level = GetJournalValue(-2);
                        // A level of 255 gets its own label and no number; any other level is
                        // printed after a different label.
                        printer.AppendPrefixed((level == 255) ? StringTable5.Lookup(-843649174) : StringTable5.Lookup(-843661073));
                        if (level != 255)
                        {
                            printer.AppendInt(level);
                        }

                        state = 2;
                        break;
                    }
                case (Frame)12:
                    text = StringTable5.Lookup(-843661200);
                    state = 1;
                    break;
                case (Frame)14:
                    index++;
                    printer.AppendPrefixed(StringTable5.Lookup(-843649577));
                    state = 3;
                    break;
                case (Frame)15:
                    // A '$' is printed unless id differs from 203 while nodes[index].Id is 203; in
                    // that case an opcode carrying journal value -2 is printed instead.
                    if (id == 203)
                    {
                        printer.AppendChar('$');
                    }
                    else if (nodes[index].Id == 203)
                    {
                        printer.AppendOpcode((TokenKind3)48, GetJournalValue(-2), null);
                        state = 3;
                        break;
                    }

                    printer.AppendChar('$');
                    state = 3;
                    break;
                case (Frame)16:
                    printer.AppendPrefixed(StringTable5.Lookup(-844704514));
                    state = 3;
                    break;
            }

            if (state == 0)
            {
                int value = GetJournalValue(-4);
                if (value != 0)
                {
                    // Values below 1073741824 print opcode 21 when the node id is 1 or -1 and 22
                    // otherwise, flagged when the value is not positive, then its absolute value.
                    // Values from 1073741824 up to baseCode print value - 1073741824 and '=',
                    // after a prefix and removing 32768 once value reaches 1073774592, so
                    // 1073774600 prints 8. Larger values print opcode 31 with value - (nextCode -
                    // 100).
                    if (value < 1073741824)
                    {
                        printer.AppendOpcode((TokenKind3)((Math.Abs(nodes[index].Id) == 1) ? 21 : 22), (value <= 0) ? 1 : 0, null);
                        printer.AppendFixed(Math.Abs(value));
                    }
                    else if (value < baseCode)
                    {
                        if (value >= 1073774592)
                        {
                            printer.AppendPrefixed(StringTable5.Lookup(-845023748));
                            value -= 32768;
                        }

                        printer.AppendPrefixed(StringTable5.Lookup(-843649344)).AppendInt(value - 1073741824).AppendChar('=');
                    }
                    else
                    {
                        printer.AppendOpcode((TokenKind3)31, value - (nextCode - 100), null);
                    }
                }
            }

            if (state <= 1)
            {
                printer.AppendPrefixed(text);
                int amount = GetJournalValue(-2);
                if (amount != 0)
                {
                    // The nonzero amount from slot -2 is printed with one of two labels, chosen by
                    // whether slot -3 is 0.
                    printer.AppendChar(' ').AppendText((GetJournalValue(-3) == 0) ? StringTable5.Lookup(-844683676) : StringTable5.Lookup(-843635206))
                        .AppendFixed(amount)
                        .AppendText(StringTable5.Lookup(-844752525));
                }
            }

            if (state <= 2)
            {
                printer.AppendChar('{');
            }

            printer.AppendChar(')');
            RestoreJournalEntry(true);
        }

        SetJournalTop(savedTop);
        SetDepth(savedDepth);
        SetCurrentFrame(savedFrame);
    }

    /// <summary>
    /// Keeps prompting through RotateFile until gugq() of the archive entry for the name is
    /// non-null, then reports the name and output path and returns gugq() of that entry.
    /// </summary>
    internal Stream OpenOutputStream()
    {
        SourceFile file = printer.MakeSiblingName(new FileInfo(printer.GetCurrentName()), StringTable5.Lookup(-843635315));
        ArchiveEntry entry = archive.__nea3a0a0a01009782b8506884(file.GetFileName());
        while (entry.gugq() == null)
        {
            file = RotateFile(file, StringTable5.Lookup(-843635310), StringTable5.Lookup(-843635315));
            entry = archive.__nea3a0a0a01009782b8506884(file.GetFileName());
        }

        printer.AppendWithSpacing(StringTable5.Lookup(-843635285)).AppendLiteral(file.GetFileName()).AppendWithSpacing(string.Empty)
            .AppendLiteral(GetOutputPath());
        return entry.gugq();
    }

    /// <summary>
    /// Writes cells as pairs of counts: a run of literal records, then how many following cells
    /// repeat the last one written. ParseBlockOps reads the same pairs and copies the preceding
    /// cell for each repeat. Example: cells A B C C C D from index 0 give 3, A, B, C, then 2; D
    /// then starts the next pair as 1, D, 0.
    /// </summary>
    internal void WriteRanges(RecordWriter3 writer)
    {
        int index = ReadKey1();
        int scan;
        int rangeEnd;
        do
        {
            bool found = false;
            for (scan = index; scan < ReadKey54() - 1; scan++)
            {
                if (GetCell(scan).__n1edef9f1220572798b0d7b9b(GetCell(scan + 1), true))
                {
                    found = true;
                    break;
                }
            }

            if (found)
            {
                scan++;
                rangeEnd = scan;
                while (scan < ReadKey54() - 1 && GetCell(scan).__n1edef9f1220572798b0d7b9b(GetCell(scan + 1), true))
                {
                    scan++;
                }
            }
            else
            {
                rangeEnd = ReadKey54();
            }

            writer.WriteInt32(rangeEnd - index);
            for (; index < rangeEnd; index++)
            {
                writer.WriteTypedRecord(GetCell(index));
            }

            index = scan + 1;
            writer.WriteInt32(index - rangeEnd);
        }
        while (index < ReadKey54());
        // The same pair layout continues up to ReadKey59() inclusive, but here runs are found by
        // comparing euqv() of neighbouring GetRzzAt entries.
        do
        {
            bool found = false;
            for (scan = index; scan < ReadKey59(); scan++)
            {
                if (GetRzzAt(scan).euqv() == GetRzzAt(scan + 1).euqv())
                {
                    found = true;
                    break;
                }
            }

            if (found)
            {
                scan++;
                rangeEnd = scan;
                while (scan < ReadKey59() && GetRzzAt(scan).euqv() == GetRzzAt(scan + 1).euqv())
                {
                    scan++;
                }
            }
            else
            {
                rangeEnd = ReadKey59() + 1;
            }

            writer.WriteInt32(rangeEnd - index);
            for (; index < rangeEnd; index++)
            {
                writer.WriteTypedRecord(GetCell(index));
            }

            index = scan + 1;
            writer.WriteInt32(index - rangeEnd);
        }
        while (index <= ReadKey59());
        WriteCellOffsets(writer);
        SaveStringTable(writer);
        // Reports the record count and byte count written, then the string count.
        printer.FlushSection().AppendInt(writer.GetRecordCount()).AppendText(StringTable5.Lookup(-843635126))
            .AppendChar('&')
            .AppendInt(writer.GetByteCount());
        printer.FlushSection().AppendInt(GetStringCount()).AppendText(StringTable5.Lookup(-843635080));
    }

    /// <summary>
    /// Reads count pairs until the index passes ReadKey59(): a literal count of at least 1, read
    /// entry by entry, then a repeat count of at least 0 filled with copies of the cell just
    /// before. Counts that would run past ReadKey59() + 1, or a literal count below 1, throw cuc.
    /// </summary>
    internal void ParseBlockOps(BinaryDataReader reader)
    {
        int index = ReadKey1();
        do
        {
            int count = reader.ReadInt32();
            if (count < 1 || index + count > ReadKey59() + 1)
            {
                throw new cuc();
            }

            for (int i = index; i <= index + count - 1; i++)
            {
                reader.ReadEntry(i, this);
            }

            index += count;
            count = reader.ReadInt32();
            if (count < 0 || index + count > ReadKey59() + 1)
            {
                throw new cuc();
            }

            for (int j = index; j <= index + count - 1; j++)
            {
                SetCell(j, GetCell(index - 1));
            }

            index += count;
        }
        while (index <= ReadKey59());
        ReadCellOffsets(reader);
        LoadStringTable(reader);
    }

    /// <summary>
    /// Clears cells, then unwinds every stacked line, closing item frames with CloseFrame and nodes
    /// with CloseNode. Unless quiet, it closes open groups, reports any depth above 1 and every
    /// open block, leaving each block. A closing note is added only when outputState is nonzero,
    /// either outputState is 1 or interactionMode is below 3, and printMode is 19; printMode is 17
    /// while it prints.
    /// </summary>
    internal void FinishEmit(SourceParser sourceParser, bool quiet)
    {
        ClearCells();
        while (GetStackDepth() > 0)
        {
            if ((int)GetLineKind() == 0)
            {
                CloseFrame();
            }
            else
            {
                CloseNode();
            }
        }

        if (quiet)
        {
            return;
        }

        while (openGroups > 0)
        {
            printer.AppendText(StringTable5.Lookup(-844915817));
            openGroups--;
        }

        if (GetDepth() > 1)
        {
            printer.AppendWithSpacing(StringTable5.Lookup(-844758401)).AppendPrefixed(StringTable5.Lookup(-843635165)).AppendText(StringTable5.Lookup(-843635137)).AppendInt(GetDepth() - 1)
                .AppendChar(')');
            if (IsSourceRlc())
            {
                // The parser is cast to ScriptParser here, so any other parser type throws
                // InvalidCastException.
                ScriptParser script = (ScriptParser)(object)sourceParser;
                WriteFormatted(script.GetAllScopes(), script.BaseErrorCode(), script.NextErrorCode());
            }
        }

        while (PeekFrame() != null)
        {
            printer.AppendWithSpacing(StringTable5.Lookup(-844758401)).AppendPrefixed(StringTable5.Lookup(-843634992)).AppendText(StringTable5.Lookup(-843634963))
                .AppendOpcode((TokenKind3)105, GetCurrentBlockLevel(), null);
            if (currentBlock.GetBlockIndex() != 0)
            {
                printer.AppendText(StringTable5.Lookup(-843634959)).AppendInt(GetCurrentBlockIndex());
            }

            printer.AppendText(StringTable5.Lookup(-843635071));
            LeaveFrame();
        }

        if ((int)outputState == 0)
        {
            return;
        }

        if (outputState != (LoadedResult)1 && (int)interactionMode >= 3)
        {
            return;
        }

        if (printMode != (PrintMode)19)
        {
            return;
        }

        printMode = (PrintMode)17;
        printer.AppendText(StringTable5.Lookup(-843635046));
        printMode = (PrintMode)19;
    }

    /// <summary>
    /// Splits text on the configured newline character; an empty text still yields one empty line.
    /// The pieces are queued and a node is opened for them with lineNumber 0 and countA one past a
    /// length of 0. Mode above 0 gives countB 19, reserves space, writes an opening text and counts
    /// an open group; otherwise countB is 18. The FileSource3 source keeps IsTopLevel false.
    /// </summary>
    internal void BeginSplitInput(string text, int mode)
    {
        Queue<string> queue = new Queue<string>();
        string[] parts = text.Split(new char[]
        {
            (char)GetNewLineChar()
        });
        foreach (string item in parts)
        {
            queue.Enqueue(item);
        }

        splitInputs.Push(queue);
        PushNode();
        lineNumber = 0;
        SetLineLength(0);
        SetLineCountA(GetLineLength() + 1);
        SetLineCountB((mode > 0) ? 19 : 18);
        if (mode > 0)
        {
            printer.ReserveSpace(string.Empty, 3);
            printer.AppendText(StringTable5.Lookup(-843634849));
            openGroups++;
        }

        SetLineSource(new FileSource3());
    }

    /// <summary>
    /// Reads only from the most recent queue. It returns false when there is none or it is empty,
    /// leaving the token unchanged.
    /// </summary>
    internal bool TryReadNextLine()
    {
        if (splitInputs.Count == 0)
        {
            return false;
        }

        Queue<string> queue = splitInputs.Peek();
        if (queue.Count == 0)
        {
            return false;
        }

        PushToken(new ByteString(queue.Dequeue()));
        return true;
    }

    private void PopSplitInput()
    {
        splitInputs.Pop();
    }

    /// <summary>
    /// Ignored while the current line is disabled.
    /// </summary>
    internal void AddByteCount(long count)
    {
        if (IsCurrentEnabled())
        {
            byteCount += count;
        }
    }
}
