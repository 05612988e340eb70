/*
 * Represents function calls inside a formula token tree and turns them into a byte stream held in
 * a FrameBuffer. A call first appears as a NameReference around its name token. Its ResolveSelf
 * looks the name up, checks the argument count and calls Create, which picks a specialised node
 * for some function codes and a generic or named node for the rest. In the specialised nodes,
 * Resolve advances PayloadSize and calls WriteInfo, while ReduceWith reduces the arguments in a
 * parser mode chosen per argument and writes the call bytes after WriteInfoReversed. The nodes
 * share state through the parser, saving and restoring fields such as parseFlags, maxOperandCount
 * and IsReferenceContext around their arguments, and they keep extra packed data in PackedInfo
 * that is written with the call and printed by AppendTo.
 */
using System;
using System.Text;

internal abstract partial class FormulaNode : VisitableNode2
{
    /// <summary>
    /// PackedInfo holds two parts: LowPart is bits 0–15, and HighPart is bits 16–30 with the sign
    /// bit mapped to 32768. Each part is written and printed only when it is nonzero, so 0 means no
    /// extra data. Wrap, FromIndex, SetInfo and SetHighInfo fill it.
    /// </summary>
    internal int PackedInfo;
    /// <summary>
    /// On a NameReference this is null until ReportError attaches a list, which may be empty; other
    /// nodes get it from their constructor. Resolve, ReduceWith and VisitChildren overwrite
    /// elements in place with the token each call returns.
    /// </summary>
    internal Token2[] Arguments;

    /// <summary>
    /// Name-based nodes (UserFunction, NameReference) return null here; ReduceTo then builds a
    /// named function value from the AppendResolved text instead.
    /// </summary>
    internal abstract FormulaValue GetFunction();

    /// <summary>
    /// Writes the function's name text; the AppendTo overloads and the error messages in
    /// ResolveArrays and ResolveArgument place it before the arguments.
    /// </summary>
    protected abstract void AppendHeader(StringBuilder builder);

    protected FormulaNode()
    {
    }

    protected FormulaNode(Token2[] arguments)
    {
        Arguments = arguments;
    }

    /// <summary>
    /// A nonzero Index() is moved from the token onto the new NameReference, and Reset clears it on
    /// the token, so the packed data is carried once, by the node. With a zero index the token is
    /// wrapped unchanged.
    /// </summary>
    internal static FormulaNode Wrap(Token2 token)
    {
        int info = token.Index();
        if (info != 0)
        {
            return new NameReference(token.Reset()) { PackedInfo = info };
        }
        return new NameReference(token);
    }

    /// <summary>
    /// Maps a function to a node class. Cases that return build a specialised node, while cases
    /// that break (the RAND…RANDBETWEEN group and a valid IFS) fall through to the code-range
    /// checks after the switch. A null return means an error has already been added to the context.
    /// </summary>
    internal static FormulaNode Create(FormulaValue function, Token2[] arguments, EvalContext2 context)
    {
        switch (function.Code())
        {
            case WorksheetFunctionCode.IF:
                return new IfFunction(arguments);
            case WorksheetFunctionCode.IFERROR:
                return new IfErrorFunction(arguments);
            case WorksheetFunctionCode.SUM:
                return new SumFunction(arguments);
            case WorksheetFunctionCode.CHOOSE:
                return new ChooseFunction(arguments);
            case WorksheetFunctionCode.LOOKUP:
                return new LookupFunction(arguments);
            case WorksheetFunctionCode.XLOOKUP:
                return new XLookupFunction(arguments);
            case WorksheetFunctionCode.INDEX:
                return new IndexFunction(arguments);
            case WorksheetFunctionCode.TYPE:
                return new TypeFunction(arguments);
            case WorksheetFunctionCode.SINGLE:
                return new ImplicitIntersection(arguments);
            case WorksheetFunctionCode.RAND:
            case WorksheetFunctionCode.NOW:
            case WorksheetFunctionCode.OFFSET:
            case WorksheetFunctionCode.CELL:
            case WorksheetFunctionCode.INDIRECT:
            case WorksheetFunctionCode.TODAY:
            case WorksheetFunctionCode.RANDBETWEEN:
                // For these functions, in a context whose Kind() is Cell, the context is cast to
                // FormulaParser3 and IsStructuredRef is set. The code-range rules after the switch
                // then still choose the node.
                if (context.Kind() == RefKind.Cell)
                {
                    ((FormulaParser3)context).IsStructuredRef = true;
                }
                break;
            case WorksheetFunctionCode.USER_DEFINED:
                return new UserFunction(CellRefFactory.CreateDefinedNameRef(function.GetName()), arguments);
            case WorksheetFunctionCode.IFS:
                // An odd count such as 3 is an error. An even count such as 4 falls through, and
                // its node comes from the code-range checks.
                if (arguments.Length % 2 != 0)
                {
                    context.AddError(StringTable.Get(-301436533));
                    return null;
                }
                break;
            case WorksheetFunctionCode.LAMBDA:
                // At least one argument is needed. All arguments but the last are names, taken
                // from index 0 up to Length-2 in steps of 1, and the last is the body: with 3
                // arguments the names are 0 and 1 and the body is 2.
                if (arguments.Length < 1)
                {
                    context.AddError(StringTable.Get(-301436611));
                    return null;
                }
                // The defined-name reference and FormulaValue 582 stay with the node, and
                // GetFunction returns that value.
                return new LambdaFunction(arguments, CellRefFactory.CreateDefinedNameRef(StringTable.Get(-301436665)), FormulaValue.Get(582),
                    new SteppedIntRange(0, arguments.Length - 2, 1), new SingleItemSource(arguments.Length - 1));
            case WorksheetFunctionCode.LET:
                // LET needs an odd count. Names sit at even indices from 0 up to Length-2 in steps
                // of 2, so 5 arguments give names at 0 and 2. LetBodyIndices supplies the
                // arguments that ResolveArrays rewrites.
                if (arguments.Length % 2 == 0)
                {
                    context.AddError(StringTable.Get(-301436556));
                    return null;
                }
                return new LambdaFunction(arguments, CellRefFactory.CreateDefinedNameRef(StringTable.Get(-301435262)), FormulaValue.Get(583),
                    new SteppedIntRange(0, arguments.Length - 2, 2), new LetBodyIndices(arguments.Length));
            case WorksheetFunctionCode.GROUPBY:
                // GROUPBY and PIVOTBY differ only in their table name, their FormulaValue and the
                // argument index (2 or 3) that GroupByFunction checks with ResolveArgument.
                return new GroupByFunction(arguments, CellRefFactory.CreateDefinedNameRef(StringTable.Get(-301435150)), FormulaValue.Get(608), 2);
            case WorksheetFunctionCode.PIVOTBY:
                return new GroupByFunction(arguments, CellRefFactory.CreateDefinedNameRef(StringTable.Get(-301435162)), FormulaValue.Get(609), 3);
            // With more than two arguments, indices 0 and 2 (step 2) are passed as range
            // indices. Otherwise only argument 0 is.
            case WorksheetFunctionCode.SUMIF:
            case WorksheetFunctionCode.COUNTIF:
            case WorksheetFunctionCode.AVERAGEIF:
                if (arguments.Length > 2)
                {
                    return new ConditionalAggregate(arguments, function, new SteppedIntRange(0, 2, 2));
                }
                return new ConditionalAggregate(arguments, function, new SingleItemSource(0));
            // CriteriaRangeIndices, built from the argument count, gives the positions that
            // ConditionalAggregate reduces in Reference mode when the parser is in Array mode.
            case WorksheetFunctionCode.COUNTIFS:
            case WorksheetFunctionCode.SUMIFS:
            case WorksheetFunctionCode.AVERAGEIFS:
                return new ConditionalAggregate(arguments, function, new CriteriaRangeIndices(arguments.Length));
        }
        // After the switch the checks run in order and the first match wins. Codes with bit 0x8000
        // set become a GenericFunction. Codes of 617 and up get a NamedFunction whose defined-name
        // text is a StringTable prefix followed by the function name.
        if (((int)function.Code() & 0x8000) != 0)
        {
            return new GenericFunction(function, arguments);
        }
        if ((int)function.Code() >= 617)
        {
            return new NamedFunction(function, arguments, CellRefFactory.CreateDefinedNameRef(string.Concat(StringTable.Get(-301435190), function.GetName())));
        }
        // Codes 485–616, or 477–484 when the legacy flag is on, get a NamedFunction with a second
        // prefix. For example, code 480 becomes a GenericFunction normally but a prefixed
        // NamedFunction with the legacy flag.
        if ((int)function.Code() >= 485 || context.GetLegacyFlag() && (int)function.Code() > 476)
        {
            return new NamedFunction(function, arguments, CellRefFactory.CreateDefinedNameRef(string.Concat(StringTable.Get(-301463779), function.GetName())));
        }
        // With the legacy flag, codes 384–476 get an external name reference built from the
        // function name, passed twice. Anything left becomes a GenericFunction.
        if (function.Code() == WorksheetFunctionCode.USER_DEFINED || context.GetLegacyFlag() && (int)function.Code() >= 384)
        {
            return new NamedFunction(function, arguments, CellRefFactory.CreateExternalNameRef(function.GetName(), function.GetName()));
        }
        return new GenericFunction(function, arguments);
    }

