/*
 * Builds and serializes function-call nodes of a formula tree. A raw node made from a function
 * name gathers its arguments through AttachChild. Its Parse then resolves the name to a built-in
 * function, a reference, an add-in or a defined name, and CreateParsedInstance picks a dedicated
 * subclass for functions whose encoding differs from the generic one. Encoding runs in two passes
 * over the same tree: ToSize adds each node's byte count to buffer.DataSize, then ToBinary writes
 * the bytes at buffer.DataSize, arguments before the function token, and stores the returned child
 * nodes back into _params. While children are written, relInfo's RefMode, TokenId, InRefModeR and
 * NeedArrayWrapper are switched to choose each argument's mode and the token's class, and spacing
 * packed into _attrSpaceValue is emitted around the call in both text and binary.
 */
namespace Aspose.Cells.FormulaModel
{
    using Aspose.Cells.CellsSs;
    using Aspose.Cells.Collections;
    using Aspose.Cells.Internal.Porting;
    using System;
    using System.Text;

    /// <summary>
    /// Common base for the function nodes. Subclasses supply the Function descriptor, the name
    /// text, RetMode and the ToSize/ToBinary encoding. This class holds the arguments and the
    /// packed spacing, and provides the text output for subclasses that do not override it.
    /// </summary>
    internal abstract class FormulaTreeNodeFunction : AbstractFormulaTreeNode
    {
        /// <summary>
        /// Arguments in call order. ToSize, ToBinary, ProcessChildren and the "_xlpm." renaming
        /// replace entries in place with the nodes they return. The raw node leaves this null until
        /// AttachChild runs.
        /// </summary>
        internal IFormulaTreeNode[] _params;

        /// <summary>
        /// Built-in descriptor for this call, or null for nodes called through a name, raw nodes
        /// and copied binary tokens. When it is null, ToFormulaCalcNode falls back to an unknown
        /// function built from the name text.
        /// </summary>
        internal abstract Function Function
        {
            get;
        }

        /// <summary>
        /// Writes the bare function name; used for text output and for the wording of the error
        /// messages in RefactorXlpmParams.
        /// </summary>
        protected abstract void AppendFunctionName(StringBuilder res);

        /// <summary>
        /// Packed spacing: the low 16 bits are the open value, which text output places ahead of
        /// the name, and bits 16 and up are the close value, placed before the closing parenthesis.
        /// For example, open 0x0003 followed by SetCloseAttrSpace(0x0102) gives 0x01020003, read
        /// back as Open 0x0003 and Close 0x0102. Zero means no spacing and lets the Spaces helpers
        /// skip all work.
        /// </summary>
        internal int _attrSpaceValue = 0;

        /// <summary>
        /// The raw node uses this constructor, since its arguments are not known until AttachChild
        /// sets _params.
        /// </summary>
        protected FormulaTreeNodeFunction()
        {
        }

        /// <summary>
        /// Keeps the caller's array itself rather than a copy, so the in-place replacements made
        /// during encoding show through that array too.
        /// </summary>
        protected FormulaTreeNodeFunction(IFormulaTreeNode[] ps)
        {
            this._params = ps;
        }

        /// <summary>
        /// Moves any spacing carried by the name node onto the new function node. The name is
        /// stripped through RemoveAttrSpace and the value goes into _attrSpaceValue, where ToString
        /// emits the open part ahead of the name. Without spacing the name node is wrapped as it
        /// is.
        /// </summary>
        internal static FormulaTreeNodeFunction CreateRawInstance(IFormulaTreeNode funcName)
        {
            int attrSpaceValue = funcName.AttrSpaceValue;
            if (attrSpaceValue != 0)
            {
                FormulaTreeNodeFunction function = new FormulaTreeNodeRawFunction(funcName.RemoveAttrSpace());
                function._attrSpaceValue = attrSpaceValue;
                return function;
            }
            return new FormulaTreeNodeRawFunction(funcName);
        }

        /// <summary>
        /// Chooses the node class for a resolved built-in function. Functions with special
        /// encodings get their own subclass; the volatile ones mark the parse info and, like a
        /// valid IFS, fall through to the generic choice below. A null result follows an
        /// OnFormulaError call for a wrong LAMBDA, IFS or LET argument count.
        /// </summary>
        internal static FormulaTreeNodeFunction CreateParsedInstance(Function function, IFormulaTreeNode[] ps, FormulaBaseRelInfo relInfo)
        {
            switch (function.Index)
            {
                case FunctionIndex.IF:
                    return new FormulaTreeNodeIfFunction(ps);

                case FunctionIndex.IFERROR:
                    return new FormulaTreeNodeIfErrorFunction(ps);

                case FunctionIndex.SUM:
                    return new FormulaTreeNodeSumFunction(ps);

                case FunctionIndex.CHOOSE:
                    return new FormulaTreeNodeChooseFunction(ps);

                case FunctionIndex.LOOKUP:
                    return new FormulaTreeNodeLookupFunction(ps);

                case FunctionIndex.INDEX:
                    return new FormulaTreeNodeIndexFunction(ps);

                case FunctionIndex.TYPE:
                    return new FormulaTreeNodeTypeFunction(ps);

                case FunctionIndex.SINGLE:
                    return new FormulaTreeNodeSingleFunction(ps);

                case FunctionIndex.RAND:
                case FunctionIndex.NOW:
                case FunctionIndex.OFFSET:
                case FunctionIndex.CELL:
                case FunctionIndex.INDIRECT:
                case FunctionIndex.TODAY:
                case FunctionIndex.RANDBETWEEN:
                    // The cast to FormulaParseRelInfo is only made when InfoType says the info is
                    // a parse info; other infos leave the volatile flag untouched.
                    if (relInfo.InfoType == FormulaRelInfoType.Parse)
                    {
                        ((FormulaParseRelInfo) relInfo).Volatile = true;
                    }
                    break;

                case FunctionIndex.USER_DEFINED:
                    // A user-defined function keeps its name as a function-name node and is
                    // encoded as a call through that name.
                    return new FormulaTreeNodeNameFunction(ReferenceParser.CreateFunctionName(function.Name), ps);
                case FunctionIndex.LAMBDA:
                    {
                        // LAMBDA needs at least its final body argument, so zero arguments is
                        // reported as an error.
                        if (ps.Length < 1)
                        {
                            relInfo.OnFormulaError("LAMBDA function requires at least one parameter");
                            return null;
                        }
                        return new FormulaTreeNodeLambdaFunction(ps);
                    }
                case FunctionIndex.IFS:
                    {
                        // IFS takes condition/value pairs, so an odd count fails: 3 arguments give
                        // 3 % 2 = 1 and an error, while 4 arguments pass and continue to the
                        // prefixed-name choice below.
                        if (ps.Length % 2 != 0)
                        {
                            relInfo.OnFormulaError("Function IFS requires the arguments in pair, you have entered too few arguments");
                            return null;
                        }
                    }
                    break;

                case FunctionIndex.LET:
                    // LET needs name/value pairs plus one final calculation, so the count must be
                    // odd. LET(x,1,x+1) has 3 arguments and is accepted, while 2 or 4 arguments
                    // are reported.
                    if (ps.Length % 2 == 0)
                    {
                        relInfo.OnFormulaError("Function LET requires the name and name_value arguments in pair, you have entered invalid arguments");
                        return null;
                    }
                    return new FormulaTreeNodeLetFunction(ps);
            }
            // Index thresholds pick the encoding. Index 599 and above is called through an
            // "_xlfn._xlws." name; 485 and above, or above 476 when writing xls, goes through an
            // "_xlfn." name. For example, index 480 gets the "_xlfn." name in xls but reaches the
            // plain parsed node otherwise.
            if ((int) function.Index >= 599)
            {
                return new FormulaTreeNodeParsedFunctionWithName(function, ps, ReferenceParser.CreateFunctionName("_xlfn._xlws." + function.Name));
            }
            if (((int) function.Index >= 485) || (relInfo.IsXlsFormat && ((int) function.Index > 476)))
            {
                return new FormulaTreeNodeParsedFunctionWithName(function, ps, ReferenceParser.CreateFunctionName("_xlfn." + function.Name));
            }
            // In xls format, indices 384 to 476 become add-in names carrying the function name.
            // Everything else becomes a plain parsed function encoded by its index.
            if ((function.Index == FunctionIndex.USER_DEFINED) || (relInfo.IsXlsFormat && ((int) function.Index >= 384)))
            {
                return new FormulaTreeNodeParsedFunctionWithName(function, ps, ReferenceParser.CreateAddInName(function.Name, function.Name));
            }
            return new FormulaTreeNodeParsedFunction(function, ps);
        }

        /// <summary>
        /// Wraps a call made through an already resolved name node.
        /// </summary>
        internal static FormulaTreeNodeFunction CreateNameInstance(IFormulaTreeNode name, IFormulaTreeNode[] ps)
        {
            return new FormulaTreeNodeNameFunction(name, ps);
        }

        /// <summary>
        /// Keeps a function token read from binary data so it can be written back byte for byte
        /// after its re-encoded arguments.
        /// </summary>
        internal static FormulaTreeNodeFunction CreateBinaryInstance(byte[] data, int start, int size, IFormulaTreeNode[] ps)
        {
            return new FormulaTreeNodeBinaryFunction(data, start, size, ps);
        }

        /// <summary>
        /// Validates and renames LAMBDA/LET parameter names. The slots xlpmStart,
        /// xlpmStart+xlpmStep, ... below xlpmEnd must be literal names. The body at expIndex is
        /// then rewritten by the prefix visitor, and only afterwards are the name slots prefixed,
        /// because the visitor matches body literals against the unprefixed slot text. For
        /// LAMBDA(x,x+1) the call is (0, 1, 1, 1): the x inside x+1 becomes "_xlpm.x", then slot 0
        /// does too. Returns false after reporting the first bad slot.
        /// </summary>
        protected bool RefactorXlpmParams(char[] cs, FormulaParseRelInfo relInfo, int xlpmStart, int xlpmEnd, int xlpmStep, int expIndex)
        {
            StringBuilder sb = new StringBuilder(0x40);
            for (int i = xlpmStart; i < xlpmEnd; i += xlpmStep)
            {
                // A slot that is not a literal (TokenId 0xff) cannot be a parameter name; the
                // message includes its TokenId and its text.
                if (this._params[i].TokenId != 0xff)
                {
                    sb.Append("Unknown token for ");
                    this.AppendFunctionName(sb);
                    sb.Append("'s parameter: ");
                    sb.Append(this._params[i].TokenId);
                    sb.Append('-');
                    this._params[i].ToString(cs, relInfo, sb);
                    relInfo.OnFormulaError(sb.ToString());
                    return false;
                }
                FormulaTreeNodeLiteral node = (FormulaTreeNodeLiteral) this._params[i];
                // A name passes only if a dot appears solely after an existing "_xlpm." prefix and
                // ParseAddress sets the 0x20000000000000 bit; failing either test reports the name
                // as invalid.
                if ((!node.EqualsContent("_xlpm.", cs, 0) && (node.IndexOf('.', cs, 0) > -1)) || ((node.ParseAddress(cs, relInfo) & 0x20000000000000L) == 0L))
                {
                    sb.Append("Invalid parameter for ");
                    this.AppendFunctionName(sb);
                    sb.Append(": ");
                    node.ToString(cs, relInfo, sb);
                    relInfo.OnFormulaError(sb.ToString());
                    return false;
                }
            }
            // The visitor shares sb, which is still empty here because every error path above
            // returns, and it clears sb before each use.
            this._params[expIndex] = this._params[expIndex].Process(new PrefixFormulaTreeNodeVisitor(cs, relInfo, this._params, xlpmStart, xlpmEnd, xlpmStep, sb));
            for (int j = xlpmStart; j < xlpmEnd; j += xlpmStep)
            {
                FormulaTreeNodeLiteral node2 = (FormulaTreeNodeLiteral) this._params[j];
                // Names already carrying the prefix are left alone, so a slot never gets the
                // prefix twice.
                if (!node2.EqualsContent("_xlpm.", cs, 0))
                {
                    // sb is reused for each renamed slot, so it is cleared first.
                    sb.Length = 0;
                    sb.Append("_xlpm.");
                    this._params[j].ToString(cs, relInfo, sb);
                    this._params[j] = FormulaTreeNodeLiteral.CreateInstance((byte) 0, sb.ToString());
                }
            }
            return true;
        }

