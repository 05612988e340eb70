/*
 * Extends a script parser with its own component types, per-parser node and mode state, and
 * overrides that read and write values by index. Indexes of 256 and above go through the scanner's
 * pool rather than the base storage. EvaluateExpression computes operator expressions with an
 * explicit EvalFrame stack instead of recursion. Layout overrides wrap element children between
 * leading and trailing markers, mirroring positions when the scanner's direction is negative.
 * Filter, ReverseSegment, Score and the limit override then use modeStack, pendingState and
 * extraCount to reverse marker-delimited runs. ClearPending, ResetPending and the transfer methods
 * decide when the pending and slot lists are replaced or handed off.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal partial class ExpressionParser4 : ScriptParser
{
    /// <summary>
    /// Nesting counter for EvaluateExpression. Each call adds one on entry and removes one on exit,
    /// and ThrowFormatError is called once it reaches 100.
    /// </summary>
    private int depth;

    /// <summary>
    /// Holds the enclosing frames while EvaluateExpression works on a parenthesized sub-expression.
    /// A frame is pushed on the opening token code 3112 and popped when the inner expression ends,
    /// so an empty stack means the outermost level.
    /// </summary>
    private Stack<EvalFrame> frameStack = new Stack<EvalFrame>();

    /// <summary>
    /// Set to a fresh list by ResetPending and ResetNodeList. TransferPending and AppendNodesTo
    /// hand the list on and set this to null, so it stays null until the next reset.
    /// </summary>
    private List<Node2> pendingNodes;

    /// <summary>
    /// Filled lazily by GetSlotList. Slots 2 and 3 back the primary and secondary node lists, and
    /// ClearPending empties the whole map.
    /// </summary>
    private Dictionary<NodeSlot, List<Node2>> slotLists = new Dictionary<NodeSlot, List<Node2>>();

    /// <summary>
    /// ReverseSegment counts closing markers it could not match here. The limit override at the end
    /// of the file sets the limit to 1073741823 when this is non-zero, then resets it to 0.
    /// </summary>
    private int extraCount;

    /// <summary>
    /// Used as a stack whose top is the last element: PushMode appends, PopMode removes the last
    /// item and PeekMode reads it. PopMode and PeekMode throw on an empty list.
    /// </summary>
    private List<ListLevelKind> modeStack = new List<ListLevelKind>();

    /// <summary>
    /// Holds 0 or 1 in the paths shown. ComputeStateDelta flips it, __nfac51f… sets it to 1 for
    /// negative direction, Score restores it from a WrapItem, and the limit override resets it to
    /// 0.
    /// </summary>
    private byte pendingState;

    /// <summary>
    /// Used by CreateChild to build a child parser that shares this parser's source provider, host
    /// context and host. All four constructors only forward to the base class.
    /// </summary>
    protected ExpressionParser4(StringPair resourcesHolder, GraphicElement3 options, Document7 refer)
        : base(resourcesHolder, options, refer)
    {
    }

    public ExpressionParser4(GraphicElement3 options, Document7 refer)
        : base(options, refer)
    {
    }

    public ExpressionParser4(string latexString, GraphicElement3 options, Document7 refer)
        : base(latexString, options, refer)
    {
    }

    public ExpressionParser4(Stream s, GraphicElement3 options, Document7 refer)
        : base(s, options, refer)
    {
    }

    /// <summary>
    /// Each Create override supplies this parser's own component class in place of the base
    /// class's.
    /// </summary>
    protected override ExpressionBuilder2 CreateExpressionBuilder()
    {
        return new MatchStateEncoder();
    }

    protected override FlowLayouter CreateTokenizer()
    {
        return new MessageQueueHandler();
    }

    protected override SymbolResolver CreateSymbolResolver()
    {
        return new ChecksumAdapter();
    }

    protected override PageRenderer8 CreateLinker()
    {
        return new ListLayoutProcessor();
    }

    protected override CodeGenerator CreateCodeGenerator()
    {
        return new AnnotationWriter();
    }

    /// <summary>
    /// OnStart and SetFlag act only when this setting is positive.
    /// </summary>
    private int GetBlockLevel()
    {
        return GetScanner().GetIntFromEnum(ContentFactory.Entry57);
    }

    /// <summary>
    /// Passed as the limit argument to BeginSplitInput in SplitPendingInput.
    /// </summary>
    private int GetSplitLimit()
    {
        return GetScanner().GetIntFromEnum(ContentFactory.elwd);
    }

    /// <summary>
    /// Goes through GetSlotList, so it creates and stores an empty list on first use and never
    /// returns null. The setter stores whatever it is given, including null.
    /// </summary>
    internal List<Node2> GetPrimaryNodes()
    {
        return GetSlotList((NodeSlot)2);
    }

    internal void SetPrimaryNodes(List<Node2> nodes)
    {
        slotLists[(NodeSlot)2] = nodes;
    }

    internal List<Node2> GetSecondaryNodes()
    {
        return GetSlotList((NodeSlot)3);
    }

    internal void SetSecondaryNodes(List<Node2> nodes)
    {
        slotLists[(NodeSlot)3] = nodes;
    }

    /// <summary>
    /// BaseErrorCode and NextErrorCode are consecutive values. HandleRegisterOp passes both to
    /// WriteFormatted.
    /// </summary>
    internal override int BaseErrorCode()
    {
        return 1073807360;
    }

    internal override int NextErrorCode()
    {
        return 1073807361;
    }

    internal List<ListLevelKind> GetModeStack()
    {
        return modeStack;
    }

    internal int GetExtraCount()
    {
        return extraCount;
    }

    internal void SetExtraCount(int value)
    {
        extraCount = value;
    }

    internal byte GetPendingState()
    {
        return pendingState;
    }

    internal void SetPendingState(byte state)
    {
        pendingState = state;
    }

    /// <summary>
    /// Returns 1 for state 0 and 0 for state 1. ReverseSegment uses it to flip pendingState for the
    /// run it reverses.
    /// </summary>
    internal byte ComputeStateDelta()
    {
        return (byte)((byte)1 - pendingState);
    }

    internal List<Node2> GetPendingNodes()
    {
        return pendingNodes;
    }

    internal void SetPendingNodes(List<Node2> nodes)
    {
        pendingNodes = nodes;
    }

    /// <summary>
    /// Indexes below 256 use the base storage. Larger indexes are looked up in the scanner pool
    /// under kind 4, cast to short, and a missing entry returns null rather than falling back to
    /// the base.
    /// </summary>
    internal override StyledElement GetInstructionAt(int index)
    {
        if (index >= 256)
        {
            AssignmentSource source = GetScanner().pool.dgcm((ChangeKind)4, (short)index, false);
            if (source == null)
            {
                return null;
            }
            BlockValue value = (BlockValue)source.amuh();
            return value.fxbc();
        }
        return base.GetInstructionAt(index);
    }

    /// <summary>
    /// Mirrors GetInstructionAt, so a state index of 256 or more writes into the pooled BlockValue
    /// that GetInstructionAt reads back.
    /// </summary>
    internal override void SetCurrentInstruction(StyledElement element)
    {
        if (GetStateIndex() >= 256)
        {
            StoreInstruction(element);
            return;
        }
        base.SetCurrentInstruction(element);
    }

    /// <summary>
    /// The pool lookup here passes false. When no entry exists for the current index, nothing is
    /// stored.
    /// </summary>
    private void StoreInstruction(StyledElement element)
    {
        AssignmentSource source = GetScanner().pool.dgcm((ChangeKind)4, (short)GetStateIndex(), false);
        if (source != null)
        {
            BlockValue value = (BlockValue)source.amuh();
            value.fxbd(element);
        }
    }

    /// <summary>
    /// Narrows the base result: it is true only when the base is true and the token character is
    /// below 5.
    /// </summary>
    protected override bool IsCurrentNamed()
    {
        if (base.IsCurrentNamed())
        {
            return Token.Character < '\u0005';
        }
        return false;
    }

    /// <summary>
    /// Writes only when the block level is positive and the token kind is 105 or 106. For 106 it
    /// also writes a kind-105 opcode first. The number written is the frame-list count, plus one
    /// for kind 105; for example, 3 frames give 4 for kind 105 and 3 for kind 106. The offset comes
    /// from dnjp() for 106 and from the line number otherwise.
    /// </summary>
    protected override void OnStart()
    {
        if (GetBlockLevel() <= 0 || Token.Kind < (TokenKind3)105 || Token.Kind > (TokenKind3)106)
        {
            return;
        }
        GetScanner().GetWriter().AppendText(StringTable5.Lookup(-845016053));
        if (Token.Kind == (TokenKind3)106)
        {
            GetScanner().GetWriter().AppendOpcode((TokenKind3)105, GetScanner().dnjo(), null).AppendChar(' ');
        }
        GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843655346)).AppendInt(GetScanner().GetFrameList().Count + ((Token.Kind != (TokenKind3)106) ? 1 : 0))
            .AppendChar(')');
        GetScanner().GetWriter().AppendOffset((Token.Kind == (TokenKind3)106) ? GetScanner().dnjp() : GetScanner().lineNumber);
    }

    /// <summary>
    /// Always advances the line number. Return values: -1 when a queued dnef list or a parenthesis
    /// close ends the block, and -3 only when another line was read and the scanner position was
    /// reset.
    /// </summary>
    protected override int HandleBlockEnd()
    {
        GetScanner().lineNumber++;
        if (!GetInParenthesis())
        {
            // dnil values 1 to 19 use TryReadNextLine. Every other value uses dnks(true). Both
            // share the same fallback when nothing is read.
            if (GetScanner().dnil() > 0 && GetScanner().dnil() <= 19)
            {
                if (GetScanner().TryReadNextLine())
                {
                    SkipBlankLine();
                }
                else
                {
                    // When no line could be read and dnef is set while dnji is false, dnjj(true)
                    // is called and dnef is queued with action 15. The method then returns -1
                    // before the parenthesis flag is touched.
                    if (GetScanner().dnef() != null && !GetScanner().dnji())
                    {
                        GetScanner().dnjj(true);
                        GetScanner().dnmf(GetScanner().dnef(), (Action2)15);
                        return -1;
                    }
                    SetInParenthesis(true);
                }
            }
            else if (GetScanner().dnks(true))
            {
                SkipBlankLine();
            }
            else
            {
                if (GetScanner().dnef() != null && !GetScanner().dnji())
                {
                    GetScanner().dnjj(true);
                    GetScanner().dnmf(GetScanner().dnef(), (Action2)15);
                    return -1;
                }
                SetInParenthesis(true);
            }
        }
        // Reached both when the flag was already set and when it was just set because no line was
        // read.
        if (GetInParenthesis())
        {
            GetScanner().FlushAll();
            // A dnil of 19 takes the line-reading branch above and also gets the closing ')' here.
            // Values 1 to 18 get no ')'.
            if (GetScanner().dnil() == 0 || GetScanner().dnil() >= 19)
            {
                GetScanner().GetWriter().AppendChar(')');
                GetScanner().dnbx--;
            }
            SetInParenthesis(false);
            if (GetScanner().dnid() > 0)
            {
                GetScanner().CloseNode();
            }
            EmitToken(Token);
            return -1;
        }
        // Reached only after a line was read and the parenthesis flag is clear.
        if (IsByteRange())
        {
            GetScanner().dnik(GetScanner().dnij() - 1);
        }
        else
        {
            GetScanner().dnkr();
        }
        GetScanner().dnig(0);
        return -3;
    }

    /// <summary>
    /// Token.Codes is checked for emptiness first, so an empty list gives false instead of an index
    /// error. 3585 is also the code that Emit inserts at the front of Indexes when flags are 8 or
    /// more.
    /// </summary>
    protected override bool __nf819ad841bcab8dea96243cf()
    {
        if (Token.Codes.Count > 0)
        {
            return Token.Codes[0] == 3585;
        }
        return false;
    }

    /// <summary>
    /// Only mode 1 does work; every other mode returns true. A kind-105 token whose character is
    /// not 16 has 32 added to its character and returns false, so character 1 becomes 33. Any other
    /// token is reported in a message, handed back to the scanner with EmitLiteralNoBreak, and
    /// returns true.
    /// </summary>
    protected override bool CanEnter(int mode)
    {
        if (mode == 1)
        {
            ParseStatement();
            if (Token.Kind == (TokenKind3)105 && Token.Character != '\u0010')
            {
                Token.Character = (char)(Token.Character + 32);
                return false;
            }
            GetScanner().BeginMessage(StringTable5.Lookup(-843655344)).AppendPrefixed(StringTable5.Lookup(-843655318)).AppendText(StringTable5.Lookup(-843655299)).AppendInstruction(Token)
                .AppendChar('\'');
            GetScanner().dnkx(StringTable5.Lookup(-843655412), true);
            GetScanner().EmitLiteralNoBreak(Token.Code);
            return true;
        }
        return true;
    }

    /// <summary>
    /// Only token character 2 triggers SplitPendingInput; other characters do nothing.
    /// </summary>
    protected override void __nb9cc56d678a98b16e9f6debe()
    {
        if (Token.Character == '\u0002')
        {
            SplitPendingInput();
        }
    }

    /// <summary>
    /// Collects one balanced group into the pending codes. It then switches print mode to 21 while
    /// the codes are rendered into the cleared capture buffer. The saved mode is restored before
    /// BeginSplitInput receives the captured text, so the split input is not produced in mode 21.
    /// CollectRawTokens and BuildTokenText use the same capture pattern.
    /// </summary>
    private void SplitPendingInput()
    {
        CollectBlockTokens();
        PrintMode savedMode = GetScanner().dnbi;
        GetScanner().dnbi = (PrintMode)21;
        GetScanner().GetWriter().GetCaptureBuffer().Length = 0;
        GetScanner().GetWriter().WriteIntList(GetPendingCodes());
        GetScanner().dnbi = savedMode;
        GetScanner().BeginSplitInput(GetScanner().GetWriter().GetCaptureBuffer().ToString(), GetSplitLimit());
    }

    /// <summary>
    /// Kinds of 5 and above take their index from ClampOperandRange, and kinds below 5 use index 0.
    /// Index 0, including a clamped out-of-range value, goes to the base class. Otherwise the
    /// kind-6 pool entry at that index is searched with kind % 5. For example, kind 7 with operand
    /// 300 looks up entry 300 for sub-kind 2 and queues any list it finds with action 14.
    /// </summary>
    protected override void ReportKind(SymbolKind kind)
    {
        int remainder = (int)kind % 5;
        if ((int)kind >= 5)
        {
            ClampOperandRange();
        }
        else
        {
            SetStateIndex(0);
        }
        if (GetStateIndex() == 0)
        {
            base.ReportKind(kind);
            return;
        }
        AssignmentSource source = GetScanner().pool.dgcm((ChangeKind)6, (short)GetStateIndex(), false);
        if (source == null)
        {
            return;
        }
        List<int> list = ((PageIndexMap)source.amuh()).FindList((SymbolKind)remainder);
        if (list != null)
        {
            GetScanner().dnmf(list, (Action2)14);
        }
    }

    /// <summary>
    /// Keeps parsing statements. It stops at the first token kind of 100 or less, or at a kind from
    /// 111 to 114 whose first code is 3585. Every other token is passed to OnMarkup.
    /// </summary>
    protected override void Advance()
    {
        while (true)
        {
            ParseStatement();
            if ((int)Token.Kind <= 100)
            {
                break;
            }
            if ((int)Token.Kind >= 111 && (int)Token.Kind < 115)
            {
                if (__nf819ad841bcab8dea96243cf())
                {
                    break;
                }
            }
            OnMarkup();
        }
    }

    /// <summary>
    /// Handles token kinds 70, 82 and 84 here and sends all others to the base class. Paths that
    /// finish here end with atnl, and paths that delegate return first. Each handled path leaves
    /// its result in the state index or state buffer, with the handler set to the value kind.
    /// </summary>
    protected override void ExecuteOpcode(ChangeKind changeKind, bool changed)
    {
        int code = Token.Character;
        switch (Token.Kind)
        {
        case (TokenKind3)70:
            // Characters 0 to 3 read a value from the last child of the current context, ignoring
            // a trailing kind-3 marker (see ComputeLastIndex). The result is reset first: the
            // buffer is set to eddg for 2, and the index is set to 0 for the others.
            if (code < 4)
            {
                if (Token.Character == '\u0002')
                {
                    SetStateBuffer(Spacing2.eddg);
                }
                else
                {
                    SetStateIndex(0);
                }
                int lastIndex = ComputeLastIndex();
                if (Token.Character == '\u0003')
                {
                    SetStateHandler((ChangeKind)0);
                    // With no usable last child, or at context Id 0, character 3 yields -1.
                    if (lastIndex == -1 || Context.Id == 0)
                    {
                        SetStateIndex(-1);
                    }
                }
                else
                {
                    SetStateHandler((ChangeKind)Token.Character);
                }
                // A value is taken only when the child's node kind matches the character. A
                // mismatching child leaves the reset value of 0 or eddg.
                Node2 node = ((lastIndex >= 0) ? Context.Children[lastIndex] : null);
                if (node != null && node.fach() != (NodeKind4)100 && Context.Id != 0)
                {
                    switch (Token.Character)
                    {
                    case '\0':
                        if (node.fach() == (NodeKind4)12)
                        {
                            SetStateIndex(((IndexedOperation)node).Index);
                        }
                        break;
                    case '\u0001':
                        if (node.fach() == (NodeKind4)11)
                        {
                            SetStateIndex(((Gap)node).fank);
                        }
                        break;
                    case '\u0002':
                        if (node.fach() == (NodeKind4)10)
                        {
                            NestedLevel level = (NestedLevel)node;
                            SetStateBuffer(level.Target);
                            if (level.Level == 99)
                            {
                                SetStateHandler((ChangeKind)3);
                            }
                        }
                        break;
                    case '\u0003':
                        // Gives the child's node kind plus one, capped at 15. For example, kind 7
                        // gives 8, and kinds 14 and above give 15.
                        SetStateIndex(((int)node.fach() >= 14) ? 15 : ((int)node.fach() + 1));
                        break;
                    }
                }
                else if (Context.Id == 1 && node == null)
                {
                    // At context Id 1 with no children, the values come from the code generator
                    // instead. For character 2, a value of eddf leaves the buffer at eddg.
                    switch (Token.Character)
                    {
                    case '\0':
                        SetStateIndex(GetCodeGenerator().cnau());
                        break;
                    case '\u0001':
                        SetStateIndex(GetCodeGenerator().cnav());
                        break;
                    case '\u0002':
                        if (GetCodeGenerator().cnat() != Spacing2.eddf)
                        {
                            SetStateBuffer(GetCodeGenerator().cnat());
                        }
                        break;
                    case '\u0003':
                        SetStateIndex(GetCodeGenerator().cnaw());
                        break;
                    }
                }
            }
            else if (code >= 37)
            {
                // Code 37 calls ReadGlue (atoa with kind 3) and sets handler 2. Code 38 calls
                // ReadDimension (atoa with kind 2) and sets handler 3. Codes 39 and above evaluate
                // an expression whose kind is code - 39; for example, code 40 evaluates kind 1.
                if (code < 38)
                {
                    ReadGlue();
                    SetStateHandler((ChangeKind)2);
                }
                else if (code < 39)
                {
                    ReadDimension();
                    SetStateHandler((ChangeKind)3);
                }
                else
                {
                    SetStateHandler((ChangeKind)(code - 39));
                    EvaluateExpression();
                }
            }
            else if (code >= 28)
            {
                // Codes 28 to 36 all finish with handler 1.
                switch (code)
                {
                case 28:
                case 29:
                case 30:
                case 31:
                {
                    atoq();
                    // The first value read is kept as the font index. The state index after atno
                    // is the character code checked against the font's first and last codes; a
                    // code outside that range yields 0.
                    int fontIndex = GetStateIndex();
                    atno();
                    FieldInfo2 field = GetScanner().GetHelper().dfot(fontIndex);
                    if (field.bhbm().GetFirstCode() > GetStateIndex() || field.bhbm().GetLastCode() < GetStateIndex())
                    {
                        SetStateIndex(0);
                    }
                    else
                    {
                        CharInfo2 glyph = field.bhbm().FindGlyph((ushort)GetStateIndex());
                        switch (code)
                        {
                        case 28:
                            SetStateIndex(field.bhbm().GetLeftClassIndex(glyph.bynz()));
                            break;
                        case 29:
                            SetStateIndex(field.bhbm().GetRightClassIndex(glyph.byob()));
                            break;
                        case 30:
                            SetStateIndex(field.bhbm().GetMixClassIndex(glyph.byod()));
                            break;
                        case 31:
                            SetStateIndex(field.bhbm().GetExtraClassIndex(glyph.byof()));
                            break;
                        }
                    }
                    break;
                }
                case 32:
                case 33:
                case 34:
                {
                    atns();
                    CodeTable2 table = GetScanner().GetAbezAt();
                    // Values of 0 or below, or a missing table, yield 0. Otherwise the 1-based
                    // value becomes 0-based, code 34 halves it, and the result is capped at ehtv()
                    // - 1.
                    if (table == null || GetStateIndex() <= 0)
                    {
                        SetStateIndex(0);
                    }
                    else
                    {
                        bool odd = SafeIntMath.IsOdd(GetStateIndex());
                        SetStateIndex(GetStateIndex() - 1);
                        if (code == 34)
                        {
                            SetStateIndex(GetStateIndex() / 2);
                        }
                        if (GetStateIndex() >= table.ehtv())
                        {
                            SetStateIndex(table.ehtv() - 1);
                        }
                        switch (code)
                        {
                        case 33:
                            SetStateIndex(table.ehtw()[GetStateIndex()]);
                            break;
                        case 32:
                            SetStateIndex(table.ehtx()[GetStateIndex()]);
                            break;
                        case 34:
                            // Code 34 picks the array by the parity of the original value. Value 5
                            // (odd) becomes index 4, then 2, and reads ehtw()[2]. Value 6 (even)
                            // becomes index 5, then 2, and reads ehtx()[2].
                            SetStateIndex(odd ? table.ehtw()[GetStateIndex()] : table.ehtx()[GetStateIndex()]);
                            break;
                        }
                    }
                    break;
                }
                case 35:
                case 36:
                    ReadDimension();
                    // Codes 35 and 36 take ftxv from the eddm or eddn part of the buffer. Codes 26
                    // and 27 below take ftxw from the same parts.
                    SetStateIndex((code == 35) ? GetStateBuffer().eddm.ftxv : GetStateBuffer().eddn.ftxv);
                    break;
                }
                SetStateHandler((ChangeKind)1);
            }
            else
            {
                // Codes 4 to 27 set handler 0. Codes not listed here, such as 6 to 19, leave the
                // state index unchanged.
                switch (code)
                {
                case 4:
                    SetStateIndex(GetScanner().lineNumber);
                    break;
                case 5:
                    SetStateIndex(GetTokenizer().GetOverflow());
                    break;
                case 20:
                    SetStateIndex(2);
                    break;
                case 21:
                    SetStateIndex(GetScanner().GetDepth() - 1);
                    break;
                case 22:
                    SetStateIndex((int)GetScanner().GetCurrentFrame());
                    break;
                case 23:
                    SetStateIndex(GetScanner().GetFrameCount());
                    break;
                case 24:
                    // The value is dnjo() + 1 when a frame exists. Values of 32 and above are
                    // folded to zero or negative: 32 gives 0 and 33 gives -1.
                    SetStateIndex((GetScanner().PeekFrame() != null) ? (GetScanner().dnjo() + 1) : 0);
                    if (GetStateIndex() >= 32)
                    {
                        SetStateIndex(-(GetStateIndex() - 32));
                    }
                    break;
                case 25:
                    // Gives 1 when the frame top is above 2, -1 when it equals 2, and 0 otherwise.
                    SetStateIndex(((int)GetScanner().GetFrameTop() > 2) ? 1 : ((GetScanner().GetFrameTop() == (jpi)2) ? (-1) : 0));
                    break;
                case 26:
                case 27:
                    ReadDimension();
                    SetStateIndex((int)((code == 26) ? GetStateBuffer().eddm.ftxw : GetStateBuffer().eddn.ftxw));
                    break;
                }
                SetStateHandler((ChangeKind)0);
            }
            break;
        case (TokenKind3)82:
            if (Token.Character != '\u0002')
            {
                base.ExecuteOpcode(changeKind, changed);
                return;
            }
            SetStateIndex((int)GetScanner().dnbj);
            SetStateHandler((ChangeKind)0);
            break;
        // Only codes above ReadKey24 are handled here; these are the tables BuildTable builds
        // itself.
        case (TokenKind3)84:
        {
            if (code <= GetScanner().ReadKey24())
            {
                base.ExecuteOpcode(changeKind, changed);
                return;
            }
            atns();
            CodeTable2 table = ((StateHolder)GetScanner().GetCell(code)).GetState();
            // A missing table or a negative value gives 0 and breaks before the handler is set.
            if (table == null || GetStateIndex() < 0)
            {
                SetStateIndex(0);
                break;
            }
            // ehtw()[0] holds the column count that BuildTable stores, so values above it are
            // capped. For columns 3 the array is [3, a, b, c]: value 5 reads c, and value 0 reads
            // slot 0 itself.
            if (GetStateIndex() > table.ehtw()[0])
            {
                SetStateIndex(table.ehtw()[0]);
            }
            SetStateIndex(table.ehtw()[GetStateIndex()]);
            SetStateHandler((ChangeKind)0);
            break;
        }
        default:
            base.ExecuteOpcode(changeKind, changed);
            return;
        }
        atnl(changeKind, changed);
    }

    /// <summary>
    /// Token kinds above 72 are rejected with false. Every other path sets handler 5 and stores a
    /// token list, possibly null, as the pending codes. Kind 72 indexes the list directly.
    /// Otherwise a tag supplies the list; without one, a clamped index below 256 is offset by
    /// ReadKey39, and a larger index is looked up in the kind-5 pool.
    /// </summary>
    protected override bool ResolveSymbolValue(int index)
    {
        if ((int)Token.Kind > 72)
        {
            return false;
        }
        SetStateHandler((ChangeKind)5);
        if ((int)Token.Kind >= 72)
        {
            SetPendingCodes(GetScanner().GetEbzList(index));
            return true;
        }
        if (Token.Tag != null)
        {
            SetPendingCodes(((EbzCell)Token.Tag.amuh()).bgdj());
            return true;
        }
        ClampOperandRange();
        SetStateHandler((ChangeKind)5);
        if (GetStateIndex() < 256)
        {
            SetPendingCodes(GetScanner().GetEbzList(GetScanner().ReadKey39() + GetStateIndex()));
        }
        else
        {
            AssignmentSource source = GetScanner().pool.dgcm((ChangeKind)5, (short)GetStateIndex(), false);
            SetPendingCodes((source == null) ? null : ((EbzCell)source.amuh()).bgdj());
        }
        return true;
    }

    /// <summary>
    /// A tagged token supplies both the handler kind and the value: kinds 0 and 1 read an
    /// IndexedMarker integer, and higher kinds read an EdgeRecord buffer. An untagged token uses
    /// the given kind. Its clamped index goes to the pool above 255, with a missing entry giving 0
    /// or eddg, and to atnk otherwise.
    /// </summary>
    protected override void __n30b2694ea742ecfcd5dec6d4(ChangeKind kind)
    {
        if (Token.Tag != null)
        {
            SetStateHandler(Token.Tag.amub());
            if ((int)GetStateHandler() < 2)
            {
                SetStateIndex(((IndexedMarker)Token.Tag.amuh()).GetValue());
            }
            else
            {
                SetStateBuffer(((EdgeRecord)Token.Tag.amuh()).gvrn());
            }
        }
        else
        {
            ClampOperandRange();
            SetStateHandler(kind);
            if (GetStateIndex() > 255)
            {
                AssignmentSource source = GetScanner().pool.dgcm(GetStateHandler(), (short)GetStateIndex(), false);
                if ((int)GetStateHandler() < 2)
                {
                    SetStateIndex((source != null) ? ((IndexedMarker)source.amuh()).GetValue() : 0);
                }
                else
                {
                    SetStateBuffer((source != null) ? ((EdgeRecord)source.amuh()).gvrn() : Spacing2.eddg);
                }
            }
            else
            {
                atnk();
            }
        }
    }

    /// <summary>
    /// The state index left by atns must be from 0 to 32767, the largest value the short casts in
    /// the pool lookups hold. Anything outside that range is reported with its value and replaced
    /// by 0.
    /// </summary>
    protected override void ClampOperandRange()
    {
        atns();
        if (GetStateIndex() < 0 || GetStateIndex() > 32767)
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843655227));
            GetScanner().dnkx(StringTable5.Lookup(-843655203), true).dnkx(StringTable5.Lookup(-843655288), false);
            GetScanner().WriteLineNumber(GetStateIndex());
            SetStateIndex(0);
        }
    }

    private void ReadDimension()
    {
        atoa((ChangeKind)2);
    }

    private void ReadGlue()
    {
        atoa((ChangeKind)3);
    }

    /// <summary>
    /// Evaluates an operator expression without recursion. Each EvalFrame keeps a running sum
    /// (count/valuePair) and the current term (offset/position). Operators from parenthesized
    /// groups are handled by pushing frames. For example, 2 + 3 * 4 stores term 2 and adds it to
    /// the sum, reads 3 and marks a pending multiply, multiplies by 4 to get a term of 12, then
    /// adds that to give 14.
    /// </summary>
    private void EvaluateExpression()
    {
        bool overflow = false;
        atlo = false;
        // Each call and nesting adds to depth, which is limited to 100. The depth is restored only
        // when the method finishes.
        depth++;
        if (depth >= 100)
        {
            GetScanner().ThrowFormatError(StringTable5.Lookup(-843655242), 100);
        }
        EvalFrame frame = null;
        byte stage = 0;
        int op = 0;
        int value = 0;
        Spacing2 pair = Spacing2.eddg;
        while (true)
        {
            // Stage 0 starts a new frame, stage 1 reads an operand, and stage 2 reads the operator
            // that follows. A frame popped after a group resumes at stage 2, with the group's
            // result as its operand.
            if (stage == 0)
            {
                frame = new EvalFrame((frame == null) ? GetStateHandler() : frame.GetFlagValue());
            }
            if (stage <= 1)
            {
                // When a multiplicative step is pending, the operand is read as kind 0 (an
                // integer). Otherwise it is read as the frame's own kind.
                op = ((int)frame.GetStep() == 0) ? (int)frame.GetFlagValue() : 0;
                SkipNewlines();
                // An opening group token saves the current frame and starts a frame of the operand
                // kind. The next pass through stage 0 creates that frame again, keeping the same
                // kind.
                if (Token.Code == 3112)
                {
                    frameStack.Push(frame);
                    frame = new EvalFrame((ChangeKind)op);
                    stage = 0;
                    continue;
                }
                // The token was only examined, so it is handed back before the operand reader
                // consumes it.
                GetScanner().EmitLiteral(Token.Code);
                switch (op)
                {
                case 0:
                    atns();
                    break;
                case 1:
                    atnv();
                    break;
                case 2:
                    ReadDimension();
                    break;
                default:
                    ReadGlue();
                    break;
                }
                value = GetStateIndex();
                pair = GetStateBuffer();
            }
            // Operator token codes map to op 1 or 2 (additive; 2 subtracts) and 3 or 4
            // (multiplicative). Anything else ends the current level with op 0.
            if (stage <= 2)
            {
                SkipNewlines();
                switch (Token.Code)
                {
                case 3115:
                    op = 1;
                    break;
                case 3117:
                    op = 2;
                    break;
                case 3114:
                    op = 3;
                    break;
                case 3119:
                    op = 4;
                    break;
                default:
                    op = 0;
                    // At the outermost level a non-operator token is handed back unless its kind
                    // is 0. Inside a group, the closing code 3113 is consumed. Any other token is
                    // reported in a message and handed back.
                    if (frameStack.Count == 0)
                    {
                        if ((int)Token.Kind != 0)
                        {
                            GetScanner().EmitLiteral(Token.Code);
                        }
                    }
                    else if (Token.Code != 3113)
                    {
                        GetScanner().BeginMessage(StringTable5.Lookup(-843657152));
                        GetScanner().dnkx(StringTable5.Lookup(-843657112), true);
                        GetScanner().EmitLiteralNoBreak(Token.Code);
                    }
                    break;
                }
            }
            // atlo restarts from the overflow carried over from earlier passes. The checks below
            // only ever set it.
            atlo = overflow;
            // Integer operands must not be int.MinValue. Kind 1 operands and each buffer component
            // are limited to an absolute value of 1073741823. An out-of-range value is replaced by
            // 0 or eddg, with atlo set.
            if ((int)frame.GetFlagValue() == 0 || (int)frame.GetStep() > 2)
            {
                if (value < -2147483647 || value > int.MaxValue)
                {
                    atlo = true;
                    value = 0;
                }
            }
            else if (frame.GetFlagValue() == (ChangeKind)1)
            {
                if (Math.Abs(value) > 1073741823)
                {
                    atlo = true;
                    value = 0;
                }
            }
            else if (Math.Abs(pair.eddl) > 1073741823 || Math.Abs(pair.eddm.ftxv) > 1073741823 || Math.Abs(pair.eddn.ftxv) > 1073741823)
            {
                atlo = true;
                pair = Spacing2.eddg;
            }
            switch ((int)frame.GetStep())
            {
            case 0:
                // Step 0 stores the operand as the new term. For buffer kinds followed by another
                // operator, the term is stored as pair.Negate(false) with ClearEmpty applied.
                if ((int)frame.GetFlagValue() < 2 || op == 0)
                {
                    frame.SetOffset(value);
                    frame.SetPosition(pair);
                }
                else
                {
                    frame.SetPosition(pair.Negate(false));
                    frame.GetPosition().ClearEmpty();
                }
                break;
            case 3:
                // A division right after a multiplication is merged. The multiplier is kept in
                // extra and op becomes 5, so a * b / c is computed as one MulDivBounded(a, b, c)
                // call instead of two rounded steps.
                if (op == 4)
                {
                    frame.SetExtra(value);
                    op = 5;
                }
                else if ((int)frame.GetFlagValue() == 0)
                {
                    // Kind 0 uses MulBounded. Kind 1 and each buffer component use MulChecked.
                    frame.SetOffset(SafeIntMath.MulBounded(frame.GetOffset(), value, ref atlo));
                }
                else if (frame.GetFlagValue() == (ChangeKind)1)
                {
                    frame.SetOffset(SafeIntMath.MulChecked(frame.GetOffset(), value, 0, ref atlo));
                }
                else
                {
                    frame.GetPosition().eddl = SafeIntMath.MulChecked(frame.GetPosition().eddl, value, 0, ref atlo);
                    frame.GetPosition().eddm.ftxv = SafeIntMath.MulChecked(frame.GetPosition().eddm.ftxv, value, 0, ref atlo);
                    frame.GetPosition().eddn.ftxv = SafeIntMath.MulChecked(frame.GetPosition().eddn.ftxv, value, 0, ref atlo);
                }
                break;
            // Step 4 divides the term with DivRoundNearest. This writes atlo directly through the
            // out parameter.
            case 4:
                if ((int)frame.GetFlagValue() < 2)
                {
                    frame.SetOffset(SafeIntMath.DivRoundNearest(frame.GetOffset(), value, out atlo));
                    break;
                }
                frame.GetPosition().eddl = SafeIntMath.DivRoundNearest(frame.GetPosition().eddl, value, out atlo);
                frame.GetPosition().eddm.ftxv = SafeIntMath.DivRoundNearest(frame.GetPosition().eddm.ftxv, value, out atlo);
                frame.GetPosition().eddn.ftxv = SafeIntMath.DivRoundNearest(frame.GetPosition().eddn.ftxv, value, out atlo);
                break;
            // Step 5 uses the stored multiplier. The bound is int.MaxValue only for kind 0; kind 1
            // and buffer components use 1073741823.
            case 5:
                if ((int)frame.GetFlagValue() < 2)
                {
                    frame.SetOffset(SafeIntMath.MulDivBounded(frame.GetOffset(), frame.GetExtra(), value, ((int)frame.GetFlagValue() != 0) ? 1073741823 : int.MaxValue, ref atlo));
                }
                else
                {
                    frame.GetPosition().eddl = SafeIntMath.MulDivBounded(frame.GetPosition().eddl, frame.GetExtra(), value, 1073741823, ref atlo);
                    frame.GetPosition().eddm.ftxv = SafeIntMath.MulDivBounded(frame.GetPosition().eddm.ftxv, frame.GetExtra(), value, 1073741823, ref atlo);
                    frame.GetPosition().eddn.ftxv = SafeIntMath.MulDivBounded(frame.GetPosition().eddn.ftxv, frame.GetExtra(), value, 1073741823, ref atlo);
                }
                break;
            }
            // A multiplicative operator keeps the term open by recording it as the next step.
            // Otherwise the term is complete and is folded into the running sum.
            if (op > 2)
            {
                frame.SetStep((StepKind)op);
            }
            else
            {
                bool subtract = frame.GetKind() == (StepKind)2;
                frame.SetStep((StepKind)0);
                // Additive kind 0 marks the first term, which becomes the sum as it is.
                if ((int)frame.GetKind() == 0)
                {
                    frame.SetCount(frame.GetOffset());
                    frame.SetValuePair(frame.GetPosition());
                }
                else if ((int)frame.GetFlagValue() < 2)
                {
                    // The sum is bounded like the operands: int.MaxValue for kind 0 and 1073741823
                    // for kind 1. An op of 2 subtracts.
                    frame.SetCount(SafeIntMath.AddChecked(frame.GetCount(), frame.GetOffset(), ((int)frame.GetFlagValue() != 0) ? 1073741823 : int.MaxValue, subtract, ref atlo));
                }
                else
                {
                    frame.GetValuePair().eddl = SafeIntMath.AddChecked(frame.GetValuePair().eddl, frame.GetPosition().eddl, 1073741823, subtract, ref atlo);
                    // Buffer components with equal ftxw are added. When the incoming component has
                    // a higher ftxw and a non-zero ftxv, it replaces the sum's component. A lower
                    // incoming ftxw leaves the sum unchanged.
                    if (frame.GetValuePair().eddm.ftxw == frame.GetPosition().eddm.ftxw)
                    {
                        frame.GetValuePair().eddm.ftxv = SafeIntMath.AddChecked(frame.GetValuePair().eddm.ftxv, frame.GetPosition().eddm.ftxv, 1073741823, subtract, ref atlo);
                    }
                    else if (frame.GetValuePair().eddm.ftxw < frame.GetPosition().eddm.ftxw && frame.GetPosition().eddm.ftxv != 0)
                    {
                        frame.GetValuePair().eddm.ftxv = frame.GetPosition().eddm.ftxv;
                        frame.GetValuePair().eddm.ftxw = frame.GetPosition().eddm.ftxw;
                    }
                    if (frame.GetValuePair().eddn.ftxw == frame.GetPosition().eddn.ftxw)
                    {
                        frame.GetValuePair().eddn.ftxv = SafeIntMath.AddChecked(frame.GetValuePair().eddn.ftxv, frame.GetPosition().eddn.ftxv, 1073741823, subtract, ref atlo);
                    }
                    else if (frame.GetValuePair().eddn.ftxw < frame.GetPosition().eddn.ftxw && frame.GetPosition().eddn.ftxv != 0)
                    {
                        frame.GetValuePair().eddn.ftxv = frame.GetPosition().eddn.ftxv;
                        frame.GetValuePair().eddn.ftxw = frame.GetPosition().eddn.ftxw;
                    }
                    frame.GetValuePair().ClearEmpty();
                }
                frame.SetKind((StepKind)op);
            }
            overflow = atlo;
            // Any operator means another operand follows, so the loop returns to stage 1.
            if (op != 0)
            {
                stage = 1;
                continue;
            }
            if (frameStack.Count <= 0)
            {
                break;
            }
            // The finished group becomes the operand of the enclosing frame.
            value = frame.GetCount();
            pair = frame.GetValuePair();
            frame = frameStack.Pop();
            stage = 2;
        }
        depth--;
        // On overflow a message is emitted and the result is forced to 0 or eddg for the outer
        // frame's kind. The handler ends as the kind this call started with.
        if (overflow)
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843657161));
            GetScanner().dnkx(StringTable5.Lookup(-843657011), true).dnkx(StringTable5.Lookup(-843656971), false);
            GetScanner().EmitStatement();
            if ((int)frame.GetFlagValue() >= 2)
            {
                frame.SetValuePair(Spacing2.eddg);
            }
            else
            {
                frame.SetCount(0);
            }
        }
        SetStateIndex(frame.GetCount());
        SetStateBuffer(frame.GetValuePair());
        SetStateHandler(frame.GetFlagValue());
    }

    protected void ParseNumberToken()
    {
        atof(false, true);
    }

    /// <summary>
    /// Characters with an even value use the base class. Odd ones collect a balanced group:
    /// character 1 returns a copy of the codes. Other odd characters render the codes to text,
    /// clear them, and return atod's parse of that text. The character is saved first because
    /// CollectBlockTokens replaces the current token.
    /// </summary>
    protected override List<int> CollectRawTokens()
    {
        if (!SafeIntMath.IsOdd(Token.Character))
        {
            return base.CollectRawTokens();
        }
        char character = Token.Character;
        CollectBlockTokens();
        if (character == '\u0001')
        {
            return new List<int>(GetPendingCodes());
        }
        PrintMode savedMode = GetScanner().dnbi;
        GetScanner().dnbi = (PrintMode)21;
        GetScanner().GetWriter().GetCaptureBuffer().Length = 0;
        GetScanner().GetWriter().WriteIntList(GetPendingCodes());
        GetScanner().dnbi = savedMode;
        GetPendingCodes().Clear();
        return atod(GetScanner().GetWriter().GetCaptureBuffer().ToString());
    }

    /// <summary>
    /// Character 5 returns true without further work. Character 6 parses a number token while
    /// State, Marker and Indexes are saved, then restores them after the collected Indexes are
    /// passed to PushLiteralRangeAlt. Other characters go to the base class's atof.
    /// </summary>
    protected override bool HandleSpecialChar(char expandDefs)
    {
        switch (expandDefs)
        {
        case '\u0005':
            return true;
        case '\u0006':
        {
            ParseMode savedState = State;
            int savedMarker = Marker;
            List<int> savedIndexes = Indexes;
            ParseNumberToken();
            GetScanner().PushLiteralRangeAlt(Indexes);
            Indexes = savedIndexes;
            Marker = savedMarker;
            State = savedState;
            return false;
        }
        default:
            return base.atof(expandDefs);
        }
    }

    /// <summary>
    /// Character 5 writes a fixed text of its own. This parser also gives character 5 its own
    /// handling in HandleSpecialChar.
    /// </summary>
    protected override void EmitSpecialChar(char character)
    {
        if (character == '\u0005')
        {
            GetScanner().GetWriter().AppendText(StringTable5.Lookup(-843657059));
        }
        else
        {
            base.EmitSpecialChar(character);
        }
    }

    /// <summary>
    /// Collects tokens up to the end of one balanced group, starting at level 1, and stores them as
    /// the pending codes. Only tokens with codes below 768 change the level: kinds below 2 open a
    /// level and the rest close one. The closer that brings the level to 0 is not stored. For
    /// example, opener, A, closer, closer stores the first three. The caller's State, Marker and
    /// Indexes are restored afterwards.
    /// </summary>
    protected void CollectBlockTokens()
    {
        ParseMode savedState = State;
        int savedMarker = Marker;
        List<int> savedIndexes = Indexes;
        State = (ParseMode)5;
        Marker = Token.ggys;
        Indexes = new List<int>();
        atnf();
        byte level = 1;
        while (true)
        {
            ParseStatement();
            if (Token.Code < 768)
            {
                if ((int)Token.Kind < 2)
                {
                    level++;
                }
                else
                {
                    level--;
                    if (level == 0)
                    {
                        break;
                    }
                }
            }
            Indexes.Add(Token.Code);
        }
        SetPendingCodes(Indexes);
        State = savedState;
        Marker = savedMarker;
        Indexes = savedIndexes;
    }

    /// <summary>
    /// Renders Indexes in print mode 21 and returns the captured text. If mode 21 is already
    /// active, WriteCall is issued first. The caller's print mode is restored before the buffer is
    /// read.
    /// </summary>
    protected string BuildTokenText()
    {
        if (GetScanner().dnbi == (PrintMode)21)
        {
            GetScanner().WriteCall(StringTable5.Lookup(-845011314), StringTable5.Lookup(-843657052), true);
        }
        PrintMode savedMode = GetScanner().dnbi;
        GetScanner().dnbi = (PrintMode)21;
        GetScanner().GetWriter().GetCaptureBuffer().Length = 0;
        GetScanner().GetWriter().WriteIntList(Indexes);
        GetScanner().dnbi = savedMode;
        return GetScanner().GetWriter().GetCaptureBuffer().ToString();
    }

    /// <summary>
    /// Converts each remaining character of the current token, from dnif() up to and including
    /// dnij(), into a code appended to Indexes. The code is 3072 plus the character value, except
    /// that a space gives 2592. For example, character value 50 gives 3122.
    /// </summary>
    protected override void OnReset()
    {
        ByteString text = GetScanner().GetCurrentToken();
        while (GetScanner().dnif() <= GetScanner().dnij())
        {
            Token.Character = text.CharAt(GetScanner().dnif());
            Emitter3 scanner = GetScanner();
            int position = scanner.dnif();
            scanner.dnig(position + 1);
            Token.Code = (Token.Character != ' ') ? (3072 + Token.Character) : 2592;
            Indexes.Add(Token.Code);
        }
    }

    /// <summary>
    /// The test is chosen by code % 32, and codes of 32 and above invert the result; for example,
    /// code 49 runs test 17 and inverts it. Test 17 reads tokens in parse state 0, and test 18
    /// looks up a symbol; both are true unless the kind is 101. Test 19 checks that the character
    /// lies in the font's code range and that its glyph reports byol().
    /// </summary>
    protected override bool TryVisit(BlockHeader header, int code, ref bool result)
    {
        switch (code % 32)
        {
        case 17:
        {
            ParseMode savedState = State;
            State = (ParseMode)0;
            ReadTokens();
            result = Token.Kind != (TokenKind3)101;
            State = savedState;
            break;
        }
        case 18:
            result = FindSymbol(__nfaad35a46dc3eab0fcd85ea0()).epwi() != (TokenKind3)101;
            break;
        case 19:
        {
            atoq();
            int fontIndex = GetStateIndex();
            atno();
            FontFile font = GetScanner().GetHelper().dfot(fontIndex).bhbm();
            result = font.GetFirstCode() <= GetStateIndex() && font.GetLastCode() >= GetStateIndex() && font.FindGlyph((uint)GetStateIndex()).byol();
            break;
        }
        default:
        {
            // Delegated tests are inverted the same way. The return value is atol's handled flag,
            // not the test result.
            bool handled = atol(header, code % 32, ref result);
            result = ((code >= 32) ? (!result) : result);
            return handled;
        }
        }
        result = ((code >= 32) ? (!result) : result);
        return true;
    }

    /// <summary>
    /// PrepareBlock runs only when the flag is enabled and the block level is positive.
    /// </summary>
    protected override void SetFlag(bool enabled = true)
    {
        if (GetBlockLevel() > 0 && enabled)
        {
            PrepareBlock();
        }
    }

    /// <summary>
    /// A direction of 0 uses the base layout. Otherwise the content is placed between a leading
    /// kind-2 marker and a trailing kind-3 marker, padded on each side by a Gap or a NestedLevel.
    /// </summary>
    protected override void __n03b6dafa4fd7c4546d578e9c(BlockNode3 block, ref IndentedElement element, int offset)
    {
        int direction = GetScanner().dnga();
        if (direction == 0)
        {
            base.__n03b6dafa4fd7c4546d578e9c(block, ref element, offset);
            return;
        }
        int height = GetScanner().dnhp();
        int width = GetScanner().dnho();
        IndentedElement original = element;
        int gap;
        // A positive direction keeps the offset and pads the far side. For example, width 100,
        // offset 10 and element width 60 give a gap of 30.
        if (direction > 0)
        {
            gap = width - offset - original.agbt;
        }
        else
        {
            // A negative direction mirrors the position: the same numbers give a gap of 10 and an
            // offset of 30.
            gap = offset;
            offset = width - gap - original.agbt;
        }
        // With a block, the element becomes a clone of the block carrying the original's agbu and
        // agbv. The block's height is taken off the offset and gap calculation, and its first two
        // children are used as the padding nodes.
        if (block != null)
        {
            element = (IndentedElement)block.Clone();
            element.agbu = original.agbu;
            element.agbv = original.agbv;
            height -= element.blov;
            offset += height;
            gap += element.agbt - width - height;
        }
        List<Node2> list;
        // A paragraph of kind 2 is wrapped whole. Otherwise its children are used, with a message
        // emitted first when there are none.
        if (original.agca() == (BlockNode3.ParagraphKind)2)
        {
            list = new List<Node2>();
            list.Add(original);
        }
        else
        {
            if (original.agby().Count == 0)
            {
                GetScanner().__n75c48e75ddce875d5ce0f42f(StringTable5.Lookup(-843656872));
            }
            // The reversal is done in place, so the original element's own child list is reversed
            // too.
            if (direction < 0)
            {
                original.agby().Reverse();
            }
            list = new List<Node2>(original.agby());
        }
        Node2 first = ((block != null) ? element.agby()[0] : new Gap(0));
        Node2 second = ((block != null) ? element.agby()[1] : new Gap(0));
        MarkerItem marker = new MarkerItem(0, (ListLevelKind)3);
        // A NestedLevel pad gets a new nested spacing placed before the trailing marker and the
        // pad. A Gap pad simply takes the gap width.
        if (second.fach() == (NodeKind4)10)
        {
            Spacing2 target = ((NestedLevel)second).Target;
            NestedLevel item = NestedLevel.CreateNestedFromParent(new Spacing2(gap - target.eddl, -target.eddm.ftxv, target.eddm.ftxw, -target.eddn.ftxv, target.eddn.ftxw), Mode3.dhxb);
            list.Add(item);
            list.Add(marker);
            list.Add(second);
        }
        else
        {
            ((Gap)second).fank = gap;
            list.Add(second);
            list.Add(marker);
        }
        marker = new MarkerItem(0, (ListLevelKind)2);
        List<Node2> prefix = new List<Node2>();
        // The leading side follows the same pattern with the offset. Only when there is no block
        // is the list laid out by the tokenizer; the result then takes the computed height.
        if (first.fach() == (NodeKind4)10)
        {
            Spacing2 target2 = ((NestedLevel)first).Target;
            NestedLevel nested = NestedLevel.CreateNestedFromParent(new Spacing2(offset - target2.eddl, -target2.eddm.ftxv, target2.eddm.ftxw, -target2.eddn.ftxv, target2.eddn.ftxw), Mode3.dhxa);
            prefix.Add(first);
            prefix.Add(marker);
            prefix.Add(nested);
            list.InsertRange(0, prefix);
            element.agbz(list);
        }
        else
        {
            ((Gap)first).fank = offset;
            prefix.Add(marker);
            prefix.Add(first);
            list.InsertRange(0, prefix);
            if (block == null)
            {
                element = GetTokenizer().Layout(list, 0, (Flag)1);
                element.blov = height;
            }
            else
            {
                element.agbz(list);
            }
        }
        atov(element);
    }

    /// <summary>
    /// Requires pending nodes to be non-null, because AddRange throws on null. They are moved into
    /// the node before the base appends its own, and the field is left null.
    /// </summary>
    internal override void AppendNodesTo(CellNode node)
    {
        node.Children.AddRange(GetPendingNodes());
        SetPendingNodes(null);
        base.AppendNodesTo(node);
    }

    internal override void ResetNodeList()
    {
        base.ResetNodeList();
        pendingNodes = new List<Node2>();
    }

    protected override void OnBeforeWrite()
    {
        GetExpressionBuilder().RefreshLinks();
    }

    protected override void OnAfterWrite()
    {
        // The link table is rebuilt only when dngd is positive. OnBeforeWrite refreshes links on
        // every write.
        if (GetScanner().dngd() > 0)
        {
            GetExpressionBuilder().RebuildLinkTable();
        }
    }

    /// <summary>
    /// Reports a message naming the opcode when dngf is false. The return value is dngf, read again
    /// after the message.
    /// </summary>
    private bool CheckAlignment(TokenKind3 kind, int code)
    {
        if (!GetScanner().dngf())
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843656850)).AppendOpcode(kind, code, null);
            GetScanner().dnkx(StringTable5.Lookup(-843656834), true).EmitStatement();
        }
        return GetScanner().dngf();
    }

    /// <summary>
    /// Character 0 means nothing is pending. Otherwise true is returned even when the alignment
    /// check fails; the marker, whose level is the character value, is added only when the check
    /// passes.
    /// </summary>
    protected override bool HasPending()
    {
        if (Token.Character <= '\0')
        {
            return false;
        }
        if (CheckAlignment(Token.Kind, Token.Character))
        {
            Context.Children.Add(new MarkerItem(0, (ListLevelKind)Token.Character));
        }
        return true;
    }

    private List<Node2> GetSlotList(NodeSlot slot)
    {
        if (!slotLists.TryGetValue(slot, out List<Node2> value))
        {
            slotLists.Add(slot, value = new List<Node2>());
        }
        return value;
    }

    /// <summary>
    /// This override does nothing, so calls to it have no effect for this parser.
    /// </summary>
    protected override void __nab1017879add018f07454fef()
    {
    }

    protected override void FlushPending()
    {
        base.FlushPending();
        // After the base flush, a non-null Key41 entry is reset through SetAbezChanged with a null
        // value.
        if (GetScanner().GetAbezFromKey41() != null)
        {
            GetScanner().SetAbezChanged(GetScanner().ReadKey41OrMissing(), null, false);
        }
    }

    /// <summary>
    /// Reverses ComputeOffset. Codes from 1073774592 upward carry the flag and lie 32768 above the
    /// plain base, which is more than ClampOperandRange's 32767 limit, so the two ranges never
    /// overlap. For example, index 300 with the flag gives 1073774892, which decodes to 300 with
    /// the flag set. Offsets of 256 or more fetch a pool entry with the creation flag.
    /// </summary>
    protected override void __n77efabf9a66033f189dd3f84(int code)
    {
        int offset = ((code < 1073774592) ? (code - 1073741824) : (code - 1073774592));
        AssignmentSource oldSource = ((offset >= 256) ? GetScanner().pool.dgcm((ChangeKind)4, (short)offset, true) : null);
        GetScanner().__n092d7a16468a2bb9cbd3466e(oldSource, GetScanner().ReadKey46() + offset, new BlockValue((TokenKind3)119, (StyledElement)GetEvaluator()), code >= 1073774592);
    }

    /// <summary>
    /// Skips one trailing kind-3 marker so callers see the last real child. [A, marker] gives 0,
    /// [marker] alone gives -1, and [A, B] gives 1.
    /// </summary>
    protected override int ComputeLastIndex()
    {
        int count = Context.Children.Count;
        Node2 node = ((count != 0) ? Context.Children[count - 1] : null);
        if (node != null && node.fach() == (NodeKind4)9 && ((MarkerItem)node).fogy == (ListLevelKind)3)
        {
            if (count == 1)
            {
                return -1;
            }
            return count - 2;
        }
        return count - 1;
    }

    /// <summary>
    /// Nothing happens when TryDetach refuses. Otherwise the detached element becomes the
    /// evaluator, with its blov reset to 0.
    /// </summary>
    protected override void CollapseTrailing(int index)
    {
        if (!TryDetach(index, out var element))
        {
            return;
        }
        SetEvaluator(element);
        ((StyledElement)GetEvaluator()).blov = 0;
    }

    /// <summary>
    /// Walks the children from the start toward index, jumping over each kind-7 block's aiih
    /// following items. It refuses when a jump lands exactly on index. hasMarker is reset on every
    /// step, so it reflects only the last node visited before index, normally the one at index - 1.
    /// </summary>
    private bool TryDetach(int index, out StyledElement element)
    {
        element = null;
        bool hasMarker;
        int position = 0;
        do
        {
            hasMarker = false;
            int next = position;
            Node2 node = Context.Children[position];
            if (node.fach() == (NodeKind4)7)
            {
                next += ((Block3)node).aiih;
                if (next == index)
                {
                    return false;
                }
            }
            else if (node.fach() == (NodeKind4)9 && ((MarkerItem)node).fogy == (ListLevelKind)2)
            {
                hasMarker = true;
            }
            position = next + 1;
        }
        while (position < index);
        element = (StyledElement)Context.Children[index];
        Context.Children.RemoveAt(index);
        // A kind-2 marker before the detached element is removed, together with the node that
        // moved into index. A message is emitted first when no such node remains.
        if (index == Context.Children.Count && hasMarker)
        {
            GetScanner().__n75c48e75ddce875d5ce0f42f(StringTable5.Lookup(-843656910));
        }
        if (hasMarker)
        {
            Context.Children.RemoveRange(index - 1, 2);
        }
        return true;
    }

    /// <summary>
    /// Character 0 gives value 0 without reading an operand. The base must append a ListNode as the
    /// last child, because that child is cast and given the value.
    /// </summary>
    protected override void EmitListNode()
    {
        short value = 0;
        if (Token.Character != 0)
        {
            ClampOperandRange();
            value = (short)GetStateIndex();
        }
        base.EmitListNode();
        ListNode listNode = (ListNode)Context.Children[Context.Children.Count - 1];
        listNode.gyqa(value);
    }

    /// <summary>
    /// Pushes mode 0 when no check is requested or when dngf is true.
    /// </summary>
    internal void PushModeIfNeeded(bool checkAlignment)
    {
        if (!checkAlignment || GetScanner().dngf())
        {
            PushMode((ListLevelKind)0);
        }
    }

    private void PushMode(ListLevelKind mode)
    {
        modeStack.Add(mode);
    }

    /// <summary>
    /// The kind is mapped through MarkerItem.fohd before it is pushed.
    /// </summary>
    internal void PushModeCode(ListLevelKind mode)
    {
        PushMode(MarkerItem.fohd(mode));
    }

    internal void PopMode()
    {
        modeStack.RemoveAt(modeStack.Count - 1);
    }

    internal ListLevelKind PeekMode()
    {
        return modeStack[modeStack.Count - 1];
    }

    /// <summary>
    /// Looks only at the last entry: no entries give 0, a level below 8 gives 1, and anything else
    /// gives -1. __nfac51f… uses this as its direction.
    /// </summary>
    protected override int GetCount()
    {
        if (Context.Entries.Count != 0)
        {
            if (Context.Entries[Context.Entries.Count - 1] < (ListLevelKind)8)
            {
                return 1;
            }
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The first child is a leading NestedLevel built from dndk(), and the second a trailing one
    /// from dndl(). Either one becomes Gap(0) when its value equals eddg. The size fields are
    /// copied from fwmw().
    /// </summary>
    private IndentedElement CreateMarginElement()
    {
        List<Node2> content = new List<Node2>
        {
            (GetScanner().dndk() != Spacing2.eddg) ? (Node2)NestedLevel.CreateNested(GetScanner().dndk(), Mode3.dhxa) : new Gap(0),
            (GetScanner().dndl() != Spacing2.eddg) ? (Node2)NestedLevel.CreateNested(GetScanner().dndl(), Mode3.dhxb) : new Gap(0)
        };
        IndentedElement element = new IndentedElement(GetExpressionBuilder().fwmw().agbt);
        element.blov = GetExpressionBuilder().fwmw().blov;
        element.agbz(content);
        element.blox = GetExpressionBuilder().fwmw().blox;
        element.blow = GetExpressionBuilder().fwmw().blow;
        element.bloy = GetExpressionBuilder().fwmw().bloy;
        return element;
    }

    /// <summary>
    /// Both branches add twice GetMetric6 of the ReadKeyOfHp font to the offset. A negative
    /// direction mirrors the offset first. For example, blov 10, agbt 100 and metric 3 give 16, or
    /// -110 + 6 = -104 when negative. Only the negative branch returns copied children between
    /// kind-6 and kind-7 markers, sets pendingState to 1 and pushes a mode.
    /// </summary>
    protected override List<Node2> __nfac51f410d3d25da0901aa02(ref int direction, ref IndentedElement element, ref int offset)
    {
        element = CreateMarginElement();
        offset = GetExpressionBuilder().fwmw().blov;
        direction = GetCount();
        if (direction < 0)
        {
            offset = -offset - GetExpressionBuilder().fwmw().agbt;
            List<Node2> list = new List<Node2>();
            list.Add(new MarkerItem(0, (ListLevelKind)6));
            CopyNodes(GetExpressionBuilder().fwmw().agby(), 0, list, new MarkerItem(0, (ListLevelKind)7));
            pendingState = 1;
            offset = offset + 2 * GetScanner().GetHelper().dfot(GetScanner().ReadKeyOfHp()).bhbm().GetMetric6();
            if (GetScanner().dngf())
            {
                PushModeIfNeeded(true);
            }
            return list;
        }
        offset = offset + 2 * GetScanner().GetHelper().dfot(GetScanner().ReadKeyOfHp()).bhbm().GetMetric6();
        return GetExpressionBuilder().fwmw().agby();
    }

    /// <summary>
    /// Copies only node kinds 0, 1, 2, 6, 8, 9, 10, 11 and 100 and drops the rest. Kinds 0 and 1
    /// lose their children and kind 10 loses its Child in the copy. The terminator is appended even
    /// when nothing was copied.
    /// </summary>
    private void CopyNodes(List<Node2> source, int start, List<Node2> target, Node2 terminator)
    {
        for (int i = start; i < source.Count; i++)
        {
            Node2 node = source[i];
            Node2 copy = null;
            bool keep = true;
            switch ((int)node.fach())
            {
            case 0:
            case 1:
                copy = node.Clone();
                ((StyledElement)copy).agby().Clear();
                break;
            case 2:
            case 6:
            case 8:
            case 9:
            case 11:
            case 100:
                copy = node.Clone();
                break;
            case 10:
                copy = node.Clone();
                ((NestedLevel)copy).Child = null;
                break;
            default:
                keep = false;
                break;
            }
            if (keep)
            {
                target.Add(copy);
            }
        }
        target.Add(terminator);
    }

    /// <summary>
    /// The node at index must be a MarkerItem. When dngf is false, any marker of level 4 or more
    /// sets the limit to 1073741823 and stops. When dngf is true, an opening marker pushes its
    /// mode, and one whose fohb differs from pendingState has the following run reversed, returning
    /// index -1. A closing marker pops a matching mode; otherwise, a level above 4 stops.
    /// </summary>
    protected override List<Node2> Filter(List<Node2> nodes, ref int index, ref int limit, ref bool stop)
    {
        MarkerItem marker = (MarkerItem)nodes[index];
        if (!GetScanner().dngf())
        {
            if ((int)marker.fogy >= 4)
            {
                limit = 1073741823;
                stop = true;
            }
            return nodes;
        }
        if (!marker.fogz())
        {
            PushModeCode(marker.fogy);
            if (marker.fohb() != pendingState)
            {
                nodes = ReverseSegment(nodes, index);
                index = -1;
            }
            return nodes;
        }
        if (PeekMode() == marker.foha())
        {
            PopMode();
        }
        else if ((int)marker.fogy > 4)
        {
            limit = 1073741823;
            stop = true;
        }
        return nodes;
    }

    /// <summary>
    /// Builds the reversed run by inserting each node at the front, so the WrapItem that starts the
    /// list ends up last. Only nodes after index appear in the result.
    /// </summary>
    private List<Node2> ReverseSegment(List<Node2> nodes, int index)
    {
        WrapItem wrap = new WrapItem(pendingState, 0);
        List<Node2> list = new List<Node2>();
        list.Add(wrap);
        int position = index + 1;
        // Runs nested inside this one compare their fohb against the flipped state.
        pendingState = ComputeStateDelta();
        bool closed = false;
        int nested = 0;
        int opened = 0;
        Node2 node = null;
        while (position < nodes.Count)
        {
            node = nodes[position];
            // Non-marker nodes are moved as they are.
            if (node.fach() != (NodeKind4)9)
            {
                list.Insert(0, node);
                position++;
                continue;
            }
            MarkerItem marker = (MarkerItem)node;
            if (marker.fogz())
            {
                // A closing marker that does not match the mode on top becomes a Gap of its width
                // and is counted in extraCount.
                if (PeekMode() != marker.foha())
                {
                    node = new Gap(marker.fogx);
                    extraCount++;
                }
                else
                {
                    PopMode();
                    // A matching close either lowers a nested marker's level, or turns an inner
                    // open/close pair into Gaps. The first close with nothing nested or opened
                    // ends the run and is not copied.
                    if (nested > 0)
                    {
                        nested--;
                        marker.fogy--;
                    }
                    else
                    {
                        if (opened <= 0)
                        {
                            closed = true;
                            break;
                        }
                        opened--;
                        node = new Gap(marker.fogx);
                    }
                }
            }
            else
            {
                PushModeCode(marker.fogy);
                // Openers nested deeper, or facing the other way, stay as markers with their level
                // raised. Others become Gaps and are counted as opened. These level changes modify
                // the original MarkerItem objects.
                if (nested > 0 || marker.fohb() != pendingState)
                {
                    nested++;
                    ++marker.fogy;
                }
                else
                {
                    node = new Gap(marker.fogx);
                    opened++;
                }
            }
            list.Insert(0, node);
            position++;
        }
        // A closed run records the closing marker's width in the wrap and keeps every node after
        // that marker in its original order. An unclosed run ends at the end of the list.
        if (closed)
        {
            wrap.evik(((MarkerItem)node).fogx);
            list.AddRange(nodes.GetRange(position + 1, nodes.Count - position - 1));
        }
        return list;
    }

    /// <summary>
    /// A WrapItem, node kind 14, restores pendingState from its evig and scores evij. Every other
    /// node scores 0.
    /// </summary>
    protected override int Score(Node2 node)
    {
        if (node.fach() == (NodeKind4)14)
        {
            WrapItem wrap = (WrapItem)node;
            pendingState = wrap.evig();
            return wrap.evij();
        }
        return 0;
    }

    /// <summary>
    /// Does nothing when dngf is false. Otherwise it empties the mode stack and resets pendingState
    /// to 0. Markers that ReverseSegment could not match force the limit to 1073741823 once, after
    /// which the count is cleared.
    /// </summary>
    protected override void __nb474bf944475d6c755ceef1b(ref int limit)
    {
        if (!GetScanner().dngf())
        {
            return;
        }
        while (modeStack.Count > 0)
        {
            PopMode();
        }
        if (extraCount != 0)
        {
            limit = 1073741823;
            extraCount = 0;
        }
        pendingState = 0;
    }

    protected override void Assign(int value, BlockNode3 owner)
    {
        Context.SetOwner(owner);
        GetScanner().SetIntFromEnumChanged(ContentFactory.Entry60, value, false);
    }

    /// <summary>
    /// Only code 203 is answered, with the current context owner. Every other code gives null.
    /// </summary>
    protected override BlockNode3 Lookup(int code)
    {
        if (code != 203)
        {
            return null;
        }
        return Context.GetOwner();
    }

    protected override void Apply(BlockNode3 block, BlockNode3.ParagraphKind kind)
    {
        block.agcb(kind);
    }

    protected override void ResetPending()
    {
        base.ResetPending();
        pendingNodes = new List<Node2>();
    }

    /// <summary>
    /// The pending list itself, not a copy, becomes the secondary list, and the field is left null
    /// until the next reset.
    /// </summary>
    protected override void TransferPending(ref List<Node2> primary, ref List<Node2> secondary)
    {
        base.TransferPending(ref primary, ref secondary);
        secondary = pendingNodes;
        pendingNodes = null;
    }

    /// <summary>
    /// A negative direction mirrors the value across the width: value 20 with width 50 gives -70.
    /// </summary>
    protected override int Combine(int value, int width)
    {
        if (GetScanner().dnga() >= 0)
        {
            return value;
        }
        return -value - width;
    }

    protected override void MergeNodes(List<Node2> primary, List<Node2> secondary)
    {
        base.MergeNodes(primary, secondary);
        if (secondary.Count > 0)
        {
            Context.Children.AddRange(secondary);
        }
    }

    /// <summary>
    /// The current children always become the parent context's trailing item list. Without a tag
    /// the result is just the parent context. With a tag, the leading items up to and including the
    /// marker (at least one) move to the front of the result, followed by the context and the tag.
    /// For example, marker 2 moves three items.
    /// </summary>
    protected override List<Node2> SplitAtMarker(TagNode tag)
    {
        Context.Context.SetTrailing(new ItemListNode(Context.Children));
        if (tag == null)
        {
            return new List<Node2> { Context.Context };
        }
        List<Node2> nodes = ((ItemListNode)Context.Context.GetLeading()).arwy().GetRange(0, (Context.GetMarker() < 0) ? 1 : (Context.GetMarker() + 1));
        if (nodes[0].fach() != (NodeKind4)30 || Context.GetMarker() == -1)
        {
            // A message is emitted when the first moved item is not a kind-30 node or the marker
            // is -1. With marker -1 nothing is removed from the leading list.
            GetScanner().__n75c48e75ddce875d5ce0f42f(StringTable5.Lookup(-844726658));
        }
        ((ItemListNode)Context.Context.GetLeading()).arwy().RemoveRange(0, Context.GetMarker() + 1);
        nodes.Add(Context.Context);
        nodes.Add(tag);
        return nodes;
    }

    /// <summary>
    /// Outside frame 16, any character except 30 either starts a group or, in frame 15, emits a
    /// message and returns. Otherwise a tag is built: kind 30 for character 30 and kind 31 for
    /// every other character.
    /// </summary>
    protected override void HandleCompound()
    {
        int code = Token.Character;
        if (code != 30 && GetScanner().GetCurrentFrame() != (Frame)16)
        {
            if (GetScanner().GetCurrentFrame() != (Frame)15)
            {
                EmitGroupStart();
                return;
            }
            atrs(false);
            GetScanner().BeginMessage(StringTable5.Lookup(-843656762)).AppendPrefixed((code == 1) ? StringTable5.Lookup(-844704514) : StringTable5.Lookup(-844726658));
            GetScanner().dnkx(string.Format(StringTable5.Lookup(-843656759), (code == 1) ? StringTable5.Lookup(-844704514) : StringTable5.Lookup(-844726658)), true).EmitStatement();
            return;
        }
        TagNode tag = new TagNode((code == 30) ? ((NodeKind4)30) : ((NodeKind4)31));
        tag.SetActiveState(atrs(false));
        if (code == 1)
        {
            tag.SetParent((Kind)1);
        }
        List<Node2> value;
        if (code == 30)
        {
            value = new List<Node2>();
            value.Add(tag);
        }
        else
        {
            // Characters other than 30 take their node list from atrz and pop a frame.
            value = atrz(tag);
            GetScanner().PopFrame();
        }
        // Except for character 31, the nodes are added to the children in frame 16, with the
        // marker on the last one. Character 31 wraps the nodes in a kind-23 tag instead.
        if (code != 31)
        {
            EnterMode((Frame)16);
            Context.Children.AddRange(value);
            Context.SetMarker(Context.Children.Count - 1);
            return;
        }
        tag = new TagNode((NodeKind4)23);
        tag.SetFirstSlot(new ItemListNode(value));
        Context.Children.Add(tag);
    }

    /// <summary>
    /// Index plus one of two bases, chosen by atsg(flags); __n77efabf… decodes the result.
    /// </summary>
    protected override int ComputeOffset(Stroke2 flags)
    {
        int index = GetStateIndex();
        return index + (atsg(flags) ? 1073774592 : 1073741824);
    }

    protected override void EmitValueOp(Stroke2 flags)
    {
        // ggys is saved because the token is replaced while parsing. It is restored before atof
        // reads the value text.
        int marker = Token.ggys;
        AssignmentSource source = null;
        // For kind 71 the target is a tag source, a kind-5 pool entry for indexes above 255, or a
        // register at ReadKey39 plus the index. That register number is written into the token
        // character.
        if (Token.Kind == (TokenKind3)71)
        {
            if (Token.Tag != null)
            {
                source = Token.Tag;
            }
            else
            {
                ClampOperandRange();
                if (GetStateIndex() > 255)
                {
                    source = GetScanner().pool.dgcm((ChangeKind)5, (short)GetStateIndex(), true);
                }
                else
                {
                    Token.Character = (char)(GetScanner().ReadKey39() + GetStateIndex());
                }
            }
        }
        int register = Token.Character;
        atng();
        ParseLoop();
        // When the next token refers to an existing list, that list is assigned, found the same
        // way as in ResolveSymbolValue. A missing or empty list assigns ControlReference(101, -1).
        if (Token.Kind == (TokenKind3)71 || Token.Kind == (TokenKind3)72)
        {
            List<int> list;
            if (Token.Kind != (TokenKind3)71)
            {
                list = GetScanner().GetEbzList(Token.Character);
            }
            else if (Token.Tag != null)
            {
                list = ((EbzCell)Token.Tag.amuh()).bgdj();
            }
            else
            {
                ClampOperandRange();
                if (GetStateIndex() < 256)
                {
                    list = GetScanner().GetEbzList(GetScanner().ReadKey39() + GetStateIndex());
                }
                else
                {
                    AssignmentSource cellSource = GetScanner().pool.dgcm((ChangeKind)5, (short)GetStateIndex(), false);
                    list = ((cellSource == null) ? null : ((EbzCell)cellSource.amuh()).bgdj());
                }
            }
            GetScanner().__n092d7a16468a2bb9cbd3466e(source, register, (list != null && list.Count != 0) ? ((CellValue2)new EbzCell((TokenKind3)111, list)) : ((CellValue2)new ControlReference((TokenKind3)101, -1)), atsg(flags));
            return;
        }
        GetScanner().EmitLiteral(Token.Code);
        Token.ggys = marker;
        atof(false, false);
        // An empty value assigns the same ControlReference(101, -1) as an empty referenced list.
        if (Indexes.Count == 0)
        {
            GetScanner().__n092d7a16468a2bb9cbd3466e(source, register, new ControlReference((TokenKind3)101, -1), atsg(flags));
            return;
        }
        // For the ReadKey25 register without a pool source, codes 379 and 637 are added at the
        // start and end of the value.
        if (register == GetScanner().ReadKey25() && source == null)
        {
            Indexes.Insert(0, 379);
            Indexes.Add(637);
        }
        GetScanner().__n092d7a16468a2bb9cbd3466e(source, register, new EbzCell((TokenKind3)111, Indexes), atsg(flags));
    }

    /// <summary>
    /// Clamped indexes up to 255 go to atsf. Larger ones store a reference to a pool entry whose
    /// kind is kind - 2, with anything above 3 becoming 5. For example, kind 4 stores a kind-89
    /// reference to pool kind 2, and kind 7 stores a kind-71 reference to pool kind 5.
    /// </summary>
    protected override void EmitIndexedOp(int kind, int register, Stroke2 flags)
    {
        ClampOperandRange();
        if (GetStateIndex() <= 255)
        {
            atsf(kind, register, flags);
            return;
        }
        ChangeKind changeKind = (ChangeKind)(kind - 2);
        if ((int)changeKind > 3)
        {
            changeKind = (ChangeKind)5;
        }
        AssignmentSource source = GetScanner().pool.dgcm(changeKind, (short)GetStateIndex(), true);
        GetScanner().SetCellChanged(register, new ControlReference((TokenKind3)((changeKind == (ChangeKind)5) ? 71 : 89), source), atsg(flags));
    }

    protected override void EmitLoadOp(int register, Stroke2 flags)
    {
        if (Token.Tag != null)
        {
            GetScanner().SetCellChanged(register, new ControlReference(Token.Kind, Token.Tag), atsg(flags));
        }
        else
        {
            GetScanner().SetCellChanged(register, new ControlReference(Token.Kind, (int)Token.Character), atsg(flags));
        }
    }

    /// <summary>
    /// Updates a stored value in place. Token kind 89 sets, 90 adds, 91 multiplies, and higher
    /// kinds divide. A value of kind 0 or 1 is an integer; higher kinds are buffers.
    /// </summary>
    protected override void EmitMemoryOp(Stroke2 flags)
    {
        ChangeKind kind = (ChangeKind)0;
        AssignmentSource source = null;
        int register = -1;
        int current = 0;
        Spacing2 currentPair = null;
        bool resolved = false;
        TokenKind3 op = Token.Kind;
        if (op != (TokenKind3)89)
        {
            ParseUntilOutput();
            // Token kinds 73 to 76 name a register directly, with value kind = token kind - 73.
            // Any other token that is not kind 89 is reported and the update is abandoned.
            if ((int)Token.Kind >= 73 && (int)Token.Kind <= 76)
            {
                register = Token.Character;
                kind = (ChangeKind)((int)Token.Kind - 73);
                resolved = true;
            }
            else if (Token.Kind != (TokenKind3)89)
            {
                GetScanner().BeginMessage(StringTable5.Lookup(-843655344)).AppendInstruction(Token).AppendText(StringTable5.Lookup(-843656829))
                    .AppendOpcode(op, 0, null);
                GetScanner().dnkx(StringTable5.Lookup(-843656812), true);
                GetScanner().EmitStatement();
                return;
            }
        }
        // Otherwise the target comes from a tag, a pool entry for indexes above 255, or a register
        // from __nfae05bb… for that kind.
        if (!resolved)
        {
            if (Token.Tag != null)
            {
                source = Token.Tag;
                kind = source.amub();
            }
            else
            {
                kind = (ChangeKind)Token.Character;
                ClampOperandRange();
                if (GetStateIndex() > 255)
                {
                    source = GetScanner().pool.dgcm(kind, (short)GetStateIndex(), true);
                }
                else
                {
                    register = __nfae05bb3466a47b24d359d10(kind);
                }
            }
        }
        if ((int)kind < 2)
        {
            current = (source != null) ? ((IndexedMarker)source.amuh()).GetValue() : GetScanner().GetIntAt(register);
        }
        else
        {
            currentPair = (source != null) ? ((EdgeRecord)source.amuh()).gvrn() : GetScanner().GetValueAt(register);
        }
        if (op == (TokenKind3)89)
        {
            atng();
        }
        else
        {
            atnh(StringTable5.Lookup(-844993194));
        }
        atlo = false;
        // Kinds below 91 read a new value of the target's kind. Kind 90 then adds the current
        // value, so current 7 plus 5 gives 12.
        if ((int)op < 91)
        {
            if ((int)kind < 2)
            {
                if ((int)kind == 0)
                {
                    atns();
                }
                else
                {
                    atnv();
                }
                if (op == (TokenKind3)90)
                {
                    SetStateIndex(GetStateIndex() + current);
                }
            }
            else
            {
                atoa(kind);
                if (op == (TokenKind3)90)
                {
                    SetStateBuffer(Spacing2.Concat(GetStateBuffer(), currentPair));
                }
            }
        }
        else
        {
            // Multiply and divide always read an integer operand. Integers use MulBounded (kind 0)
            // or MulChecked (kind 1), or DivRem for division, and buffers use Scale or Offset.
            atns();
            if ((int)kind < 2)
            {
                SetStateIndex((op == (TokenKind3)91) ? (((int)kind == 0) ? SafeIntMath.MulBounded(current, GetStateIndex(), ref atlo) : SafeIntMath.MulChecked(current, GetStateIndex(), 0, ref atlo)) : SafeIntMath.DivRem(current, GetStateIndex(), ref atlo, ref atlp));
            }
            else
            {
                SetStateBuffer((op == (TokenKind3)91) ? Spacing2.Scale(currentPair, GetStateIndex(), ref atlo) : Spacing2.Offset(currentPair, GetStateIndex(), ref atlo));
            }
        }
        // On overflow a message is emitted and nothing is stored.
        if (atlo)
        {
            GetScanner().BeginMessage(StringTable5.Lookup(-843657161));
            GetScanner().dnkx(StringTable5.Lookup(-843656618), true).dnkx(StringTable5.Lookup(-843656971), false);
            GetScanner().EmitStatement();
            return;
        }
        if ((int)kind >= 2)
        {
            atsi();
        }
        CellValue2 cell;
        if ((int)kind >= 2)
        {
            cell = new EdgeRecord((TokenKind3)117, GetStateBuffer());
        }
        else
        {
            cell = new IndexedMarker(GetStateIndex());
        }
        GetScanner().__n092d7a16468a2bb9cbd3466e(source, register, cell, atsg(flags));
    }

    protected override string DescribeNode(bool detailed)
    {
        return base.DescribeNode(detailed) + StringTable5.Lookup(-843656691);
    }

    protected override void EmitErrorMessage()
    {
        GetScanner().GetWriter().AppendPrefixed(StringTable5.Lookup(-845023063)).AppendText(StringTable5.Lookup(-843656680)).AppendPrefixed(StringTable5.Lookup(-843656661))
            .AppendText(StringTable5.Lookup(-843656680))
            .AppendPrefixed(StringTable5.Lookup(-844421536))
            .AppendText(StringTable5.Lookup(-843656641))
            .AppendInstruction(Token)
            .AppendChar('\'');
    }

    protected override void Finish()
    {
        if (GetScanner().dnfv() > 2)
        {
            PrepareBlock();
        }
    }

    /// <summary>
    /// Flags of 8 or more mark Indexes with 3585 at the front. This is the first code that
    /// __nf819ad… checks for.
    /// </summary>
    protected override void Emit(Stroke2 flags)
    {
        if ((int)flags >= 8)
        {
            Indexes.Insert(0, 3585);
        }
    }

    /// <summary>
    /// Only mode 2 is handled. A state index of 1 or 2 becomes the token character before atsp. Any
    /// other value is reported with that value, and true is still returned.
    /// </summary>
    protected override bool __n1796f5fdad44a07fe6daeedf(byte mode)
    {
        if (mode == 2)
        {
            if (GetStateIndex() > 0 && GetStateIndex() < 3)
            {
                Token.Character = (char)GetStateIndex();
                atsp();
                return true;
            }
            GetScanner().BeginMessage(StringTable5.Lookup(-843656512));
            GetScanner().dnkx(StringTable5.Lookup(-843656475), true).dnkx(StringTable5.Lookup(-843656557), false);
            GetScanner().WriteLineNumber(GetStateIndex());
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tables for codes up to ReadKey24 come from the base. Others store the column count in slot 0
    /// of ehtw() and then one atns value per column. For example, columns 3 gives [3, v1, v2, v3],
    /// which ExecuteOpcode kind 84 indexes from 1.
    /// </summary>
    protected override CodeTable2 BuildTable(int code, int columns)
    {
        if (code <= GetScanner().ReadKey24())
        {
            return base.BuildTable(code, columns);
        }
        CodeTable2 table = new CodeTable2(columns);
        table.ehtw().Add(columns);
        for (int i = 1; i <= columns; i++)
        {
            atns();
            table.ehtw().Add(GetStateIndex());
        }
        return table;
    }

    protected override void HandleRegisterOp(bool global = false)
    {
        switch (Token.Character)
        {
        // Character 4 saves the output mode, writes all scopes with both error codes, then calls
        // atsu. Character 6 calls atsu only when EmitFrameList returns true.
        case '\u0004':
            GetScanner().SaveOutputMode();
            GetScanner().WriteFormatted(GetAllScopes(), BaseErrorCode(), NextErrorCode());
            atsu(global);
            break;
        case '\u0006':
            if (GetScanner().EmitFrameList())
            {
                atsu(global);
            }
            break;
        default:
            base.HandleRegisterOp(global);
            break;
        }
    }

    /// <summary>
    /// After clearing, GetCount returns 0.
    /// </summary>
    protected override void Rewind()
    {
        if (Context.Entries.Count > 0)
        {
            Context.Entries.Clear();
        }
    }

    /// <summary>
    /// Every mode except 1 calls dngs(-1).
    /// </summary>
    protected override void Write(byte mode)
    {
        if (mode != 1)
        {
            GetScanner().dngs(-1);
        }
    }

    /// <summary>
    /// The pool's dgcv runs only when dgcl() is non-null and dgcw(3) holds. Clearing slotLists
    /// makes the next GetPrimaryNodes or GetSecondaryNodes return a fresh empty list.
    /// </summary>
    protected override void ClearPending()
    {
        base.ClearPending();
        if (GetScanner().pool.dgcl() != null && GetScanner().pool.dgcw((NibbleOperation)3))
        {
            GetScanner().pool.dgcv();
        }
        slotLists.Clear();
    }

    /// <summary>
    /// The child uses the protected constructor with this parser's source provider, host context
    /// and host. It also copies the writer's current name and receives the node from BuildItem.
    /// </summary>
    protected override ScriptParser CreateChild()
    {
        StringPair resourcesHolder = GetSourceProvider();
        GraphicElement3 options = GetHostContext();
        ExpressionParser4 parser = new ExpressionParser4(resourcesHolder, options, GetHost());
        parser.GetScanner().GetWriter().SetCurrentName(GetScanner().GetWriter().GetCurrentName());
        parser.WriteNode(BuildItem());
        return parser;
    }

    /// <summary>
    /// One nesting level of EvaluateExpression. It holds the value kind, the running sum with its
    /// pending additive operator, and the current term with its pending multiplicative step.
    /// </summary>
    internal sealed class EvalFrame
    {
        /// <summary>
        /// Pending additive operator: 0 before the first term, 1 to add and 2 to subtract.
        /// </summary>
        private StepKind kind;

        /// <summary>
        /// Running integer sum, used when the value kind is below 2. valuePair holds the sum for
        /// buffer kinds.
        /// </summary>
        private int count;

        private Spacing2 valuePair;

        /// <summary>
        /// Pending multiplicative step: 0 for none, 3 to multiply, 4 to divide, and 5 to multiply
        /// by extra and divide by the next operand.
        /// </summary>
        private StepKind step;

        /// <summary>
        /// Value kind of this level, fixed by the constructor. 0 and 1 are integers with different
        /// bounds; higher values are buffers.
        /// </summary>
        private ChangeKind flagValue;

        /// <summary>
        /// Current term for integer kinds. position holds it for buffer kinds.
        /// </summary>
        private int offset;

        private Spacing2 position;

        /// <summary>
        /// Multiplier kept when a multiplication is followed directly by a division, so both apply
        /// in one step 5.
        /// </summary>
        private int extra;

        internal EvalFrame(ChangeKind flag)
        {
            SetFlagValue(flag);
        }

        internal StepKind GetKind()
        {
            return kind;
        }

        internal void SetKind(StepKind value)
        {
            kind = value;
        }

        internal int GetCount()
        {
            return count;
        }

        internal void SetCount(int value)
        {
            count = value;
        }

        internal Spacing2 GetValuePair()
        {
            return valuePair;
        }

        internal void SetValuePair(Spacing2 value)
        {
            valuePair = value;
        }

        internal StepKind GetStep()
        {
            return step;
        }

        internal void SetStep(StepKind value)
        {
            step = value;
        }

        internal ChangeKind GetFlagValue()
        {
            return flagValue;
        }

        internal void SetFlagValue(ChangeKind value)
        {
            flagValue = value;
        }

        internal int GetOffset()
        {
            return offset;
        }

        internal void SetOffset(int value)
        {
            offset = value;
        }

        internal Spacing2 GetPosition()
        {
            return position;
        }

        internal void SetPosition(Spacing2 value)
        {
            position = value;
        }

        internal int GetExtra()
        {
            return extra;
        }

        internal void SetExtra(int value)
        {
            extra = value;
        }
    }
}
