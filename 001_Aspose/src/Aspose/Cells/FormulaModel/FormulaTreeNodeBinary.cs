/*
 * Wraps a slice of an already encoded formula token stream so it can sit in the formula tree
 * without being parsed into separate nodes. The node is mCount bytes of mData starting at mStart,
 * and its token id is the first of them. ToSize and ToBinary just count and copy that slice; the
 * nested additional variant also counts and copies a second slice into the buffer's additional
 * area. A handler of type 1 only marks the node, and the next ToBinary then rewrites the first
 * byte in mData from relInfo before copying. ToFormulaCalcNode and ToString decode the slice with
 * a token visitor or formula builder, scoped to the sheet when relInfo has one and to the workbook
 * otherwise.
 */
using System;
using System.Text;
using Aspose.Cells.Calculate;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{
    class FormulaTreeNodeBinary : AbstractFormulaTreeNode
    {
        /// <summary>
        /// Holds the FormulaAttrSpace value, with the attribute type shifted to bit 24 and up and
        /// the OverwriteTokenId flag at 0x10000; ToBinary reads the type back with &gt;&gt; 24.
        /// </summary>
        protected int _attrSpaceValue;
        /// <summary>
        /// The byte array is shared with the caller, not copied, and UpdateTokenId writes into it.
        /// </summary>
        protected readonly byte[] mData;
        protected readonly int mStart;
        protected readonly int mCount;
        /// <summary>
        /// The overloads without additionalPos and additionalSize create a plain node; those with
        /// them create the nested additional variant, which also carries a slice of the additional
        /// area.
        /// </summary>
        public static FormulaTreeNodeBinary CreateInstance(byte[] data, int offset, int length)
        {
            return new FormulaTreeNodeBinary(data, offset, length, 0, 0, 0);
        }
        public static FormulaTreeNodeBinary CreateInstance(byte[] data, int offset, int length, int attrSpaceType, int countLinebreak, int countSpace)
        {
            return new FormulaTreeNodeBinary(data, offset, length, attrSpaceType, countLinebreak, countSpace);
        }
        public static FormulaTreeNodeBinary CreateInstance(byte[] data, int offset, int length, int additionalPos, int additionalSize)
        {
            return new FormulaTreeNodeBinaryAdditional(data, offset, length, additionalPos, additionalSize, 0,0,0);
        }
        public static FormulaTreeNodeBinary CreateInstance(byte[] data, int offset, int length, int additionalPos, int additionalSize, int attrSpaceType, int countLinebreak, int countSpace)
        {
            return new FormulaTreeNodeBinaryAdditional(data, offset, length, additionalPos, additionalSize, attrSpaceType, countLinebreak, countSpace);
        }
        internal  FormulaTreeNodeBinary(byte[] data, int offset, int length, int attrSpaceType, int countLinebreak, int countSpace)
        {
            // The space value is built only when there is at least one line break or space;
            // otherwise attrSpaceType is dropped and the value is 0. Example: type 2 with one
            // space gives (2 << 24) | FormulaAttrSpace.BuildValue(0, 1).
            if (countSpace != 0 || countLinebreak != 0)
            {
                this._attrSpaceValue = (attrSpaceType << 24) | FormulaAttrSpace.BuildValue(countLinebreak, countSpace);
            }
            else
            {
                this._attrSpaceValue = 0;
            }
            this.mData = data;
            this.mStart = offset;
            this.mCount = length;
        }
        /// <summary>
        /// Takes an already packed value, type bits and flag included, without rebuilding it.
        /// </summary>
        internal FormulaTreeNodeBinary(byte[] data, int offset, int length, int innerAttrSpaceValue)
        {
            this.mData = data;
            this.mStart = offset;
            this.mCount = length;
            this._attrSpaceValue = innerAttrSpaceValue;
        }
        public override byte TokenId
        {
            get
            {
                // The first byte of the slice, including any rewrite already made by
                // UpdateTokenId.
                return this.mData[this.mStart];
            }
        }

        public override bool IsBinary
        {
            get { return true; }
        }

        public override RefMode RetMode
        {
            get {
                // Classifies by the first byte alone: the listed ids among 1–2, 96–111 and 121–125
                // report Array, those among 15, 17, 24–25, 32–47 and 57–61 report Reference, and
                // every other id reports Value.
                switch (this.mData[this.mStart])
                {
                    case 1:
                    case 2:
                    case 96:
                    case 97:
                    case 98:
                    case 99:
                    case 100:
                    case 101:
                    case 102:
                    case 103:
                    case 104:
                    case 105:
                    case 106:
                    case 107:
                    case 108:
                    case 109:
                    case 110:
                    case 111:
                    case 121:
                    case 122:
                    case 123:
                    case 124:
                    case 125:
                        return RefMode.Array;
                    case 15:
                    case 17:
                    case 24:
                    case 25:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                    case 36:
                    case 37:
                    case 38:
                    case 39:
                    case 40:
                    case 41:
                    case 42:
                    case 43:
                    case 44:
                    case 45:
                    case 46:
                    case 47:
                    case 57:
                    case 58:
                    case 59:
                    case 60:
                    case 61:
                        return RefMode.Reference;
                }
                return RefMode.Value;
            }
        }

        internal bool OverwriteTokenId
        {
            // Stored as bit 0x10000 of _attrSpaceValue, so setting or clearing it keeps the other
            // bits; RemoveAttrSpace clears it as well, and AttrSpaceValue includes it.
            get { return (_attrSpaceValue & 0x10000) != 0; }
            set
            {
                if (value)
                {
                    _attrSpaceValue |= 0x10000;
                }
                else
                {
                    _attrSpaceValue &= (~0x10000);
                }
            }
        }

        /// <summary>
        /// Rewrites the slice's first byte in mData for the given relInfo. Each case pairs an id
        /// with the id 32 above it and, when the condition holds, stores the id 64 above the lower
        /// one; otherwise the byte stays. Example: 36 or 68 becomes 100 when RefModeOfRef is Array.
        /// Cases 33–35 and 57 test RefMode and 36–47 and 58–61 test RefModeOfRef, while 32 or 64
        /// become 96 when InRefModeR is set or RefMode is not Value. Ids not listed stay unchanged.
        /// </summary>
        internal void UpdateTokenId(FormulaParseRelInfo relInfo)
        {
            switch (mData[mStart])
            {
                case 32:
                case 64:
                    if (relInfo.InRefModeR || relInfo.RefMode != RefMode.Value)
                    {
                        mData[mStart] = 96;
                    }
                    break;
                case 33:
                case 65:
                    if (relInfo.RefMode == RefMode.Array)
                    {
                        mData[mStart] = 97;
                    }
                    break;
                case 34:
                case 66:
                    if (relInfo.RefMode == RefMode.Array)
                    {
                        mData[mStart] = 98;
                    }
                    break;
                case 35:
                case 67:
                    if (relInfo.RefMode == RefMode.Array)
                    {
                        mData[mStart] = 99;
                    }
                    break;
                case 36:
                case 68:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 100;
                    }
                    break;
                case 37:
                case 69:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 101;
                    }
                    break;
                case 38:
                case 70:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 102;
                    }
                    break;
                case 39:
                case 71:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 103;
                    }
                    break;
                case 40:
                case 72:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 104;
                    }
                    break;
                case 41:
                case 73:
                case 105:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 105;
                    }
                    break;
                case 42:
                case 74:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 106;
                    }
                    break;
                case 43:
                case 75:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 107;
                    }
                    break;
                case 44:
                case 76:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 108;
                    }
                    break;
                case 45:
                case 77:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 109;
                    }
                    break;
                case 46:
                case 78:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 110;
                    }
                    break;
                case 47:
                case 79:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 111;
                    }
                    break;
                case 57:
                case 89:
                    if (relInfo.RefMode == RefMode.Array)
                    {
                        mData[mStart] = 121;
                    }
                    break;
                case 58:
                case 90:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 122;
                    }
                    break;
                case 59:
                case 91:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 123;
                    }
                    break;
                case 60:
                case 92:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 124;
                    }
                    break;
                case 61:
                case 93:
                    if (relInfo.RefModeOfRef == RefMode.Array)
                    {
                        mData[mStart] = 125;
                    }
                    break;
            }
        }

        /// <summary>
        /// A handler of type 1 is not called: the node only sets OverwriteTokenId and returns
        /// itself, and the rewrite happens in ToBinary with its relInfo. A type 0 handler receives
        /// the node; any other type gets it back unchanged.
        /// </summary>
        public override IFormulaTreeNode Process(FormulaTreeNodeHandler visitor)
        {
            if (visitor.HandlerType == 1)
            {
                OverwriteTokenId = true;
                return this;
            }

            if (visitor.HandlerType == 0)
            {
                return visitor.Process(this);
            }
            return this;
        }

        /// <summary>
        /// Counts the space attribute and the mCount slice bytes; the slice is never re-encoded, so
        /// its size does not change.
        /// </summary>
        public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            if (this._attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToSize(this._attrSpaceValue, buffer);
            }
            buffer.DataSize += mCount;
            return this;
        }
        public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            if (this._attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToBinary(this._attrSpaceValue, buffer, this._attrSpaceValue >> 24);
            }
            // The token byte is rewritten before the copy so the output carries it, then the flag
            // is cleared, so later calls copy the byte as it now stands in mData without rewriting
            // it again.
            if(OverwriteTokenId)
            {
                UpdateTokenId(relInfo);
                OverwriteTokenId = false;
            }
            // Copies the slice to buffer.DataSize and advances DataSize by mCount, the same amount
            // ToSize added.
            System.Array.Copy(mData, mStart, buffer.Buffer, buffer.DataSize, mCount);
            buffer.DataSize += mCount;
            return this;
        }
        public override int AttrSpaceValue
        {
            get { return _attrSpaceValue; }
        }

        public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
        {
            if (attrSpaceValue != 0)
            {
                this._attrSpaceValue = FormulaAttrSpace.Combine(this._attrSpaceValue, attrSpaceValue);
            }
            return this;
        }

        public override IFormulaTreeNode RemoveAttrSpace()
        {
            this._attrSpaceValue = 0;
            return this;
        }
        /// <summary>
        /// A hook for the additional variant to tell a decoder where its extra data starts; the
        /// plain node has none, so nothing is set.
        /// </summary>
        protected virtual void SetAdditional(FormulaTokenVisitor visitor)
        {
        }
        /// <summary>
        /// Decodes the slice into a calculation node. It builds calculation relation info for the
        /// sheet, or for the workbook when relInfo has no sheet, with InnerForceKeepTree set. It
        /// then points the token visitor at the bytes from mStart up to mStart + mCount, lets
        /// SetAdditional add the additional position, converts, and disposes the relation info.
        /// </summary>
        public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
        {
            CalculationOptions options = new CalculationOptions();
            options.InnerForceKeepTree = true;
            FormulaCalcRelInfo r;
            if (relInfo.Sheet != null)
            {
                r = new FormulaCalcRelInfo(relInfo.Sheet, FormulaProcessType.CalcSingle, options);
            }
            else
            {
                r = new FormulaCalcRelInfo(relInfo.Workbook, FormulaProcessType.CalcSingle, options);
            }
            FormulaTokenVisitor visitor = r.GetFormulaTokenVisitor();
            visitor.ResetFormula(mData, mStart, mStart + mCount);
            SetAdditional(visitor);
            IFormulaCalcNode result = FormulaTokenBinToValue.Convert(r, visitor, false);
            r.Dispose();
            return result;
        }

        /// <summary>
        /// Renders the slice as formula text with FormulaBuildRelInfo, scoped like
        /// ToFormulaCalcNode. The builder's output starts at the old end of res, and a leading '='
        /// there is removed, leaving only the expression.
        /// </summary>
        public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
        {
            if (this._attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToString(this._attrSpaceValue, res);
            }
            FormulaBuildRelInfo r;
            if (relInfo.Sheet != null)
            {
                r = new FormulaBuildRelInfo(relInfo.Sheet, CellsProcessType.None);
            }
            else
            {
                r = new FormulaBuildRelInfo(relInfo.Workbook, CellsProcessType.None);
            }
            SetAdditional(r.InitFormula(mData, mStart, mStart + mCount));
            int pos = res.Length;
            r.ConvertToBuffer(res);
            if (res[pos] == '=')
            {
                res.Remove(pos, 1);
            }
        }
        /// <summary>
        /// Writes the byte range as B|start-end| with the end exclusive; mStart 10 and mCount 5
        /// give B|10-15|.
        /// </summary>
        public override void ToString(StringBuilder res)
        {
            if (this._attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToString(this._attrSpaceValue, res);
            }
            res.Append("B|");
            res.Append(PalFormatter.IntToStr(mStart));
            res.Append('-');
            res.Append(PalFormatter.IntToStr(mStart + mCount));
            res.Append('|');
        }

        /// <summary>
        /// Adds a second slice of the same mData, mAdditionalSize bytes starting at mAdditionalPos,
        /// which is counted and copied into the buffer's additional area alongside the main slice.
        /// </summary>
        private class FormulaTreeNodeBinaryAdditional : FormulaTreeNodeBinary
        {
            private readonly int mAdditionalPos;
            private readonly int mAdditionalSize;
            internal  FormulaTreeNodeBinaryAdditional(byte[] data, int offset, int length, int additionalPos, int additionalSize, int attrSpaceType, int countLinebreak, int countSpace)
                : base(data, offset, length, attrSpaceType, countLinebreak, countSpace)
            {
                this.mAdditionalPos = additionalPos;
                this.mAdditionalSize = additionalSize;
            }
            internal FormulaTreeNodeBinaryAdditional(byte[] data, int offset, int length, int additionalPos, int additionalSize, int innerAttrSpaceValue)
                : base(data, offset, length, innerAttrSpaceValue)
            {
                this.mAdditionalPos = additionalPos;
                this.mAdditionalSize = additionalSize;
            }
            /// <summary>
            /// Reserves mCount bytes in DataSize and mAdditionalSize bytes in AdditionalSize,
            /// matching what ToBinary below copies.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToSize(this._attrSpaceValue, buffer);
                }
                buffer.DataSize += mCount;
                buffer.AdditionalSize += mAdditionalSize;
                return this;
            }
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToBinary(this._attrSpaceValue, buffer, this._attrSpaceValue >> 24);
                }
                if (OverwriteTokenId)
                {
                    UpdateTokenId(relInfo);
                    OverwriteTokenId = false;
                }
                // Both slices are copied before either size advances: the main slice goes to
                // DataSize and the additional one to AdditionalSize.
                System.Array.Copy(mData, mStart, buffer.Buffer, buffer.DataSize, mCount);
                System.Array.Copy(mData, mAdditionalPos, buffer.Buffer, buffer.AdditionalSize, mAdditionalSize);
                buffer.DataSize += mCount;
                buffer.AdditionalSize += mAdditionalSize;
                return this;
            }
            /// <summary>
            /// Points the decoder's additional data at mAdditionalPos, so ToFormulaCalcNode and the
            /// formula text read the extra bytes from this node's slice.
            /// </summary>
            protected override void SetAdditional(FormulaTokenVisitor visitor)
            {
                visitor.AdditionalDataPosition = mAdditionalPos;
            }
            /// <summary>
            /// The debug form also shows the additional range; a main slice of 10–15 with
            /// additional position 40 and size 12 gives B|10-15,40-52|.
            /// </summary>
            public override void ToString(StringBuilder res)
            {
                if (this._attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToString(this._attrSpaceValue, res);
                }
                res.Append("B|");
                res.Append(PalFormatter.IntToStr(mStart));
                res.Append('-');
                res.Append(PalFormatter.IntToStr(mStart + mCount));
                res.Append(',');
                res.Append(PalFormatter.IntToStr(mAdditionalPos));
                res.Append('-');
                res.Append(PalFormatter.IntToStr(mAdditionalPos + mAdditionalSize));
                res.Append('|');
            }
        }
    }
}