        /// <summary>
        /// Name output with access to the formula text. The base ignores cs and relInfo; the
        /// name-based subclasses override it to render their name node against the source
        /// characters.
        /// </summary>
        protected virtual void AppendFunctionName(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
        {
            this.AppendFunctionName(res);
        }

        /// <summary>
        /// Function nodes share this TokenId whatever their subclass, unlike literals, which
        /// RefactorXlpmParams and the visitor recognise by 0xff.
        /// </summary>
        public override byte TokenId
        {
            get
            {
                return 0xf9;
            }
        }

        /// <summary>
        /// A parsed function already has its full argument list, so attaching more is reported as a
        /// formula error; the raw node overrides this to accept its arguments.
        /// </summary>
        public override bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
        {
            relInfo.OnFormulaError("Parsed function cannot attach another child");
            return false;
        }

        public override int AttrSpaceValue
        {
            get
            {
                return this._attrSpaceValue;
            }
        }

        /// <summary>
        /// Merges new spacing into the packed value through FormulaAttrSpace.Combine; a zero value
        /// leaves it unchanged. Returns this node so the caller keeps it in place.
        /// </summary>
        public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
        {
            if (attrSpaceValue != 0)
            {
                this._attrSpaceValue = FormulaAttrSpace.Combine(this._attrSpaceValue, attrSpaceValue);
            }
            return this;
        }

        /// <summary>
        /// Clears both the open and the close spacing.
        /// </summary>
        public override IFormulaTreeNode RemoveAttrSpace()
        {
            this._attrSpaceValue = 0;
            return this;
        }

        /// <summary>
        /// Replaces the whole packed value, including any close part set earlier.
        /// </summary>
        internal void SetInternalAttrSpace(int innerValue)
        {
            this._attrSpaceValue = innerValue;
        }

        /// <summary>
        /// ORs the value into the high half without clearing it first, so two calls combine their
        /// bits; the open part in the low half is kept. For example, 0x0005 becomes 0x00050000 ORed
        /// into the packed value.
        /// </summary>
        internal void SetCloseAttrSpace(int attrSpaceValue)
        {
            this._attrSpaceValue |= attrSpaceValue << 0x10;
        }

        /// <summary>
        /// Counts the open and close spacing bytes into the buffer: the same two parts
        /// SpacesToBinary writes, in the opposite order.
        /// </summary>
        internal void SpacesToSize(FormulaBinaryBuffer buffer)
        {
            if (this._attrSpaceValue != 0)
            {
                int openAttrSpaceValue = this.OpenAttrSpaceValue;
                if (openAttrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToSize(openAttrSpaceValue, buffer);
                }
                openAttrSpaceValue = this.CloseAttrSpaceValue;
                if (openAttrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToSize(openAttrSpaceValue, buffer);
                }
            }
        }

        /// <summary>
        /// Byte size of the spacing without a buffer. It is zero when no spacing is set; otherwise
        /// it is the sum of the open and close sizes as FormulaAttrSpace.GetSize reports them.
        /// </summary>
        internal int SpacesSize
        {
            get
            {
                if (this._attrSpaceValue == 0)
                {
                    return 0;
                }
                return (FormulaAttrSpace.GetSize(this.OpenAttrSpaceValue) + FormulaAttrSpace.GetSize(this.CloseAttrSpaceValue));
            }
        }

        /// <summary>
        /// Writes the close part first, then the open part, each with its own third argument to
        /// FormulaAttrSpace.ToBinary; a part equal to zero produces no bytes.
        /// </summary>
        internal void SpacesToBinary(FormulaBinaryBuffer buffer)
        {
            if (this._attrSpaceValue != 0)
            {
                int closeAttrSpaceValue = this.CloseAttrSpaceValue;
                if (closeAttrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToBinary(closeAttrSpaceValue, buffer, 4);
                }
                closeAttrSpaceValue = this.OpenAttrSpaceValue;
                if (closeAttrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToBinary(closeAttrSpaceValue, buffer, 0);
                }
            }
        }

        /// <summary>
        /// Low 16 bits of the packed value.
        /// </summary>
        protected int OpenAttrSpaceValue
        {
            get
            {
                return (this._attrSpaceValue & 0xffff);
            }
        }

        /// <summary>
        /// Bits 16 to 30 shifted down. A negative packed value means bit 31 was set, which the mask
        /// drops, so it is restored as 0x8000. For example, close 0x8001 is stored as 0x80010000, a
        /// negative int, and reads back as 0x8000 | 0x0001 = 0x8001.
        /// </summary>
        protected int CloseAttrSpaceValue
        {
            get
            {
                if (this._attrSpaceValue < 0)
                {
                    return (0x8000 | ((this._attrSpaceValue & 0x7fff0000) >> 0x10));
                }
                return ((this._attrSpaceValue & 0x7fff0000) >> 0x10);
            }
        }

        /// <summary>
        /// Runs the visitor over the arguments from last to first and stores each returned node
        /// back; null or empty argument lists are skipped.
        /// </summary>
        public override void ProcessChildren(FormulaTreeNodeHandler visitor)
        {
            if ((this._params != null) && (this._params.Length != 0))
            {
                for (int i = this._params.Length - 1; i > -1; i--)
                {
                    this._params[i] = this._params[i].Process(visitor);
                }
            }
        }

        /// <summary>
        /// Turns the tree node into a calculation node. Parse may hand back a different node, such
        /// as the resolved form of a raw call, and that node then does the conversion; a null from
        /// Parse is passed on as null.
        /// </summary>
        public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
        {
            FormulaTreeNodeFunction node = (FormulaTreeNodeFunction) this.Parse(cs, relInfo);
            if (node == null)
            {
                return null;
            }
            if (node != this)
            {
                return node.ToFormulaCalcNode(cs, relInfo);
            }
            // Each argument is converted in order; an empty argument list gives an empty array.
            IFormulaCalcNode[] ps = new IFormulaCalcNode[this._params.Length];
            if (ps.Length != 0)
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    ps[i] = this._params[i].ToFormulaCalcNode(cs, relInfo);
                }
            }
            // A known descriptor is used directly; otherwise the name text becomes an unknown
            // function so the calculation node still carries it.
            Function function = this.Function;
            if (function != null)
            {
                return new FormulaCalcNodeFunction(base.RetMode, this.Function, ps);
            }
            StringBuilder res = new StringBuilder();
            this.AppendFunctionName(cs, relInfo, res);
            return new FormulaCalcNodeFunction(base.RetMode, Function.CreateUnknownFunction(res.ToString()), ps);
        }

        /// <summary>
        /// Writes the open spacing, the name, then the arguments in parentheses. Each argument is
        /// followed by a comma and the final comma is overwritten with ')', so SUM(A1,B1) is built
        /// as "SUM(A1,B1," and finished as "SUM(A1,B1)". When close spacing exists, the comma is
        /// dropped and the spacing is written before ')'.
        /// </summary>
        public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
        {
            int openAttrSpaceValue = this.OpenAttrSpaceValue;
            if (openAttrSpaceValue != 0)
            {
                FormulaAttrSpace.ToString(openAttrSpaceValue, res);
            }
            // The variable now holds the close spacing for the parenthesis handling below.
            openAttrSpaceValue = this.CloseAttrSpaceValue;
            this.AppendFunctionName(cs, relInfo, res);
            // No arguments gives "()", with any close spacing placed between the parentheses.
            if ((this._params == null) || (this._params.Length < 1))
            {
                if (openAttrSpaceValue != 0)
                {
                    res.Append('(');
                    FormulaAttrSpace.ToString(openAttrSpaceValue, res);
                    res.Append(')');
                }
                else
                {
                    res.Append("()");
                }
            }
            else
            {
                res.Append('(');
                foreach (IFormulaTreeNode node in this._params)
                {
                    node.ToString(cs, relInfo, res);
                    res.Append(',');
                }
                if (openAttrSpaceValue != 0)
                {
                    res.Length--;
                    FormulaAttrSpace.ToString(openAttrSpaceValue, res);
                    res.Append(')');
                }
                else
                {
                    res[res.Length - 1] = ')';
                }
            }
        }

        /// <summary>
        /// Same layout as the overload above, but every part is written without the formula text,
        /// through AppendFunctionName(res) and each argument's ToString(res).
        /// </summary>
        public override void ToString(StringBuilder res)
        {
            int openAttrSpaceValue = this.OpenAttrSpaceValue;
            if (openAttrSpaceValue != 0)
            {
                FormulaAttrSpace.ToString(openAttrSpaceValue, res);
            }
            openAttrSpaceValue = this.CloseAttrSpaceValue;
            this.AppendFunctionName(res);
            if ((this._params == null) || (this._params.Length < 1))
            {
                if (openAttrSpaceValue != 0)
                {
                    res.Append('(');
                    FormulaAttrSpace.ToString(openAttrSpaceValue, res);
                    res.Append(')');
                }
                else
                {
                    res.Append("()");
                }
            }
            else
            {
                res.Append('(');
                foreach (IFormulaTreeNode node in this._params)
                {
                    node.ToString(res);
                    res.Append(',');
                }
                if (openAttrSpaceValue != 0)
                {
                    res.Length--;
                    FormulaAttrSpace.ToString(openAttrSpaceValue, res);
                    res.Append(')');
                }
                else
                {
                    res[res.Length - 1] = ')';
                }
            }
        }

        /// <summary>
        /// Debug text, rendered with the debug character sequence and parse info from
        /// FormulaParseRelInfo.
        /// </summary>
        public override string ToString()
        {
            StringBuilder res = new StringBuilder();
            this.ToString(FormulaParseRelInfo.DEBUG_CHARSEQUENCE, FormulaParseRelInfo.DEBUG_RELINFO, res);
            return res.ToString();
        }

        /// <summary>
        /// A function token taken from existing binary data. The bytes mData[mStart..mStart+mCount)
        /// are copied unchanged after the re-encoded arguments and spacing, and the name shown in
        /// text is a fixed placeholder.
        /// </summary>
        private sealed class FormulaTreeNodeBinaryFunction : FormulaTreeNodeFunction
        {
            /// <summary>
            /// The stored token slice: source array, start offset and byte count.
            /// </summary>
            private readonly byte[] mData;
            private readonly int mStart;
            private readonly int mCount;

            internal FormulaTreeNodeBinaryFunction(byte[] data, int start, int size, IFormulaTreeNode[] ps) : base(ps)
            {
                this.mData = data;
                this.mStart = start;
                this.mCount = size;
            }

