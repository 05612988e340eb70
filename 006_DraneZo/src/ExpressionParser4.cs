/*
 * Reads and dispatches tokens for an expression reader. The constructors choose a source (none, a
 * file path or a stream), make sure a layout sink exists, and start a stack of StateNode3 frames.
 * Helper objects (scanner, tokenizer, emitter, binder, linker) are built on first use through
 * overridable Create methods and then cached, so building the tokenizer or linker also builds the
 * scanner and binder. OnTextToken dispatches on the token kind held in fpds and pushes values
 * through fpeg(). HandleExtendedCode fills fpds from a table entry and follows at most one
 * redirect. Integer lists kept in groupMap under GroupKey values are emitted by EmitGroup.
 */
using System.Collections.Generic;

internal partial class ExpressionParser4 : HookBase
{
    /// <summary>
    /// Cached scanner. It stays null until GetScanner2 first builds it, and GetTokenizer,
    /// GetEmitter and GetLinker all depend on it.
    /// </summary>
    private FlowAdjuster scanner;

    private IScanner tokenizer;

    private Emitter emitter;

    private ParagraphLayout5 linker;

    private Binder binder;

    private GraphicsElement2 context;

    private List<int> codeVariables;

    private List<int> intVariables;

    /// <summary>
    /// The innermost frame. It is kept outside `frames`, which holds only its ancestors, so
    /// GetAllFrames adds it separately.
    /// </summary>
    internal StateNode3 currentFrame;

    /// <summary>
    /// Set to currentFrame.Children only in ResetFrames; PushFrame and PopFrame leave it pointing
    /// at the root frame's children.
    /// </summary>
    internal List<ResourceBase2> frameValues;

    private int lastDepth;

    private List<ResourceBase2> pendingLabels;

    private bool flagPending;

    private int markIndex;

    private PackedFlags3 packedFlags;

    private int startOffset;

    private int endOffset;

    private ResourceBase2 currentResource;

    private int resourceIndex;

    private ushort lowWord;

    private ushort highWord;

    private bool hasPending;

    private char openChar;

    private char closeChar;

    private int charCount;

    private bool firstFlag;

    private bool secondFlag;

    private bool thirdFlag;

    private BaseNode activeState;

    private int activeIndex;

    private TextPair3 sourceFile = null;

    private bool isLocked = false;

    private bool enabled = true;

    private readonly Stack<StateNode3> frames = new Stack<StateNode3>();

    /// <summary>
    /// Highest stack count seen at push time. It is cleared by ResetFrames and limits the depth-40
    /// message in PushFrame to a single write per reset.
    /// </summary>
    private int maxFrameDepth = 0;

    protected List<int> variables = new List<int>();

    private Dictionary<GroupKey, List<int>> groupMap = new Dictionary<GroupKey, List<int>>();

    protected readonly Dictionary<int, List<int>> indexMap = new Dictionary<int, List<int>>();

    private int counter = 0;

    private bool inGroup = false;

    private Stack<CharCodeNode> charCodes = new Stack<CharCodeNode>();

    protected bool isFaulted = false;

    protected int faultCode = 0;

    /// <summary>
    /// Every public constructor chains here, so the base constructor has already run when fpef()
    /// and fpeg() are used. A null context skips the clip-region and container setup.
    /// </summary>
    protected ExpressionParser4(TextPair3 source, GraphicsElement2 context, ContextSettings settings) :
            base(source, settings)
    {
        this.sourceFile = source;
        this.context = context;
        if (this.context != null)
        {
            this.context.SetClipRegion(fpef().GetLayout());
            this.context.SetContainer(fpef().GetRenderer());
        }
        // Comes last because the root frame reads fpeg().CurrentLine.
        ResetFrames();
    }

    /// <summary>
    /// Takes no source, so a layout must already be configured; without one it throws.
    /// </summary>
    public ExpressionParser4(GraphicsElement2 context, ContextSettings settings) : this((TextPair3)null, context, settings)
    {
        if (fpef().GetLayout() == null)
        {
            throw new System.Exception(StringDecoder2.GetString(1579610570));
        }
    }