    internal static FormulaNode CreateUserDefined(Token2 name, Token2[] arguments)
    {
        return new UserFunction(name, arguments);
    }

    internal static FormulaNode CreateArray(byte[] data, int offset, int length, Token2[] arguments)
    {
        return new ArrayConstant(data, offset, length, arguments);
    }

    /// <summary>
    /// Reduces an operand that may be either a reference or an array. The operand is resolved with
    /// IsReferenceContext set. A result that reports Reference is reduced in Reference mode with
    /// the flag left on; anything else is reduced in Array mode with the flag cleared. Both parser
    /// fields are left changed, so LOOKUP and XLOOKUP save them first and restore them afterwards.
    /// A null from resolving or reducing is passed up as failure.
    /// </summary>
    protected Token2 ResolveOperand(Token2 operand, char[] text, FormulaParser3 parser, FrameBuffer buffer)
    {
        parser.IsReferenceContext = true;
        Token2 resolved = operand.ResolveSelf(text, parser);
        if (resolved == null)
        {
            return null;
        }
        if (resolved.Peek() == ValueKind6.Reference)
        {
            parser.parseFlags = ValueKind6.Reference;
        }
        else
        {
            parser.parseFlags = ValueKind6.Array;
            parser.IsReferenceContext = false;
        }
        return resolved.ReduceWith(text, parser, buffer);
    }

    /// <summary>
    /// Validates and rewrites the parameter names of LAMBDA and LET in three passes that share one
    /// message builder: check every name, rewrite the bodies, then prefix the names. It returns
    /// false only from the first pass, after adding one parser error and before anything in
    /// Arguments is changed.
    /// </summary>
    protected bool ResolveArrays(char[] text, FormulaParser3 parser, Enumerable nameIndices, Enumerable bodyIndices)
    {
        StringBuilder message = new StringBuilder(64);
        Token2[] arguments = Arguments;
        nameIndices.Reset();
        while (nameIndices.MoveNext())
        {
            int index = nameIndices.Current();
            // Each name slot must hold a token whose PeekByte is 255, because only that kind is
            // then cast to CellRefToken. Any other token produces an error quoting the header,
            // that byte and the argument text.
            if (arguments[index].PeekByte() != 255)
            {
                message.Append(StringTable.Get(-301435329));
                AppendHeader(message);
                message.Append(StringTable.Get(-301435354));
                message.Append(arguments[index].PeekByte());
                message.Append('-');
                arguments[index].AppendTo(text, parser, message);
                parser.AddError(message.ToString());
                return false;
            }
            CellRefToken name = (CellRefToken)arguments[index];
            // A name is rejected when it lacks the StringTable prefix and contains a '.', or when
            // the ParseReference result has bit 2^53 clear. An already prefixed name is judged by
            // the ParseReference test alone.
            if (name.ComparePrefix(StringTable.Get(-301451499), text, 0) != 0 && name.IndexOf('.', text, 0) > -1
                || (name.ParseReference(text, parser) & 9007199254740992L) == 0L)
            {
                message.Append(StringTable.Get(-301435383));
                AppendHeader(message);
                message.Append(StringTable.Get(-301394131));
                name.AppendTo(text, parser, message);
                parser.AddError(message.ToString());
                return false;
            }
        }
        // Each body argument is rewritten by a NameReplacer that knows the body's own index, so
        // only names at lower indices can match. This pass runs while the name tokens still hold
        // their unprefixed text.
        bodyIndices.Reset();
        while (bodyIndices.MoveNext())
        {
            int index = bodyIndices.Current();
            arguments[index] = arguments[index].Accept(new NameReplacer(text, parser, index, arguments, nameIndices, message));
        }
        // NameReplacer resets and advances nameIndices itself, so the enumerable must be reset
        // again before this last pass.
        nameIndices.Reset();
        while (nameIndices.MoveNext())
        {
            int index = nameIndices.Current();
            // A name without the prefix is replaced by a literal reference whose text is the
            // prefix followed by the name, while already prefixed names are kept. The prefix is
            // therefore never doubled.
            if (((CellRefToken)arguments[index]).ComparePrefix(StringTable.Get(-301451499), text, 0) != 0)
            {
                message.Length = 0;
                message.Append(StringTable.Get(-301451499));
                arguments[index].AppendTo(text, parser, message);
                arguments[index] = CellRefFactory.CreateLiteralRef(message.ToString());
            }
        }
        return true;
    }

    /// <summary>
    /// Checks the single argument at index, which GroupByFunction passes in. A nested FormulaNode,
    /// whose PeekByte is 249, is accepted unchanged, and any other non-255 token is an error. A
    /// name already starting with the StringTable prefix is kept. Otherwise a name containing '.'
    /// is an error, and any other name is replaced by a literal reference of the prefix plus the
    /// name text.
    /// </summary>
    protected bool ResolveArgument(char[] text, FormulaParser3 parser, int index)
    {
        Token2 argument = Arguments[index];
        if (argument.PeekByte() != 255)
        {
            if (argument.PeekByte() == 249)
            {
                return true;
            }
            StringBuilder message = new StringBuilder(128);
            message.Append(StringTable.Get(-301435329));
            AppendHeader(message);
            message.Append(StringTable.Get(-301435354));
            message.Append(argument.PeekByte());
            message.Append('-');
            argument.AppendTo(text, parser, message);
            parser.AddError(message.ToString());
            return false;
        }
        CellRefToken name = (CellRefToken)argument;
        if (name.ComparePrefix(StringTable.Get(-301438102), text, 0) != 0)
        {
            StringBuilder builder = new StringBuilder(128);
            if (name.IndexOf('.', text, 0) > -1)
            {
                builder.Append(StringTable.Get(-301435383));
                AppendHeader(builder);
                builder.Append(StringTable.Get(-301394131));
                name.AppendTo(text, parser, builder);
                parser.AddError(builder.ToString());
                return false;
            }
            builder.Append(StringTable.Get(-301438102));
            Arguments[index].AppendTo(text, parser, builder);
            Arguments[index] = CellRefFactory.CreateLiteralRef(builder.ToString());
        }
        return true;
    }

    /// <summary>
    /// By default this prints the static header. UserFunction and NameReference override it to
    /// print their name token with the parser context.
    /// </summary>
    protected virtual void AppendResolved(char[] text, FormulaParser3 parser, StringBuilder builder)
    {
        AppendHeader(builder);
    }

    /// <summary>
    /// Every function node reports 249, and ResolveArgument uses that value to accept a nested call
    /// as an argument.
    /// </summary>
    public override byte PeekByte()
    {
        return 249;
    }

    /// <summary>
    /// The base version always adds a parser error and returns false. Only NameReference accepts an
    /// argument list.
    /// </summary>
    public override bool ReportError(Token2 token, FormulaParser3 parser)
    {
        parser.AddError(StringTable.Get(-301435276));
        return false;
    }