            internal override Function Function
            {
                get
                {
                    return null;
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append("UNKNOWNFUNCFROMBIN");
            }

            /// <summary>
            /// The result mode is read from the 0x60 bits of the first stored token byte.
            /// </summary>
            public override RefMode RetMode
            {
                get
                {
                    return (RefMode) (this.mData[this.mStart] & 0x60);
                }
            }

            /// <summary>
            /// Arguments, then spacing, then exactly mCount bytes for the copied token.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._params.Length != 0)
                {
                    for (int i = 0; i < this._params.Length; i++)
                    {
                        IFormulaTreeNode node = this._params[i].ToSize(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[i] = node;
                    }
                }
                base.SpacesToSize(buffer);
                buffer.DataSize += this.mCount;
                return this;
            }

            /// <summary>
            /// Arguments are written in Reference mode unless the caller is in Array mode; then the
            /// mode is restored, the spacing written and the stored bytes copied at DataSize.
            /// TokenId is set to 0xff so argument nodes do not take the caller's forced token
            /// class.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                byte tokenId = relInfo.TokenId;
                relInfo.TokenId = 0xff;
                RefMode refMode = relInfo.RefMode;
                if (refMode != RefMode.Array)
                {
                    relInfo.RefMode = RefMode.Reference;
                }
                if (this._params.Length != 0)
                {
                    for (int i = 0; i < this._params.Length; i++)
                    {
                        IFormulaTreeNode node = this._params[i].ToBinary(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[i] = node;
                    }
                }
                relInfo.RefMode = refMode;
                base.SpacesToBinary(buffer);
                Array.Copy(this.mData, this.mStart, buffer.Buffer, buffer.DataSize, this.mCount);
                buffer.DataSize += this.mCount;
                return this;
            }
        }

        /// <summary>
        /// CHOOSE is written as its index argument, a header with a table of two-byte offsets, each
        /// choice followed by a four-byte entry whose last two bytes hold an offset toward the end
        /// of the call, and a final token.
        /// </summary>
        private sealed class FormulaTreeNodeChooseFunction : FormulaTreeNodeFunction
        {
            /// <summary>
            /// Byte count that ToSize measures from after the index argument to the end of the
            /// token. -1 means ToBinary has no measurement and must back-patch the offsets.
            /// </summary>
            private int mSize = -1;

            internal FormulaTreeNodeChooseFunction(IFormulaTreeNode[] ps) : base(ps)
            {
            }

            internal override Function Function
            {
                get
                {
                    return Function.GetFunction(FunctionIndex.CHOOSE);
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append("CHOOSE");
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Reference;
                }
            }

            /// <summary>
            /// The position after the index argument is noted so that mSize covers only what
            /// follows. The fixed overhead is 4 + 2n + 4n bytes for n arguments: four header bytes,
            /// a two-byte table slot per argument, four bytes after each of the n−1 choices and
            /// four for the closing token. For CHOOSE(i,a,b), n = 3 gives 4 + 6 + 12 = 22.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                IFormulaTreeNode node = this._params[0].ToSize(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[0] = node;
                int dataSize = buffer.DataSize;
                for (int i = 1; i < this._params.Length; i++)
                {
                    node = this._params[i].ToSize(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[i] = node;
                }
                base.SpacesToSize(buffer);
                buffer.DataSize += ((4 + (this._params.Length << 1)) + (this._params.Length << 2));
                this.mSize = buffer.DataSize - dataSize;
                return this;
            }

            /// <summary>
            /// The index is written in Value mode unless the caller is in Array mode. Then comes a
            /// header holding the choice count, followed by n two-byte slots: slot 0 holds 2n, the
            /// table length, and slot k the distance from the table start to the byte after choice
            /// k's trailing entry. The choices are then written in Reference mode with InRefModeR
            /// set.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                RefMode refMode = relInfo.RefMode;
                byte tokenId = relInfo.TokenId;
                relInfo.TokenId = 0xff;
                if (refMode != RefMode.Array)
                {
                    relInfo.RefMode = RefMode.Value;
                }
                IFormulaTreeNode node = this._params[0].ToBinary(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[0] = node;
                buffer.Buffer[buffer.DataSize++] = 0x19;
                buffer.Buffer[buffer.DataSize++] = 4;
                buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, (short)(this._params.Length - 1));
                int index = buffer.DataSize;
                buffer.DataSize += this._params.Length << 1;
                PalConvertUtil.ToBytes(buffer.Buffer, index, (short) (this._params.Length << 1));
                if (refMode != RefMode.Array)
                {
                    relInfo.RefMode = RefMode.Reference;
                }
                bool inRefModeR = relInfo.InRefModeR;
                relInfo.InRefModeR = true;
                // Without a size from ToSize, each trailing entry's offset position is recorded.
                // Once the last choice is written the total is known, and every recorded offset is
                // patched relative to the same end target.
                if (this.mSize < 0)
                {
                    int[] numArray = new int[this._params.Length - 1];
                    for (int j = 1; j < this._params.Length; j++)
                    {
                        node = this._params[j].ToBinary(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[j] = node;
                        // Spacing goes just before the last choice's trailing entry, inside the
                        // range the offsets cover.
                        if ((this._attrSpaceValue != 0) && (j == (this._params.Length - 1)))
                        {
                            base.SpacesToBinary(buffer);
                        }
                        buffer.Buffer[buffer.DataSize++] = 0x19;
                        buffer.Buffer[buffer.DataSize++] = 8;
                        numArray[j - 1] = buffer.DataSize;
                        buffer.DataSize += 2;
                        PalConvertUtil.ToBytes(buffer.Buffer, index + (j << 1), (short) (buffer.DataSize - index));
                    }
                    // mSize here is the distance from the table start to the end of the last entry
                    // plus 8, for the four header bytes and four token bytes, which matches what
                    // ToSize measures. num4 = index + mSize − 7 is the target each offset is taken
                    // from. With the table at 10 and the last entry ending at 30, mSize = 28 and
                    // num4 = 31, so that entry's offset stored at 28 gets 31 − 28 = 3.
                    this.mSize = ((buffer.DataSize - index) + 8);
                    int num4 = (index + this.mSize) - 7;
                    foreach (int num5 in numArray)
                    {
                        PalConvertUtil.ToBytes(buffer.Buffer, num5, (short) (num4 - num5));
                    }
                }
                else
                {
                    // With the size cached by ToSize, the end target is known in advance. Each
                    // offset is written directly as num6 minus its own position, giving the same
                    // values as the patched path.
                    int num6 = (index + this.mSize) - 7;
                    for (int k = 1; k < this._params.Length; k++)
                    {
                        node = this._params[k].ToBinary(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[k] = node;
                        if ((this._attrSpaceValue != 0) && (k == (this._params.Length - 1)))
                        {
                            base.SpacesToBinary(buffer);
                        }
                        buffer.Buffer[buffer.DataSize++] = 0x19;
                        buffer.Buffer[buffer.DataSize++] = 8;
                        buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, (short) (num6 - buffer.DataSize));
                        PalConvertUtil.ToBytes(buffer.Buffer, index + (k << 1), (short) (buffer.DataSize - index));
                    }
                }
                // The caller's state is restored before the token class is chosen. A forced
                // TokenId wins; otherwise a Value caller inside an InRefModeR context with
                // ArrayMode gets Array.
                relInfo.RefMode = refMode;
                relInfo.InRefModeR = inRefModeR;
                if (tokenId != 0xff)
                {
                    refMode = (RefMode) (tokenId & 0x60);
                }
                else if (inRefModeR && (relInfo.ArrayMode && (refMode == RefMode.Value)))
                {
                    refMode = RefMode.Array;
                }
                // Token: class byte, argument count, then two fixed bytes.
                buffer.Buffer[buffer.DataSize++] = (byte) (2 | (int) refMode);
                buffer.Buffer[buffer.DataSize++] = (byte) this._params.Length;
                buffer.Buffer[buffer.DataSize++] = 100;
                buffer.Buffer[buffer.DataSize++] = 0;
                return this;
            }
        }

        /// <summary>
        /// IFERROR has two encodings. Under Is2003 it is a call through an "_xlfn.IFERROR" name;
        /// otherwise its second argument is wrapped between two four-byte entries and the token
        /// takes a three-byte form.
        /// </summary>
        private sealed class FormulaTreeNodeIfErrorFunction : FormulaTreeNodeFunction
        {
            /// <summary>
            /// Cached "_xlfn.IFERROR" name node, created on the first pass under Is2003 and
            /// replaced by what its own ToSize or ToBinary returns.
            /// </summary>
            private IFormulaTreeNode _funcName;

            internal FormulaTreeNodeIfErrorFunction(IFormulaTreeNode[] ps) : base(ps)
            {
            }

            internal override Function Function
            {
                get
                {
                    return Function.GetFunction(FunctionIndex.IFERROR);
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append("IFERROR");
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Value;
                }
            }

            /// <summary>
            /// Size: both arguments and spacing, then either the name plus 4 token bytes under
            /// Is2003, or 11 fixed bytes: four before the second argument, four after it and a
            /// three-byte token.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                IFormulaTreeNode node = this._params[0].ToSize(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[0] = node;
                node = this._params[1].ToSize(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[1] = node;
                base.SpacesToSize(buffer);
                if (relInfo.Is2003)
                {
                    if (this._funcName == null)
                    {
                        this._funcName = ReferenceParser.CreateFunctionName("_xlfn.IFERROR").ToSize(cs, relInfo, buffer);
                    }
                    else
                    {
                        this._funcName = this._funcName.ToSize(cs, relInfo, buffer);
                    }
                    buffer.DataSize += 4;
                }
                else
                {
                    buffer.DataSize += 11;
                }
                return this;
            }