    /// <summary>
    /// When no layout is set, a FileSink is created on the path's directory. A bare file name with
    /// no directory part throws instead. The lock setting is read before fpgh receives the path.
    /// </summary>
    public ExpressionParser4(string inputPath, GraphicsElement2 context, ContextSettings settings) : this(new FileSource(inputPath, System.IO.Path.GetFileName(inputPath)), context, settings)
    {
        if (fpef().GetLayout() == null)
        {
            if (string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(inputPath)))
            {
                throw new System.Exception(StringDecoder2.GetString(1579610597));
            }

            fpef().SetLayout(new FileSink(System.IO.Path.GetDirectoryName(inputPath)));
        }

        isLocked = settings.GetIsLocked();
        fpgh(inputPath);
    }

    /// <summary>
    /// Unlike the path overload, this one cannot create a layout from a directory, so a missing
    /// layout throws. fpgh then receives a fixed decoded name in place of a path.
    /// </summary>
    public ExpressionParser4(System.IO.Stream input, GraphicsElement2 context, ContextSettings settings) : this(new StreamTextProvider(input), context, settings)
    {
        if (fpef().GetLayout() == null)
        {
            throw new System.Exception(StringDecoder2.GetString(1579610570));
        }

        isLocked = settings.GetIsLocked();
        fpgh(StringDecoder2.GetString(1579609667));
    }

    /// <summary>
    /// The root frame has depth 1 and value -65536000. DumpFrame treats any value at or below that
    /// as unset and prints fixed text in place of the number.
    /// </summary>
    private void ResetFrames()
    {
        frames.Clear();
        maxFrameDepth = 0;
        currentFrame = new StateNode3(1, fpeg().CurrentLine);
        frameValues = currentFrame.Children;
        currentFrame.SetValue(-65536000);
    }

    /// <summary>
    /// Packs this parser and the cursor into a two-item argument array and passes them, with a
    /// loaded stream and a fixed key string, to the invoker's hnie.
    /// </summary>
    internal override void NotifyListeners(CursorState cursor)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = cursor;
        ArgumentInvoker invoker = ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd();
        System.IO.Stream templateStream = ResourceLoader7.dzdk();
        invoker.hnie(templateStream, "iG31DCi+'g", args);
    }

    protected virtual FlowAdjuster CreateScanner()
    {
        return new FlowAdjuster();
    }

    /// <summary>
    /// Built on first call from CreateScanner, which subclasses may override, and bound to this
    /// parser and fpeg().
    /// </summary>
    protected FlowAdjuster GetScanner2()
    {
        if (scanner == null)
        {
            scanner = CreateScanner().CloneWithContext(this, fpeg());
        }

        return scanner;
    }

    protected virtual IScanner CreateTokenizer()
    {
        return new IScanner();
    }

    /// <summary>
    /// Passes GetScanner2() to bort, so the first call here also creates the scanner.
    /// </summary>
    protected IScanner GetTokenizer()
    {
        if (tokenizer == null)
        {
            tokenizer = CreateTokenizer().bort(this, fpeg(), GetScanner2());
        }

        return tokenizer;
    }

    protected virtual Emitter CreateEmitter()
    {
        return new Emitter();
    }

    private Emitter GetEmitter()
    {
        if (emitter == null)
        {
            emitter = CreateEmitter().cjpq(fpeg(), GetScanner2());
        }

        return emitter;
    }

    protected virtual Binder CreateBinder()
    {
        return new Binder();
    }

    /// <summary>
    /// OnBinderCreated runs once, just after the field is assigned, so a hook that calls GetBinder
    /// gets the cached binder and does not recurse.
    /// </summary>
    protected Binder GetBinder()
    {
        if (binder != null)
        {
            return binder;
        }
        else
        {
            binder = CreateBinder().Clone(this, fpeg(), context);
            OnBinderCreated();
            return binder;
        }
    }

    protected virtual void OnBinderCreated()
    {
    }

    protected virtual ParagraphLayout5 CreateLinker()
    {
        return new ParagraphLayout5();
    }

    /// <summary>
    /// A first call builds the scanner and the binder if needed, so OnBinderCreated may fire from
    /// here.
    /// </summary>
    protected ParagraphLayout5 GetLinker()
    {
        ParagraphLayout5 result;

        if (linker != null)
        {
            result = linker;
        }
        else
        {
            linker = CreateLinker().Clone(this, fpeg(), GetScanner2(), GetBinder());

            result = linker;
        }

        return result;
    }

    protected GraphicsElement2 GetContext()
    {
        return context;
    }

    protected TextPair3 GetSourceFile()
    {
        return sourceFile;
    }

    internal Dictionary<GroupKey, List<int>> GetGroupMap()
    {
        return groupMap;
    }

    /// <summary>
    /// Returns null when the key is absent. A list stored as null by the setter also comes back as
    /// null.
    /// </summary>
    internal List<int> GetGroupZero()
    {
        List<int> res = null;
        if (!groupMap.TryGetValue(GroupKey.cr, out res))
        {
            return null;
        }

        return res;
    }

    /// <summary>
    /// Replaces any list already stored under this key. EmitGroup skips null entries.
    /// </summary>
    internal void SetGroupZero(List<int> values)
    {
        groupMap[GroupKey.cr] = values;
    }

    internal List<int> GetGroupOne()
    {
        List<int> res = null;
        if (!groupMap.TryGetValue(GroupKey.spce, out res))
        {
            return null;
        }

        return res;
    }

    internal void SetGroupOne(List<int> values)
    {
        groupMap[GroupKey.spce] = values;
    }

    internal List<int> GetGroupTwo()
    {
        List<int> res = null;
        if (!groupMap.TryGetValue(GroupKey.delimiter, out res))
        {
            return null;
        }

        return res;
    }

    internal void SetGroupTwo(List<int> values)
    {
        groupMap[GroupKey.delimiter] = values;
    }

    internal List<int> GetGroupThree()
    {
        List<int> res = null;
        if (!groupMap.TryGetValue(GroupKey.ident, out res))
        {
            return null;
        }

        return res;
    }

    internal void SetGroupThree(List<int> values)
    {
        groupMap[GroupKey.ident] = values;
    }

    internal List<int> GetGroupFour()
    {
        List<int> res = null;
        if (!groupMap.TryGetValue(GroupKey.idc, out res))
        {
            return null;
        }

        return res;
    }

    internal void SetGroupFour(List<int> values)
    {
        groupMap[GroupKey.idc] = values;
    }

    internal List<ResourceBase2> GetPendingLabels()
    {
        return pendingLabels;
    }

    internal void SetPendingLabels(List<ResourceBase2> labels)
    {
        pendingLabels = labels;
    }

    internal int GetCounter()
    {
        return counter;
    }

    internal void SetCounter(int value)
    {
        counter = value;
    }

    internal bool GetFlagPending()
    {
        return flagPending;
    }

    internal void SetFlagPending(bool value)
    {
        flagPending = value;
    }

    /// <summary>
    /// Subclasses may override this constant.
    /// </summary>
    internal virtual int GetFirstCodeKind()
    {
        return 1073742336;
    }

    internal virtual int GetSecondCodeKind()
    {
        return 1073742337;
    }

    protected BaseNode GetActiveState()
    {
        return activeState;
    }

    protected void SetActiveState(BaseNode state)
    {
        activeState = state;
    }

    /// <summary>
    /// The check uses the count before the push. Pushes at counts 0 through 39 raise the maximum
    /// one step each; at count 40 the maximum goes from 39 to 40 and the message is written. Later
    /// pushes at 40 no longer exceed it, so the message is not repeated until ResetFrames runs.
    /// </summary>
    private void PushFrame()
    {
        if (frames.Count > maxFrameDepth)
        {
            maxFrameDepth = frames.Count;
            if (frames.Count == 40)
            {
                fpeg().WriteIndexedAssign(StringDecoder2.GetString(1579610501), 40);
            }
        }

        frames.Push(currentFrame);
        // The new frame takes the old current frame as its parent, which has just been pushed.
        currentFrame = new StateNode3(currentFrame, fpeg().CurrentLine);
    }

    /// <summary>
    /// Returns the parent of currentFrame, not currentFrame itself. Stack.Peek throws
    /// InvalidOperationException when only the root is left.
    /// </summary>
    internal StateNode3 PeekFrame()
    {
        return frames.Peek();
    }

    /// <summary>
    /// Stack enumeration yields the top first, so the list runs from current frame to parent and on
    /// down, with the root last.
    /// </summary>
    internal List<StateNode3> GetAllFrames()
    {
        List<StateNode3> temp = new List<StateNode3>(frames);
        temp.Insert(0, currentFrame);
        return temp;
    }

    /// <summary>
    /// Drops the current frame and restores its parent. Stack.Pop throws when the stack is empty.
    /// </summary>
    internal void PopFrame()
    {
        currentFrame = frames.Pop();
    }

    /// <summary>
    /// After Reverse the root sits at index 0 and the current frame last. The loop counts down, so
    /// the current frame is printed first and the root, at level 0, last.
    /// </summary>
    private void DumpFrames()
    {
        List<StateNode3> allFrames = GetAllFrames();
        allFrames.Reverse();
        fpeg().GetWriter().cgwb(string.Empty).cgvv();
        int level = allFrames.Count - 1;
        while (level >= 0)
        {
            DumpFrame(level, allFrames[level]);
            level -= 1;
        }
    }

    private void DumpFrame(int level, StateNode3 frame)
    {
        fpeg().GetWriter()
                .cgwb(StringDecoder2.GetString(1579608326))
                .cgww(frame.Depth)
                .cgvz(StringDecoder2.GetString(1579594963))
                .cgwf(System.Math.Abs(frame.End));

        // Start is split into fields. For example, 8650753 gives 8650753 % 65536 = 1, 8650753 /
        // 4194304 = 2 and 8650753 / 65536 % 64 = 4.
        if ((frame.Depth == 102) &&
            (frame.Start != 8585216))
        {
            fpeg().GetWriter()
                    .cgvz(StringDecoder2.GetString(1579610540))
                    .cgwf(frame.Start % 65536)
                    .cgvz(StringDecoder2.GetString(1579610559))
                    .cgwf(frame.Start / 4194304)
                    .cgvy(',')
                    .cgwf(frame.Start / 65536 % 64)
                    .cgvy(')');
        }

        // End is always printed as its absolute value, so a negative End is shown only through
        // this extra text.
        if (frame.End < 0)
        {
            fpeg().GetWriter().cgvz(StringDecoder2.GetString(1579610190));
        }

        // Only the root level flushes the linker's lines. Every other level prints its own
        // Children.
        if (level == 0)
        {
            GetLinker().FlushLines();
        }
        else
        {
            fpeg().GetWriter().cgwu(frame.Children);
        }

        // Selects the detail section from the absolute depth. For example, 1 gives 0, 102 or -150
        // gives 1, and 202 gives 2; depths of 303 and above match no case and add nothing.
        int action = System.Math.Abs(frame.Depth) / 101;
        switch (action)
        {
            case 0:

                fpeg().GetWriter().cgwb(StringDecoder2.GetString(1579610193));

                // The sentinel set by ResetFrames.
                if (frame.GetValue() <= -65536000)
                {
                    fpeg().GetWriter().cgvz(StringDecoder2.GetString(1579610208));
                }
                else
                {
                    fpeg().GetWriter().cgwo(frame.GetValue());
                }

                if (frame.Start != 0)
                {
                    fpeg().GetWriter().cgvz(StringDecoder2.GetString(1579610230)).cgwf(frame.Start).cgvz(StringDecoder2.GetString(1579610112));

                    // Appends a plural suffix for every Start except 1.
                    if (frame.Start != 1)
                    {
                        fpeg().GetWriter().cgvy('s');
                    }
                }
                break;

            case 1:
                {
                    fpeg().GetWriter().cgwb(StringDecoder2.GetString(1579610132)).cgwf(frame.GetFlags());
                    if (frame.Depth > 0 && frame.GetExtent() > 0)
                    {
                        fpeg().GetWriter().cgvz(StringDecoder2.GetString(1579610145)).cgwf(frame.GetExtent());
                    }

                    break;
                }
            case 2:
                {
                    // A null Payload prints nothing. Otherwise the payload is cast to
                    // ResourceBase2 and wrapped in a one-item list, because cgwu takes a list.
                    if (frame.Payload == null)
                    {
                        break;
                    }

                    List<ResourceBase2> temp = new List<ResourceBase2>();
                    temp.Add((ResourceBase2)frame.Payload);
                    fpeg().GetWriter().cgvz(StringDecoder2.GetString(1579610315)).cgwu(temp);

                    break;
                }
        }
    }

    /// <summary>
    /// Reads the cell at the given index through fpeg(). ReadCurrentCell and WriteCell both use
    /// fpeo() as the position.
    /// </summary>
    internal virtual StyledElement2 ReadCell(int index)
    {
        return fpeg().ddhd(index);
    }

    internal StyledElement2 ReadCurrentCell()
    {
        return ReadCell(fpeo());
    }

    internal virtual void WriteCell(StyledElement2 cell)
    {
        fpeg().ddhd(fpeo(), cell);
    }

    /// <summary>
    /// The depth is written only when it differs from the previous call. lastDepth starts at 0, so
    /// the root depth of 1 is printed the first time.
    /// </summary>
    protected override void OnPrepare()
    {
        fpeg().GetWriter().cgwb(StringDecoder2.GetString(1580711842));

        if (currentFrame.Depth != lastDepth)
        {
            fpeg().GetWriter().cgww(currentFrame.Depth).cgvz(StringDecoder2.GetString(1580445852));
            lastDepth = currentFrame.Depth;
        }

        fpeg().GetWriter().cgxi(fpds);
        __n06ee07bddced3050e8878501();
        fpeg().GetWriter().cgvy('}');
    }

    private void DumpCurrentCell()
    {
        fpeg().GetWriter().cgxi(fpds);
        // Kinds 111 and above print their own list from fpgx. Group kinds look up their list
        // through the indexer, which throws KeyNotFoundException if the key is absent.
        if ((int)fpds.fpgs >= 111)
        {
            fpeg().GetWriter().cgvy(':').cgvv().cgxg(fpds.fpgx);
        }
        else if (IsOperandKind())
        {
            fpeg().GetWriter().cgvy(':').cgvv().cgxg(GetGroupMap()[(GroupKey)fpds.fpgt]);
        }
    }

    protected virtual bool IsOperandKind()
    {
        bool res = fpds.fpgs == TokenKind3.Group;
        return res;
    }

    /// <summary>
    /// Operand kinds with values 0 and 1 print nothing. CLASS_VARIABLE_SET and STRING_VARIABLE_SET
    /// both print the shared `variables` list.
    /// </summary>
    protected override void __n258edbb51b6396fb2838bc87()
    {
        if ((int)fpdt <= 1)
        {
            return;
        }

        List<int> temp = null;

        fpeg().GetWriter().cgwb(StringDecoder2.GetString(1579610340));
        OperandKind act = fpdt;

        switch (act)
        {
            default:
                break;
            case OperandKind.CLASS_VARIABLE_SET:
                fpeg().GetWriter().cgvz(StringDecoder2.GetString(1579608690));
                temp = variables;
                break;
            case OperandKind.CODE_VARIABLE_SET:
                fpeg().GetWriter().cgvz(StringDecoder2.GetString(1579610357));
                temp = codeVariables;
                break;
            case OperandKind.INT_VARIABLE_SET:
                fpeg().GetWriter().cgvz(StringDecoder2.GetString(1579608605));
                temp = intVariables;
                break;
            case OperandKind.STRING_VARIABLE_SET:
                fpeg().GetWriter().cgvz(StringDecoder2.GetString(1580669769));
                temp = variables;
                break;
        }

        fpeg().GetWriter().cgvy('?').cgvv().cgxg(temp, temp.Count, 62);
    }

    /// <summary>
    /// Codes are offset by 4095, so code 5000 reads table index 905. The entry must be an
    /// IndexedReference; its item list is taken only when it is also an IntListValue, and is null
    /// otherwise.
    /// </summary>
    protected override bool HandleExtendedCode(int code)
    {
        fpds.fpgu = code - 4095;
        object entry = fpeg().ddgj(fpds.fpgu);
        IndexedReference reference = (IndexedReference)entry;
        fpds.fpgx = entry is IntListValue items ? items.GetItems() : null;
        fpds.fpgy = reference.GetReference();
        fpds.fpgs = reference.fwme();
        fpds.fpgt = (char)reference.GetOrdinal();
        fpds.fpgw = fpeg().ddgf(fpds.fpgu);

        // Kinds 113 and above, apart from Redirect, are handed to fpfi here.
        if ((int)fpds.fpgs >= 113)
        {
            if (fpds.fpgs != TokenKind3.Redirect)
            {
                fpfi(fpds);
                return true;
            }

            // A redirect takes its target from the frame-offset list at the current frame limit,
            // then moves the limit to the frame end and re-reads the entry. Only this one hop is
            // followed.
            fpds.fpgu = fpeg().GetFrameOffsets()[fpeg().GetFrameLimit()] - 4095;
            fpeg().SetFrameLimit(fpeg().GetFrameEnd());
            entry = fpeg().ddgj(fpds.fpgu);
            reference = (IndexedReference)entry;
            fpds.fpgx = entry is IntListValue redirected ? redirected.GetItems() : null;
            fpds.fpgs = reference.fwme();
            fpds.fpgt = (char)reference.GetOrdinal();
            fpds.fpgw = fpeg().ddgf(fpds.fpgu);

            // A redirect target whose kind is above 100 is downgraded to None with ordinal 0x101.
            if ((int)fpds.fpgs > 100)
            {
                fpds.fpgs = TokenKind3.None;
                fpds.fpgt = '\u0101';
            }
        }

        return true;
    }

    /// <summary>
    /// A nonzero ordinal is left to CanSkip. Otherwise two values are read and pushed in reverse
    /// order: for reads a then b, b is pushed (or handled as a text token if its kind is above 100)
    /// and a goes last.
    /// </summary>
    private bool HandlePair()
    {
        int code = fpds.fpgt;
        if (code != 0)
        {
            return CanSkip(code);
        }

        fpfu();
        int first = fpds.fpgv;
        fpfu();

        if ((int)fpds.fpgs > 100)
        {
            OnTextToken();
        }
        else
        {
            fpeg().PushValue(fpds.fpgv);
        }

        fpds.fpgv = first;
        fpeg().PushValue(fpds.fpgv);
        return true;
    }

    /// <summary>
    /// fpdt is cleared around the read so the current operand kind does not affect it, then
    /// restored. A nonzero ordinal is left to CanContinue.
    /// </summary>
    private bool HandleSingle()
    {
        int code = fpds.fpgt;
        OperandKind saved = fpdt;
        fpdt = OperandKind.NONE;
        fpfu();
        fpdt = saved;

        if (code != 0)
        {
            return CanContinue(code);
        }

        fpeg().PushValue(fpds.fpgv);
        // A pushed value of 4095 or more also adds an offset at the front of the frame-offset
        // list.
        if (fpds.fpgv >= 4095)
        {
            fpeg().GetFrameOffsets().Insert(0, 4095 + fpeg().ddcf());
        }

        return true;
    }

    /// <summary>
    /// Saves the position, operand kind, count and border, and restores them at the end, so nested
    /// reads such as HandlePair leave them unchanged. When HandlePair or HandleSingle returns
    /// false, `continue` dispatches again on the updated fpds; otherwise the final break ends the
    /// loop after one pass.
    /// </summary>
    protected override void OnTextToken()
    {
        int position = fpeo();
        OperandKind2 operandKind = fpeu();
        int count = fpew();
        BorderSpec border = fpey();

        while (true)
        {
            if ((int)fpds.fpgs < 111)
            {
                // Calls fpfg before dispatch whenever counter slot 37 is above 1.
                if (fpeg().GetCounterSlot37() > 1)
                {
                    fpfg();
                }

                switch (fpds.fpgs)
                {
                    case TokenKind3.Group:
                        EmitGroup((GroupKey)fpds.fpgt);
                        break;
                    case TokenKind3.Exchange:
                        if (!HandlePair())
                        {
                            continue;
                        }
                        break;
                    case TokenKind3.Duplicate:
                        if (!HandleSingle())
                        {
                            continue;
                        }
                        break;
                    case TokenKind3.NameRef:
                        // A name whose cell is Undefined gets a None entry with ordinal 256.
                        // Either way the pushed value is the cell index plus 4095.
                        IndexedReference reference = ResolveCell(ReadName());
                        if (reference.fwme() == TokenKind3.Undefined)
                        {
                            fpeg().ddim(fpds.fpgu, new IndexedReference(TokenKind3.None, 256), false);
                        }
                        fpds.fpgv = 4095 + fpds.fpgu;
                        fpeg().PushValue(fpds.fpgv);
                        break;
                    case TokenKind3.Call:
                        evqy();
                        break;
                    case TokenKind3.Return:
                        evqv();
                        break;
                    case TokenKind3.Store:
                        evrd();
                        break;
                    case TokenKind3.Load:
                        evrg();
                        break;
                    case TokenKind3.Control:
                        HandleControl();
                        break;
                    default:
                        // An unknown kind is reported as a multi-line statement before the
                        // OnUnknownCode hook runs.
                        fpeg().BeginStatement(StringDecoder2.GetString(1579610250));
                        fpeg().AddLine(StringDecoder2.GetString(1579610277), true).AddLine(StringDecoder2.GetString(1579610963), false).AddLine(StringDecoder2.GetString(1579610900), false).AddLine(StringDecoder2.GetString(1579611098), false).AddLine(StringDecoder2.GetString(1579611036), false);
                        fpeg().FinishStatement();
                        OnUnknownCode();
                        break;
                }
            }
            else if ((int)fpds.fpgs < 115)
            {
                // Kinds 111 to 114 are handled here. Kinds 115 and above push ddcc() offset by
                // 4095.
                __n9ceb11b990f009ca265add41();
            }
            else
            {
                fpds.fpgv = 4095 + fpeg().ddcc();
                fpeg().PushValue(fpds.fpgv);
            }

            break;
        }

        fpep(position);
        fpev(operandKind);
        fpex(count);
        fpez(border);
    }

    protected virtual void OnUnknownCode()
    {
    }

    /// <summary>
    /// An absent key or a null list emits nothing.
    /// </summary>
    protected virtual void EmitGroup(GroupKey key)
    {
        List<int> values;
        if (GetGroupMap().TryGetValue(key, out values) && values != null)
        {
            fpeg().QueueItems(values, ActionCode.GroupItems);
        }
    }

    /// <summary>
    /// Ordinal 0 lets fpfc choose between pushing a cell pair and fpgi. Ordinal 1 calls fpel(true),
    /// and any other ordinal enters a block.
    /// </summary>
    private void HandleControl()
    {
        int code = fpds.fpgt;
        if (code == 0)
        {
            if (fpfc())
            {
                PushCellPair();
            }
            else
            {
                fpgi();
            }
        }
        else if (code == 1)
        {
            fpel(true);
        }
        else
        {
            OnEnterBlock();
        }
    }

    /// <summary>
    /// Collects fpgv while fpgu stays 0. The first token with a nonzero fpgu ends the loop and is
    /// not added.
    /// </summary>
    protected virtual string ReadName()
    {
        List<int> temp = new List<int>();

        do
        {
            fpfw();
            if (fpds.fpgu == 0)
            {
                temp.Add(fpds.fpgv);
            }
        }
        while (fpds.fpgu == 0);

        // A name that ends on anything other than NameEnd is reported, but the collected name is
        // still returned.
        if (fpds.fpgs != TokenKind3.NameEnd)
        {
            fpeg().BeginStatement(StringDecoder2.GetString(1579610696)).cgwc(StringDecoder2.GetString(1579595179)).cgvz(StringDecoder2.GetString(1579610713));
            fpeg().AddLine(StringDecoder2.GetString(1579610729), true).AddLine(StringDecoder2.GetString(1579610669), false);
            fpeg().PushValueLine(fpds.fpgv);
        }

        System.Text.StringBuilder name = new System.Text.StringBuilder();
        foreach (int t in temp)
        {
            // Each value is reduced modulo 256, so 321 becomes 65, which is 'A'.
            name.Append((char)(t % 256));
        }

        temp.Clear();
        return name.ToString();
    }

    /// <summary>
    /// An empty name uses ddbq(). A one-character name adds its code to ddbo(), so 'A' adds 65.
    /// Longer names are looked up by ddid with ddfs switched off around the call. The result is
    /// written to fpds.fpgu before the entry is read.
    /// </summary>
    protected IndexedReference ResolveCell(string name)
    {
        int length = name.Length;
        switch (length)
        {
            case 0:
                {
                    fpds.fpgu = fpeg().ddbq();
                    break;
                }
            case 1:
                {
                    fpds.fpgu = fpeg().ddbo() + name[0];
                    break;
                }
            default:
                {
                    fpeg().ddfs(false);
                    fpds.fpgu = fpeg().ddid(name);
                    fpeg().ddfs(true);
                    break;
                }
        }

        IndexedReference codePoint = (IndexedReference)fpeg().ddgj(fpds.fpgu);

        return codePoint;
    }

    /// <summary>
    /// Pushes two values, each offset by 4095: the cell index first, then ddcd(). The frame kind is
    /// then set to Pair.
    /// </summary>
    private void PushCellPair()
    {
        fpds.fpgv = 4095 + fpds.fpgu;
        fpeg().PushValue(fpds.fpgv);
        fpds.fpgv = 4095 + fpeg().ddcd();
        fpeg().PushValue(fpds.fpgv);
        fpeg().SetFrameKind(ActionCode.Pair);
    }

    /// <summary>
    /// By default a skip consumes one token through fpfw. Subclasses may override it.
    /// </summary>
    protected virtual void SkipStep()
    {
        fpfw();
    }
}