    public override int Index()
    {
        return PackedInfo;
    }

    /// <summary>
    /// A zero value leaves PackedInfo unchanged; any other value is merged in with BitOps.Combine.
    /// The node itself is returned, so it stays the token in use.
    /// </summary>
    public override Token2 FromIndex(int value)
    {
        if (value != 0)
        {
            PackedInfo = BitOps.Combine(PackedInfo, value);
        }
        return this;
    }

    /// <summary>
    /// Clears the packed data; Wrap relies on this when it moves the data from a token to a node.
    /// </summary>
    public override Token2 Reset()
    {
        PackedInfo = 0;
        return this;
    }

    internal void SetInfo(int value)
    {
        PackedInfo = value;
    }

    /// <summary>
    /// ORs into bits 16 and above without clearing them, so existing high bits are combined, not
    /// replaced: a high part of 1 followed by SetHighInfo(2) gives 3.
    /// </summary>
    internal void SetHighInfo(int value)
    {
        PackedInfo |= value << 16;
    }

    /// <summary>
    /// Writes the low part, then the high part, each only when nonzero. No packed data writes
    /// nothing.
    /// </summary>
    internal void WriteInfo(FrameBuffer buffer)
    {
        if (PackedInfo == 0)
        {
            return;
        }
        int part = LowPart();
        if (part != 0)
        {
            BitOps.Write(part, buffer);
        }
        part = HighPart();
        if (part != 0)
        {
            BitOps.Write(part, buffer);
        }
    }

    /// <summary>
    /// Returns 0 with no packed data; otherwise it returns the sum of BitOps.GetSize for both
    /// parts, including a part that is zero.
    /// </summary>
    internal int InfoSize()
    {
        if (PackedInfo == 0)
        {
            return 0;
        }
        return BitOps.GetSize(LowPart()) + BitOps.GetSize(HighPart());
    }

    /// <summary>
    /// Writes the parts in the opposite order, high first with extra argument 4 and then low with
    /// 0. The ReduceWith overrides call this just before their call bytes, while the Resolve
    /// overrides call WriteInfo.
    /// </summary>
    internal void WriteInfoReversed(FrameBuffer buffer)
    {
        if (PackedInfo == 0)
        {
            return;
        }
        int part = HighPart();
        if (part != 0)
        {
            BitOps.Write(part, buffer, 4);
        }
        part = LowPart();
        if (part != 0)
        {
            BitOps.Write(part, buffer, 0);
        }
    }

    /// <summary>
    /// For example, PackedInfo 0x00030005 gives 5.
    /// </summary>
    protected int LowPart()
    {
        return PackedInfo & 65535;
    }

    /// <summary>
    /// Takes bits 16–30 and, when PackedInfo is negative, adds 32768 in place of the sign bit. For
    /// example, 0x00030005 gives 3, and 0x80020001 gives 2 | 32768 = 32770, so a value set with
    /// SetHighInfo(0x8002) reads back as 0x8002.
    /// </summary>
    protected int HighPart()
    {
        if (PackedInfo < 0)
        {
            return 32768 | (PackedInfo & 2147418112) >> 16;
        }
        return (PackedInfo & 2147418112) >> 16;
    }

    /// <summary>
    /// Arguments are visited from last to first, and each slot takes the token Accept returns, so a
    /// filter can replace an argument. A null or empty list is skipped.
    /// </summary>
    public override void VisitChildren(PassThroughFilter filter)
    {
        if (Arguments != null && Arguments.Length != 0)
        {
            for (int i = Arguments.Length - 1; i > -1; i--)
            {
                Arguments[i] = Arguments[i].Accept(filter);
            }
        }
    }