            /// <summary>
            /// The name node is written first so it precedes the arguments in the stream.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (relInfo.Is2003)
                {
                    if (this._funcName == null)
                    {
                        this._funcName = ReferenceParser.CreateFunctionName("_xlfn.IFERROR").ToBinary(cs, relInfo, buffer);
                    }
                    else
                    {
                        this._funcName = this._funcName.ToBinary(cs, relInfo, buffer);
                    }
                }
                byte tokenId = relInfo.TokenId;
                relInfo.TokenId = 0xff;
                RefMode refMode = relInfo.RefMode;
                // The first argument takes Array mode when CheckArrayWrapper is set and Value
                // otherwise, unless the caller is already in Array mode.
                if (refMode != RefMode.Array)
                {
                    relInfo.RefMode = relInfo.CheckArrayWrapper ? RefMode.Array : RefMode.Value;
                }
                IFormulaTreeNode node = this._params[0].ToBinary(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[0] = node;
                if (relInfo.Is2003)
                {
                    node = this._params[1].ToBinary(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                }
                else
                {
                    // The two bytes after 0x19, 0x80 are reserved and later patched with the
                    // second argument's byte length, measured from just after the reserved slot.
                    buffer.Buffer[buffer.DataSize++] = 0x19;
                    buffer.Buffer[buffer.DataSize++] = 0x80;
                    int index = buffer.DataSize;
                    buffer.DataSize += 2;
                    node = this._params[1].ToBinary(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[1] = node;
                    PalConvertUtil.ToBytes(buffer.Buffer, index, (short) ((buffer.DataSize - index) - 2));
                    // A fixed four-byte entry with offset value 2 follows the second argument.
                    buffer.Buffer[buffer.DataSize++] = 0x19;
                    buffer.Buffer[buffer.DataSize++] = 8;
                    buffer.Buffer[buffer.DataSize++] = 2;
                    buffer.Buffer[buffer.DataSize++] = 0;
                }
                // Token class, in priority order: NeedArrayWrapper forces Array, then a forced
                // TokenId applies, then Array inside InRefModeR with ArrayMode, and finally a
                // Reference caller is lowered to Value.
                relInfo.RefMode = refMode;
                if (relInfo.NeedArrayWrapper)
                {
                    refMode = RefMode.Array;
                }
                else if (tokenId != 0xff)
                {
                    refMode = (RefMode) (tokenId & 0x60);
                }
                else if (relInfo.InRefModeR && relInfo.ArrayMode)
                {
                    refMode = RefMode.Array;
                }
                else if (refMode == RefMode.Reference)
                {
                    refMode = RefMode.Value;
                }
                base.SpacesToBinary(buffer);
                // Is2003 token: class, count 3 (one more than the two arguments, like the Length +
                // 1 the other name-called tokens here write), then 0xff, 0. The other form is the
                // class byte followed by two fixed bytes.
                if (relInfo.Is2003)
                {
                    buffer.Buffer[buffer.DataSize++] = (byte) (2 | (int) refMode);
                    buffer.Buffer[buffer.DataSize++] = 3;
                    buffer.Buffer[buffer.DataSize++] = 0xff;
                    buffer.Buffer[buffer.DataSize++] = 0;
                }
                else
                {
                    buffer.Buffer[buffer.DataSize++] = (byte) (1 | (int) refMode);
                    buffer.Buffer[buffer.DataSize++] = 0xe0;
                    buffer.Buffer[buffer.DataSize++] = 1;
                }
                return this;
            }
        }

        /// <summary>
        /// IF is written as the condition, a four-byte entry with a reserved offset, the true
        /// value, another entry, the optional false value, a closing entry and a variable-count
        /// token.
        /// </summary>
        private sealed class FormulaTreeNodeIfFunction : FormulaTreeNodeFunction
        {
            internal FormulaTreeNodeIfFunction(IFormulaTreeNode[] ps) : base(ps)
            {
            }

            internal override Function Function
            {
                get
                {
                    return Function.GetFunction(FunctionIndex.IF);
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append("IF");
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Reference;
                }
            }

            /// <summary>
            /// With fewer than two arguments the call is replaced by the
            /// FormulaNodeError.NAInstance error node, carrying the open spacing when set, and that
            /// node's result is returned in its place. Otherwise three arguments add 16 bytes and
            /// two add 12, matching the entries and token ToBinary writes.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._params.Length < 2)
                {
                    int openAttrSpaceValue = base.OpenAttrSpaceValue;
                    if (openAttrSpaceValue != 0)
                    {
                        return new FormulaTreeNodeErrorWithSpaces(FormulaNodeError.NAInstance.Sequence, openAttrSpaceValue).ToSize(cs, relInfo, buffer);
                    }
                    return FormulaNodeError.NAInstance.ToSize(cs, relInfo, buffer);
                }
                IFormulaTreeNode node = this._params[0].ToSize(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[0] = node;
                node = this._params[1].ToSize(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[1] = node;
                if (this._params.Length > 2)
                {
                    node = this._params[2].ToSize(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[2] = node;
                    buffer.DataSize += 0x10;
                }
                else
                {
                    buffer.DataSize += 12;
                }
                base.SpacesToSize(buffer);
                return this;
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                // Same replacement as in ToSize, so both passes see the same node.
                if (this._params.Length < 2)
                {
                    int openAttrSpaceValue = base.OpenAttrSpaceValue;
                    if (openAttrSpaceValue != 0)
                    {
                        return new FormulaTreeNodeErrorWithSpaces(FormulaNodeError.NAInstance.Sequence, openAttrSpaceValue).ToBinary(cs, relInfo, buffer);
                    }
                    return FormulaNodeError.NAInstance.ToBinary(cs, relInfo, buffer);
                }
                byte tokenId = relInfo.TokenId;
                relInfo.TokenId = 0xff;
                RefMode refMode = relInfo.RefMode;
                if (refMode != RefMode.Array)
                {
                    relInfo.RefMode = RefMode.Value;
                }
                // The condition is written in Value mode and the branches in Reference mode,
                // unless the caller is in Array mode.
                IFormulaTreeNode node = this._params[0].ToBinary(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[0] = node;
                if (this._params.Length > 1)
                {
                    // Reserves the offset after the condition. It is patched once the true branch
                    // and the next entry's first two bytes are written, with the distance from the
                    // slot to that point.
                    buffer.Buffer[buffer.DataSize++] = 0x19;
                    buffer.Buffer[buffer.DataSize++] = 2;
                    int index = buffer.DataSize;
                    buffer.DataSize += 2;
                    if (refMode != RefMode.Array)
                    {
                        relInfo.RefMode = RefMode.Reference;
                    }
                    node = this._params[1].ToBinary(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[1] = node;
                    // With a false branch, the true branch's trailing entry gets its own reserved
                    // slot. After the false branch, that slot is patched with its distance to the
                    // closing 3, 0 bytes plus 3.
                    if (this._params.Length > 2)
                    {
                        buffer.Buffer[buffer.DataSize++] = 0x19;
                        buffer.Buffer[buffer.DataSize++] = 8;
                        PalConvertUtil.ToBytes(buffer.Buffer, index, (short) (buffer.DataSize - index));
                        index = buffer.DataSize;
                        buffer.DataSize += 2;
                        node = this._params[2].ToBinary(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[2] = node;
                        if (this._attrSpaceValue != 0)
                        {
                            base.SpacesToBinary(buffer);
                        }
                        buffer.Buffer[buffer.DataSize++] = 0x19;
                        buffer.Buffer[buffer.DataSize++] = 8;
                        PalConvertUtil.ToBytes(buffer.Buffer, index, (short) ((buffer.DataSize - index) + 3));
                    }
                    else
                    {
                        if (this._attrSpaceValue != 0)
                        {
                            base.SpacesToBinary(buffer);
                        }
                        buffer.Buffer[buffer.DataSize++] = 0x19;
                        buffer.Buffer[buffer.DataSize++] = 8;
                        PalConvertUtil.ToBytes(buffer.Buffer, index, (short) (buffer.DataSize - index));
                    }
                    // The closing entry ends with the offset 3, 0 in both the two- and
                    // three-argument forms.
                    buffer.Buffer[buffer.DataSize++] = 3;
                    buffer.Buffer[buffer.DataSize++] = 0;
                    relInfo.RefMode = refMode;
                    if (tokenId != 0xff)
                    {
                        refMode = (RefMode) (tokenId & 0x60);
                    }
                    else if (relInfo.InRefModeR && (relInfo.ArrayMode && (refMode == RefMode.Value)))
                    {
                        refMode = RefMode.Array;
                    }
                }
                // NeedArrayWrapper forces the Array class even over a forced TokenId.
                if (relInfo.NeedArrayWrapper)
                {
                    refMode = RefMode.Array;
                }
                // Token: class, argument count and two fixed bytes.
                buffer.Buffer[buffer.DataSize++] = (byte) (2 | (int) refMode);
                buffer.Buffer[buffer.DataSize++] = (byte) this._params.Length;
                buffer.Buffer[buffer.DataSize++] = 1;
                buffer.Buffer[buffer.DataSize++] = 0;
                return this;
            }
        }

        /// <summary>
        /// INDEX picks the first argument's mode from what that argument returns.
        /// </summary>
        private sealed class FormulaTreeNodeIndexFunction : FormulaTreeNodeFunction
        {
            internal FormulaTreeNodeIndexFunction(IFormulaTreeNode[] ps) : base(ps)
            {
            }

            internal override Function Function
            {
                get
                {
                    return Function.GetFunction(FunctionIndex.INDEX);
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append("INDEX");
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Reference;
                }
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                for (int i = 0; i < this._params.Length; i++)
                {
                    IFormulaTreeNode node = this._params[i].ToSize(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[i] = node;
                }
                base.SpacesToSize(buffer);
                buffer.DataSize += 4;
                return this;
            }

            /// <summary>
            /// Outside Array mode, the first argument is parsed to see its RetMode. A reference
            /// result is written in Reference mode with InRefModeR on; anything else is written in
            /// Array mode with it off. Later arguments are written as Value. The class byte is the
            /// forced TokenId class, 0x62 for a Value caller inside an InRefModeR context with
            /// ArrayMode, or 2 with the caller's mode.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                byte tokenId = relInfo.TokenId;
                relInfo.TokenId = 0xff;
                if (relInfo.RefMode != RefMode.Array)
                {
                    RefMode refMode = relInfo.RefMode;
                    IFormulaTreeNode node = this._params[0].Parse(cs, relInfo);
                    if (node == null)
                    {
                        return null;
                    }
                    bool inRefModeR = relInfo.InRefModeR;
                    if (node.RetMode == RefMode.Reference)
                    {
                        relInfo.RefMode = RefMode.Reference;
                        relInfo.InRefModeR = true;
                    }
                    else
                    {
                        relInfo.RefMode = RefMode.Array;
                        relInfo.InRefModeR = false;
                    }
                    node = node.ToBinary(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[0] = node;
                    relInfo.InRefModeR = inRefModeR;
                    relInfo.RefMode = RefMode.Value;
                    for (int i = 1; i < this._params.Length; i++)
                    {
                        node = this._params[i].ToBinary(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[i] = node;
                    }
                    relInfo.RefMode = refMode;
                    base.SpacesToBinary(buffer);
                    if (tokenId != 0xff)
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) (tokenId & 0x60 | 2);
                    }
                    else if ((inRefModeR && relInfo.ArrayMode) && (refMode == RefMode.Value))
                    {
                        buffer.Buffer[buffer.DataSize++] = 0x62;
                    }
                    else
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) (2 | (int) refMode);
                    }
                }
                else
                {
                    // In Array mode all arguments keep the current state, and the class byte is
                    // 0x62 unless TokenId forces another.
                    for (int j = 0; j < this._params.Length; j++)
                    {
                        IFormulaTreeNode node4 = this._params[j].ToBinary(cs, relInfo, buffer);
                        if (node4 == null)
                        {
                            return null;
                        }
                        this._params[j] = node4;
                    }
                    base.SpacesToBinary(buffer);
                    if (tokenId != 0xff)
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) (tokenId & 0x60 | 2);
                    }
                    else
                    {
                        buffer.Buffer[buffer.DataSize++] = 0x62;
                    }
                }
                // The argument count and two fixed bytes close the token, matching the 4 bytes
                // ToSize adds.
                buffer.Buffer[buffer.DataSize++] = (byte) this._params.Length;
                buffer.Buffer[buffer.DataSize++] = 0x1d;
                buffer.Buffer[buffer.DataSize++] = 0;
                return this;
            }
        }

        /// <summary>
        /// LAMBDA: parameter names then body, called through an "_xlfn.LAMBDA" name.
        /// </summary>
        private sealed class FormulaTreeNodeLambdaFunction : FormulaTreeNodeParsedFunctionWithName
        {
            private bool mRefactorParams;

            internal FormulaTreeNodeLambdaFunction(IFormulaTreeNode[] ps) : base(Function.GetFunction(FunctionIndex.LAMBDA), ps, ReferenceParser.CreateFunctionName("_xlfn.LAMBDA"))
            {
                // Renaming is needed only when at least one parameter name precedes the body. The
                // flag is cleared before the first renaming, so it runs once across ToSize and
                // ToBinary.
                this.mRefactorParams = ps.Length > 1;
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this.mRefactorParams)
                {
                    this.mRefactorParams = false;
                    // Renaming is skipped while loading. Otherwise slots 0 to Length−2 are names
                    // with step 1, and the last slot is the body.
                    if ((relInfo.ProcessType != CellsProcessType.Loading) && !this.RefactorXlpmParams(cs, relInfo, 0, _params.Length - 1, 1, _params.Length - 1))
                    {
                        return null;
                    }
                }
                return base.ToSize(cs, relInfo, buffer);
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this.mRefactorParams)
                {
                    this.mRefactorParams = false;
                    if ((relInfo.ProcessType != CellsProcessType.Loading) && !this.RefactorXlpmParams(cs, relInfo, 0, _params.Length - 1, 1, _params.Length - 1))
                    {
                        return null;
                    }
                }
                // A fresh name node is written ahead of the arguments.
                ReferenceParser.CreateFunctionName("_xlfn.LAMBDA").ToBinary(cs, relInfo, buffer);
                byte tokenId = relInfo.TokenId;
                relInfo.TokenId = 0xff;
                RefMode refMode = relInfo.RefMode;
                // Names are written in Reference mode, then the body in Array mode.
                if (this._params.Length > 1)
                {
                    relInfo.RefMode = RefMode.Reference;
                    for (int i = 0; i < this._params.Length - 1; i++)
                    {
                        IFormulaTreeNode node = this._params[i].ToBinary(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[i] = node;
                    }
                }
                relInfo.RefMode = RefMode.Array;
                IFormulaTreeNode node2 = this._params[this._params.Length - 1].ToBinary(cs, relInfo, buffer);
                if (node2 == null)
                {
                    return null;
                }
                this._params[this._params.Length - 1] = node2;
                relInfo.RefMode = refMode;
                // The caller's mode and TokenId are restored before the class byte, so a forced
                // class comes from the caller. Otherwise the class is 0x62 in Array mode and 0x42
                // in any other mode, followed by Length + 1, 0xff, 0.
                relInfo.TokenId = tokenId;
                base.SpacesToBinary(buffer);
                if (relInfo.TokenId != 0xff)
                {
                    buffer.Buffer[buffer.DataSize++] = (byte) (relInfo.TokenId & 0x60 | 2);
                }
                else
                {
                    buffer.Buffer[buffer.DataSize++] = (relInfo.RefMode == RefMode.Array) ? ((byte) 0x62) : ((byte) 0x42);
                }
                buffer.Buffer[buffer.DataSize++] = (byte) (this._params.Length + 1);
                buffer.Buffer[buffer.DataSize++] = 0xff;
                buffer.Buffer[buffer.DataSize++] = 0;
                return this;
            }
        }

        /// <summary>
        /// LET: name/value pairs followed by the calculation, called through an "_xlfn.LET" name
        /// and encoded by the base class once renaming is done.
        /// </summary>
        private sealed class FormulaTreeNodeLetFunction : FormulaTreeNodeParsedFunctionWithName
        {
            /// <summary>
            /// Starts true so the first ToSize or ToBinary performs the renaming.
            /// </summary>
            private bool mRefactorParams = true;

            internal FormulaTreeNodeLetFunction(IFormulaTreeNode[] ps) : base(Function.GetFunction(FunctionIndex.LET), ps, ReferenceParser.CreateFunctionName("_xlfn.LET"))
            {
            }

            internal override Function Function
            {
                get
                {
                    return Function.GetFunction(FunctionIndex.LET);
                }
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Reference;
                }
            }

            /// <summary>
            /// Clears the flag first, so the work, or a failure, happens once. Each value after the
            /// first pair is visited with the names before it; then RefactorXlpmParams checks the
            /// names at even slots and renames the final calculation and the names. For
            /// LET(a,1,b,a+1,a*b), slot 3 (a+1) is visited with name slots 0 and 2, so its a
            /// becomes "_xlpm.a". Slot 4 (a*b) then becomes "_xlpm.a*_xlpm.b", and slots 0 and 2
            /// are prefixed.
            /// </summary>
            private bool RefactorParams(char[] cs, FormulaParseRelInfo relInfo)
            {
                this.mRefactorParams = false;
                if (relInfo.ProcessType == CellsProcessType.Loading)
                {
                    return true;
                }
                StringBuilder sb = new StringBuilder(0x40);
                if (this._params.Length > 3)
                {
                    for (int i = 3; i < this._params.Length; i += 2)
                    {
                        this._params[i] = this._params[i].Process(new FormulaTreeNodeFunction.PrefixFormulaTreeNodeVisitor(cs, relInfo, this._params, 0, i, 2, sb));
                    }
                }
                if (!this.RefactorXlpmParams(cs, relInfo, 0, this._params.Length - 1, 2, this._params.Length - 1))
                {
                    return false;
                }
                return true;
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this.mRefactorParams && (!this.RefactorParams(cs, relInfo)))
                {
                    return null;
                }
                return base.ToSize(cs, relInfo, buffer);
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this.mRefactorParams && (!this.RefactorParams(cs, relInfo)))
                {
                    return null;
                }
                return base.ToBinary(cs, relInfo, buffer);
            }
        }

