/*
 * Represents an unparsed word from formula text in one of two forms: a raw span of the shared
 * character array, or an escaped form that keeps its own string, and turns it into a concrete node
 * on demand. CreateInstance picks the form: a start and count give the raw kind, a start and
 * string give the escaped kind. Parse tries, in order, a name inside a DDE or OLE link, a cell
 * address in R1C1 or A1 style, booleans, and finally a defined name or table. ToSize, ToBinary and
 * ToFormulaCalcNode never emit the literal itself; they parse first and delegate, so the caller
 * receives the parsed node in its place. Spacing attributes accumulate in a mutable field and are
 * attached to whatever node Parse produces.
 */
using System;
using System.Text;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{

    internal abstract class FormulaTreeNodeLiteral : AbstractFormulaTreeNode
    {

        /// <summary>
        /// Index of the literal's first character in the formula's character array; both kinds also
        /// use it to look one character back for an opening apostrophe.
        /// </summary>
        internal readonly int mStart;

        /// <summary>
        /// True when the content lives in the shared array and must be read through cs;
        /// EqualsContent relies on this being true only for the raw kind, which it casts to.
        /// </summary>
        public abstract bool NeedSource { get; }

        /// <summary>
        /// 获得原内容的字符个数
        /// </summary>
        /// <returns>原内容的字符个数</returns>
        public abstract int ContentLength { get; }

        /// <summary>
        /// All posInString arguments below count from the literal's first character, not from the
        /// start of cs.
        /// </summary>
        public abstract char CharAt(char[] cs, int posInString);

        public abstract String GetDDE(char[] cs);

        /// <summary>
        /// 以String对象返回原内容
        /// </summary>
        /// <returns>原内容</returns>
        public abstract String GetContent(char[] cs);

        public abstract String GetContent(char[] cs, int posInString);

        public abstract String GetContent(char[] cs, int posInString, int count);

        public abstract void AppendContent(char[] cs, StringBuilder buffer);

        public abstract void AppendContent(char[] cs, int posInString, int count, StringBuilder buffer);

        /// <summary>
        /// Returns the number of bytes the encoding wrote into buffer, starting at posInBuffer.
        /// </summary>
        public abstract int ContentToBytes(char[] cs,Encoding encoding, int posInString, int count, byte[] buffer, int posInBuffer);

        /// <summary>
        /// 检查内容是否是整数(范围必须在10^9以内)；
        /// 同时把整数解释为FormulaTreeNodeDouble对象 如果不是，则返回null
        /// </summary>
        /// <param name="cs">上下文</param>
        /// <returns>整数对象；否则为null</returns>
        public abstract FormulaTreeNodeDouble ParseInt(char[] cs);

        /// <summary>
        /// Both address parsers return 0x30000000000000L for quoted literals, and Parse treats that
        /// value as no address.
        /// </summary>
        public abstract long ParseRCAddress(char[] cs, FormulaParseRelInfo relInfo);

        public abstract long ParseAddress(char[] cs, FormulaParseRelInfo relInfo);

        /// <summary>
        /// eref may be null for a plain literal; when it is a DDE or OLE link, the text is always
        /// kept as a name.
        /// </summary>
        public abstract IFormulaTreeNode Parse(ExternRefPart eref, char[] cs, FormulaParseRelInfo relInfo);

        public abstract Boolean EqualsContent(FormulaTreeNodeLiteral another, char[] cs);

        public abstract Boolean EqualsContent(String content, char[] cs, int posInString);

        public abstract int IndexOf(char c, char[] cs, int posInString);


        /// <summary>
        /// 根据原下标位置产生字面量
        /// </summary>
        /// <param name="start">在上下文中的位置</param>
        /// <param name="count">字符个数</param>
        public static FormulaTreeNodeLiteral CreateInstance(int start, int count)
        {
            // Raw form stores only indices and reads its text from cs at each use, so cs must be
            // the same array the indices were taken from.
            return new FormulaTreeNodeRawLiteral(start, count);
        }


        public static FormulaTreeNodeLiteral CreateInstance(int start, String content)
        {
            // Escaped form keeps its content as its own string, so reads ignore cs; start is still
            // kept for the one-character look-back checks.
            return new FormulaTreeNodeEscapedLiteral(start, content);
        }

        /// <summary>
        /// Spacing attribute gathered around the literal; it is mutable, so CombineAttrSpace and
        /// RemoveAttrSpace change this node in place rather than creating a new one.
        /// </summary>
        internal int _attrSpaceValue = 0;

        protected FormulaTreeNodeLiteral(int startPos)
        {
            mStart = startPos;
        }

        public int StartIndex
        {
            get
            {
                return mStart;
            }
        }

        /// <summary>
        /// The mStart &gt; 0 test keeps the look-back inside the array; a literal at index 0 is
        /// never quoted.
        /// </summary>
        public bool IsQuoted(char[] cs)
        {
            return mStart > 0 && cs[mStart - 1] == '\'';
        }

        /// <summary>
        /// ToBinary never writes this value itself, since it delegates to the parsed node.
        /// </summary>
        public override byte TokenId
        {
            get
            {
                return 0xFF;
            }
        }

        public override RefMode RetMode
        {
            get
            {
                return RefMode.Reference;
            }
        }

        public override int AttrSpaceValue
        {
            get
            {
                return _attrSpaceValue;
            }
        }

        public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
        {
            // Zero adds nothing, so it is skipped; otherwise FormulaAttrSpace.Combine merges the
            // new value with what is already stored.
            if (attrSpaceValue != 0)
            {
                _attrSpaceValue = FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);
            }
            return this;
        }

        public override IFormulaTreeNode RemoveAttrSpace()
        {
            _attrSpaceValue = 0;
            return this;
        }

        public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
        {
            // Plain parse, with no external reference part.
            return Parse(null, cs, relInfo);
        }

        public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            // The literal parses itself afresh on every call; the returned node, not this literal,
            // is what the caller should keep in the tree, as the parenthesis operator does with
            // its child.
            IFormulaTreeNode node = Parse(null, cs, relInfo);
            // Null from Parse propagates, so the whole size pass fails.
            if (node == null)
            {
                return null;
            }
            return node.ToSize(cs, relInfo, buffer);
        }

        public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            IFormulaTreeNode node = Parse(null, cs, relInfo);
            if (node == null)
            {
                return null;
            }
            return node.ToBinary(cs, relInfo, buffer);
        }

        public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
        {
            IFormulaTreeNode node = Parse(null, cs, relInfo);
            if (node == null)
            {
                return null;
            }
            return node.ToFormulaCalcNode(cs, relInfo);
        }

        /// <summary>
        /// Parses cs[start..end) as an optional sign followed only by decimal digits. Callers cap
        /// the length at 10 characters, so the long accumulator cannot overflow before the
        /// int.MaxValue test. Example: "-123" sets negative, skips the sign, accumulates 1, 12, 123
        /// and yields -123; "2147483648" exceeds int.MaxValue and yields null.
        /// </summary>
        protected FormulaTreeNodeDouble ParseInt(char[] cs, int start, int end)
        {
            bool negative;
            if (cs[start] == '-')
            {
                negative = true;
                start++;
            }
            else
            {
                negative = false;
                if (cs[start] == '+')
                {
                    start++;
                }
            }
            long value = 0;
            for (; start < end; start++)
            {
                char c = cs[start];
                // Any non-digit, including a second sign or a decimal point, means the whole text
                // is not an integer.
                if (c < '0' || c > '9')
                {
                    return null;
                }
                value = value * 10 + (c - '0');
            }
            // The magnitude is checked before negating, so negative results also stop at
            // -int.MaxValue.
            if (value > int.MaxValue)
            {
                return null;
            }
            return FormulaTreeNodeDouble.CreateInstance(negative ? -(int)value : (int)value);
        }

        /// <summary>
        /// Literal that stores only a count and reads its characters from cs on demand.
        /// </summary>
        private class FormulaTreeNodeRawLiteral : FormulaTreeNodeLiteral
        {

            private readonly int mCount;


            internal FormulaTreeNodeRawLiteral(int start, int count)
                : base(start)
            {
                mCount = count;
            }

            public override bool NeedSource
            {
                get
                {
                    return true;
                }
            }

            public override int ContentLength
            {
                get
                {
                    return mCount;
                }
            }

            public override String GetDDE(char[] cs)
            {
                // A quoted literal, or one shorter than three characters, cannot hold text, a bar
                // and more text, so it is not treated as a DDE form.
                if ((mStart > 0 && cs[mStart - 1] == '\'') || mCount < 3)
                {
                    return null;
                }
                int end = mStart + mCount - 1;
                // Only interior positions are searched, since the first and last characters cannot
                // be the separator; the first bar found is the one used.
                for (int i = mStart + 1; i < end; i++)
                {
                    if (cs[i] == '|')
                    {//DDE首尾不可能为|
                        // The bar is swapped for \x0003 only long enough to copy the span, then
                        // restored, so cs is unchanged on return. Example: "app|topic" comes back
                        // as "app\x0003topic".
                        cs[i] = '\x0003';
                        String str = new String(cs, mStart, mCount);
                        cs[i] = '|';
                        return str;
                    }
                }
                return null;
            }

            public override char CharAt(char[] cs, int posInString)
            {
                return cs[mStart + posInString];
            }

            public override String GetContent(char[] cs)
            {
                return new String(cs, mStart, mCount);
            }

            public override String GetContent(char[] cs, int posInString)
            {
                // Returns the tail from posInString to the end of the literal.
                return new String(cs, mStart + posInString, mCount - posInString);
            }

            public override String GetContent(char[] cs, int posInString, int count)
            {
                return new String(cs, mStart + posInString, count);
            }

            public override void AppendContent(char[] cs, StringBuilder buffer)
            {
                buffer.Append(cs, mStart, mCount);
            }

            public override void AppendContent(char[] cs, int posInString, int count, StringBuilder buffer)
            {
                buffer.Append(cs, mStart + posInString, count);
            }

            public override int ContentToBytes(char[] cs,Encoding encoding, int posInString, int count, byte[] buffer, int posInBuffer)
            {
                return encoding.GetBytes(cs, mStart + posInString, count, buffer, posInBuffer);
            }

            public override Boolean EqualsContent(FormulaTreeNodeLiteral another, char[] cs)
            {
                // A length mismatch fails fast, before any character is read.
                if (ContentLength != another.ContentLength)
                {
                    return false;
                }
                if (another.NeedSource)
                {
                    FormulaTreeNodeRawLiteral cAnother = ((FormulaTreeNodeRawLiteral)another);
                    // Both literals are raw, so both spans are compared inside the same cs,
                    // walking from the last character back.
                    for (int i = mCount - 1; i > -1; i--)
                    {
                        if (cs[mStart + i] != cs[cAnother.mStart + i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
                // The other literal is escaped, so compare against its stored string.
                String str = another.GetContent(cs);
                for (int i = mCount - 1; i > -1; i--)
                {
                    if (cs[mStart + i] != str[i])
                    {
                        return false;
                    }
                }
                return true;
            }

            public override Boolean EqualsContent(String content, char[] cs, int posInString)
            {
                // Checks whether content occurs at posInString inside the literal; content that
                // would run past the end fails. Example: literal SUMIF, content IF, posInString 3:
                // 3 + 2 = 5 fits, and the last two characters are compared.
                if (posInString + content.Length > mCount)
                {
                    return false;
                }
                for (int i = content.Length - 1; i > -1; i--)
                {
                    if (cs[mStart + posInString + i] != content[i])
                    {
                        return false;
                    }
                }
                return true;
            }

            public override int IndexOf(char c, char[] cs, int posInString)
            {
                int end = mStart + mCount;
                for (int i = mStart + posInString; i < end; i++)
                {
                    if (cs[i] == c)
                    {
                        // Returns the position relative to the literal's start, or -1 if the
                        // character does not occur from posInString onward.
                        return i - mStart;
                    }
                }
                return -1;
            }

            public override FormulaTreeNodeDouble ParseInt(char[] cs)
            {
                // Quoted text is never an integer; more than 10 characters is rejected up front,
                // which also keeps the long accumulator from overflowing.
                if (((mStart > 0) && (cs[mStart - 1] == '\'')) || (mCount > 10))
                {
                    return null;
                }
                return ParseInt(cs, mStart, mStart + mCount);
            }


	        /// <summary>
	        /// Returns the absolute index in cs where the text starts after dropping leading dollar
	        /// signs and one following dot, or -1 if nothing would remain. Examples with mStart 0:
	        /// "$A" gives 1, "$.A" gives 2, "$$$.A1" skips three dollars and the dot and gives 4,
	        /// and "$", "$$" and "$$$" give -1.
	        /// </summary>
	        private int TrimHeadForOds(char[] cs) {
		        if(cs[mStart] == '$') {
			        if(mCount == 1) {
				        return -1;
			        }
			        int newpos = mStart + 1;
			        if(cs[newpos] == '$') {
				        if(mCount == 2) {
					        return -1;
				        }
				        int end = mStart + mCount;

				        // The loop reads cs[newpos] before comparing with end, so it relies on the
				        // mCount == 2 test above to start inside the literal.
				        for(++newpos; cs[newpos] == '$';) {
					        newpos++;
					        if(newpos == end) {
						        return -1;
					        }
				        }
				        if(cs[newpos] == '.') {
					        newpos++;
					        if(newpos == end) {
						        return -1;
					        }
				        }
				        return newpos;
			        }
			        if(cs[newpos] == '.') {
				        if(mCount == 2) {
					        return -1;
				        }
				        return newpos + 1;
			        }
			        return newpos;
		        }
		        if(cs[mStart] == '.') {
			        if(mCount == 1) {
				        return -1;
			        }
			        return mStart + 1;
		        }
		        return mStart;
	        }


            public override long ParseAddress(char[] cs, FormulaParseRelInfo relInfo)
            {
                // A literal right after an apostrophe is quoted text and never an address; it
                // returns the value that Parse treats as no address.
                if (mStart > 0 && cs[mStart - 1] == '\'')
                {
                    return 0x30000000000000L;
                }
                if (relInfo.IsRC)
                {
                    // With IsOD, a single leading dot is skipped before parsing in either style.
                    return ReferenceParser.ParseRCAddress((FormulaExpressionRelInfo)relInfo, cs, relInfo.IsOD && cs[mStart] == '.' ? mStart + 1 : mStart, mStart + mCount);
                }
                // The parser receives row and column counts, each one more than the maximum index.
                return ReferenceParser.ParseA1Address(cs, relInfo.IsOD && cs[mStart] == '.' ? mStart + 1 : mStart, mStart + mCount, relInfo.MaxRowIndex + 1, relInfo.MaxColumnIndex + 1);
            }

            public override long ParseRCAddress(char[] cs, FormulaParseRelInfo relInfo)
            {
                if (mStart > 0 && cs[mStart - 1] == '\'')
                {
                    return 0x30000000000000L;
                }
                return ReferenceParser.ParseRCAddress((FormulaExpressionRelInfo)relInfo, cs, relInfo.IsOD && cs[mStart] == '.' ? mStart + 1 : mStart, mStart + mCount);
            }

            public override IFormulaTreeNode Parse(ExternRefPart eref, char[] cs, FormulaParseRelInfo relInfo)
            {
                IFormulaTreeNode result;
                // Names inside DDE or OLE links are kept verbatim as names and never parsed as
                // addresses.
                if (eref != null)
                {
                    SupbookType eType = eref.GetRefType(relInfo);
                    if (eType == SupbookType.DDELink || eType == SupbookType.OLELink)
                    {
                        result = ReferenceParser.CreateName(eref, new String(cs, mStart, mCount));
                        if (_attrSpaceValue != 0)
                        {
                            result = result.CombineAttrSpace(_attrSpaceValue);
                        }
                        return result;
                    }
                }
                // Address parsing comes before boolean and name handling, so text accepted as a
                // reference never reaches name lookup.
                if (relInfo.IsRC)
                {
                    long v = ReferenceParser.ParseRCAddress((FormulaExpressionRelInfo)relInfo, cs, relInfo.IsOD && cs[mStart] == '.' ? mStart + 1 : mStart, mStart + mCount);
                    // In R1C1 style, any value other than the no-address value is accepted with no
                    // further bit checks.
                    if (v != 0x30000000000000L)
                    {
                        result = eref == null ? ReferenceParser.CreateInstance(v) : ReferenceParser.CreateInstance(eref, v);
                        if (_attrSpaceValue != 0)
                        {
                            result = result.CombineAttrSpace(_attrSpaceValue);
                        }
                        return result;
                    }
                }
                else
                {
                    long v = ReferenceParser.ParseA1Address(cs, relInfo.IsOD && cs[mStart] == '.' ? mStart + 1 : mStart, mStart + mCount, relInfo.MaxRowIndex + 1, relInfo.MaxColumnIndex + 1);
                    if (v != 0x30000000000000L)
                    {
                        // In A1 style, a result with neither of the 0x30000000000000L bits set
                        // becomes a single reference.
                        if ((v & 0x30000000000000L) == 0)
                        {
                            result = eref == null ? ReferenceParser.CreateInstance(v) : ReferenceParser.CreateInstance(eref, v);
                            if (_attrSpaceValue != 0)
                            {
                                result = result.CombineAttrSpace(_attrSpaceValue);
                            }
                            return result;
                        }
                        // Otherwise, if IsNumbers is set and the 0x10000000000000L bit is clear, v
                        // is passed as both ends of the two-value form.
                        if (relInfo.IsNumbers && (v & 0x10000000000000L) == 0)
                        {
                            result = eref == null ? ReferenceParser.CreateInstance(v, v) : ReferenceParser.CreateInstance(eref, v, v);
                            if (_attrSpaceValue != 0)
                            {
                                result = result.CombineAttrSpace(_attrSpaceValue);
                            }
                            return result;
                        }
                    }
                }
                // When LocaleDependent is set, booleans are matched case-insensitively against the
                // workbook's localized true and false strings, and anything else goes straight to
                // name or table lookup; the ASCII checks and dollar stripping below are skipped.
                if (relInfo.LocaleDependent)
                {
                    String str = new String(cs, mStart, mCount);
                    if (PalString.EqualsIgnoreCase(str, relInfo.Workbook.Settings.GlobalizationSettings.GetBooleanValueString(true)))
                    {
                        result = FormulaNodeBoolean.TrueInstance;
                    }
                    else if (PalString.EqualsIgnoreCase(str, relInfo.Workbook.Settings.GlobalizationSettings.GetBooleanValueString(false)))
                    {
                        result = FormulaNodeBoolean.FalseInstance;
                    }
                    else//名称或表格
                    {
                        result = ReferenceParser.CreateNameOrTable(eref, str, relInfo);
                        if (result == null)
                        {
                            // An unresolvable name returns null, and no spacing is attached.
                            return null;
                        }
                    }
                    if (_attrSpaceValue != 0)
                    {
                        result = result.CombineAttrSpace(_attrSpaceValue);
                    }
                    return result;
                }
                // Invariant booleans: OR-ing with 0x20 folds ASCII upper case to lower, so TRUE,
                // True and true all match; the length test comes first, so every index read stays
                // inside the literal.
                if (mCount == 4)
                {
                    if (((cs[mStart] | 0x20) == 't') && ((cs[mStart + 1] | 0x20) == 'r') && ((cs[mStart + 2] | 0x20) == 'u') && ((cs[mStart + 3] | 0x20) == 'e'))
                    {
                        result = FormulaNodeBoolean.TrueInstance;
                        if (_attrSpaceValue != 0)
                        {
                            result = result.CombineAttrSpace(_attrSpaceValue);
                        }
                        return result;
                    }
                }
                else if (mCount == 5)
                {
                    if (((cs[mStart] | 0x20) == 'f') && ((cs[mStart + 1] | 0x20) == 'a') && ((cs[mStart + 2] | 0x20) == 'l') && ((cs[mStart + 3] | 0x20) == 's') && ((cs[mStart + 4] | 0x20) == 'e'))
                    {
                        result = FormulaNodeBoolean.FalseInstance;
                        if (_attrSpaceValue != 0)
                        {
                            result = result.CombineAttrSpace(_attrSpaceValue);
                        }
                        return result;
                    }
                }
                int pos_name = mStart;
                // With IsOD, leading dollar signs are dropped from the name. Example: "$$Total"
                // resolves the name "Total"; a literal made only of dollars reports an error
                // through OnFormulaError and returns null.
                if (relInfo.IsOD && cs[pos_name] == '$')
                {
                    pos_name++;
                    int end = mStart + mCount;
                    if (pos_name < end && cs[pos_name] == '$')
                    {
                        pos_name++;
                        while (pos_name < end && cs[pos_name] == '$')
                        {
                            pos_name++;
                        }
                    }
                    if (pos_name == end)
                    {
                        StringBuilder buffer = new StringBuilder();
                        buffer.Append("Invalid name(text is empty): ");
                        buffer.Append(cs,mStart,mCount);
                        relInfo.OnFormulaError(buffer);
                        return null;
                    }
                }
                // The substring starts after any skipped dollars and runs to the literal's end.
                result = ReferenceParser.CreateNameOrTable(eref, new String(cs, pos_name, mStart + mCount - pos_name), relInfo);
                if (result == null)
                {
                    return null;
                }
                if (_attrSpaceValue != 0)
                {
                    result = result.CombineAttrSpace(_attrSpaceValue);
                }
                return result;
            }

            public override IFormulaTreeNode Process(FormulaTreeNodeHandler visitor)
            {
                // Handlers of type HANDLER_TYPE_REMOVEBINTOKEN never see literals; handlers of the
                // other two types may return a replacement node.
                if (visitor.HandlerType == FormulaTreeNodeHandler.HANDLER_TYPE_PROCESS || visitor.HandlerType == FormulaTreeNodeHandler.HANDLER_TYPE_XLPM)
                {
                    return visitor.Process(this);            
                }
                return this;
            }

            public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
            {
                // Spacing is written before the literal's own characters.
                if (_attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToString(_attrSpaceValue, res);
                }
                res.Append(cs, mStart, mCount);
            }

            public override void ToString(StringBuilder res)
            {
                if (_attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToString(_attrSpaceValue, res);
                }
                // The debug form shows the span, not the text. Example: mStart 3 and mCount 4 give
                // L|3-7|.
                res.Append("L|");
                res.Append(PalFormatter.IntToStr(mStart));
                res.Append('-');
                res.Append(PalFormatter.IntToStr(mStart + mCount));
                res.Append('|');
            }

            public override String ToString()
            {
                StringBuilder buffer = new StringBuilder();
                // Reads the literal's span from FormulaParseRelInfo.DEBUG_CHARSEQUENCE rather than
                // from the formula being parsed.
                ToString(FormulaParseRelInfo.DEBUG_CHARSEQUENCE, FormulaParseRelInfo.DEBUG_RELINFO, buffer);
                return buffer.ToString();
            }

        }


        /// <summary>
        /// Literal whose content is held as its own string; cs is read only for the apostrophe
        /// look-back and when comparing against a raw literal.
        /// </summary>
        private class FormulaTreeNodeEscapedLiteral : FormulaTreeNodeLiteral
        {

            private readonly String mContent;

            internal FormulaTreeNodeEscapedLiteral(int startPos, string content) : base(startPos)
            {
                mContent = content;
            }
            
            public override bool NeedSource
            {
                get
                {
                    return false;
                }
            }

            public override int ContentLength
            {
                get
                {
                    return mContent.Length;
                }
            }

            public override String GetDDE(char[] cs)
            {
                if ((mStart > 0 && cs[mStart - 1] == '\'') || mContent.Length < 3)
                {
                    return null;
                }
                // The search starts at index 1, so a bar in the first position is ignored.
                int end = mContent.IndexOf('|', 1);
                if (end > 0)
                {
                    int idx = mContent.IndexOf('\'', 1);
                    if (idx < 0 || idx > end)
                    {
                        return mContent.Substring(0, end) + "\u0003" + mContent.Substring(end + 1);
                    }
                }
                return null;
            }

            public override char CharAt(char[] cs, int posInString)
            {
                return mContent[posInString];
            }

            public override String GetContent(char[] cs)
            {
                return mContent;
            }

            public override String GetContent(char[] cs, int posInString)
            {
                return mContent.Substring(posInString);
            }

            public override String GetContent(char[] cs, int posInString, int count)
            {
                return mContent.Substring(posInString, count);
            }

            public override void AppendContent(char[] cs, StringBuilder buffer)
            {
                buffer.Append(mContent);
            }

            public override void AppendContent(char[] cs, int posInString, int count, StringBuilder buffer)
            {
                buffer.Append(mContent, posInString, count);
            }

            public override int ContentToBytes(char[] cs,Encoding encoding, int posInString, int count, byte[] buffer, int posInBuffer)
            {
                return encoding.GetBytes(mContent, posInString, count, buffer, posInBuffer);
            }

            public override Boolean EqualsContent(FormulaTreeNodeLiteral another, char[] cs)
            {
                if (ContentLength != another.ContentLength)
                {
                    return false;
                }
                if (another.NeedSource)
                {
                    // A raw other literal is compared character by character against its span in
                    // cs; two escaped literals compare their strings directly.
                    FormulaTreeNodeRawLiteral cAnother = ((FormulaTreeNodeRawLiteral)another);
                    for (int i = mContent.Length - 1; i > -1; i--)
                    {
                        if (mContent[i] != cs[cAnother.mStart + i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return mContent.Equals(((FormulaTreeNodeEscapedLiteral)another).mContent);
            }

            public override Boolean EqualsContent(String content, char[] cs, int posInString)
            {
                if (posInString + content.Length > mContent.Length)
                {
                    return false;
                }
                for (int i = content.Length - 1; i > -1; i--)
                {
                    if (mContent[posInString + i] != content[i])
                    {
                        return false;
                    }
                }
                return true;
            }

            public override int IndexOf(char c, char[] cs, int posInString)
            {
                return mContent.IndexOf(c, posInString);
            }

            public override FormulaTreeNodeDouble ParseInt(char[] cs)
            {
                if (mStart > 0 && cs[mStart - 1] == '\'')
                {
                    return null;
                }
                // Parses a copy of the content from offset 0, with the same 10-character cap as
                // the raw kind.
                if (mContent.Length > 10)
                {
                    return null;
                }
                return ParseInt(mContent.ToCharArray(), 0, mContent.Length);
            }

            public override long ParseAddress(char[] cs, FormulaParseRelInfo relInfo)
            {
                if (mStart > 0 && cs[mStart - 1] == '\'')
                {
                    return 0x30000000000000L;
                }
                if (relInfo.IsRC)
                {
                    // Addresses are parsed from an array copy of the content, with offsets 0 to
                    // Length, skipping a leading dot when IsOD is set.
                    return ReferenceParser.ParseRCAddress((FormulaExpressionRelInfo)relInfo, mContent.ToCharArray(), relInfo.IsOD && mContent[0] == '.' ? 1 : 0, mContent.Length);
                }
                return ReferenceParser.ParseA1Address(mContent.ToCharArray(), relInfo.IsOD && mContent[0] == '.' ? 1 : 0, mContent.Length, relInfo.MaxRowIndex + 1, relInfo.MaxColumnIndex + 1);
            }

            public override long ParseRCAddress(char[] cs, FormulaParseRelInfo relInfo)
            {
                if (mStart > 0 && cs[mStart - 1] == '\'')
                {
                    return 0x30000000000000L;
                }
                return ReferenceParser.ParseRCAddress((FormulaExpressionRelInfo)relInfo, mContent.ToCharArray(), relInfo.IsOD && mContent[0] == '.' ? 1 : 0, mContent.Length);
            }

            public override IFormulaTreeNode Parse(ExternRefPart eref, char[] cs, FormulaParseRelInfo relInfo)
            {
                if (eref != null)
                {
                    SupbookType eType = eref.GetRefType(relInfo);
                    if (eType == SupbookType.DDELink || eType == SupbookType.OLELink)
                    {
                        IFormulaTreeNode n = ReferenceParser.CreateName(eref, mContent);
                        if (_attrSpaceValue != 0)
                        {
                            n = n.CombineAttrSpace(_attrSpaceValue);
                        }
                        return n;
                    }
                }
                // Same order as the raw kind, but with no locale-dependent or literal true/false
                // step: escaped content that is not an address always goes to name or table
                // resolution.
                if (relInfo.IsRC)
                {
                    long v = ReferenceParser.ParseRCAddress((FormulaExpressionRelInfo)relInfo, mContent.ToCharArray(), relInfo.IsOD && mContent[0] == '.' ? 1 : 0, mContent.Length);
                    if (v != 0x30000000000000L)
                    {
                        IFormulaTreeNode n = eref == null ? ReferenceParser.CreateInstance(v) : ReferenceParser.CreateInstance(eref, v);
                        if (_attrSpaceValue != 0)
                        {
                            n = n.CombineAttrSpace(_attrSpaceValue);
                        }
                        return n;
                    }
                }
                else
                {
                    long v = ReferenceParser.ParseA1Address(mContent.ToCharArray(), relInfo.IsOD && mContent[0] == '.' ? 1 : 0, mContent.Length, relInfo.MaxRowIndex + 1, relInfo.MaxColumnIndex + 1);
                    // No explicit no-address test is needed here: 0x30000000000000L has both
                    // checked bits set, so it fails both tests and falls through to name handling.
                    if ((v & 0x30000000000000L) == 0)
                    {
                        IFormulaTreeNode n = eref == null ? ReferenceParser.CreateInstance(v) : ReferenceParser.CreateInstance(eref, v);
                        if (_attrSpaceValue != 0)
                        {
                            n = n.CombineAttrSpace(_attrSpaceValue);
                        }
                        return n;
                    }
                    if (relInfo.IsNumbers && (v & 0x10000000000000L) == 0)
                    {
                        IFormulaTreeNode n = eref == null ? ReferenceParser.CreateInstance(v, v) : ReferenceParser.CreateInstance(eref, v, v);
                        if (_attrSpaceValue != 0)
                        {
                            n = n.CombineAttrSpace(_attrSpaceValue);
                        }
                        return n;
                    }
                }
                String name = mContent;
                // Leading dollars are stripped under IsOD as in the raw kind; "$$" alone reports
                // an error and returns null.
                if (relInfo.IsOD && name[0] == '$')
                {
                    int pos_name = 1;
                    if (pos_name < name.Length && name[1] == '$')
                    {
                        pos_name++;
                        while (pos_name < name.Length && name[pos_name] == '$')
                        {
                            pos_name++;
                        }
                    }
                    if (pos_name == name.Length)
                    {
                        StringBuilder buffer = new StringBuilder();
                        buffer.Append("Invalid name(text is empty): ");
                        buffer.Append(mContent);
                        relInfo.OnFormulaError(buffer);
                        return null;
                    }
                    name = name.Substring(pos_name);
                }
                IFormulaTreeNode result;
                // Formulas owned by pivot items or pivot caches resolve the name only as a table
                // reference.
                if (relInfo.OwnerType == FormulaOwnerType.PivotItem || relInfo.OwnerType == FormulaOwnerType.PivotCache)
                {
                    result = ReferenceParser.CreateTableReference(name, relInfo);
                }
                else
                {
                    result = ReferenceParser.CreateNameOrTable(eref, name, relInfo);
                }
                if (result == null)
                {
                    return null;
                }
                if (_attrSpaceValue != 0)
                {
                    result = result.CombineAttrSpace(_attrSpaceValue);
                }
                return result;
            }

            public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
            {
                // cs is not needed; the stored content is written as it is.
                ToString(res);
            }

            public override void ToString(StringBuilder res)
            {
                if (_attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToString(_attrSpaceValue, res);
                }
                res.Append(mContent);
            }

            public override String ToString()
            {
                // Without spacing, the stored string itself is returned, with no copy.
                if (_attrSpaceValue != 0)
                {
                    StringBuilder buffer = new StringBuilder();
                    FormulaAttrSpace.ToString(_attrSpaceValue, buffer);
                    buffer.Append(mContent);
                    return buffer.ToString();
                }
                return mContent;
            }
        }



    }
}