    /// <summary>
    /// This node is resolved first; if that yields a different node, as NameReference does, the
    /// work is handed to it. Otherwise each argument is reduced in order, and the result is a
    /// FormulaFunction built from Peek() and either GetFunction() or, when that is null, a named
    /// value made from the AppendResolved text.
    /// </summary>
    public override FormulaValue2 ReduceTo(char[] text, FormulaParser3 parser)
    {
        FormulaNode resolved = (FormulaNode)ResolveSelf(text, parser);
        if (resolved == null)
        {
            return null;
        }
        if (resolved != this)
        {
            return resolved.ReduceTo(text, parser);
        }
        FormulaValue2[] values = new FormulaValue2[Arguments.Length];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = Arguments[i].ReduceTo(text, parser);
        }
        if (GetFunction() != null)
        {
            return new FormulaFunction(Peek(), GetFunction(), values);
        }
        StringBuilder name = new StringBuilder();
        AppendResolved(text, parser, name);
        return new FormulaFunction(Peek(), FormulaValue.CreateNamed(name.ToString()), values);
    }

    /// <summary>
    /// The low part goes before the name, and the high part goes inside the closing parenthesis.
    /// With arguments A and B and no high part, the loop leaves "NAME(A,B," and the last comma
    /// becomes ')'. With a high part the comma is dropped and the high part is written before ')'.
    /// With no arguments, a high part gives "NAME(high)"; otherwise a fixed StringTable string
    /// follows the name.
    /// </summary>
    public override void AppendTo(char[] text, FormulaParser3 parser, StringBuilder builder)
    {
        int part = LowPart();
        if (part != 0)
        {
            BitOps.Append(part, builder);
        }
        part = HighPart();
        AppendResolved(text, parser, builder);
        if (Arguments == null || Arguments.Length < 1)
        {
            if (part != 0)
            {
                builder.Append('(');
                BitOps.Append(part, builder);
                builder.Append(')');
                return;
            }
            builder.Append(StringTable.Get(-301452728));
            return;
        }
        builder.Append('(');
        foreach (Token2 argument in Arguments)
        {
            argument.AppendTo(text, parser, builder);
            builder.Append(',');
        }
        if (part != 0)
        {
            builder.Length = builder.Length - 1;
            BitOps.Append(part, builder);
            builder.Append(')');
            return;
        }
        builder[builder.Length - 1] = ')';
    }

    /// <summary>
    /// Same layout as the overload above, but the name comes from AppendHeader and the arguments
    /// are printed without parser context.
    /// </summary>
    public override void AppendTo(StringBuilder builder)
    {
        int part = LowPart();
        if (part != 0)
        {
            BitOps.Append(part, builder);
        }
        part = HighPart();
        AppendHeader(builder);
        if (Arguments == null || Arguments.Length < 1)
        {
            if (part != 0)
            {
                builder.Append('(');
                BitOps.Append(part, builder);
                builder.Append(')');
                return;
            }
            builder.Append(StringTable.Get(-301452728));
            return;
        }
        builder.Append('(');
        foreach (Token2 argument in Arguments)
        {
            argument.AppendTo(builder);
            builder.Append(',');
        }
        if (part != 0)
        {
            builder.Length = builder.Length - 1;
            BitOps.Append(part, builder);
            builder.Append(')');
            return;
        }
        builder[builder.Length - 1] = ')';
    }

    private sealed partial class ArrayConstant : FormulaNode
    {
        /// <summary>
        /// The slice of data this constant was built from, kept beside its Arguments.
        /// </summary>
        private readonly byte[] data;
        private readonly int offset;
        private readonly int length;

        internal ArrayConstant(byte[] data, int offset, int length, Token2[] arguments) : base(arguments)
        {
            this.data = data;
            this.offset = offset;
            this.length = length;
        }
    }

    /// <summary>
    /// Node for the SINGLE code, printed as '@' followed by Arguments[0]. Only that first argument
    /// is used, and the high part of PackedInfo is never printed here.
    /// </summary>
    private sealed class ImplicitIntersection : FormulaNode
    {
        internal ImplicitIntersection(Token2[] arguments) : base(arguments)
        {
        }

        internal override FormulaValue GetFunction()
        {
            return FormulaValue.Get(604);
        }

        protected override void AppendHeader(StringBuilder builder)
        {
            builder.Append(StringTable.Get(-301436843));
        }

        public override ValueKind6 Peek()
        {
            return ValueKind6.Value;
        }

        /// <summary>
        /// Resolves the one argument, advances PayloadSize by 9, then writes the packed info.
        /// </summary>
        public override Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            Token2 resolved = Arguments[0].Resolve(text, parser, buffer);
            if (resolved == null)
            {
                return null;
            }
            Arguments[0] = resolved;
            buffer.PayloadSize += 9;
            WriteInfo(buffer);
            return this;
        }

        /// <summary>
        /// A defined-name reference from the StringTable is reduced first, before the argument, the
        /// reversed info and the four call bytes. Children see a maxOperandCount of 255. Outside
        /// Array mode the argument is reduced in Value mode and the caller's mode is restored
        /// afterwards.
        /// </summary>
        public override Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            CellRefFactory.CreateDefinedNameRef(StringTable.Get(-301436864)).ReduceWith(text, parser, buffer);
            byte operandCount = parser.maxOperandCount;
            parser.maxOperandCount = 255;
            if (parser.parseFlags != ValueKind6.Array)
            {
                ValueKind6 flags = parser.parseFlags;
                parser.parseFlags = ValueKind6.Value;
                Token2 reduced = Arguments[0].ReduceWith(text, parser, buffer);
                if (reduced == null)
                {
                    return null;
                }
                Arguments[0] = reduced;
                parser.parseFlags = flags;
            }
            else
            {
                Token2 reduced = Arguments[0].ReduceWith(text, parser, buffer);
                if (reduced == null)
                {
                    return null;
                }
                Arguments[0] = reduced;
            }
            WriteInfoReversed(buffer);
            parser.maxOperandCount = operandCount;
            // The kind byte depends on the caller's saved count. A count other than 255 keeps only
            // bits 32 and 64 and sets 2: for example, 200 & 96 = 64, | 2 = 66. A count of 255
            // gives 98 in Array mode and 66 otherwise.
            if (operandCount != 255)
            {
                buffer.Buffer[buffer.PayloadSize++] = (byte)(parser.maxOperandCount & 96 | 2);
            }
            else
            {
                buffer.Buffer[buffer.PayloadSize++] = (byte)(parser.parseFlags == ValueKind6.Array ? 98 : 66);
            }
            // With one argument the count byte is 2, one more than Arguments. UserFunction does
            // the same, and there too a name is reduced before the arguments.
            buffer.Buffer[buffer.PayloadSize++] = (byte)(Arguments.Length + 1);
            buffer.Buffer[buffer.PayloadSize++] = 255;
            buffer.Buffer[buffer.PayloadSize++] = 0;
            return this;
        }

        public override void AppendTo(char[] text, FormulaParser3 parser, StringBuilder builder)
        {
            int part = LowPart();
            if (part != 0)
            {
                BitOps.Append(part, builder);
            }
            builder.Append('@');
            Arguments[0].AppendTo(text, parser, builder);
        }

        public override void AppendTo(StringBuilder builder)
        {
            int part = LowPart();
            if (part != 0)
            {
                BitOps.Append(part, builder);
            }
            builder.Append('@');
            Arguments[0].AppendTo(builder);
        }
    }

    /// <summary>
    /// Serves both LAMBDA and LET; the index sets from Create tell ResolveArrays which arguments
    /// are names and which are bodies. pending makes the rewrite run once, on whichever of Resolve
    /// or ReduceWith comes first. It is cleared before the call, so a failed rewrite is not
    /// repeated, and Raw export mode skips the rewrite.
    /// </summary>
    private sealed class LambdaFunction : NamedBase
    {
        private readonly Enumerable nameIndices;
        private readonly Enumerable bodyIndices;
        private readonly FormulaValue function;
        private bool pending = true;

        internal LambdaFunction(Token2[] arguments, Token2 name, FormulaValue function, Enumerable nameIndices, Enumerable bodyIndices) : base(arguments, name)
        {
            this.function = function;
            this.nameIndices = nameIndices;
            this.bodyIndices = bodyIndices;
        }

        internal override FormulaValue GetFunction()
        {
            return function;
        }

        public override Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            if (pending)
            {
                pending = false;
                if (parser.ExportMode != CellFlags2.Raw && !ResolveArrays(text, parser, nameIndices, bodyIndices))
                {
                    return null;
                }
            }
            return base.Resolve(text, parser, buffer);
        }

        public override Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            if (pending)
            {
                pending = false;
                if (parser.ExportMode != CellFlags2.Raw && !ResolveArrays(text, parser, nameIndices, bodyIndices))
                {
                    return null;
                }
            }
            return base.ReduceWith(text, parser, buffer);
        }
    }

    /// <summary>
    /// Runs in mode 2, so NameReference.Accept hands it only name tokens whose PeekByte is 255;
    /// Apply casts straight to CellRefToken. Names already carrying the prefix, and reserved names,
    /// are returned unchanged.
    /// </summary>
    private sealed class NameReplacer : PassThroughFilter
    {
        private readonly char[] text;
        private readonly FormulaParser3 parser;
        private readonly Token2[] arguments;
        private readonly Enumerable nameIndices;
        private readonly StringBuilder builder;
        private readonly int position;

        internal NameReplacer(char[] text, FormulaParser3 parser, int position, Token2[] arguments, Enumerable nameIndices, StringBuilder builder) : base(2)
        {
            this.text = text;
            this.parser = parser;
            this.arguments = arguments;
            this.nameIndices = nameIndices;
            this.position = position;
            this.builder = builder;
        }

        internal override Token2 Apply(Token2 token)
        {
            CellRefToken name = (CellRefToken)token;
            if (name.ComparePrefix(StringTable.Get(-301451499), text, 0) == 0 || name.IsReserved(text))
            {
                return token;
            }
            // Only names at indices below position are compared. The loop stops at the first index
            // at or past it, which relies on nameIndices yielding ascending indices. With names at
            // 0 and 2, an argument at index 3 can match both, but one at index 1 only the name at
            // 0.
            nameIndices.Reset();
            while (nameIndices.MoveNext())
            {
                int index = nameIndices.Current();
                if (index >= position)
                {
                    break;
                }
                // On a match the shared builder is cleared, and a new CellRefToken made of the
                // prefix plus the token text replaces the token. It uses the same StringTable
                // prefix that ResolveArrays later puts on the names themselves.
                if (((CellRefToken)arguments[index]).NameEquals(name, text))
                {
                    builder.Length = 0;
                    builder.Append(StringTable.Get(-301451499));
                    token.AppendTo(text, parser, builder);
                    return CellRefToken.Create(0, builder.ToString());
                }
            }
            return token;
        }
    }

    private sealed partial class IndexFunction : FormulaNode
    {
        internal IndexFunction(Token2[] arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Like LambdaFunction, it runs a one-time check before the first Resolve or ReduceWith, here
    /// ResolveArgument on the argument at argumentIndex, and skips it in Raw export mode.
    /// </summary>
    private sealed class GroupByFunction : NamedBase
    {
        private readonly FormulaValue function;
        private readonly int argumentIndex;
        private bool pending = true;

        internal GroupByFunction(Token2[] arguments, Token2 name, FormulaValue function, int argumentIndex) : base(arguments, name)
        {
            this.function = function;
            this.argumentIndex = argumentIndex;
        }

        internal override FormulaValue GetFunction()
        {
            return function;
        }

        public override Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            if (pending)
            {
                pending = false;
                if (parser.ExportMode != CellFlags2.Raw && !ResolveArgument(text, parser, argumentIndex))
                {
                    return null;
                }
            }
            return base.Resolve(text, parser, buffer);
        }

        public override Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            if (pending)
            {
                pending = false;
                if (parser.ExportMode != CellFlags2.Raw && !ResolveArgument(text, parser, argumentIndex))
                {
                    return null;
                }
            }
            return base.ReduceWith(text, parser, buffer);
        }
    }

    private sealed class GenericFunction : FunctionBase
    {
        private readonly FormulaValue function;

        internal GenericFunction(FormulaValue function, Token2[] arguments) : base(arguments)
        {
            this.function = function;
        }

        internal override FormulaValue GetFunction()
        {
            return function;
        }
    }

    private sealed partial class IfErrorFunction : FormulaNode
    {
        private Token2 alternative;

        internal IfErrorFunction(Token2[] arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Node for the TYPE code (86), taking one argument and reporting a Value result.
    /// </summary>
    private sealed class TypeFunction : FormulaNode
    {
        internal TypeFunction(Token2[] arguments) : base(arguments)
        {
        }

        internal override FormulaValue GetFunction()
        {
            return FormulaValue.Get(86);
        }

        protected override void AppendHeader(StringBuilder builder)
        {
            builder.Append(StringTable.Get(-301453292));
        }

        public override ValueKind6 Peek()
        {
            return ValueKind6.Value;
        }

        public override Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            Token2 resolved = Arguments[0].Resolve(text, parser, buffer);
            if (resolved == null)
            {
                return null;
            }
            Arguments[0] = resolved;
            WriteInfo(buffer);
            // The 3 added here equals the bytes ReduceWith writes after the packed info: a kind
            // byte, 86 and 0.
            buffer.PayloadSize += 3;
            return this;
        }

        public override Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            // Outside Array mode the operand is resolved first so its kind can be seen. A PeekByte
            // of 32 is reduced in Array mode with the caller's mode restored afterwards; anything
            // else is reduced in the current mode. maxOperandCount is set to 255 for the operand.
            if (parser.parseFlags != ValueKind6.Array)
            {
                Token2 operand = Arguments[0].ResolveSelf(text, parser);
                if (operand == null)
                {
                    return null;
                }
                byte operandCount = parser.maxOperandCount;
                parser.maxOperandCount = 255;
                if (operand.PeekByte() == 32)
                {
                    ValueKind6 flags = parser.parseFlags;
                    parser.parseFlags = ValueKind6.Array;
                    operand = operand.ReduceWith(text, parser, buffer);
                    parser.parseFlags = flags;
                }
                else
                {
                    operand = operand.ReduceWith(text, parser, buffer);
                }
                if (operand == null)
                {
                    return null;
                }
                Arguments[0] = operand;
                WriteInfoReversed(buffer);
                // A saved count other than 255 keeps bits 32 and 64 and sets 1. At 255 the byte is
                // 97 when the parser is in a reference context with IsArrayResult set and Value
                // mode, and 65 otherwise. The Array-mode branch below always writes 97.
                if (operandCount != 255)
                {
                    buffer.Buffer[buffer.PayloadSize++] = (byte)(operandCount & 96 | 1);
                }
                else if (parser.IsReferenceContext && parser.IsArrayResult && parser.parseFlags == ValueKind6.Value)
                {
                    buffer.Buffer[buffer.PayloadSize++] = 97;
                }
                else
                {
                    buffer.Buffer[buffer.PayloadSize++] = 65;
                }
            }
            else
            {
                Token2 reduced = Arguments[0].ReduceWith(text, parser, buffer);
                if (reduced == null)
                {
                    return null;
                }
                Arguments[0] = reduced;
                WriteInfoReversed(buffer);
                buffer.Buffer[buffer.PayloadSize++] = 97;
            }
            // This 86 is the same code that GetFunction passes to FormulaValue.Get.
            buffer.Buffer[buffer.PayloadSize++] = 86;
            buffer.Buffer[buffer.PayloadSize++] = 0;
            return this;
        }
    }

    /// <summary>
    /// Used for SUMIF, COUNTIF, AVERAGEIF and their -IFS forms; rangeIndices lists the arguments
    /// that must be reduced as references in Array mode.
    /// </summary>
    private sealed class ConditionalAggregate : FunctionBase
    {
        private readonly FormulaValue function;
        private readonly Enumerable rangeIndices;

        internal ConditionalAggregate(Token2[] arguments, FormulaValue function, Enumerable rangeIndices) : base(arguments)
        {
            this.function = function;
            this.rangeIndices = rangeIndices;
        }

        internal override FormulaValue GetFunction()
        {
            return function;
        }

        /// <summary>
        /// Only Array mode is handled here; listed arguments are reduced in Reference mode and the
        /// rest in Array mode, in index order. Tracing SUMIF with 3 arguments and indices 0 and 2:
        /// stop 0 reduces nothing before it, then argument 0 as Reference; stop 2 reduces argument
        /// 1 as Array, then argument 2 as Reference; no more indices gives stop 3, which ends the
        /// loop. Indices must ascend and stay below Length.
        /// </summary>
        protected override bool EvaluateArguments(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            if (parser.parseFlags != ValueKind6.Array)
            {
                return base.EvaluateArguments(text, parser, buffer);
            }
            Enumerable ranges = rangeIndices;
            ranges.Reset();
            Token2[] arguments = Arguments;
            int next = 0;
            while (true)
            {
                int stop = ranges.MoveNext() ? ranges.Current() : arguments.Length;
                if (stop > next)
                {
                    do
                    {
                        Token2 reduced = arguments[next].ReduceWith(text, parser, buffer);
                        if (reduced == null)
                        {
                            return false;
                        }
                        arguments[next] = reduced;
                        next++;
                    } while (next != stop);
                }
                if (stop == arguments.Length)
                {
                    break;
                }
                // next skips the range slot, which is reduced just below in Reference mode before
                // Array mode is restored for the arguments after it.
                next++;
                parser.parseFlags = ValueKind6.Reference;
                Token2 range = Arguments[stop].ReduceWith(text, parser, buffer);
                parser.parseFlags = ValueKind6.Array;
                if (range == null)
                {
                    return false;
                }
                Arguments[stop] = range;
            }
            return true;
        }
    }

    private sealed partial class IfFunction : FormulaNode
    {
        internal IfFunction(Token2[] arguments) : base(arguments)
        {
        }
    }

    private sealed class XLookupFunction : NamedBase
    {
        internal XLookupFunction(Token2[] arguments) : base(arguments, CellRefFactory.CreateDefinedNameRef(StringTable.Get(-301436491)))
        {
        }

        internal override FormulaValue GetFunction()
        {
            return FormulaValue.Get(573);
        }

        protected override void AppendHeader(StringBuilder builder)
        {
            builder.Append(StringTable.Get(-301436519));
        }

        public override ValueKind6 Peek()
        {
            return ValueKind6.Reference;
        }

        /// <summary>
        /// Outside Array mode, argument 0 is reduced as a Value, arguments 1 and 2 go through
        /// ResolveOperand, and any further arguments are reduced as Values. IsReferenceContext and
        /// parseFlags are then restored. Indices 1 and 2 are read without a length check, so at
        /// least three arguments are needed. In Array mode each argument is reduced in the current
        /// mode.
        /// </summary>
        protected override bool EvaluateArguments(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            Token2[] arguments = Arguments;
            Token2 reduced;
            if (parser.parseFlags != ValueKind6.Array)
            {
                parser.maxOperandCount = 255;
                ValueKind6 flags = parser.parseFlags;
                parser.parseFlags = ValueKind6.Value;
                reduced = arguments[0].ReduceWith(text, parser, buffer);
                if (reduced == null)
                {
                    return false;
                }
                arguments[0] = reduced;
                // Saved here because ResolveOperand sets IsReferenceContext and may clear it.
                bool referenceContext = parser.IsReferenceContext;
                reduced = ResolveOperand(arguments[1], text, parser, buffer);
                if (reduced == null)
                {
                    return false;
                }
                arguments[1] = reduced;
                reduced = ResolveOperand(arguments[2], text, parser, buffer);
                if (reduced == null)
                {
                    return false;
                }
                arguments[2] = reduced;
                parser.IsReferenceContext = referenceContext;
                if (arguments.Length > 3)
                {
                    parser.parseFlags = ValueKind6.Value;
                    for (int i = 3; i < arguments.Length; i++)
                    {
                        reduced = arguments[i].ReduceWith(text, parser, buffer);
                        if (reduced == null)
                        {
                            return false;
                        }
                        arguments[i] = reduced;
                    }
                }
                parser.parseFlags = flags;
            }
            else
            {
                for (int i = 0; i < arguments.Length; i++)
                {
                    reduced = arguments[i].ReduceWith(text, parser, buffer);
                    if (reduced == null)
                    {
                        return false;
                    }
                    arguments[i] = reduced;
                }
            }
            return true;
        }

        protected override void EmitCall(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            EmitCallAs(text, parser, buffer, ValueKind6.Reference);
        }
    }

    /// <summary>
    /// A call through a name token rather than a function code. GetFunction is null, so ReduceTo
    /// and the printing methods use the name token. NameReference.ResolveSelf builds one for error
    /// names, resolved references, cell references, defined, external and literal names.
    /// </summary>
    private sealed class UserFunction : FormulaNode
    {
        private Token2 name;

        internal UserFunction(Token2 name, Token2[] arguments) : base(arguments)
        {
            this.name = name;
        }

        internal override FormulaValue GetFunction()
        {
            return null;
        }

        protected override void AppendHeader(StringBuilder builder)
        {
            name.AppendTo(builder);
        }

        protected override void AppendResolved(char[] text, FormulaParser3 parser, StringBuilder builder)
        {
            name.AppendTo(text, parser, builder);
        }

        public override ValueKind6 Peek()
        {
            return ValueKind6.Reference;
        }

        public override bool IsEmpty()
        {
            return true;
        }

        public override Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            name = name.Resolve(text, parser, buffer);
            if (name == null)
            {
                return null;
            }
            // The name is resolved before PayloadSize grows by 4, the number of bytes ReduceWith
            // writes after the info; each argument is resolved afterwards.
            buffer.PayloadSize += 4;
            for (int i = 0; i < Arguments.Length; i++)
            {
                Token2 resolved = Arguments[i].Resolve(text, parser, buffer);
                if (resolved == null)
                {
                    return null;
                }
                Arguments[i] = resolved;
            }
            WriteInfo(buffer);
            return this;
        }

        /// <summary>
        /// The name is reduced first, in Reference mode unless the caller is in Array mode. The
        /// arguments then follow in the mode the name left, unless a custom function object lists
        /// array-mode parameters for it.
        /// </summary>
        public override Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            byte operandCount = parser.maxOperandCount;
            parser.maxOperandCount = 255;
            ValueKind6 flags = parser.parseFlags;
            if (flags != ValueKind6.Array)
            {
                parser.parseFlags = ValueKind6.Reference;
            }
            name = name.ReduceWith(text, parser, buffer);
            if (name == null)
            {
                return null;
            }
            if (Arguments.Length != 0)
            {
                bool plain = true;
                // The lookup uses the reduced name's text, trimmed. Listed positions are reduced
                // in Array mode and the others in Reference mode: positions [1] with three
                // arguments give Reference, Array, Reference. A null or empty list keeps the plain
                // path.
                if (flags != ValueKind6.Array && parser.CustomFunction != null)
                {
                    StringBuilder functionName = new StringBuilder();
                    name.AppendTo(text, parser, functionName);
                    int[] arrayParameters = parser.CustomFunction.GetArrayModeParameters(functionName.ToString().Trim());
                    if (arrayParameters != null && arrayParameters.Length != 0)
                    {
                        FlagSet2 arrayMode = FlagSet2.Create(Arguments.Length);
                        foreach (int index in arrayParameters)
                        {
                            arrayMode[index] = true;
                        }
                        for (int i = 0; i < Arguments.Length; i++)
                        {
                            parser.parseFlags = arrayMode[i] ? ValueKind6.Array : ValueKind6.Reference;
                            Token2 reduced = Arguments[i].ReduceWith(text, parser, buffer);
                            if (reduced == null)
                            {
                                return null;
                            }
                            Arguments[i] = reduced;
                        }
                        plain = false;
                    }
                }
                if (plain)
                {
                    for (int i = 0; i < Arguments.Length; i++)
                    {
                        Token2 reduced = Arguments[i].ReduceWith(text, parser, buffer);
                        if (reduced == null)
                        {
                            return null;
                        }
                        Arguments[i] = reduced;
                    }
                }
            }
            // The caller's mode is restored before the kind byte is chosen. A saved count other
            // than 255 gives count & 96 | 2; otherwise the byte is 98 in Array mode, 34 in
            // Reference mode and 66 otherwise.
            parser.parseFlags = flags;
            WriteInfoReversed(buffer);
            if (operandCount != 255)
            {
                buffer.Buffer[buffer.PayloadSize++] = (byte)(operandCount & 96 | 2);
            }
            else
            {
                buffer.Buffer[buffer.PayloadSize++] = (byte)(parser.parseFlags == ValueKind6.Array ? 98 : parser.parseFlags == ValueKind6.Reference ? 34 : 66);
            }
            buffer.Buffer[buffer.PayloadSize++] = (byte)(Arguments.Length + 1);
            buffer.Buffer[buffer.PayloadSize++] = 255;
            buffer.Buffer[buffer.PayloadSize++] = 0;
            return this;
        }
    }

    private sealed partial class ChooseFunction : FormulaNode
    {
        private int selectedIndex = -1;

        internal ChooseFunction(Token2[] arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// Node for the SUM code (4), reporting a Value result.
    /// </summary>
    private sealed class SumFunction : FormulaNode
    {
        internal SumFunction(Token2[] arguments) : base(arguments)
        {
        }

        internal override FormulaValue GetFunction()
        {
            return FormulaValue.Get(4);
        }

        protected override void AppendHeader(StringBuilder builder)
        {
            builder.Append(StringTable.Get(-301464414));
        }

        public override ValueKind6 Peek()
        {
            return ValueKind6.Value;
        }

        public override Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            Token2 resolved = Arguments[0].Resolve(text, parser, buffer);
            if (resolved == null)
            {
                return null;
            }
            Arguments[0] = resolved;
            if (Arguments.Length > 1)
            {
                for (int i = 1; i < Arguments.Length; i++)
                {
                    resolved = Arguments[i].Resolve(text, parser, buffer);
                    if (resolved == null)
                    {
                        return null;
                    }
                    Arguments[i] = resolved;
                }
            }
            WriteInfo(buffer);
            // The 4 added here equals the bytes written after the info in either ReduceWith
            // branch.
            buffer.PayloadSize += 4;
            return this;
        }

        /// <summary>
        /// Saves parseFlags, IsReferenceContext and IsTableContext and restores all three on
        /// success. While the arguments are reduced, IsReferenceContext is on and IsTableContext
        /// copies IsVolatileResult.
        /// </summary>
        public override Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            ValueKind6 flags = parser.parseFlags;
            bool referenceContext = parser.IsReferenceContext;
            parser.IsReferenceContext = true;
            bool tableContext = parser.IsTableContext;
            parser.IsTableContext = parser.IsVolatileResult;
            // With two or more arguments, each is reduced in Reference mode unless the caller is
            // in Array mode. The call bytes are the kind byte, the plain argument count (no +1),
            // then 4 and 0; for example, three arguments write 3 then 4.
            if (Arguments.Length > 1)
            {
                byte operandCount = parser.maxOperandCount;
                parser.maxOperandCount = 255;
                if (flags != ValueKind6.Array)
                {
                    parser.parseFlags = ValueKind6.Reference;
                }
                for (int i = 0; i < Arguments.Length; i++)
                {
                    Token2 reduced = Arguments[i].ReduceWith(text, parser, buffer);
                    if (reduced == null)
                    {
                        return null;
                    }
                    Arguments[i] = reduced;
                }
                WriteInfoReversed(buffer);
                if (operandCount != 255)
                {
                    buffer.Buffer[buffer.PayloadSize++] = (byte)(operandCount & 96 | 2);
                }
                else
                {
                    buffer.Buffer[buffer.PayloadSize++] = (byte)(flags == ValueKind6.Array ? 98 : 66);
                }
                buffer.Buffer[buffer.PayloadSize++] = (byte)Arguments.Length;
                buffer.Buffer[buffer.PayloadSize++] = 4;
                buffer.Buffer[buffer.PayloadSize++] = 0;
            }
            else
            {
                // A single argument is reduced in Array mode when IsVolatileResult is set and in
                // Reference mode otherwise. It is followed by the fixed bytes 25, 16, 0, 0 instead
                // of a count and a code.
                if (flags != ValueKind6.Array)
                {
                    parser.parseFlags = parser.IsVolatileResult ? ValueKind6.Array : ValueKind6.Reference;
                }
                Token2 reduced = Arguments[0].ReduceWith(text, parser, buffer);
                if (reduced == null)
                {
                    return null;
                }
                Arguments[0] = reduced;
                WriteInfoReversed(buffer);
                buffer.Buffer[buffer.PayloadSize++] = 25;
                buffer.Buffer[buffer.PayloadSize++] = 16;
                buffer.Buffer[buffer.PayloadSize++] = 0;
                buffer.Buffer[buffer.PayloadSize++] = 0;
            }
            parser.parseFlags = flags;
            parser.IsReferenceContext = referenceContext;
            parser.IsTableContext = tableContext;
            return this;
        }
    }

    /// <summary>
    /// Node for the LOOKUP code (28), reporting a Reference result.
    /// </summary>
    private sealed class LookupFunction : FormulaNode
    {
        internal LookupFunction(Token2[] arguments) : base(arguments)
        {
        }

        internal override FormulaValue GetFunction()
        {
            return FormulaValue.Get(28);
        }

        protected override void AppendHeader(StringBuilder builder)
        {
            builder.Append(StringTable.Get(-301458949));
        }

        public override ValueKind6 Peek()
        {
            return ValueKind6.Reference;
        }

        public override Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            for (int i = 0; i < Arguments.Length; i++)
            {
                Token2 resolved = Arguments[i].Resolve(text, parser, buffer);
                if (resolved == null)
                {
                    return null;
                }
                Arguments[i] = resolved;
            }
            WriteInfo(buffer);
            buffer.PayloadSize += 4;
            return this;
        }

        public override Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            Token2 reduced;
            // Outside Array mode, argument 0 is reduced as a Value, and argument 1 and the
            // optional argument 2 go through ResolveOperand, so at least two arguments are needed.
            // The kind byte is count & 96 | 2 for a saved count other than 255. Otherwise it is 98
            // when the saved reference context, IsArrayResult and Value mode all hold, and 66 if
            // not. The bytes end with Length, 28, 0.
            if (parser.parseFlags != ValueKind6.Array)
            {
                byte operandCount = parser.maxOperandCount;
                parser.maxOperandCount = 255;
                ValueKind6 flags = parser.parseFlags;
                parser.parseFlags = ValueKind6.Value;
                reduced = Arguments[0].ReduceWith(text, parser, buffer);
                if (reduced == null)
                {
                    return null;
                }
                Arguments[0] = reduced;
                bool referenceContext = parser.IsReferenceContext;
                reduced = ResolveOperand(Arguments[1], text, parser, buffer);
                if (reduced == null)
                {
                    return null;
                }
                Arguments[1] = reduced;
                if (Arguments.Length > 2)
                {
                    reduced = ResolveOperand(Arguments[2], text, parser, buffer);
                    if (reduced == null)
                    {
                        return null;
                    }
                    Arguments[2] = reduced;
                }
                parser.parseFlags = flags;
                parser.IsReferenceContext = referenceContext;
                WriteInfoReversed(buffer);
                if (operandCount != 255)
                {
                    buffer.Buffer[buffer.PayloadSize++] = (byte)(operandCount & 96 | 2);
                }
                else if (referenceContext && parser.IsArrayResult && flags == ValueKind6.Value)
                {
                    buffer.Buffer[buffer.PayloadSize++] = 98;
                }
                else
                {
                    buffer.Buffer[buffer.PayloadSize++] = 66;
                }
            }
            else
            {
                // In Array mode every argument is reduced as is, and the kind byte is always 98.
                reduced = Arguments[0].ReduceWith(text, parser, buffer);
                if (reduced == null)
                {
                    return null;
                }
                Arguments[0] = reduced;
                reduced = Arguments[1].ReduceWith(text, parser, buffer);
                if (reduced == null)
                {
                    return null;
                }
                Arguments[1] = reduced;
                if (Arguments.Length > 2)
                {
                    reduced = Arguments[2].ReduceWith(text, parser, buffer);
                    if (reduced == null)
                    {
                        return null;
                    }
                    Arguments[2] = reduced;
                }
                WriteInfoReversed(buffer);
                buffer.Buffer[buffer.PayloadSize++] = 98;
            }
            buffer.Buffer[buffer.PayloadSize++] = (byte)Arguments.Length;
            buffer.Buffer[buffer.PayloadSize++] = 28;
            buffer.Buffer[buffer.PayloadSize++] = 0;
            return this;
        }
    }

    private abstract partial class FunctionBase : FormulaNode
    {
        protected FunctionBase(Token2[] arguments) : base(arguments)
        {
        }
    }

    private sealed class NamedFunction : NamedBase
    {
        private readonly FormulaValue function;

        internal NamedFunction(FormulaValue function, Token2[] arguments, Token2 name) : base(arguments, name)
        {
            this.function = function;
        }

        internal override FormulaValue GetFunction()
        {
            return function;
        }
    }

    /// <summary>
    /// Stores the name token given by Create or a subclass and passes the arguments on to
    /// FunctionBase.
    /// </summary>
    private abstract class NamedBase : FunctionBase
    {
        private Token2 functionName;

        internal NamedBase(Token2[] arguments, Token2 functionName) : base(arguments)
        {
            this.functionName = functionName;
        }
    }

    /// <summary>
    /// Placeholder for a call written by name. It starts without arguments, so CanContinue is
    /// false; ReportError attaches the list, and ResolveSelf replaces the whole node with a
    /// concrete node. Resolve and ReduceWith resolve first and then hand the work to that node.
    /// </summary>
    private sealed class NameReference : FormulaNode
    {
        private Token2 name;

        public NameReference(Token2 name)
        {
            this.name = name;
        }

        internal override FormulaValue GetFunction()
        {
            return null;
        }

        protected override void AppendHeader(StringBuilder builder)
        {
            name.AppendTo(builder);
        }

        protected override void AppendResolved(char[] text, FormulaParser3 parser, StringBuilder builder)
        {
            name.AppendTo(text, parser, builder);
        }

        public override bool CanContinue()
        {
            return Arguments != null;
        }

        public override ValueKind6 Peek()
        {
            return ValueKind6.Reference;
        }

        /// <summary>
        /// A null argument gives an empty list. A token with PeekByte 16 is cast to
        /// BinaryExpression and flattened by JaggedExpression.FlattenChain into several arguments.
        /// Any other token becomes the single argument. The method always returns true.
        /// </summary>
        public override bool ReportError(Token2 argument, FormulaParser3 parser)
        {
            if (argument == null)
            {
                Arguments = new Token2[0];
            }
            else if (argument.PeekByte() == 16)
            {
                Arguments = JaggedExpression.FlattenChain((BinaryExpression)argument);
            }
            else
            {
                Arguments = new Token2[] { argument };
            }
            return true;
        }

        public override Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            Token2 resolved = ResolveSelf(text, parser);
            if (resolved == null)
            {
                return null;
            }
            return resolved.Resolve(text, parser, buffer);
        }

        public override Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer buffer)
        {
            Token2 resolved = ResolveSelf(text, parser);
            if (resolved == null)
            {
                return null;
            }
            return resolved.ReduceWith(text, parser, buffer);
        }

        /// <summary>
        /// The node is chosen from the name token's PeekByte: 28 for an error value, 255 for a
        /// plain name, and anything else for a token that must itself resolve to a reference. Every
        /// node built here gets this node's PackedInfo.
        /// </summary>
        public override Token2 ResolveSelf(char[] text, FormulaParser3 parser)
        {
            byte kind = name.PeekByte();
            if (kind == 28)
            {
                // Only the NameError instance itself becomes a UserFunction; any other error value
                // gives an error message with its text.
                if (name == ErrorValue.NameError)
                {
                    return new UserFunction(name, Arguments) { PackedInfo = PackedInfo };
                }
                StringBuilder message = new StringBuilder(StringTable.Get(-301436112));
                message.Append(((ErrorValue)name).GetText());
                message.Append(')');
                parser.AddErrorText(message);
                return null;
            }
            // Such a token is resolved and must report Reference; otherwise the message quotes the
            // token text.
            if (kind != 255)
            {
                Token2 resolved = name.ResolveSelf(text, parser);
                if (resolved == null)
                {
                    return null;
                }
                if (resolved.Peek() != ValueKind6.Reference)
                {
                    StringBuilder message = new StringBuilder(StringTable.Get(-301436112));
                    name.AppendTo(text, parser, message);
                    message.Append(')');
                    parser.AddErrorText(message);
                    return null;
                }
                return new UserFunction(resolved, Arguments) { PackedInfo = PackedInfo };
            }
            string functionName = ((CellRefToken)name).GetText(text);
            // In compatibility mode, leading '$' signs are stripped, so "$$ABS" becomes "ABS",
            // while a name made only of '$' signs is an error.
            if (parser.IsCompatibilityMode && functionName[0] == '$')
            {
                int start = 1;
                while (start < functionName.Length && functionName[start] == '$')
                {
                    start++;
                }
                if (start == functionName.Length)
                {
                    StringBuilder message = new StringBuilder(StringTable.Get(-301436112));
                    message.Append(functionName);
                    message.Append(')');
                    parser.AddErrorText(message);
                    return null;
                }
                functionName = functionName.Substring(start);
            }
            // Localized names are mapped to the standard name first, and GetStandardName may map
            // them again. renamed records whether that second call returned a different string,
            // compared before ToUpper; the lookup then uses the upper-case form.
            if (parser.UseLocalizedNames)
            {
                functionName = parser.Workbook.Settings.GlobalizationSettings.GetStandardFunctionName(functionName);
            }
            string standardName = FormulaValue.GetStandardName(functionName);
            bool renamed = standardName != functionName;
            standardName = standardName.ToUpper();
            FormulaValue function = FormulaValue.Find(standardName);
            // An unknown name is tried in this order: a compatibility alias from the StringTable,
            // a cell reference, a named range in the parser, an external name when renamed, a
            // workbook name index, and finally a literal name if Name.CheckName reports no error.
            if (function == null)
            {
                if (parser.IsCompatibilityMode && standardName.Equals(StringTable.Get(-301438391)))
                {
                    function = FormulaValue.Find(StringTable.Get(-301438372));
                }
                else
                {
                    long reference = ((CellRefToken)name).ParseReference(text, parser);
                    // A result equal to 13510798882111488 skips this step. Any other result
                    // becomes a cell-reference call in lenient mode, or otherwise only when it
                    // shares no bits with that value. Outside lenient mode, a name for which
                    // ParseName returns anything else is an error.
                    if (reference != 13510798882111488L)
                    {
                        if (parser.IsLenient || (reference & 13510798882111488L) == 0L)
                        {
                            return new UserFunction(CellRefFactory.CreateCellRef(reference), Arguments) { PackedInfo = PackedInfo };
                        }
                    }
                    if (!parser.IsLenient && ((CellRefToken)name).ParseName(text, parser) != 13510798882111488L)
                    {
                        parser.AddError(StringTable.Get(-301436141) + ((CellRefToken)name).GetText(text));
                        return null;
                    }
                    Token2 definedName = parser.FindNamedRange(standardName);
                    if (definedName != null)
                    {
                        return new UserFunction(definedName, Arguments) { PackedInfo = PackedInfo };
                    }
                    // When GetStandardName changed the name, an external name reference holding
                    // both spellings is created and cached under the standard name with
                    // SetCachedNamedRange.
                    if (renamed)
                    {
                        definedName = CellRefFactory.CreateExternalNameRef(functionName, standardName);
                        parser.SetCachedNamedRange(standardName, definedName);
                        return new UserFunction(definedName, Arguments) { PackedInfo = PackedInfo };
                    }
                    int nameIndex = parser.Worksheets.Names.FindIndex(functionName, -1, false);
                    if (nameIndex > -1)
                    {
                        return new UserFunction(CellRefFactory.CreateDefinedNameIndexRef(nameIndex), Arguments) { PackedInfo = PackedInfo };
                    }
                    string error = Aspose.Cells.Name.CheckName(functionName, parser.Worksheets);
                    if (error != null)
                    {
                        parser.AddError(error);
                        return null;
                    }
                    return new UserFunction(CellRefFactory.CreateLiteralRef(functionName), Arguments) { PackedInfo = PackedInfo };
                }
            }
            // For a known function the argument count is checked. A bounded function needs exactly
            // Limit() arguments. An unbounded one needs at least Limit() and at most Offset(),
            // with Offset() capped at 30 in the legacy format.
            IBoundedAccess bounds = function.GetArgumentBounds();
            if (bounds.IsBounded())
            {
                if (bounds.Limit() != Arguments.Length)
                {
                    // ROUND, ROUNDDOWN and ROUNDUP with one argument get an integer 0 appended, so
                    // ROUND(x) is built as ROUND(x,0). In compatibility mode, ISOWEEKNUM with two
                    // arguments is swapped for another function found from the StringTable.
                    if (Arguments.Length == 1
                        && (function.Code() == WorksheetFunctionCode.ROUND || function.Code() == WorksheetFunctionCode.ROUNDDOWN || function.Code() == WorksheetFunctionCode.ROUNDUP))
                    {
                        Arguments = new Token2[] { Arguments[0], NumericExpression.CreateInt(0) };
                    }
                    else if (parser.IsCompatibilityMode && Arguments.Length == 2 && function.Code() == WorksheetFunctionCode.ISOWEEKNUM)
                    {
                        function = FormulaValue.Find(StringTable.Get(-301436035));
                    }
                    else
                    {
                        StringBuilder message = new StringBuilder(StringTable.Get(-301436049));
                        message.Append(functionName);
                        message.Append(StringTable.Get(-301436096));
                        message.Append(NumberFormatter.Format(bounds.Limit()));
                        message.Append(StringTable.Get(-301436746));
                        message.Append(NumberFormatter.Format(Arguments.Length));
                        parser.AddErrorText(message);
                        return null;
                    }
                }
            }
            else
            {
                // These messages name the function and the bound, using a separate StringTable
                // string when the bound is 1. For example, with Offset() 255 in the legacy format,
                // 31 arguments exceed the cap of 30.
                if (bounds.Limit() > Arguments.Length)
                {
                    StringBuilder message = new StringBuilder(StringTable.Get(-301436781));
                    message.Append(functionName);
                    message.Append(StringTable.Get(-301436797));
                    if (bounds.Limit() == 1)
                    {
                        message.Append(StringTable.Get(-301436695));
                    }
                    else
                    {
                        message.Append(NumberFormatter.Format(bounds.Limit()));
                        message.Append(StringTable.Get(-301436707));
                    }
                    parser.AddErrorText(message);
                    return null;
                }
                if ((parser.IsLegacyFormat ? Math.Min(30, bounds.Offset()) : bounds.Offset()) < Arguments.Length)
                {
                    StringBuilder message = new StringBuilder(StringTable.Get(-301436733));
                    message.Append(functionName);
                    message.Append(StringTable.Get(-301436901));
                    if (bounds.Offset() == 1)
                    {
                        message.Append(StringTable.Get(-301436918));
                    }
                    else
                    {
                        message.Append(NumberFormatter.Format(bounds.Offset()));
                        message.Append(StringTable.Get(-301436821));
                    }
                    parser.AddErrorText(message);
                    return null;
                }
            }
            // Create can still reject the call (on the IFS, LAMBDA and LET counts), returning null
            // after adding its own error.
            FormulaNode node = Create(function, Arguments, parser);
            if (node == null)
            {
                return null;
            }
            node.PackedInfo = PackedInfo;
            return node;
        }

        /// <summary>
        /// Mode 0 hands the whole node to the filter and stops there. Mode 2 first filters the name
        /// token when its PeekByte is 255. Every mode other than 0 then visits the arguments and
        /// returns this node.
        /// </summary>
        public override Token2 Accept(PassThroughFilter filter)
        {
            if (filter.Mode == 0)
            {
                return filter.Apply(this);
            }
            if (filter.Mode == 2 && name.PeekByte() == 255)
            {
                name = filter.Apply(name);
            }
            VisitChildren(filter);
            return this;
        }
    }
}