        /// <summary>
        /// LOOKUP: the lookup value is written in Value mode, and the later arguments take their
        /// mode from what they return.
        /// </summary>
        private sealed class FormulaTreeNodeLookupFunction : FormulaTreeNodeFunction
        {
            internal FormulaTreeNodeLookupFunction(IFormulaTreeNode[] ps) : base(ps)
            {
            }

            internal override Function Function
            {
                get
                {
                    return Function.GetFunction(FunctionIndex.LOOKUP);
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append("LOOKUP");
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Reference;
                }
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                for (int i = 0; i < this._params.Length; i++)
                {
                    IFormulaTreeNode node = this._params[i].ToSize(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[i] = node;
                }
                base.SpacesToSize(buffer);
                buffer.DataSize += 4;
                return this;
            }

            /// <summary>
            /// Outside Array mode, params[0] is written as Value. InRefModeR is then set, and each
            /// later argument is parsed first: a reference result is written in Reference mode,
            /// anything else in Array mode with InRefModeR off.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (relInfo.RefMode != RefMode.Array)
                {
                    byte tokenId = relInfo.TokenId;
                    relInfo.TokenId = 0xff;
                    RefMode refMode = relInfo.RefMode;
                    relInfo.RefMode = RefMode.Value;
                    IFormulaTreeNode node = this._params[0].ToBinary(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[0] = node;
                    bool inRefModeR = relInfo.InRefModeR;
                    relInfo.InRefModeR = true;
                    node = this._params[1].Parse(cs, relInfo);
                    if (node == null)
                    {
                        return null;
                    }
                    if (node.RetMode == RefMode.Reference)
                    {
                        relInfo.RefMode = RefMode.Reference;
                    }
                    else
                    {
                        relInfo.RefMode = RefMode.Array;
                        relInfo.InRefModeR = false;
                    }
                    node = node.ToBinary(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[1] = node;
                    if (this._params.Length > 2)
                    {
                        node = this._params[2].Parse(cs, relInfo);
                        if (node == null)
                        {
                            return null;
                        }
                        if (node.RetMode == RefMode.Reference)
                        {
                            relInfo.RefMode = RefMode.Reference;
                            relInfo.InRefModeR = true;
                        }
                        else
                        {
                            relInfo.RefMode = RefMode.Array;
                            relInfo.InRefModeR = false;
                        }
                        node = node.ToBinary(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[2] = node;
                    }
                    relInfo.RefMode = refMode;
                    relInfo.InRefModeR = inRefModeR;
                    base.SpacesToBinary(buffer);
                    // Class byte: the forced TokenId class, 0x62 for a Value caller inside an
                    // InRefModeR context with ArrayMode, and 0x42 otherwise.
                    if (tokenId != 0xff)
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) (tokenId & 0x60 | 2);
                    }
                    else if (inRefModeR && (relInfo.ArrayMode && (refMode == RefMode.Value)))
                    {
                        buffer.Buffer[buffer.DataSize++] = 0x62;
                    }
                    else
                    {
                        buffer.Buffer[buffer.DataSize++] = 0x42;
                    }
                }
                else
                {
                    // In Array mode the arguments keep the current state, and the class byte is
                    // 0x62.
                    IFormulaTreeNode node2 = this._params[0].ToBinary(cs, relInfo, buffer);
                    if (node2 == null)
                    {
                        return null;
                    }
                    this._params[0] = node2;
                    node2 = this._params[1].ToBinary(cs, relInfo, buffer);
                    if (node2 == null)
                    {
                        return null;
                    }
                    this._params[1] = node2;
                    if (this._params.Length > 2)
                    {
                        node2 = this._params[2].ToBinary(cs, relInfo, buffer);
                        if (node2 == null)
                        {
                            return null;
                        }
                        this._params[2] = node2;
                    }
                    base.SpacesToBinary(buffer);
                    buffer.Buffer[buffer.DataSize++] = 0x62;
                }
                // Count and two fixed bytes, matching the 4 bytes ToSize adds.
                buffer.Buffer[buffer.DataSize++] = (byte) this._params.Length;
                buffer.Buffer[buffer.DataSize++] = 0x1c;
                buffer.Buffer[buffer.DataSize++] = 0;
                return this;
            }
        }

        /// <summary>
        /// Call through a name node: a user-defined function, an add-in, a defined name, a
        /// reference or FormulaNodeError.RefInstance. The name is encoded before the arguments, and
        /// the token count is one more than the arguments.
        /// </summary>
        private sealed class FormulaTreeNodeNameFunction : FormulaTreeNodeFunction
        {
            /// <summary>
            /// The node the call goes through; replaced by what its own ToSize or ToBinary returns.
            /// </summary>
            private IFormulaTreeNode _name;

            internal FormulaTreeNodeNameFunction(IFormulaTreeNode name, IFormulaTreeNode[] ps) : base(ps)
            {
                this._name = name;
            }

