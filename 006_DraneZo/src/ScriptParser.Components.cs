/*
 * Sets up the parser's state and collaborators and dispatches the current Token by its kind. The
 * tokenizer, expression builder, symbol resolver, linker and code generator are built lazily on
 * first use through overridable factory methods. Nested CellNode scopes are kept on a stack.
 * Tokens carry a cell id made by subtracting 4095 from a code, and emitted literals add the 4095
 * back. OnMarkup saves and restores four state values around its dispatch, so handlers that
 * recurse into it leave the caller's state unchanged. WriteScopeList dumps the scope chain through
 * the scanner's writer, innermost scope first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
internal partial class ScriptParser : PathVisitorBase
{
    #region 变量
    /// <summary>
    /// Built lazily by GetTokenizer. The expression builder, symbol resolver and code generator all
    /// request it, so it always exists before any of them.
    /// </summary>
    private FlowLayouter tokenizer;
    private ExpressionBuilder2 expressionBuilder;
    private SymbolResolver symbolResolver;
    private CodeGenerator codeGenerator;
    /// <summary>
    /// Built lazily by GetLinker, which runs OnLinkerCreated once right after building it.
    /// GetCodeGenerator also forces its creation.
    /// </summary>
    private PageRenderer8 linker;
    private GraphicElement3 hostContext;
    private StringPair owner;
    /// <summary>
    /// Filled from document.ctjk() by the path and stream constructors, after the chained
    /// constructor has already run Initialize.
    /// </summary>
    private bool documentFlag;
    private bool isEnabled = true;
    /// <summary>
    /// Holds the enclosing scopes. The scope currently being built lives in Context, not on this
    /// stack, so the stack is empty at the root level.
    /// </summary>
    private readonly Stack<CellNode> contextStack = new Stack<CellNode>();
    protected List<int> Indexes = new List<int>();
    private List<int> secondaryIndexes;
    private List<int> tertiaryIndexes;
    /// <summary>
    /// Largest stack size seen so far by PushScope. The nesting-limit check runs only when the
    /// stack grows past this value.
    /// </summary>
    private int depth;
    /// <summary>
    /// The scope currently being built. Initialize replaces it with a new root, PushScope saves it
    /// and opens a child, and PopScope restores the saved one.
    /// </summary>
    internal CellNode Context;
    /// <summary>
    /// Bound by Initialize to the root scope's Children list. PushScope does not rebind it.
    /// </summary>
    internal List<Node2> scopeItems;
    /// <summary>
    /// Last Context.Id written by OnBeginBlock. It starts at 0, so the first block whose context
    /// has a non-zero id always writes the id.
    /// </summary>
    private int lastOpcode;
    protected readonly Dictionary<int, List<int>> indexesByCode = new Dictionary<int, List<int>>();
    private Stack<CharCell> cellStack = new Stack<CharCell>();
    private List<Node2> pendingOperands;
    private int operandCount;
    private bool isNested;
    private int pendingPosition;
    private CharInfo2 glyphCursor;
    private int savedLength;
    private int savedOffset;
    private Node2 currentOperand;
    private int operandIndex;
    private ushort firstCode;
    private ushort secondCode;
    private bool hasFirstCode;
    private bool hasSecondCode;
    private char leadChar;
    private char trailChar;
    private int blockStart;
    private bool flushPending;
    private bool isSuspended;
    private bool isClosed;
    private BlockNode3 evaluator;
    private int evaluatorDepth;
    protected bool extendedMode;
    protected int extendedLevel;
    /// <summary>
    /// Maps each symbol kind to its index list. The GetIndexesForKindN and SetIndexesForKindN pairs
    /// read and write the keys 0 to 4, ReportKind reads any key, and WriteTokenLabel looks up a
    /// token's ggyr here.
    /// </summary>
    private Dictionary<SymbolKind, List<int>> indexesByKind = new Dictionary<SymbolKind, List<int>>();
    #endregion

    /// <summary>
    /// Stores the source and host before Initialize runs. When a host context is given, it receives
    /// the values from GetHost().ctiy() and GetHost().ctjg().
    /// </summary>
    protected ScriptParser(StringPair source, GraphicElement3 host, Document7 document) : base(source, document)
    {
        owner = source;
        hostContext = host;
        if (hostContext != null)
        {
            hostContext.SetAnchor(GetHost().ctiy());
            hostContext.SetSource(GetHost().ctjg());
        }
        // Initialize reads GetScanner().lineNumber for the root scope, so it runs only after the
        // base constructor has finished.
        Initialize();
    }
    public ScriptParser(string path, GraphicElement3 host, Document7 document)
    : this(new FileSource3(path, Path.GetFileName(path)), host, document)
    {
        // The chained constructor has already run at this point. When no ctiy value exists yet,
        // the file's directory becomes the SearchPath.
        if (GetHost().ctiy() == null)
        {
            // A bare file name such as "a.txt" has an empty directory part and throws here. For
            // "dir/a.txt" the SearchPath is built from "dir".
            if (string.IsNullOrEmpty(Path.GetDirectoryName(path))) throw new Exception(StringTable5.Lookup(-843633272));
            GetHost().ctiz(new SearchPath(Path.GetDirectoryName(path)));
        }
        documentFlag = document.ctjk();
        SetOutputName(path);
    }
    public ScriptParser(Stream stream, GraphicElement3 host, Document7 document) : this(new StreamSourceProvider(stream), host, document)
    {
        // A stream has no path to derive a search location from, so a ctiy value must already be
        // present on the host.
        if (GetHost().ctiy() == null) throw new Exception(StringTable5.Lookup(-843633175));
        documentFlag = document.ctjk();
        SetOutputName(StringTable5.Lookup(-843635598));
    }

    /// <summary>
    /// 成员变量及可以初始化的变量均放到该方法中进行统一初始化
    /// </summary>
    private void Initialize()
    {
        contextStack.Clear();
        depth = 0;
        Context = new CellNode(1, GetScanner().lineNumber);
        scopeItems = Context.Children;
        Context.SetCellIndex(-65536000);
    }

    /// <summary>
    /// Packs this parser and the state into a two-element argument array. It hands them, together
    /// with a resource stream and a string key, to the script engine's acfq call.
    /// </summary>
    internal override void WriteNode(PendingState state)
    {
        object[] arguments = new object[2];
        arguments[0] = this;
        arguments[1] = state;
        ScriptEngine engine = ScriptHost3.GetEngine();
        Stream stream = ScriptHost3.GetResourceStream();
        engine.acfq(stream, "8AW3\\`Pffl", arguments);
    }

    protected virtual FlowLayouter CreateTokenizer()
    {
        return new FlowLayouter();
    }

    /// <summary>
    /// Created once by the overridable CreateTokenizer and bound to this parser and its scanner
    /// through Clone. Later calls return the same instance.
    /// </summary>
    protected FlowLayouter GetTokenizer()
    {
        if (tokenizer == null) tokenizer = CreateTokenizer().Clone(this, GetScanner());
        return tokenizer;
    }

    protected virtual ExpressionBuilder2 CreateExpressionBuilder()
    {
        return new ExpressionBuilder2();
    }

    /// <summary>
    /// Same lazy pattern as GetTokenizer. Binding through fwoy pulls in the tokenizer, so the
    /// tokenizer is created first if needed.
    /// </summary>
    protected ExpressionBuilder2 GetExpressionBuilder()
    {
        if (expressionBuilder == null) expressionBuilder = CreateExpressionBuilder().fwoy(this, GetScanner(), GetTokenizer());
        return expressionBuilder;
    }

    protected virtual SymbolResolver CreateSymbolResolver()
    {
        return new SymbolResolver();
    }

    /// <summary>
    /// Lazy like the other getters. Binding through hamf uses the scanner and tokenizer but not
    /// this parser.
    /// </summary>
    private SymbolResolver GetSymbolResolver()
    {
        if (symbolResolver == null) symbolResolver = CreateSymbolResolver().hamf(GetScanner(), GetTokenizer());
        return symbolResolver;
    }

    protected virtual PageRenderer8 CreateLinker()
    {
        return new PageRenderer8();
    }

    /// <summary>
    /// The early return keeps OnLinkerCreated from running more than once per parser.
    /// </summary>
    protected PageRenderer8 GetLinker()
    {
        if (linker != null) return linker;
        linker = CreateLinker().CreateChild(this, GetScanner(), hostContext);
        OnLinkerCreated();
        return linker;
    }

    /// <summary>
    /// Empty hook that subclasses can override to configure the linker the moment it exists.
    /// </summary>
    protected virtual void OnLinkerCreated()
    {

    }

    protected virtual CodeGenerator CreateCodeGenerator()
    {
        return new CodeGenerator();
    }

    /// <summary>
    /// Binding through cnbm needs the tokenizer and the linker, so the first call here can create
    /// both and fire OnLinkerCreated.
    /// </summary>
    protected CodeGenerator GetCodeGenerator()
    {
        if (codeGenerator != null) return codeGenerator;
        codeGenerator = CreateCodeGenerator().cnbm(this, GetScanner(), GetTokenizer(), GetLinker());
        return codeGenerator;
    }

    protected GraphicElement3 GetHostContext()
    {
        return hostContext;
    }

    protected StringPair GetSourceProvider()
    {
        return owner;
    }

    internal Dictionary<SymbolKind, List<int>> GetIndexesByKind()
    {
        return indexesByKind;
    }

    /// <summary>
    /// Returns null when the kind is absent, and also when a null list was stored with the setter.
    /// Callers must check for both cases.
    /// </summary>
    internal List<int> GetIndexesForKind0()
    {
        List<int> value;
        if (indexesByKind.TryGetValue((SymbolKind)0, out value))
        {
            return value;
        }

        return null;
    }

    /// <summary>
    /// Overwrites any existing list for this kind. Passing null keeps the key present with a null
    /// value.
    /// </summary>
    internal void SetIndexesForKind0(List<int> value)
    {
        indexesByKind[(SymbolKind)0] = value;
    }

    internal List<int> GetIndexesForKind1()
    {
        List<int> value;
        if (indexesByKind.TryGetValue((SymbolKind)1, out value))
        {
            return value;
        }

        return null;
    }

    internal void SetIndexesForKind1(List<int> value)
    {
        indexesByKind[(SymbolKind)1] = value;
    }

    internal List<int> GetIndexesForKind2()
    {
        List<int> value;
        if (indexesByKind.TryGetValue((SymbolKind)2, out value))
        {
            return value;
        }

        return null;
    }

    internal void SetIndexesForKind2(List<int> value)
    {
        indexesByKind[(SymbolKind)2] = value;
    }

    internal List<int> GetIndexesForKind3()
    {
        List<int> value;
        if (indexesByKind.TryGetValue((SymbolKind)3, out value))
        {
            return value;
        }

        return null;
    }

    internal void SetIndexesForKind3(List<int> value)
    {
        indexesByKind[(SymbolKind)3] = value;
    }

    internal List<int> GetIndexesForKind4()
    {
        List<int> value;
        if (indexesByKind.TryGetValue((SymbolKind)4, out value))
        {
            return value;
        }

        return null;
    }

    internal void SetIndexesForKind4(List<int> value)
    {
        indexesByKind[(SymbolKind)4] = value;
    }

    internal List<Node2> GetPendingOperands()
    {
        return pendingOperands;
    }



    internal void SetPendingOperands(List<Node2> value)
    {
        pendingOperands = value;
    }

    internal int GetOperandCount()
    {
        return operandCount;
    }

    internal void SetOperandCount(int value)
    {
        operandCount = value;
    }

    internal bool GetIsNested()
    {
        return isNested;
    }

    internal void SetIsNested(bool value)
    {
        isNested = value;
    }

    /// <summary>
    /// Virtual pair of codes that differ by one. Subclasses can override both together.
    /// </summary>
    internal virtual int BaseErrorCode()
    {
        return 1073742336;
    }

    internal virtual int NextErrorCode()
    {
        return 1073742337;
    }



    protected BlockNode3 GetEvaluator()
    {
        return evaluator;
    }
    protected void SetEvaluator(BlockNode3 value)
    {
        evaluator = value;
    }
    #region 记录组装
    /// <summary>
    /// Opens a child scope of the current Context, stamped with the current line number. The depth
    /// check runs only when the stack reaches a new maximum. When that new maximum is 40 saved
    /// scopes, the format error with the value 40 is raised before the push.
    /// </summary>
    private void PushScope()
    {
        if (contextStack.Count > depth)
        {
            depth = contextStack.Count;
            if (contextStack.Count == 40)
            {
                GetScanner().ThrowFormatError(StringTable5.Lookup(-843633240), 40);
            }
        }
        contextStack.Push(Context);
        Context = new CellNode(Context, GetScanner().lineNumber);
    }

    /// <summary>
    /// Returns the nearest saved enclosing scope, not Context itself. The stack must be non-empty.
    /// </summary>
    internal CellNode PeekScope()
    {
        return contextStack.Peek();
    }

    /// <summary>
    /// Stack enumeration runs from top to bottom, so the list is the current scope followed by its
    /// parents outward to the root. For two open levels it reads [Context, A, Root].
    /// </summary>
    internal List<CellNode> GetAllScopes()
    {
        List<CellNode> list = new List<CellNode>(contextStack);
        list.Insert(0, Context);
        return list;
    }

    /// <summary>
    /// Must pair with an earlier PushScope. Any changes made to the scope being discarded stay only
    /// in that CellNode object.
    /// </summary>
    internal void PopScope()
    {
        Context = contextStack.Pop();
    }

    /// <summary>
    /// Reversing and then looping backward keeps the innermost-first order. Positions still count
    /// from the root: for [Context, A, Root], Context is written at position 2, A at 1, and Root
    /// last at 0.
    /// </summary>
    private void WriteScopeList()
    {
        List<CellNode> list = GetAllScopes();
        list.Reverse();
        GetScanner().GetWriter().AppendWithSpacing(string.Empty).FlushSection();
        for (int i = list.Count - 1; i >= 0; i--)
        {
            WriteScope(i, list[i]);
        }
    }

    /// <summary>
    /// Writes one scope's header, its contents, and a trailer chosen by Id.
    /// </summary>
    private void WriteScope(int position, CellNode scope)
    {
        GetScanner().GetWriter().AppendWithSpacing(StringTable5.Lookup(-843635403)).AppendCode(scope.Id).AppendText(StringTable5.Lookup(-843652211)).AppendInt(Math.Abs(scope.Level));
        // Only id 102 prints the packed tag parts, split by %65536, /4194304 and /65536 %64.
        if (scope.Id == 102 && scope.Tag != 8585216)
        {
            // Worked example: Tag 327685 prints 5, then 0, then 5. The one value 8585216 skips
            // this part.
            GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843633073)).AppendInt(scope.Tag % 65536).AppendText(StringTable5.Lookup(-843633058)).AppendInt(scope.Tag / 4194304).AppendChar(',').AppendInt((scope.Tag / 65536) % 64).AppendChar(')');
        }
        // A negative Level is printed as its absolute value, followed by an extra marker text.
        if (scope.Level < 0)
        {
            GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843633043));
        }
        // The root, at position 0, is written by the code generator's cnaz call instead of by
        // rendering its children.
        if (position == 0)
        {
            GetCodeGenerator().cnaz();
        }
        else
        {
            GetScanner().GetWriter().Render(scope.Children);
        }
        // Integer division groups the ids. Ids 0 to 100 go to case 0, 101 to 201 to case 1, and
        // 202 to 302 to case 2, so id 102 lands in case 1. Larger ids write no trailer.
        switch (Math.Abs(scope.Id) / 101)
        {
            case 0:
                {
                    GetScanner().GetWriter().AppendWithSpacing(StringTable5.Lookup(-843633148));
                    // The root starts at exactly -65536000, so an untouched root prints the fixed
                    // text here instead of a number.
                    if (scope.GetCellIndex() <= -65536000)
                    {
                        GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843633133));
                    }
                    else
                    {
                        GetScanner().GetWriter().AppendFixed(scope.GetCellIndex());
                    }
                    if (scope.Tag != 0)
                    {
                        GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843633115)).AppendInt(scope.Tag).AppendText(StringTable5.Lookup(-843633101));
                        // A count of 1 stays singular. Tag 3, for example, prints 3 followed by
                        // 's'.
                        if (scope.Tag != 1)
                        {
                            GetScanner().GetWriter().AppendChar('s');
                        }
                    }
                    break;
                }
            case 1:
                {
                    GetScanner().GetWriter().AppendWithSpacing(StringTable5.Lookup(-843632953)).AppendInt(scope.GetCellLowWord());

                    // The high word appears only for positive ids and only when it is above zero.
                    // The low word is always printed.
                    if (scope.Id > 0 && scope.GetCellHighWord() > 0) GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843632940)).AppendInt(scope.GetCellHighWord());
                    break;
                }
            case 2:
                {
                    if (scope.Context != null)
                    {
                        List<Node2> list = new List<Node2>();
                        // Wraps the single context node in a one-element list so the list-based
                        // Render can be reused.
                        list.Add((Node2)scope.Context);
                        GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843632918)).Render(list);
                    }
                    break;
                }
            default:
                return;
        }
    }
    #endregion
    /// <summary>
    /// Virtual so subclasses can redirect where instructions come from. The default reads the
    /// scanner's element at the given position.
    /// </summary>
    internal virtual StyledElement GetInstructionAt(int position)
    {
        return GetScanner().GetFbjAt(position);
    }

    internal StyledElement GetCurrentInstruction()
    {
        return GetInstructionAt(GetStateIndex());
    }

    /// <summary>
    /// Writes back to the same state index that GetCurrentInstruction reads, so the pair replaces
    /// the current instruction in place.
    /// </summary>
    internal virtual void SetCurrentInstruction(StyledElement instruction)
    {
        GetScanner().SetFbjAt(GetStateIndex(), instruction);
    }
    protected override void OnBeginBlock()
    {
        GetScanner().GetWriter().AppendWithSpacing(StringTable5.Lookup(-844751017));
        // Consecutive blocks under contexts with the same id write that id only once, because
        // lastOpcode caches the last one written.
        if (Context.Id != lastOpcode)
        {
            GetScanner().GetWriter().AppendCode(Context.Id).AppendText(StringTable5.Lookup(-845016053));
            lastOpcode = Context.Id;
        }
        GetScanner().GetWriter().AppendInstruction(Token);
        // The base OnStart runs between the opening text and the closing '}', so whatever it
        // writes ends up inside the braces.
        OnStart();
        GetScanner().GetWriter().AppendChar('}');
    }

    private void WriteTokenLabel()
    {
        GetScanner().GetWriter().AppendInstruction(Token);
        // Kinds 111 and above carry their own index list in ggyv. Named tokens look up their list
        // by ggyr, which must be a key in the kind map because the indexer is used.
        if (Token.ggyq >= ((TokenKind3)111))
        {
            GetScanner().GetWriter().AppendChar(':').FlushSection().WriteIntList(Token.ggyv);
        }
        else if (IsCurrentNamed())
        {
            GetScanner().GetWriter().AppendChar(':').FlushSection().WriteIntList(GetIndexesByKind()[(SymbolKind)Token.ggyr]);
        }
    }

    /// <summary>
    /// Virtual so subclasses can widen which kinds count as named. The default accepts only kind
    /// 110.
    /// </summary>
    protected virtual bool IsCurrentNamed()
    {
        return Token.ggyq == (TokenKind3)110;
    }

    protected override void OnEmitHeader()
    {
        // Modes up to ugr write no header at all.
        if (State <= ParseMode.ugr) return;
        List<int> list = null;
        GetScanner().GetWriter().AppendWithSpacing(StringTable5.Lookup(-843633001));
        switch (State)
        {
            // Modes 2 and 5 both print the Indexes list and differ only in their label text. Modes
            // 3 and 4 use the secondary and tertiary lists.
            case (ParseMode)2:
                {
                    GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843636703));
                    list = Indexes;
                    break;
                }
            case (ParseMode)3:
                {
                    GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843633000));
                    list = secondaryIndexes;
                    break;
                }
            case (ParseMode)4:
                {
                    GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843636688));
                    list = tertiaryIndexes;
                    break;
                }
            case (ParseMode)5:
                {
                    GetScanner().GetWriter().AppendText(StringTable5.Lookup(-844711529));
                    list = Indexes;
                    break;
                }
        }
        GetScanner().GetWriter().AppendChar('?').FlushSection().WriteIntList(list, list.Count, 62);
    }

    /// <summary>
    /// Turns a raw code into a cell id by subtracting 4095, so code 4100 reads cell 5. Every Token
    /// field is then refreshed from that cell. Every path returns true.
    /// </summary>
    protected override bool HandleExtendedToken(int code)
    {
        Token.ggys = (code - 4095);
        ControlReference reference = (ControlReference)(object)GetScanner().GetCell(Token.ggys);
        Token.ggyv = (object)reference is IndexedSelection ? ((IndexedSelection)(object)reference).GetIndices() : null;
        Token.ggyw = reference.GetArgumentData();
        Token.ggyq = reference.epwi();
        Token.ggyr = (char)reference.GetArgumentValue();
        Token.ggyu = GetScanner().TryGetStringById(Token.ggys);
        if (Token.ggyq >= ((TokenKind3)113))
        {
            // Kinds 113 and above, except 116, are emitted at once. Kind 116 is instead redirected
            // to another cell whose code comes from the scanner's dnit list.
            if (Token.ggyq != ((TokenKind3)116))
            {
                EmitToken(Token);
                return true;
            }
            Token.ggys = GetScanner().dnit()[GetScanner().dnif()] - (4095);
            // Calls dnig with dnij() before the redirected cell is read.
            GetScanner().dnig(GetScanner().dnij());
            reference = (ControlReference)(object)GetScanner().GetCell(Token.ggys);
            Token.ggyv = (object)reference is IndexedSelection ? ((IndexedSelection)(object)reference).GetIndices() : null;
            Token.ggyq = reference.epwi();
            Token.ggyr = (char)reference.GetArgumentValue();
            Token.ggyu = GetScanner().TryGetStringById(Token.ggys);
            // When the redirected cell is above kind 100, the token is downgraded to kind 0 with
            // ggyr 256. ggyw keeps the value taken from the first cell.
            if (Token.ggyq > ((TokenKind3)100))
            {
                Token.ggyq = (TokenKind3)0;
                Token.ggyr = (char)256;
            }
        }
        return true;
    }

    private bool ProcessEscape()
    {
        // Dispatches on the token's ggyr value.
        switch (Token.ggyr)
        {
            case '\0':
                {
                    ParseStatement();
                    // The first statement's value is saved before the second ParseStatement
                    // overwrites the Token. The second value is emitted first, or handled through
                    // a nested OnMarkup, and the saved value follows it.
                    int i = Token.ggyt;
                    ParseStatement();
                    if (Token.ggyq > (TokenKind3)100)
                    {
                        OnMarkup();
                    }
                    else
                    {
                        GetScanner().EmitLiteral(Token.ggyt);
                    }
                    Token.ggyt = i;
                    GetScanner().EmitLiteral(Token.ggyt);
                    return true;
                }
            default:
                // Any other value is passed to CanEnter. A false result makes OnMarkup re-dispatch
                // the current token.
                return CanEnter(Token.ggyr);
        }
    }

    private bool ProcessSpecial()
    {
        // The kind value is captured before ParseStatement replaces the Token. State is forced to
        // mode 0 for that one parse and then restored.
        int a = Token.ggyr;
        ParseMode d = State;
        State = (ParseMode)0;
        ParseStatement();
        State = d;
        switch (a)
        {
            case 0:
                GetScanner().EmitLiteral(Token.ggyt);
                // Values at or above 4095 also push 4095 plus ReadKey15 onto the front of the
                // scanner's dnit list.
                if (Token.ggyt >= 4095)
                {
                    GetScanner().dnit().Insert(0, 4095 + GetScanner().ReadKey15());
                }
                break;
            default:
                return CanLeave(a);
        }
        return true;
    }

    protected override void OnMarkup()
    {
        // Saves the four state values so they can be restored after the dispatch, including after
        // recursion through ProcessEscape.
        int a = GetStateIndex();
        ChangeKind b = GetStateHandler();
        int c = GetStateOffset();
        CellRef d = GetStateRecord();
        // Runs once in the normal case. A continue from the escape or special case skips the final
        // break and dispatches the then-current Token again.
        while (true)
        {
            if (Token.ggyq < ((TokenKind3)111))
            {
                // PrepareBlock runs only when dnfv() is above 1, and only for kinds below 111.
                if (GetScanner().dnfv() > 1)
                {
                    PrepareBlock();
                }
                switch (Token.ggyq)
                {
                    case (TokenKind3)102:
                        {
                            if (ProcessEscape()) break;
                            continue;
                        }
                    case (TokenKind3)103:
                        {
                            if (ProcessSpecial()) break;
                            continue;
                        }
                    case (TokenKind3)104:
                        {
                            HandleCharacter();
                            break;
                        }
                    case (TokenKind3)105:
                        {
                            atom();
                            break;
                        }
                    case (TokenKind3)106:
                        {
                            atop();
                            break;
                        }
                    case (TokenKind3)107:
                        {
                            // Reads a name and looks it up. A symbol of kind 101 is reset to kind
                            // 0 with ggyr 256 before the literal, 4095 plus the cell id, is
                            // emitted.
                            if (FindSymbol(ReadSpecialCharacter()).epwi() == (TokenKind3)101)
                            {
                                GetScanner().SetCellChanged(Token.ggys, new ControlReference((TokenKind3)0, 256), false);
                            }
                            Token.ggyt = 4095 + Token.ggys;
                            GetScanner().EmitLiteral(Token.ggyt);
                            break;
                        }
                    case (TokenKind3)108:
                        {
                            atoh();
                            break;
                        }
                    case (TokenKind3)109:
                        {
                            atoe();
                            break;
                        }
                    case (TokenKind3)110:
                        {
                            ReportKind((SymbolKind)Token.ggyr);
                            break;
                        }
                    default:
                        {
                            GetScanner().BeginMessage(StringTable5.Lookup(-843632983));
                            // Builds a message with five dnkx entries, of which only the first
                            // passes true. It then emits the statement and calls the OnBlockEnd
                            // hook.
                            GetScanner().dnkx(StringTable5.Lookup(-843632824), true).dnkx(StringTable5.Lookup(-843632894), false).dnkx(StringTable5.Lookup(-843632697), false).dnkx(StringTable5.Lookup(-843632647), false).dnkx(StringTable5.Lookup(-843632705), false);
                            GetScanner().EmitStatement();
                            OnBlockEnd();
                            break;
                        }
                }
            }
            else
            {
                // Kinds 111 to 114 go to OnDirective. Kinds 115 and above emit 4095 plus ReadKey12
                // as a literal.
                if (Token.ggyq < ((TokenKind3)115))
                {
                    OnDirective();
                }
                else
                {
                    Token.ggyt = 4095 + GetScanner().ReadKey12();
                    GetScanner().EmitLiteral(Token.ggyt);
                }
            }
            break;
        }
        SetStateIndex(a);
        SetStateHandler(b);
        SetStateOffset(c);
        SetStateRecord(d);
    }

    /// <summary>
    /// Empty hook that runs after the fallback message for an unhandled token kind.
    /// </summary>
    protected virtual void OnBlockEnd()
    {

    }

    /// <summary>
    /// Does nothing when the kind is missing or its list is null. Otherwise the list is passed to
    /// dnmf with Action2.ahlz.
    /// </summary>
    protected virtual void ReportKind(SymbolKind kind)
    {
        List<int> b;
        if (GetIndexesByKind().TryGetValue(kind, out b) && b != null) GetScanner().dnmf(b, Action2.ahlz);
    }
    private void HandleCharacter()
    {
        // Value 0 applies a pending symbol while capturing and parses a file otherwise. Value 1
        // only sets the in-parenthesis flag.
        switch (Token.ggyr)
        {
            case '\0':
                {
                    if (IsCapturing()) ApplyPendingSymbol();
                    else ParseFile();
                    break;
                }
            case '\u0001':
                {
                    SetInParenthesis(true);
                    break;
                }
            default:
                {
                    __nb9cc56d678a98b16e9f6debe();
                    break;
                }
        }
    }
    /// <summary>
    /// Collects the ggyt values of tokens whose ggys is 0. The first token with a non-zero ggys
    /// ends the loop and is not collected. That token must be kind 67, or a message is raised and
    /// its literal emitted without a break.
    /// </summary>
    protected virtual string ReadSpecialCharacter()
    {
        List<int> list = new List<int>();
        do
        {
            ParseUntilOutput();
            if (Token.ggys == 0)
            {
                list.Add(Token.ggyt);
            }
        } while (Token.ggys == 0);

        if (Token.ggyq != (TokenKind3)67)
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843634581)).AppendPrefixed(StringTable5.Lookup(-843652267)).AppendText(StringTable5.Lookup(-843634564));
            GetScanner().dnkx(StringTable5.Lookup(-843634676), true).dnkx(StringTable5.Lookup(-843634496), false);
            GetScanner().EmitLiteralNoBreak(Token.ggyt);
        }

        StringBuilder stringBuilder = new StringBuilder();
        foreach (int item in list)
        {
            // Only the low byte of each value becomes a character. For example, 321 % 256 = 65
            // gives 'A'.
            stringBuilder.Append((char)(item % 256));
        }

        list.Clear();
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Chooses how to get a cell id from the name's length. An empty name reads ReadKey3. A
    /// one-character name adds its character code to ReadKey2, so 'A' adds 65. Longer names look up
    /// a string id.
    /// </summary>
    protected ControlReference FindSymbol(string name)
    {
        switch (name.Length)
        {
            case 0:
                {
                    Token.ggys = GetScanner().ReadKey3();
                    break;
                }
            case 1:
                {
                    Token.ggys = GetScanner().ReadKey2() + (name[0]);
                    break;
                }
            default:
                {
                    // Building is turned off only around the string-id lookup and turned back on
                    // right after it.
                    GetScanner().SetIsBuilding(false);
                    Token.ggys = GetScanner().GetStringId(name);
                    GetScanner().SetIsBuilding(true);
                    break;
                }
        }
        return (ControlReference)(object)GetScanner().GetCell(Token.ggys);
    }

    /// <summary>
    /// Emits two literals in order, 4095 plus the token's cell id and then 4095 plus ReadKey13. It
    /// then calls dniw with Action2.ahlt.
    /// </summary>
    private void ApplyPendingSymbol()
    {
        Token.ggyt = 4095 + Token.ggys;
        GetScanner().EmitLiteral(Token.ggyt);
        Token.ggyt = 4095 + GetScanner().ReadKey13();
        GetScanner().EmitLiteral(Token.ggyt);
        GetScanner().dniw(Action2.ahlt);
    }

    /// <summary>
    /// Virtual step hook. By default it parses until the next output.
    /// </summary>
    protected virtual void Advance()
    {
        ParseUntilOutput();
    }
}
