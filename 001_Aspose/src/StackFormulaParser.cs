/*
 * Rebuilds a formula tree from a binary token stream and converts it back into bytes. Parse loads
 * the bytes into the FormulaTokenReader, saves its positions and passes this object to
 * VisitTokens. The On* handlers then either only advance the reader or, once tracking is on, push
 * operand tokens and pop them into operator, function and parenthesis nodes on the Operands stack.
 * Attribute tokens leave bits in PendingFlags and PendingExtraFlags for the next node built. A
 * walk that ends with exactly one tree has it turned into Result by FormulaParser3; stack and
 * conversion failures store BuildErrorResult's bytes instead.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Aspose.Cells;

/// <summary>
/// Operands, both pending-flag fields and Result are per-call state that Parse clears before it
/// visits tokens; Reader and Parser are fixed at construction.
/// </summary>
internal class StackFormulaParser : MessageHandlerBase, ExpressionSource2 {
    /// <summary>
    /// Used to build function nodes, to add context to log messages and to convert the final tree;
    /// GetContext hands it out.
    /// </summary>
    protected readonly FormulaParser3 Parser;
    protected readonly FormulaTokenReader Reader;
    /// <summary>
    /// While false, every handler only moves the reader past its token and builds nothing;
    /// EnableTracking sets it, and nothing in this class sets it back to false.
    /// </summary>
    protected bool IsTracking;
    /// <summary>
    /// Bits gathered by OnAttr for subtypes 0, 6 and 1 and taken by the next pushed node through
    /// FromIndex, after which it returns to zero. For example, subtype 0 with value 0x05 followed
    /// by subtype 1 with value 0x12 gives 0x1205.
    /// </summary>
    internal int PendingFlags;
    /// <summary>
    /// Four bytes gathered by OnAttr subtypes 2, 3, 4 and 5 into bits 0-7, 8-15, 16-23 and 24-31;
    /// OnParen takes them as open flags, ApplyPendingFlags as node info.
    /// </summary>
    internal int PendingExtraFlags;
    /// <summary>
    /// Token and data positions saved by Parse right after loading the bytes, so RestoreRange can
    /// rewind the reader to them.
    /// </summary>
    protected int TokenOffset;
    protected int EndOffset;
    /// <summary>
    /// Bytes produced by the current Parse; reset to null before the walk and set only on success
    /// or by BuildErrorResult.
    /// </summary>
    protected byte[] Result;
    /// <summary>
    /// Holds Token2 values; each operator pops its operands and pushes one combined node, so a
    /// well-formed formula leaves exactly one entry.
    /// </summary>
    protected readonly Stack Operands = new Stack();
    internal StackFormulaParser(FormulaTokenReader reader, FormulaParser3 parser) {
        Reader = reader;
        Parser = parser;
    }
    /// <summary>
    /// Label that opens every log message written by this class.
    /// </summary>
    internal virtual string DescribeParser() {
        return "FormulaEvaluator";
    }
    /// <summary>
    /// Rewinds the reader to the positions Parse saved after writing the bytes.
    /// </summary>
    protected void RestoreRange() {
        Reader.SetTokenPos(TokenOffset);
        Reader.SetDataPos(EndOffset);
    }
    /// <summary>
    /// Parse calls this before the walk; returning false makes Parse skip the walk and return
    /// whether a Result already exists. The default switches tracking on and allows the walk.
    /// </summary>
    protected virtual bool EnableTracking(int offset, int length) {
        IsTracking = true;
        return true;
    }
    /// <summary>
    /// A false return makes Parse stop after the walk without converting the stack.
    /// </summary>
    protected virtual bool CanFinish(int offset, int length) {
        return true;
    }
    /// <summary>
    /// Stores a result built from the constant 42 and the parser's legacy-format flag, then returns
    /// true, so Parse itself returns true on these paths and callers must inspect GetResult.
    /// </summary>
    protected virtual bool BuildErrorResult() {
        Result = FormulaParser3.BuildByteRequest((byte)42, Parser.IsLegacyFormat);
        return true;
    }
    /// <summary>
    /// Sets the worksheet on the shared parser through its adrp field.
    /// </summary>
    public override bool SetWorksheet(Worksheet sheet) {
        Parser.adrp = sheet;
        return true;
    }
    /// <summary>
    /// Delegates to the parser's adry and returns its answer.
    /// </summary>
    public override bool ApplyRecord(ActionKind kind) {
        return Parser.adry(kind);
    }
    /// <summary>
    /// Returns true when Result holds bytes, whether converted or from BuildErrorResult; returns
    /// false only when tracking or CanFinish stops the run before anything is stored.
    /// </summary>
    public override bool Parse(byte[] data, int offset, int length) {
        FormulaTokenReader reader = Reader;
        reader.WriteBytes(data, offset, length);
        // If the reader's token end lies past the end of data, no tokens are visited and the error
        // result is used.
        if (reader.GetTokenEnd() > data.Length) {
            return BuildErrorResult();
        }
        // These positions must be captured after WriteBytes, because they are the point
        // RestoreRange returns to.
        TokenOffset = reader.GetTokenPos();
        EndOffset = reader.GetDataPos();
        if (!EnableTracking(offset, length)) {
            return Result != null;
        }
        // Clears state a previous call may have left; OnAttr sets IsStructuredRef again when it
        // meets attribute kind 65 or 1.
        Operands.Clear();
        PendingFlags = 0;
        PendingExtraFlags = 0;
        Parser.IsNumberParsed = false;
        Parser.IsStructuredRef = false;
        Parser.IsReferenceContext = false;
        Result = null;
        // Handlers return true on their error paths, and a true from VisitTokens is answered with
        // the error result.
        if (reader.VisitTokens(this)) {
            return BuildErrorResult();
        }
        // Without tracking no tree exists, and because Result was reset above, this returns false.
        if (!CanFinish(offset, length) || !IsTracking) {
            return Result != null;
        }
        // More than one entry means operands were left unconsumed, for example two constants with
        // no operator joining them.
        if (Operands.Count > 1) {
            LogError("Unnormal Formula In Token Stack between SharedFormula or Array");
            return BuildErrorResult();
        }
        if (Operands.Count < 1) {
            LogError("Error FormulaToken StackSize=0");
            return BuildErrorResult();
        }
        // The single remaining entry is the formula root; the last argument is true whenever
        // length is zero or more.
        byte[] bytes = Parser.ParseTokensToBytes((Token2)Operands.Peek(), null, (length > -1));
        if (bytes == null) {
            return BuildErrorResult();
        }
        Result = bytes;
        return true;
    }
    [SpecialName]
    public override byte[] GetResult() {
        return Result;
    }
    [SpecialName]
    public override bool HasResult() {
        // Reports true even when Result is null.
        return true;
    }
    [SpecialName]
    public override EvalContext2 GetContext() {
        return Parser;
    }
    /// <summary>
    /// Pushes the token, or a copy carrying PendingFlags through FromIndex, and clears the flags so
    /// they apply to this one token only.
    /// </summary>
    internal virtual void PushValue(Token2 token) {
        if (PendingFlags != 0) {
            Operands.Push(token.FromIndex(PendingFlags));
            PendingFlags = 0;
            return;
        }
        Operands.Push(token);
    }
    /// <summary>
    /// Same as PushValue, but the token is wrapped in a FlaggedPattern tagged with kind, and the
    /// flags go on the inner token.
    /// </summary>
    internal virtual void PushWrapped(byte kind, Token2 token) {
        if (PendingFlags != 0) {
            Operands.Push(new FlaggedPattern(kind, token.FromIndex(PendingFlags)));
            PendingFlags = 0;
            return;
        }
        Operands.Push(new FlaggedPattern(kind, token));
    }
    /// <summary>
    /// Turns the bytes the reader just consumed, from start up to the current token position, into
    /// a token, so callers must capture start before moving the reader. For example, start 10 and
    /// token position 15 give a five-byte token.
    /// </summary>
    internal virtual void PushRange(int start) {
        Token2 token = TokenFactory.bykv(Reader.GetBuffer(), start, Reader.GetTokenPos() - start);
        if (PendingFlags != 0) {
            token = token.FromIndex(PendingFlags);
            PendingFlags = 0;
        }
        Operands.Push(token);
    }
    /// <summary>
    /// Like PushRange, but when the data position has moved past dataStart, the bytes read from the
    /// data area are included too; otherwise only the token bytes are used.
    /// </summary>
    internal virtual void PushSlice(int start, int dataStart) {
        FormulaTokenReader reader = Reader;
        Token2 token;
        if (reader.GetDataPos() > dataStart) {
            token = TokenFactory.bykv(reader.GetBuffer(), start, reader.GetTokenPos() - start, dataStart, reader.GetDataPos() - dataStart);
        } else {
            token = TokenFactory.bykv(Reader.GetBuffer(), start, Reader.GetTokenPos() - start);
        }
        if (PendingFlags != 0) {
            token = token.FromIndex(PendingFlags);
            PendingFlags = 0;
        }
        Operands.Push(token);
    }
    /// <summary>
    /// When tracking, pushes the raw token bytes; unlike PushRange, this leaves PendingFlags
    /// untouched. OnTbl below works the same way.
    /// </summary>
    public virtual bool OnExp() {
        if (!IsTracking) {
            Reader.OnExp();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnExp();
        Operands.Push(TokenFactory.bykv(Reader.GetBuffer(), start, Reader.GetTokenPos() - start));
        return false;
    }
    public virtual bool OnTbl() {
        if (!IsTracking) {
            Reader.OnTbl();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnTbl();
        Operands.Push(TokenFactory.bykv(Reader.GetBuffer(), start, Reader.GetTokenPos() - start));
        return false;
    }

    /// <summary>
    /// Needs two operands, otherwise it logs and returns true to end the walk. The binary handlers
    /// down to OnRange share this shape and differ only in the BinaryExpression factory and the log
    /// text.
    /// </summary>
    public virtual bool OnAdd() {
        // Outside tracking, the token is skipped with AdvanceToken alone.
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat LT");
            return true;
        }
        return PushBinary(BinaryExpression.CreateEpsilon());
    }

    public virtual bool OnSub() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat LE");
            return true;
        }
        return PushBinary(BinaryExpression.CreateAnchor());
    }

    public virtual bool OnMul() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat EQ");
            return true;
        }
        return PushBinary(BinaryExpression.CreateChoice());
    }

    public virtual bool OnDiv() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat GE");
            return true;
        }
        return PushBinary(BinaryExpression.CreateBracket());
    }

    public virtual bool OnPower() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat GT");
            return true;
        }
        return PushBinary(BinaryExpression.CreateConcat());
    }

    public virtual bool OnConcat() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat NE");
            return true;
        }
        return PushBinary(BinaryExpression.CreateAssert());
    }

    public virtual bool OnLessThan() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat SUB");
            return true;
        }
        return PushBinary(BinaryExpression.CreatePlus());
    }

    public virtual bool OnLessEqual() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat MUL");
            return true;
        }
        return PushBinary(BinaryExpression.CreateOptional());
    }

    public virtual bool OnEqual() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat DIV");
            return true;
        }
        return PushBinary(BinaryExpression.CreateLiteral());
    }

    public virtual bool OnGreaterEqual() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat POWER");
            return true;
        }
        return PushBinary(BinaryExpression.CreateCapture());
    }

    public virtual bool OnGreaterThan() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat CONCAT");
            return true;
        }
        return PushBinary(BinaryExpression.CreateStar());
    }

    public virtual bool OnNotEqual() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat OR");
            return true;
        }
        return PushBinary(BinaryExpression.CreateRepeat());
    }

    public virtual bool OnIntersect() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat AND");
            return true;
        }
        return PushBinary(BinaryExpression.CreateGroup());
    }

    public virtual bool OnUnion() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat ADD");
            return true;
        }
        return PushBinary(BinaryExpression.CreateRange());
    }

    public virtual bool OnRange() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 2) {
            LogError("Stack Size<2 when Formulat XOR");
            return true;
        }
        return PushBinary(BinaryExpression.CreateSequence());
    }

    /// <summary>
    /// The unary handlers through OnPercent need one operand and wrap it, through PushUnary, in the
    /// node returned by the PatternNodeBase factory they call.
    /// </summary>
    public virtual bool OnUnaryPlus() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 1) {
            LogError("Stack Size<1 when Formulat PERCENT");
            return true;
        }
        return PushUnary(PatternNodeBase.CreateNegated());
    }

    public virtual bool OnUnaryMinus() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 1) {
            LogError("Stack Size<1 when Formulat UNARY MINUS");
            return true;
        }
        return PushUnary(PatternNodeBase.CreateLookahead());
    }

    public virtual bool OnPercent() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 1) {
            LogError("Stack Size<1 when Formulat UNARY PLUS");
            return true;
        }
        return PushUnary(PatternNodeBase.CreateGroup());
    }

    /// <summary>
    /// Wraps the top operand in a ParenthesizedToken; both pending-flag fields are consumed here,
    /// the extra flags as open flags and the ordinary flags through FromIndex.
    /// </summary>
    public virtual bool OnParen() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (Operands.Count < 1) {
            LogError("Stack Size<1 when Formulat NEGATE");
            return true;
        }
        ParenthesizedToken paren = new ParenthesizedToken();
        paren.ReplaceInner((Token2)Operands.Pop());
        if (PendingExtraFlags != 0) {
            paren.SetOpenFlags(PendingExtraFlags);
            PendingExtraFlags = 0;
        }
        if (PendingFlags != 0) {
            Operands.Push(paren.FromIndex(PendingFlags));
            PendingFlags = 0;
        } else {
            Operands.Push(paren);
        }
        Reader.AdvanceToken();
        return false;
    }

    /// <summary>
    /// Pushes the shared EmptyVariant.ngn instance as the argument, or a FromIndex copy when flags
    /// are pending, so no raw bytes are taken from the buffer.
    /// </summary>
    public virtual bool OnMissingArg() {
        if (!IsTracking) {
            Reader.AdvanceToken();
            return false;
        }
        if (PendingFlags != 0) {
            Operands.Push(EmptyVariant.ngn.FromIndex(PendingFlags));
            PendingFlags = 0;
        } else {
            Operands.Push(EmptyVariant.ngn);
        }
        Reader.AdvanceToken();
        return false;
    }

    /// <summary>
    /// start is read before the reader moves, because PushRange takes the bytes between it and the
    /// new position.
    /// </summary>
    public virtual bool OnStr() {
        if (!IsTracking) {
            Reader.OnStr();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnStr();
        PushRange(start);

        return false;
    }

    /// <summary>
    /// The byte after the opcode is read before the tracking check, because it decides how far the
    /// reader must move in either mode.
    /// </summary>
    public virtual bool OnExtended() {
        int start = Reader.GetTokenPos();
        // For value 25, the token also uses the data area, so the data position is captured and
        // PushSlice includes what SkipExtendedAttr read from it.
        if (Reader.GetBuffer()[start + 1] == 25) {
            if (!IsTracking) {
                Reader.SkipExtendedAttr();
                return false;
            }
            int dataStart = Reader.GetDataPos();
            Reader.SkipExtendedAttr();
            PushSlice(start, dataStart);
        } else {
            // For other values, the token has a fixed length of six bytes, and it is pushed only
            // when tracking.
            Reader.SkipSixBytes();
            if (IsTracking) {
                PushRange(start);
            }
        }
        return false;
    }

    /// <summary>
    /// When tracking, only kind 16 changes the stack; the other kinds set flags or are skipped.
    /// </summary>
    public virtual bool OnAttr() {
        if (!IsTracking) {
            Reader.OnAttr();
            return false;
        }

        // After moving past the first token byte, the next byte is read as the attribute kind.
        Reader.AdvanceToken();
        byte attr = Reader.PeekToken();
        // Kind 16 pops the top operand and replaces it with a one-argument node for function 4;
        // AdvanceTokenBy(3) then moves the reader three bytes on from the kind byte.
        if (attr == 16) {
            Token2[] args = new Token2[1];
            args[0] = (Token2)Operands.Pop();
            Operands.Push(FormulaNode.Create(FormulaValue.uvv(4), args, Parser));
            Reader.AdvanceTokenBy(3);
        } else if (attr == 64 || attr == 65) {
            if (attr == 65) {
                Parser.IsStructuredRef = true;
            }
            Reader.AdvanceToken();
            attr = Reader.PeekToken();
            Reader.AdvanceToken();
            // Subtypes outside 0 to 6 add nothing, but their value byte is still skipped by the
            // AdvanceToken below.
            switch (attr) {
                case 0:
                case 6:
                    PendingFlags |= Reader.PeekToken();
                    break;
                case 1:
                    PendingFlags |= Reader.PeekToken() << 8;
                    break;
                case 2:
                    PendingExtraFlags |= Reader.PeekToken();
                    break;
                case 3:
                    PendingExtraFlags |= Reader.PeekToken() << 8;
                    break;
                case 4:
                    PendingExtraFlags |= Reader.PeekToken() << 16;
                    break;
                case 5:
                    PendingExtraFlags |= Reader.PeekToken() << 24;
                    break;
            }
            Reader.AdvanceToken();
        } else if (attr == 4) {
            Reader.AdvanceTokenBy(-1);
            Reader.SkipShortRef();
        } else {
            // Other kinds are skipped by moving three bytes on from the kind byte; kind 1 also
            // marks the formula as using structured references.
            if (attr == 1) {
                Parser.IsStructuredRef = true;
            }
            Reader.AdvanceTokenBy(3);
        }
        return false;
    }

    /// <summary>
    /// Scalar constants here, and in OnBool, OnInt and OnNum below, are pushed as their raw token
    /// bytes through PushRange.
    /// </summary>
    public virtual bool OnErr() {
        if (!IsTracking) {
            Reader.OnErr();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnErr();
        PushRange(start);
        return false;
    }

    public virtual bool OnBool() {
        if (!IsTracking) {
            Reader.OnBool();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnBool();
        PushRange(start);
        return false;
    }

    public virtual bool OnInt() {
        if (!IsTracking) {
            Reader.OnInt();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnInt();
        PushRange(start);
        return false;
    }

    public virtual bool OnNum() {
        if (!IsTracking) {
            Reader.OnNum();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnNum();
        PushRange(start);
        return false;
    }

    /// <summary>
    /// Captures the data position too, so PushSlice can include whatever OnArray read from the data
    /// area.
    /// </summary>
    public virtual bool OnArray() {
        if (!IsTracking) {
            Reader.OnArray();
            return false;
        }
        int start = Reader.GetTokenPos();
        int dataStart = Reader.GetDataPos();
        Reader.OnArray();
        PushSlice(start, dataStart);
        return false;
    }

    /// <summary>
    /// SetInfo changes the node itself, while FromIndex returns the node to push; both fields are
    /// zeroed, so the flags reach only one node.
    /// </summary>
    protected virtual Token2 ApplyPendingFlags(FormulaNode node) {
        if (PendingExtraFlags != 0) {
            node.SetInfo(PendingExtraFlags);
            PendingExtraFlags = 0;
        }
        if (PendingFlags == 0) {
            return node;
        }
        int flags = PendingFlags;
        PendingFlags = 0;
        return node.FromIndex(flags);
    }

    /// <summary>
    /// Hook called just before a function handler returns true for an unknown code or too few
    /// operands.
    /// </summary>
    protected virtual void OnUnknownRecord() {
    }

    /// <summary>
    /// The FlaggedPattern kind is the byte at the reader's current position, so this must run
    /// before the reader moves past the function token.
    /// </summary>
    protected virtual void PushFunctionResult(FormulaValue function, Token2[] args) {
        Operands.Push(new FlaggedPattern(Reader.PeekToken(), ApplyPendingFlags(FormulaNode.Create(function, args, Parser))));
    }

    /// <summary>
    /// Same construction as PushFunctionResult; PopFunctionArguments uses it on the OnFuncVar path.
    /// </summary>
    protected virtual void PushFunctionResultWide(FormulaValue function, Token2[] args) {
        Operands.Push(new FlaggedPattern(Reader.PeekToken(), ApplyPendingFlags(FormulaNode.Create(function, args, Parser))));
    }

    /// <summary>
    /// Pops count arguments from last to first, so they keep their written order; with stack a, b,
    /// c and count 3, args becomes a, b, c. OnFuncVar checks the stack size before calling.
    /// </summary>
    protected virtual void PopFunctionArguments(FormulaValue function, int count) {
        Token2[] args = new Token2[count];
        if (count > 0) {
            count--;
            for (; count > -1; count--)
                args[count] = (Token2)Operands.Pop();
        }
        PushFunctionResultWide(function, args);
    }

    /// <summary>
    /// Builds the node from the four raw token bytes at start plus the popped arguments; used when
    /// the function code is 255.
    /// </summary>
    protected virtual void PushExternalFunction(int count, int start) {
        Token2[] args = new Token2[count];
        if (count > 0) {
            count--;
            for (; count > -1; count--)
                args[count] = (Token2)Operands.Pop();
        }
        Operands.Push(ApplyPendingFlags(FormulaNode.CreateArray(Reader.GetBuffer(), start, 4, args)));
    }

    /// <summary>
    /// Built the same way as PushExternalFunction; used when the top bit of the function code is
    /// set.
    /// </summary>
    protected virtual void PushVariableCall(int count, int start) {
        Token2[] args = new Token2[count];
        if (count > 0) {
            count--;
            for (; count > -1; count--)
                args[count] = (Token2)Operands.Pop();
        }
        Operands.Push(ApplyPendingFlags(FormulaNode.CreateArray(Reader.GetBuffer(), start, 4, args)));
    }

    /// <summary>
    /// Fixed-argument function: the function code sits in the two bytes after the opcode, and the
    /// argument count comes from the function's own metadata.
    /// </summary>
    public virtual bool OnFunc() {
        if (!IsTracking) {
            Reader.OnFunc();
            return false;
        }

        // BitConverter reads the two bytes in the machine's byte order.
        int code = System.BitConverter.ToUInt16(Reader.GetBuffer(), Reader.GetTokenPos() + 1);

        FormulaValue function = FormulaValue.uvv(code);
        // An unknown code logs, with parser context, then calls OnUnknownRecord and returns true
        // to end the walk.
        if (function == null) {
            if (ExceptionFormatter.ShouldLog()) {
                System.Text.StringBuilder message = new System.Text.StringBuilder();
                message.Append('[');
                message.Append(DescribeParser());
                message.Append("(PtgFunc) Unknown Function Code : ");
                message.Append(NumberFormatter.aped(code));
                message.Append(']');
                Parser.adsn(message);
                ExceptionFormatter.LogMessage(message.ToString());
            }
            OnUnknownRecord();
            return true;
        }

        int count = function.uvs().qqj();
        // Too few operands is treated like an unknown code, so no partial node is ever pushed.
        if (Operands.Count < count) {
            if (ExceptionFormatter.ShouldLog()) {
                System.Text.StringBuilder message = new System.Text.StringBuilder();
                message.Append('[');
                message.Append(DescribeParser());
                message.Append("(PtgFunc) ");
                message.Append(function.uvq());
                message.Append(" requires ");
                message.Append(NumberFormatter.aped(count));
                message.Append(" args but only ");
                message.Append(NumberFormatter.aped(Operands.Count));
                Parser.adsn(message);
                ExceptionFormatter.LogMessage(message.ToString());
            }
            OnUnknownRecord();
            return true;
        }
        Token2[] args = new Token2[count];
        if (count > 0) {
            count--;
            for (; count > -1; count--)
                args[count] = (Token2)Operands.Pop();
        }
        // The node is pushed before the reader moves, so PushFunctionResult still reads the
        // opcode; the three bytes are the opcode plus the two-byte code.
        PushFunctionResult(function, args);
        Reader.AdvanceTokenBy(3);
        return false;
    }

    /// <summary>
    /// Variable-argument function: the argument count is the byte after the opcode and the code is
    /// the next two bytes, so the token is four bytes long.
    /// </summary>
    public virtual bool OnFuncVar() {
        if (!IsTracking) {
            Reader.OnFuncVar();
            return false;
        }

        int start = Reader.GetTokenPos(), count, code;
        count = Reader.GetBuffer()[start + 1];
        code = System.BitConverter.ToUInt16(Reader.GetBuffer(), start + 2);
        // This check runs before the code is looked at, so it covers all three branches below.
        if (Operands.Count < count) {
            if (ExceptionFormatter.ShouldLog()) {
                System.Text.StringBuilder message = new System.Text.StringBuilder();
                message.Append('[');
                message.Append(DescribeParser());
                message.Append("(PtgFuncVarV) Function Code : ");
                message.Append(NumberFormatter.aped(code));
                message.Append(" requires ");
                message.Append(NumberFormatter.aped(count));
                message.Append(" args but only ");
                message.Append(NumberFormatter.aped(Operands.Count));
                Parser.adsn(message);
                ExceptionFormatter.LogMessage(message.ToString());
            }
            OnUnknownRecord();
            return true;
        }
        // Code 255 goes to PushExternalFunction and any code with bit 0x8000 goes to
        // PushVariableCall; otherwise the low 15 bits are looked up, so 0x8004 takes the
        // variable-call path while 0x0004 looks up function 4.
        if (code == 255) {
            PushExternalFunction(count, start);
        } else if ((code & 0x8000) != 0) {
            PushVariableCall(count, start);
        } else {
            FormulaValue function = FormulaValue.uvv(code & 0x7fff);
            if (function == null) {
                if (ExceptionFormatter.ShouldLog()) {
                    System.Text.StringBuilder message = new System.Text.StringBuilder();
                    message.Append('[');
                    message.Append(DescribeParser());
                    message.Append("(PtgFuncVarV) Unknown Function Code : ");
                    message.Append(NumberFormatter.aped(code));
                    message.Append(']');
                    Parser.adsn(message);
                    ExceptionFormatter.LogMessage(message.ToString());
                }
                OnUnknownRecord();
                return true;
            }
            PopFunctionArguments(function, count);
        }
        Reader.AdvanceTokenBy(4);
        return false;
    }

    /// <summary>
    /// Inside a function call, the token is read with SkipExpRef and its data-area bytes are kept
    /// through PushSlice; otherwise only the token bytes are pushed.
    /// </summary>
    public virtual bool OnName() {
        if (!IsTracking) {
            Reader.OnName();
            return false;
        }

        int start, dataStart;
        if (Parser.IsFunctionCall) {
            start = Reader.GetTokenPos();
            dataStart = Reader.GetDataPos();
            Reader.SkipExpRef();
            PushSlice(start, dataStart);
            return false;
        }
        start = Reader.GetTokenPos();
        Reader.OnName();
        PushRange(start);
        return false;
    }

    /// <summary>
    /// Same split as OnName, using SkipTableRef when inside a function call.
    /// </summary>
    public virtual bool OnNameX() {
        if (!IsTracking) {
            Reader.OnNameX();
            return false;
        }

        int start, dataStart;
        if (Parser.IsFunctionCall) {
            start = Reader.GetTokenPos();
            dataStart = Reader.GetDataPos();
            Reader.SkipTableRef();
            PushSlice(start, dataStart);
            return false;
        }
        start = Reader.GetTokenPos();
        Reader.OnNameX();
        PushRange(start);
        return false;
    }

    /// <summary>
    /// References here and in OnArea, OnRefN, OnAreaN, OnRefErr and OnAreaErr are pushed as raw
    /// token bytes through PushRange.
    /// </summary>
    public virtual bool OnRef() {
        if (!IsTracking) {
            Reader.OnRef();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnRef();
        PushRange(start);
        return false;
    }

    public virtual bool OnArea() {
        if (!IsTracking) {
            Reader.OnArea();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnArea();
        PushRange(start);
        return false;
    }

    public virtual bool OnRefN() {
        if (!IsTracking) {
            Reader.OnRefN();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnRefN();
        PushRange(start);
        return false;
    }

    public virtual bool OnAreaN() {
        if (!IsTracking) {
            Reader.OnAreaN();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnAreaN();
        PushRange(start);
        return false;
    }

    /// <summary>
    /// The 3-D handlers, this one, OnArea3d, OnRefErr3d and OnAreaErr3d, keep data-area bytes
    /// through PushSlice only when the parser is inside a function call.
    /// </summary>
    public virtual bool On3dRef() {
        if (!IsTracking) {
            Reader.On3dRef();
            return false;
        }
        int start = Reader.GetTokenPos();
        if (Parser.IsFunctionCall) {
            int dataStart = Reader.GetDataPos();
            Reader.On3dRef();
            PushSlice(start, dataStart);
        } else {
            Reader.On3dRef();
            PushRange(start);
        }
        return false;
    }

    public virtual bool OnArea3d() {
        if (!IsTracking) {
            Reader.OnArea3d();
            return false;
        }
        int start = Reader.GetTokenPos();
        if (Parser.IsFunctionCall) {
            int dataStart = Reader.GetDataPos();
            Reader.OnArea3d();
            PushSlice(start, dataStart);
        } else {
            Reader.OnArea3d();
            PushRange(start);
        }
        return false;
    }

    public virtual bool OnRefErr() {
        if (!IsTracking) {
            Reader.OnRefErr();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnRefErr();
        PushRange(start);
        return false;
    }

    public virtual bool OnAreaErr() {
        if (!IsTracking) {
            Reader.OnAreaErr();
            return false;
        }
        int start = Reader.GetTokenPos();
        Reader.OnAreaErr();
        PushRange(start);
        return false;
    }

    public virtual bool OnRefErr3d() {
        if (!IsTracking) {
            Reader.OnRefErr3d();
            return false;
        }
        int start = Reader.GetTokenPos();
        if (Parser.IsFunctionCall) {
            int dataStart = Reader.GetDataPos();
            Reader.OnRefErr3d();
            PushSlice(start, dataStart);
        } else {
            Reader.OnRefErr3d();
            PushRange(start);
        }
        return false;
    }

    public virtual bool OnAreaErr3d() {
        if (!IsTracking) {
            Reader.OnAreaErr3d();
            return false;
        }
        int start = Reader.GetTokenPos();
        if (Parser.IsFunctionCall) {
            int dataStart = Reader.GetDataPos();
            Reader.OnAreaErr3d();
            PushSlice(start, dataStart);
        } else {
            Reader.OnAreaErr3d();
            PushRange(start);
        }
        return false;
    }

    /// <summary>
    /// The memory-area tokens here and below are skipped in both modes and never touch the stack.
    /// </summary>
    public virtual bool OnMemArea() {
        Reader.OnMemArea();
        return false;
    }

    public virtual bool OnMemErr() {
        Reader.OnMemErr();
        return false;
    }

    public virtual bool OnMemNoMem() {
        Reader.OnMemNoMem();
        return false;
    }

    public virtual bool OnMemFunc() {
        Reader.OnMemFunc();
        return false;
    }

    public virtual bool OnMemAreaN() {
        Reader.OnMemAreaN();
        return false;
    }

    public virtual bool OnMemNoMemN() {
        Reader.OnMemNoMemN();
        return false;
    }

    /// <summary>
    /// Logs the token type at the reader's position and returns true, which ends the walk with the
    /// error result.
    /// </summary>
    public virtual bool ReportUnsupported() {
        if (ExceptionFormatter.ShouldLog()) {
            System.Text.StringBuilder message = new System.Text.StringBuilder();
            message.Append('[');
            message.Append(DescribeParser());
            message.Append("(PtgNameX) should be removed by now : Type ");
            message.Append(Reader.PeekToken());
            message.Append(']');
            Parser.adsn(message);
            ExceptionFormatter.LogMessage(message.ToString());
        }
        return true; // giving up on this formula!
    }

    /// <summary>
    /// With operands A then B pushed, B is popped first as the right side and A as the left, so the
    /// node reads A op B; PendingFlags goes onto the combined node.
    /// </summary>
    private bool PushBinary(BinaryExpression expression) {
        expression.SetRight((Token2)Operands.Pop());
        expression.SetLeft((Token2)Operands.Pop()); // the right operand is popped first
        if (PendingFlags != 0) {
            Operands.Push(expression.FromIndex(PendingFlags));
            PendingFlags = 0;
        } else {
            Operands.Push(expression);
        }
        Reader.AdvanceToken();
        return false;
    }
    /// <summary>
    /// Replaces the top operand with the node wrapping it, then moves past the one-byte operator
    /// token.
    /// </summary>
    private bool PushUnary(PatternNodeBase node) {
        node.ReplaceInner((Token2)Operands.Pop());
        if (PendingFlags != 0) {
            Operands.Push(node.FromIndex(PendingFlags));
            PendingFlags = 0;
        } else {
            Operands.Push(node);
        }
        Reader.AdvanceToken();
        return false;
    }
    /// <summary>
    /// Writes only when ExceptionFormatter allows logging, prefixed with "Evaluator:" and the
    /// parser label.
    /// </summary>
    private void LogError(string text) {
        if (ExceptionFormatter.ShouldLog()) {
            ExceptionFormatter.LogMessage("Evaluator:" + DescribeParser() + " " + text);
        }
    }
}