            internal override Function Function
            {
                get
                {
                    return null;
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                this._name.ToString(sb);
            }

            protected override void AppendFunctionName(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
            {
                this._name.ToString(cs, relInfo, res);
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Reference;
                }
            }

            public override bool IsBinary
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Name bytes, 4 token bytes, then the arguments and spacing.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                this._name = this._name.ToSize(cs, relInfo, buffer);
                if (this._name == null)
                {
                    return null;
                }
                buffer.DataSize += 4;
                if (this._params.Length != 0)
                {
                    for (int i = 0; i < this._params.Length; i++)
                    {
                        IFormulaTreeNode node = this._params[i].ToSize(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[i] = node;
                    }
                }
                base.SpacesToSize(buffer);
                return this;
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                byte tokenId = relInfo.TokenId;
                relInfo.TokenId = 0xff;
                RefMode refMode = relInfo.RefMode;
                if (refMode != RefMode.Array)
                {
                    relInfo.RefMode = RefMode.Reference;
                }
                this._name = this._name.ToBinary(cs, relInfo, buffer);
                if (this._name == null)
                {
                    return null;
                }
                // When the caller is not in Array mode and the custom function definition lists
                // array-mode parameter indices for this name, looked up by its trimmed text, those
                // arguments are written in Array mode and the rest in Reference mode. For indices
                // {1} with three arguments, 0 and 2 go as Reference and 1 as Array. Otherwise
                // every argument uses the current mode.
                if (this._params.Length != 0)
                {
                    bool flag = true;
                    if ((refMode != RefMode.Array) && (relInfo.CustomFunctionDefinition != null))
                    {
                        StringBuilder res = new StringBuilder();
                        this._name.ToString(cs, relInfo, res);
                        int[] arrayModeParameters = relInfo.CustomFunctionDefinition.GetArrayModeParameters(res.ToString().Trim());
                        if ((arrayModeParameters != null) && (arrayModeParameters.Length != 0))
                        {
                            BoolArray array = BoolArray.CreateBoolArray(this._params.Length);
                            foreach (int num2 in arrayModeParameters)
                            {
                                array[num2] = true;
                            }
                            for (int i = 0; i < this._params.Length; i++)
                            {
                                relInfo.RefMode = array[i] ? RefMode.Array : RefMode.Reference;
                                IFormulaTreeNode node = this._params[i].ToBinary(cs, relInfo, buffer);
                                if (node == null)
                                {
                                    return null;
                                }
                                this._params[i] = node;
                            }
                            flag = false;
                        }
                    }
                    if (flag)
                    {
                        for (int j = 0; j < this._params.Length; j++)
                        {
                            IFormulaTreeNode node2 = this._params[j].ToBinary(cs, relInfo, buffer);
                            if (node2 == null)
                            {
                                return null;
                            }
                            this._params[j] = node2;
                        }
                    }
                }
                // After the caller's mode is restored, the class byte is the forced class, or
                // 0x62, 0x22 or 0x42 for Array, Reference or any other mode.
                relInfo.RefMode = refMode;
                base.SpacesToBinary(buffer);
                if (tokenId != 0xff)
                {
                    buffer.Buffer[buffer.DataSize++] = (byte) (tokenId & 0x60 | 2);
                }
                else
                {
                    buffer.Buffer[buffer.DataSize++] = (relInfo.RefMode == RefMode.Array) ? ((byte) 0x62) : ((relInfo.RefMode == RefMode.Reference) ? ((byte) 0x22) : ((byte) 0x42));
                }
                buffer.Buffer[buffer.DataSize++] = (byte) (this._params.Length + 1);
                buffer.Buffer[buffer.DataSize++] = 0xff;
                buffer.Buffer[buffer.DataSize++] = 0;
                return this;
            }
        }

        /// <summary>
        /// Generic built-in call encoded by function index. FixedParam functions get a three-byte
        /// token without a count byte; the others get four bytes, including a count byte.
        /// </summary>
        private class FormulaTreeNodeParsedFunction : FormulaTreeNodeFunction
        {
            private readonly Function _function;

            internal FormulaTreeNodeParsedFunction(Function function, IFormulaTreeNode[] ps) : base(ps)
            {
                this._function = function;
            }

            internal override Function Function
            {
                get
                {
                    return this._function;
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append(this._function.Name);
            }

            public override RefMode RetMode
            {
                get
                {
                    // RetMode comes from the descriptor's declared return mode.
                    return this._function.ParamProperties.ReturnRefMode;
                }
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._params.Length != 0)
                {
                    for (int i = 0; i < this._params.Length; i++)
                    {
                        IFormulaTreeNode node = this._params[i].ToSize(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[i] = node;
                    }
                }
                if (this._function.ParamProperties.FixedParam)
                {
                    base.SpacesToSize(buffer);
                    buffer.DataSize += 3;
                }
                else
                {
                    base.SpacesToSize(buffer);
                    buffer.DataSize += 4;
                }
                return this;
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (!this.BodyToBinary(cs, relInfo, buffer, false))
                {
                    return null;
                }
                return this;
            }

            /// <summary>
            /// Writes the arguments and then the token; the name-called subclass shares it through
            /// useName. Returns false when any argument fails.
            /// </summary>
            protected bool BodyToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer, bool useName)
            {
                if (this._params.Length != 0)
                {
                    byte tokenId = relInfo.TokenId;
                    relInfo.TokenId = 0xff;
                    IFunctionParams paramProperties = this._function.ParamProperties;
                    // In Array mode, arguments whose wrapper mode is Reference are written in
                    // Reference mode and the state is put back to Array; the others stay in Array
                    // mode.
                    if (relInfo.RefMode == RefMode.Array)
                    {
                        for (int k = 0; k < this._params.Length; k++)
                        {
                            IFormulaTreeNode node2;
                            if (paramProperties.GetParamWrapperMode(k) == RefMode.Reference)
                            {
                                relInfo.RefMode = RefMode.Reference;
                                node2 = this._params[k].ToBinary(cs, relInfo, buffer);
                                relInfo.RefMode = RefMode.Array;
                            }
                            else
                            {
                                node2 = this._params[k].ToBinary(cs, relInfo, buffer);
                            }
                            if (node2 == null)
                            {
                                return false;
                            }
                            this._params[k] = node2;
                        }
                    }
                    else
                    {
                        // Otherwise each argument takes its declared RefMode. With
                        // CheckArrayWrapper, NeedArrayWrapper is set for an argument declared
                        // non-Array whose wrapper mode is Array. InRefModeR is cleared for an
                        // Array argument inside an InRefModeR context and set for a Reference
                        // argument outside one, and it is reset after each argument. The caller's
                        // mode and wrapper flag are restored after the loop.
                        RefMode refMode = relInfo.RefMode;
                        bool inRefModeR = relInfo.InRefModeR;
                        bool needArrayWrapper = relInfo.NeedArrayWrapper;
                        for (int i = 0; i < this._params.Length; i++)
                        {
                            relInfo.RefMode = paramProperties.GetParamRefMode(i);
                            if (relInfo.CheckArrayWrapper)
                            {
                                relInfo.NeedArrayWrapper = (relInfo.RefMode != RefMode.Array) && (paramProperties.GetParamWrapperMode(i) == RefMode.Array);
                            }
                            if (inRefModeR)
                            {
                                if (relInfo.RefMode == RefMode.Array)
                                {
                                    relInfo.InRefModeR = false;
                                }
                            }
                            else if (relInfo.RefMode == RefMode.Reference)
                            {
                                relInfo.InRefModeR = true;
                            }
                            IFormulaTreeNode node = this._params[i].ToBinary(cs, relInfo, buffer);
                            if (node == null)
                            {
                                return false;
                            }
                            this._params[i] = node;
                            relInfo.InRefModeR = inRefModeR;
                        }
                        relInfo.RefMode = refMode;
                        relInfo.NeedArrayWrapper = needArrayWrapper;
                    }
                    relInfo.TokenId = tokenId;
                }
                base.SpacesToBinary(buffer);
                // Named form: class byte, then Length + 1, 0xff, 0. The class is the forced one;
                // 0x62 in Array mode or when a wrapper is needed around a Value-returning
                // function; otherwise 2 with the current mode.
                if (useName)
                {
                    if (relInfo.TokenId != 0xff)
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) ((relInfo.TokenId & 0x60) | 2);
                    }
                    else if ((relInfo.RefMode == RefMode.Array) || (relInfo.NeedArrayWrapper && (this._function.ParamProperties.ReturnRefMode == RefMode.Value)))
                    {
                        buffer.Buffer[buffer.DataSize++] = 0x62;
                    }
                    else
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) ((int) relInfo.RefMode | 2);
                    }
                    buffer.Buffer[buffer.DataSize++] = (byte) (this._params.Length + 1);
                    buffer.Buffer[buffer.DataSize++] = 0xff;
                    buffer.Buffer[buffer.DataSize++] = 0;
                }
                else
                {
                    // Index form class: the forced one if set. For a Reference caller it is the
                    // function's return mode, raised to Array for a Value return inside InRefModeR
                    // with ArrayMode. For a Value caller it is Value outside InRefModeR, and
                    // inside it Array when ArrayMode is on or the function returns Array. Any
                    // other caller mode is kept.
                    RefMode parameterModeFromReferenceModeValue;
                    if (relInfo.TokenId != 0xff)
                    {
                        parameterModeFromReferenceModeValue = (RefMode) (relInfo.TokenId & 0x60);
                    }
                    else if (relInfo.RefMode == RefMode.Reference)
                    {
                        parameterModeFromReferenceModeValue = this._function.ParamProperties.ReturnRefMode;
                        if (relInfo.InRefModeR && (relInfo.ArrayMode && (parameterModeFromReferenceModeValue == RefMode.Value)))
                        {
                            parameterModeFromReferenceModeValue = RefMode.Array;
                        }
                    }
                    else if (relInfo.RefMode == RefMode.Value)
                    {
                        if (!relInfo.InRefModeR)
                        {
                            parameterModeFromReferenceModeValue = relInfo.RefMode;
                        }
                        else if (relInfo.ArrayMode || (this._function.ParamProperties.ReturnRefMode == RefMode.Array))
                        {
                            parameterModeFromReferenceModeValue = RefMode.Array;
                        }
                        else
                        {
                            parameterModeFromReferenceModeValue = RefMode.Value;
                        }
                    }
                    else
                    {
                        parameterModeFromReferenceModeValue = relInfo.RefMode;
                    }
                    // A needed wrapper around a Value-returning function turns any non-Array class
                    // into Array.
                    if ((parameterModeFromReferenceModeValue != RefMode.Array) && (relInfo.NeedArrayWrapper && (this._function.ParamProperties.ReturnRefMode == RefMode.Value)))
                    {
                        parameterModeFromReferenceModeValue = RefMode.Array;
                    }
                    if (this._function.ParamProperties.FixedParam)
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) (1 | (int) parameterModeFromReferenceModeValue);
                    }
                    else
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) (2 | (int) parameterModeFromReferenceModeValue);
                        buffer.Buffer[buffer.DataSize++] = (byte) this._params.Length;
                    }
                    // The index is written low byte first, so index 0x123 gives 0x23 then 0x01.
                    int index = (int) this._function.Index;
                    buffer.Buffer[buffer.DataSize++] = (byte) (index & 0xff);
                    buffer.Buffer[buffer.DataSize++] = (byte) (index >> 8);
                }
                return true;
            }
        }

        /// <summary>
        /// Built-in function called through a prefixed or add-in name. The name node is written
        /// first, followed by the arguments and a named-form token from BodyToBinary.
        /// </summary>
        private class FormulaTreeNodeParsedFunctionWithName : FormulaTreeNodeParsedFunction
        {
            /// <summary>
            /// Name node written before the arguments; replaced by what its own ToSize or ToBinary
            /// returns.
            /// </summary>
            private IFormulaTreeNode _funcName;

            internal FormulaTreeNodeParsedFunctionWithName(Function function, IFormulaTreeNode[] ps, IFormulaTreeNode funcName) : base(function, ps)
            {
                this._funcName = funcName;
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._params.Length != 0)
                {
                    for (int i = 0; i < this._params.Length; i++)
                    {
                        IFormulaTreeNode node = this._params[i].ToSize(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[i] = node;
                    }
                }
                // The name is sized after the arguments although ToBinary writes it before them;
                // the order does not change the total added to DataSize.
                this._funcName = this._funcName.ToSize(cs, relInfo, buffer);
                if (this._funcName == null)
                {
                    return null;
                }
                buffer.DataSize += 4;
                base.SpacesToSize(buffer);
                return this;
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                this._funcName = this._funcName.ToBinary(cs, relInfo, buffer);
                if (this._funcName == null)
                {
                    return null;
                }
                if (!base.BodyToBinary(cs, relInfo, buffer, true))
                {
                    return null;
                }
                return this;
            }
        }

        /// <summary>
        /// Placeholder built while reading formula text. It holds the name until AttachChild
        /// supplies the arguments, then resolves itself in Parse. ToSize and ToBinary return the
        /// resolved node's result, and the parents in this file store that result in place of the
        /// raw node.
        /// </summary>
        private sealed class FormulaTreeNodeRawFunction : FormulaTreeNodeFunction
        {
            /// <summary>
            /// The function name as read: a literal, an error node or another expression.
            /// </summary>
            private IFormulaTreeNode _funcName;

            public FormulaTreeNodeRawFunction(IFormulaTreeNode funcName)
            {
                this._funcName = funcName;
            }

            internal override Function Function
            {
                get
                {
                    return null;
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                this._funcName.ToString(sb);
            }

            protected override void AppendFunctionName(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
            {
                this._funcName.ToString(cs, relInfo, res);
            }

            /// <summary>
            /// Closed once AttachChild has set _params, even to an empty array.
            /// </summary>
            public override bool IsClosed
            {
                get
                {
                    return (this._params != null);
                }
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Reference;
                }
            }

            /// <summary>
            /// A null child means empty parentheses. An operator node with TokenId 0x10 holds a
            /// list that FormulaTreeNodeArray.ListToArray flattens into separate arguments, and any
            /// other child is the single argument.
            /// </summary>
            public override bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
            {
                if (child == null)
                {
                    this._params = new IFormulaTreeNode[0];
                }
                else if (child.TokenId == 0x10)
                {
                    this._params = FormulaTreeNodeArray.ListToArray((FormulaTreeNodeOperatorTwo) child);
                }
                else
                {
                    this._params = new IFormulaTreeNode[] { child };
                }
                return true;
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                IFormulaTreeNode node = this.Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }
                return node.ToSize(cs, relInfo, buffer);
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                IFormulaTreeNode node = this.Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }
                return node.ToBinary(cs, relInfo, buffer);
            }

            /// <summary>
            /// Resolves the name. A literal name goes on to the function lookup below; an error
            /// name is accepted only as FormulaNodeError.RefInstance; any other name must parse to
            /// a Reference-returning node and becomes a call through it. Each node built here
            /// receives the raw node's spacing.
            /// </summary>
            public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
            {
                string res;
                bool flag;
                int token = this._funcName.TokenId;
                if (token == 0xff)
                {
                    res = ((FormulaTreeNodeLiteral) this._funcName).GetContent(cs);
                    // Under IsOD, leading '$' signs are stripped, so "$$SUM" becomes "SUM"; a name
                    // made only of '$' signs is reported.
                    if ((relInfo.IsOD && (res[0] == '$')))
                    {
                        int num2 = 1;
                        while ((num2 < res.Length) && (res[num2] == '$'))
                        {
                            num2++;
                        }
                        if (num2 == res.Length)
                        {
                            StringBuilder builder = new StringBuilder();
                            builder.Append("Invalid function name(");
                            builder.Append(res);
                            builder.Append(')');
                            relInfo.OnFormulaError(builder);
                            return null;
                        }
                        res = res.Substring(num2);
                    }
                }
                else if (token == 0x1c)
                {
                    if (this._funcName == FormulaNodeError.RefInstance)
                    {
                        FormulaTreeNodeFunction function2 = new FormulaTreeNodeNameFunction(this._funcName, this._params);
                        function2._attrSpaceValue = this._attrSpaceValue;
                        return function2;
                    }
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Invalid function name(");
                    sb.Append(((FormulaNodeError) this._funcName).ErrorString);
                    sb.Append(')');
                    relInfo.OnFormulaError(sb);
                    return null;
                }
                else
                {
                    IFormulaTreeNode name = this._funcName.Parse(cs, relInfo);
                    if (name == null)
                    {
                        return null;
                    }
                    if (name.RetMode != RefMode.Reference)
                    {
                        StringBuilder builder3 = new StringBuilder();
                        builder3.Append("Invalid function name(");
                        this._funcName.ToString(cs, relInfo, builder3);
                        builder3.Append(')');
                        relInfo.OnFormulaError(builder3);
                        return null;
                    }
                    FormulaTreeNodeFunction function = new FormulaTreeNodeNameFunction(name, this._params);
                    function._attrSpaceValue = this._attrSpaceValue;
                    return function;
                }
                // Locale-dependent text is first mapped to the standard function name, then any
                // prefix is removed. flag records whether a prefix was there, and the lookup
                // ignores case through ToUpper.
                if (relInfo.LocaleDependent)
                {
                    res = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardFunctionName(res);
                }
                string str2 = Function.RemovePrefix(res);
                flag = str2 != res;
                str2 = str2.ToUpper();
                Function function3 = Function.GetFunction(str2);
                if (function3 == null)
                {
                    // Under IsOD, JIS maps to the DBCS function.
                    if (relInfo.IsOD && str2.Equals("JIS"))
                    {
                        function3 = Function.GetFunction("DBCS");
                    }
                    else
                    {
                        // The name is not a known function, so the literal text may be an address.
                        // The casts here hold because every non-literal branch above has returned.
                        // A ParseAddress result other than 0x30000000000000 makes a call through
                        // that reference, provided IsRC is set or neither of those two bits is
                        // set.
                        long xOffset = ((FormulaTreeNodeLiteral) this._funcName).ParseAddress(cs, relInfo);
                        if ((xOffset != 0x30000000000000L) && (relInfo.IsRC || ((xOffset & 0x30000000000000L) == 0L)))
                        {
                            FormulaTreeNodeFunction function4 = new FormulaTreeNodeNameFunction(ReferenceParser.CreateInstance(xOffset), this._params);
                            function4._attrSpaceValue = this._attrSpaceValue;
                            return function4;
                        }
                        // Outside IsRC, text that ParseRCAddress accepts is reported as an invalid
                        // name instead of being treated as one.
                        if (!relInfo.IsRC && (((FormulaTreeNodeLiteral) this._funcName).ParseRCAddress(cs, relInfo) != 0x30000000000000L))
                        {
                            relInfo.OnFormulaError("Invalid function name: " + ((FormulaTreeNodeLiteral) this._funcName).GetContent(cs));
                            return null;
                        }
                        // The remaining choices, in order: a cached add-in; a new add-in for a
                        // name that had a prefix, cached for later calls; a defined name found by
                        // FindLocal; an error from Name.GetErrorOfNameText; and finally a new name
                        // node.
                        IFormulaTreeNode node = relInfo.CheckAddIn(str2);
                        if (node != null)
                        {
                            FormulaTreeNodeFunction function5 = new FormulaTreeNodeNameFunction(node, this._params);
                            function5._attrSpaceValue = this._attrSpaceValue;
                            return function5;
                        }
                        if (flag)
                        {
                            node = ReferenceParser.CreateAddInName(res, str2);
                            relInfo.CacheAddIn(str2, node);
                            FormulaTreeNodeFunction function7 = new FormulaTreeNodeNameFunction(node, this._params);
                            function7._attrSpaceValue = this._attrSpaceValue;
                            return function7;
                        }
                        int index = relInfo.Worksheets.m_Names.FindLocal(res, -1, false);
                        if (index > -1)
                        {
                            FormulaTreeNodeFunction function6 = new FormulaTreeNodeNameFunction(ReferenceParser.CreateFunctionName(index), this._params);
                            function6._attrSpaceValue = this._attrSpaceValue;
                            return function6;
                        }
                        string errorOfNameText = Name.GetErrorOfNameText(res, relInfo.Worksheets);
                        if (errorOfNameText != null)
                        {
                            relInfo.OnFormulaError(errorOfNameText);
                            return null;
                        }
                        FormulaTreeNodeFunction function8 = new FormulaTreeNodeNameFunction(ReferenceParser.CreateName(res), this._params);
                        function8._attrSpaceValue = this._attrSpaceValue;
                        return function8;
                    }
                }
                IFunctionParams paramProperties = function3.ParamProperties;
                // Fixed-count functions must get exactly MinParam arguments, with two exceptions.
                // ROUND, ROUNDDOWN or ROUNDUP with one argument gets a 0 second argument, so
                // ROUND(A1) becomes ROUND(A1,0). Under IsOD, ISOWEEKNUM with two arguments becomes
                // WEEKNUM.
                if (paramProperties.FixedParam)
                {
                    if (paramProperties.MinParam != this._params.Length)
                    {
                        if ((this._params.Length == 1) && ((function3.Index == FunctionIndex.ROUND) || (function3.Index == FunctionIndex.ROUNDDOWN) || (function3.Index == FunctionIndex.ROUNDUP)))
                        {
                            IFormulaTreeNode[] ps = new IFormulaTreeNode[] { this._params[0], FormulaTreeNodeDouble.CreateInstance(0) };
                            this._params = ps;
                        }
                        else if (relInfo.IsOD && (this._params.Length == 2) && (function3.Index == FunctionIndex.ISOWEEKNUM))
                        {
                            function3 = Function.GetFunction("WEEKNUM");
                        }
                        else
                        {
                            StringBuilder errorString = new StringBuilder();
                            errorString.Append("Invalid parameters for function ");
                            errorString.Append(res);
                            errorString.Append(", expected ");
                            errorString.Append(PalFormatter.IntToStr(paramProperties.MinParam));
                            errorString.Append(" parameters but was ");
                            errorString.Append(PalFormatter.IntToStr(this._params.Length));
                            relInfo.OnFormulaError(errorString);
                            return null;
                        }
                    }
                }
                else
                {
                    // Variable-count functions need at least MinParam arguments and at most
                    // MaxParam, capped at 30 under Is2003. For example, 31 arguments with MaxParam
                    // 255 fail because Math.Min(30, 255) = 30 is below 31.
                    StringBuilder errorString = null;
                    if (paramProperties.MinParam > this._params.Length)
                    {
                        errorString = new StringBuilder();
                        errorString.Append("Function ");
                        errorString.Append(res);
                        errorString.Append(" requires at least ");
                        if (paramProperties.MinParam == 1)
                        {
                            errorString.Append("one parameter");
                        }
                        else
                        {
                            errorString.Append(PalFormatter.IntToStr(paramProperties.MinParam));
                            errorString.Append(" parameters");
                        }
                        relInfo.OnFormulaError(errorString);
                        return null;
                    }
                    if ((relInfo.Is2003 ? Math.Min(30, paramProperties.MaxParam) : paramProperties.MaxParam) < this._params.Length)
                    {
                        errorString = new StringBuilder();
                        errorString.Append("Too many parameters for function ");
                        errorString.Append(res);
                        errorString.Append(": at most ");
                        if (paramProperties.MaxParam == 1)
                        {
                            errorString.Append("one parameter is allowed");
                        }
                        else
                        {
                            errorString.Append(PalFormatter.IntToStr(paramProperties.MaxParam));
                            errorString.Append(" parameters are allowed");
                        }
                        relInfo.OnFormulaError(errorString);
                        return null;
                    }
                }
                // The parsed node takes the raw node's spacing; a null from CreateParsedInstance
                // has already been reported.
                FormulaTreeNodeFunction function9 = FormulaTreeNodeFunction.CreateParsedInstance(function3, this._params, relInfo);
                if (function9 == null)
                {
                    return null;
                }
                function9._attrSpaceValue = this._attrSpaceValue;
                return function9;
            }
        }

        /// <summary>
        /// SINGLE is shown as the '@' prefix and written as a call through an "_xlfn.SINGLE" name.
        /// </summary>
        private sealed class FormulaTreeNodeSingleFunction : FormulaTreeNodeFunction
        {
            internal FormulaTreeNodeSingleFunction(IFormulaTreeNode[] ps) : base(ps)
            {
            }

            internal override Function Function
            {
                get
                {
                    return Function.GetFunction(FunctionIndex.SINGLE);
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append("SINGLE");
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Value;
                }
            }

            /// <summary>
            /// The argument, 9 fixed bytes and the spacing.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                IFormulaTreeNode node = this._params[0].ToSize(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[0] = node;
                buffer.DataSize += 9;
                base.SpacesToSize(buffer);
                return this;
            }

            /// <summary>
            /// The name node comes first, then the argument in Value mode unless the caller is in
            /// Array mode. TokenId is restored before the class byte: the forced class, else 0x62
            /// in Array mode and 0x42 otherwise, followed by Length + 1, 0xff, 0.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                ReferenceParser.CreateFunctionName("_xlfn.SINGLE").ToBinary(cs, relInfo, buffer);
                byte tokenId = relInfo.TokenId;
                relInfo.TokenId = 0xff;
                if (relInfo.RefMode != RefMode.Array)
                {
                    RefMode refMode = relInfo.RefMode;
                    relInfo.RefMode = RefMode.Value;
                    IFormulaTreeNode node = this._params[0].ToBinary(cs, relInfo, buffer);
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[0] = node;
                    relInfo.RefMode = refMode;
                }
                else
                {
                    IFormulaTreeNode node2 = this._params[0].ToBinary(cs, relInfo, buffer);
                    if (node2 == null)
                    {
                        return null;
                    }
                    this._params[0] = node2;
                }
                base.SpacesToBinary(buffer);
                relInfo.TokenId = tokenId;
                if (tokenId != 0xff)
                {
                    buffer.Buffer[buffer.DataSize++] = (byte) (relInfo.TokenId & 0x60 | 2);
                }
                else
                {
                    buffer.Buffer[buffer.DataSize++] = (relInfo.RefMode == RefMode.Array) ? ((byte) 0x62) : ((byte) 0x42);
                }
                buffer.Buffer[buffer.DataSize++] = (byte) (this._params.Length + 1);
                buffer.Buffer[buffer.DataSize++] = 0xff;
                buffer.Buffer[buffer.DataSize++] = 0;
                return this;
            }

            /// <summary>
            /// Text form is the open spacing, '@' and the single argument, with no name or
            /// parentheses.
            /// </summary>
            public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
            {
                int openAttrSpaceValue = base.OpenAttrSpaceValue;
                if (openAttrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToString(openAttrSpaceValue, res);
                }
                res.Append('@');
                this._params[0].ToString(cs, relInfo, res);
            }

            public override void ToString(StringBuilder res)
            {
                int openAttrSpaceValue = base.OpenAttrSpaceValue;
                if (openAttrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToString(openAttrSpaceValue, res);
                }
                res.Append('@');
                this._params[0].ToString(res);
            }
        }

        /// <summary>
        /// SUM has two encodings. Several arguments get a regular token with a count and two fixed
        /// bytes; a single argument gets only a four-byte entry after it and no function token.
        /// Both forms take the four bytes ToSize adds.
        /// </summary>
        private sealed class FormulaTreeNodeSumFunction : FormulaTreeNodeFunction
        {
            internal FormulaTreeNodeSumFunction(IFormulaTreeNode[] ps) : base(ps)
            {
            }

            internal override Function Function
            {
                get
                {
                    return Function.GetFunction(FunctionIndex.SUM);
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append("SUM");
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Value;
                }
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                IFormulaTreeNode node = this._params[0].ToSize(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[0] = node;
                if (this._params.Length > 1)
                {
                    for (int i = 1; i < this._params.Length; i++)
                    {
                        node = this._params[i].ToSize(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[i] = node;
                    }
                }
                base.SpacesToSize(buffer);
                buffer.DataSize += 4;
                return this;
            }

            /// <summary>
            /// InRefModeR is set, and NeedArrayWrapper takes CheckArrayWrapper's value while the
            /// arguments are written; both are restored at the end, along with RefMode.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                RefMode refMode = relInfo.RefMode;
                bool inRefModeR = relInfo.InRefModeR;
                relInfo.InRefModeR = true;
                bool needArrayWrapper = relInfo.NeedArrayWrapper;
                relInfo.NeedArrayWrapper = relInfo.CheckArrayWrapper;
                if (this._params.Length > 1)
                {
                    byte tokenId = relInfo.TokenId;
                    relInfo.TokenId = 0xff;
                    // Several arguments are written in Reference mode unless the caller is in
                    // Array mode. The class is the forced one, 0x62 in Array mode, or 0x42.
                    if (refMode != RefMode.Array)
                    {
                        relInfo.RefMode = RefMode.Reference;
                    }
                    for (int i = 0; i < this._params.Length; i++)
                    {
                        IFormulaTreeNode node = this._params[i].ToBinary(cs, relInfo, buffer);
                        if (node == null)
                        {
                            return null;
                        }
                        this._params[i] = node;
                    }
                    base.SpacesToBinary(buffer);
                    if (tokenId != 0xff)
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) (tokenId & 0x60 | 2);
                    }
                    else
                    {
                        buffer.Buffer[buffer.DataSize++] = (refMode == RefMode.Array) ? ((byte) 0x62) : ((byte) 0x42);
                    }
                    buffer.Buffer[buffer.DataSize++] = (byte) this._params.Length;
                    buffer.Buffer[buffer.DataSize++] = 4;
                    buffer.Buffer[buffer.DataSize++] = 0;
                }
                else
                {
                    // A single argument goes in Array mode when CheckArrayWrapper is set and in
                    // Reference mode otherwise, followed by the fixed entry 0x19, 0x10, 0, 0.
                    if (refMode != RefMode.Array)
                    {
                        relInfo.RefMode = relInfo.CheckArrayWrapper ? RefMode.Array : RefMode.Reference;
                    }
                    IFormulaTreeNode node2 = this._params[0].ToBinary(cs, relInfo, buffer);
                    if (node2 == null)
                    {
                        return null;
                    }
                    this._params[0] = node2;
                    base.SpacesToBinary(buffer);
                    buffer.Buffer[buffer.DataSize++] = 0x19;
                    buffer.Buffer[buffer.DataSize++] = 0x10;
                    buffer.Buffer[buffer.DataSize++] = 0;
                    buffer.Buffer[buffer.DataSize++] = 0;
                }
                relInfo.RefMode = refMode;
                relInfo.InRefModeR = inRefModeR;
                relInfo.NeedArrayWrapper = needArrayWrapper;
                return this;
            }
        }

        /// <summary>
        /// TYPE, written with a fixed three-byte token.
        /// </summary>
        private sealed class FormulaTreeNodeTypeFunction : FormulaTreeNodeFunction
        {
            internal FormulaTreeNodeTypeFunction(IFormulaTreeNode[] ps) : base(ps)
            {
            }

            internal override Function Function
            {
                get
                {
                    return Function.GetFunction(FunctionIndex.TYPE);
                }
            }

            protected override void AppendFunctionName(StringBuilder sb)
            {
                sb.Append("TYPE");
            }

            public override RefMode RetMode
            {
                get
                {
                    return RefMode.Value;
                }
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                IFormulaTreeNode node = this._params[0].ToSize(cs, relInfo, buffer);
                if (node == null)
                {
                    return null;
                }
                this._params[0] = node;
                base.SpacesToSize(buffer);
                buffer.DataSize += 3;
                return this;
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                // Outside Array mode, the argument is parsed first; one whose TokenId is 0x20 is
                // written in Array mode, and others in the current mode. Class: the forced class
                // with 1, 0x61 for a Value caller inside InRefModeR with ArrayMode, else 0x41.
                if (relInfo.RefMode != RefMode.Array)
                {
                    IFormulaTreeNode node = this._params[0].Parse(cs, relInfo);
                    if (node == null)
                    {
                        return null;
                    }
                    byte tokenId = relInfo.TokenId;
                    relInfo.TokenId = 0xff;
                    if (node.TokenId == 0x20)
                    {
                        RefMode refMode = relInfo.RefMode;
                        relInfo.RefMode = RefMode.Array;
                        node = node.ToBinary(cs, relInfo, buffer);
                        relInfo.RefMode = refMode;
                    }
                    else
                    {
                        node = node.ToBinary(cs, relInfo, buffer);
                    }
                    if (node == null)
                    {
                        return null;
                    }
                    this._params[0] = node;
                    base.SpacesToBinary(buffer);
                    if (tokenId != 0xff)
                    {
                        buffer.Buffer[buffer.DataSize++] = (byte) (tokenId & 0x60 | 1);
                    }
                    else if ((relInfo.InRefModeR && (relInfo.ArrayMode && (relInfo.RefMode == RefMode.Value))))
                    {
                        buffer.Buffer[buffer.DataSize++] = 0x61;
                    }
                    else
                    {
                        buffer.Buffer[buffer.DataSize++] = 0x41;
                    }
                }
                else
                {
                    // In Array mode the argument is written as is, and the class byte is 0x61.
                    IFormulaTreeNode node2 = this._params[0].ToBinary(cs, relInfo, buffer);
                    if (node2 == null)
                    {
                        return null;
                    }
                    this._params[0] = node2;
                    base.SpacesToBinary(buffer);
                    buffer.Buffer[buffer.DataSize++] = 0x61;
                }
                // Two fixed bytes finish the three-byte token.
                buffer.Buffer[buffer.DataSize++] = 0x56;
                buffer.Buffer[buffer.DataSize++] = 0;
                return this;
            }
        }

        /// <summary>
        /// Visitor for the LAMBDA and LET renaming. It replaces a literal whose text equals one of
        /// the parameter names at mXlpmStart, mXlpmStart+mXlpmStep, ... below mXlpmEnd.
        /// </summary>
        private sealed class PrefixFormulaTreeNodeVisitor : FormulaTreeNodeHandler
        {
            private readonly char[] mCs;
            private readonly FormulaParseRelInfo mRelInfo;
            private readonly IFormulaTreeNode[] mPs;
            private readonly int mXlpmStart;
            private readonly int mXlpmEnd;
            private readonly int mXlpmStep;
            private readonly StringBuilder mSb;

            internal PrefixFormulaTreeNodeVisitor(char[] cs, FormulaParseRelInfo relInfo, IFormulaTreeNode[] ps, int xlpmStart, int xlpmEnd, int xlpmStep, StringBuilder sb) : base(2)
            {
                this.mCs = cs;
                this.mRelInfo = relInfo;
                this.mPs = ps;
                this.mXlpmStart = xlpmStart;
                this.mXlpmEnd = xlpmEnd;
                this.mXlpmStep = xlpmStep;
                this.mSb = sb;
            }

            /// <summary>
            /// The visited node is treated as a literal, and name slots that are not literals are
            /// skipped. On the first match a new literal made of "_xlpm." plus the node's text is
            /// returned; otherwise the node itself is returned. The shared builder is cleared
            /// before each use.
            /// </summary>
            internal override IFormulaTreeNode Process(IFormulaTreeNode node)
            {
                FormulaTreeNodeLiteral literal = (FormulaTreeNodeLiteral) node;
                for (int i = this.mXlpmStart; i < this.mXlpmEnd; i += this.mXlpmStep)
                {
                    if ((this.mPs[i].TokenId == 0xff) && ((FormulaTreeNodeLiteral) this.mPs[i]).EqualsContent(literal, this.mCs))
                    {
                        StringBuilder res = this.mSb;
                        res.Length = 0;
                        res.Append("_xlpm.");
                        node.ToString(this.mCs, this.mRelInfo, res);
                        return FormulaTreeNodeLiteral.CreateInstance(0, res.ToString());
                    }
                }
                return node;
            }
        }
    }
}
