/*
 * Represents numeric constants in a formula tree using two private subclasses. One holds an int
 * and the other holds a double, and CreateInstance chooses between them. Each node carries a
 * mutable spacing value. CombineAttrSpace merges into that value and RemoveAttrSpace clears it,
 * and every output form writes it ahead of the number. Binary output takes two passes: ToSize adds
 * the byte count to buffer.DataSize, then ToBinary writes those bytes, so each branch of the two
 * methods must stay in step. ToNegative builds the negated constant, or returns null when the
 * value is not positive.
 */
using Aspose.Cells.Internal.Porting;
using System;
using System.Linq;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class FormulaTreeNodeDouble : AbstractFormulaTreeNode
    {
        /// <summary>
        /// Spacing bits for this node, where zero means none. The field is changed in place, so the
        /// node returned by CombineAttrSpace or RemoveAttrSpace is this same object.
        /// </summary>
        internal int _attrSpaceValue = 0;
        public abstract double DoubleValue { get; }

        public abstract int IntValue { get; }

        public abstract FormulaTreeNodeDouble ToNegative();

        /// <summary>
        /// An integer argument always yields the int-backed node.
        /// </summary>
        public static FormulaTreeNodeDouble CreateInstance(int iv)
        {
            return new FormulaTreeNodeInt(iv);
        }

        public static FormulaTreeNodeDouble CreateInstance(double dv)
        {
            // A double with no fractional part that survives an int cast is stored as an int, so
            // it can use the shorter encodings. For example 3.0 becomes an int node holding 3,
            // while 3.5 stays a double node.
            if ((int)dv == dv)
            {
                return new FormulaTreeNodeInt((int)dv);
            }
            else
            {
                return new FormulaTreeNodeDv(dv);
            }
        }

        public override RefMode RetMode
        {
            get
            {
                return RefMode.Value;
            }
        }

        public override int AttrSpaceValue
        {
            get
            {
                return this._attrSpaceValue;
            }
        }

        /// <summary>
        /// Zero adds nothing, so the existing spacing is kept. Otherwise the two spacing values are
        /// merged into this node's field and the same instance is returned.
        /// </summary>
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
        /// A constant needs neither the character buffer nor the relative-position info, so this
        /// output matches the plain ToString(StringBuilder).
        /// </summary>
        public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
        {
            ToString(res);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected FormulaTreeNodeDouble()
        {
        }

        /// <summary>
        /// Node for a fractional number. It always encodes as the number token followed by the
        /// double.
        /// </summary>
        private class FormulaTreeNodeDv : FormulaTreeNodeDouble
        {
            private readonly double _dv;

            internal FormulaTreeNodeDv(double v)
            {
                this._dv = v;
            }

            public override double DoubleValue
            {
                get
                {
                    return _dv;
                }
            }

            public override int IntValue
            {
                get
                {
                    // Callers must check which node they hold before reading IntValue, because
                    // this node cannot return its value as an int.
                    throw new CellsException(ExceptionType.Formula, "Should not use double as int directly");
                }
            }

            public override FormulaTreeNodeDouble ToNegative()
            {
                // Only positive values are negated, and zero or negative values give null, so
                // callers must handle a null result. When spacing is present it is copied to the
                // new node.
                if ((double)_dv > 0)
                {
                    if (this._attrSpaceValue != 0)
                    {
                        FormulaTreeNodeDouble b = new FormulaTreeNodeDv(-_dv);
                        b._attrSpaceValue = this._attrSpaceValue;
                        return b;
                    }
                    return new FormulaTreeNodeDv(-_dv);
                }
                else
                {
                    return null;
                }
            }

            public override byte TokenId
            {
                get
                {
                    return FormulaConst.TknNum;
                }
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToSize(this._attrSpaceValue, buffer);
                }
                // One token byte plus the bytes ToBinary writes for the double. This count must
                // match what ToBinary emits.
                buffer.DataSize += 9;
                return this;
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToBinary(this._attrSpaceValue, buffer, 0);
                }
                buffer.Buffer[buffer.DataSize++] = FormulaConst.TknNum;
                // ToBytes returns how many bytes it wrote, and that count advances DataSize past
                // the encoded double.
                buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, (double)this._dv);
                return this;
            }

            public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
            {
                return new FormulaCalcNodeDouble(this._dv);
            }

            public override void ToString(StringBuilder res)
            {
                if (this._attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToString(this._attrSpaceValue, res);
                }
                res.Append(PalFormatter.DoubleToStrG(this._dv));
            }

            public override string ToString()
            {
                if (this._attrSpaceValue != 0)
                {
                    StringBuilder strb = new StringBuilder(32);
                    FormulaAttrSpace.ToString(this._attrSpaceValue, strb);
                    strb.Append(PalFormatter.DoubleToStrG(this._dv));
                    return strb.ToString();
                }
                return PalFormatter.DoubleToStrG(this._dv);
            }
        }

        /// <summary>
        /// Node for whole-number constants. It picks the shortest of three encodings by the value's
        /// magnitude.
        /// </summary>
        private class FormulaTreeNodeInt : FormulaTreeNodeDouble
        {
            private readonly int _iv;

            internal FormulaTreeNodeInt(int v)
            {
                this._iv = v;
            }

            public override double DoubleValue
            {
                get
                {
                    return (double)_iv;
                }
            }

            public override int IntValue
            {
                get
                {
                    return (int)_iv;
                }
            }

            public override FormulaTreeNodeDouble ToNegative()
            {
                // Negates only positive values and returns null otherwise. With spacing present,
                // the result is a double-backed node holding the negated value with the spacing
                // copied over; without spacing it stays an int node.
                if ((double)_iv > 0)
                {
                    if (this._attrSpaceValue != 0)
                    {
                        FormulaTreeNodeDouble c = new FormulaTreeNodeDv(-_iv);
                        c._attrSpaceValue = this._attrSpaceValue;
                        return c;
                    }
                    return new FormulaTreeNodeInt(-_iv);
                }
                return null;
            }

            public override byte TokenId
            {
                get
                {
                    return FormulaConst.TknInt;
                }
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToSize(this._attrSpaceValue, buffer);
                }

                // Sizes mirror ToBinary: values from -65535 to -1 take 4 bytes, values from 0 to
                // 65535 take 3, and anything else falls through to the 9-byte double form. For
                // example 300 adds 3, -300 adds 4 and 70000 adds 9.
                if (this._iv < 0)
                {
                    if (this._iv > -65536)
                    {
                        buffer.DataSize += 4;
                        return this;
                    }
                }
                else if (this._iv < 65536)
                {
                    buffer.DataSize += 3;
                    return this;
                }

                buffer.DataSize += 9;
                return this;
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (this._attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToBinary(this._attrSpaceValue, buffer, 0);
                }
                if (this._iv < 0)
                {
                    if (this._iv > -65536)
                    {
                        buffer.Buffer[buffer.DataSize++] = FormulaConst.TknInt;
                        // The magnitude is written as two little-endian bytes followed by a byte
                        // 19. For example -300 becomes TknInt, 0x2C, 0x01, 19.
                        int v2 = -this._iv;
                        buffer.Buffer[buffer.DataSize++] = (byte)(v2 & 0xFF);
                        buffer.Buffer[buffer.DataSize++] = (byte)(v2 >> 8);
                        buffer.Buffer[buffer.DataSize++] = 19;
                        return this;
                    }
                }
                else if (this._iv < 65536)
                {
                    buffer.Buffer[buffer.DataSize++] = FormulaConst.TknInt;
                    // The low byte is written first, then the high byte, so 300 is written as
                    // TknInt, 0x2C, 0x01.
                    buffer.Buffer[buffer.DataSize++] = (byte)(this._iv & 0xFF);
                    buffer.Buffer[buffer.DataSize++] = (byte)(this._iv >> 8);
                    return this;
                }

                // Values outside both 16-bit ranges are widened to double and written as a number
                // token, in the same form as the double node.
                buffer.Buffer[buffer.DataSize++] = FormulaConst.TknNum;
                buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, (double)this._iv);
                return this;
            }

            public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
            {
                return new FormulaCalcNodeDouble(_iv);
            }

            public override void ToString(StringBuilder res)
            {
                if (this._attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToString(this._attrSpaceValue, res);
                }
                // The value is printed as an integer with no decimal part, so 3.0 passed through
                // CreateInstance prints as 3.
                res.Append(PalFormatter.IntToStr(this._iv));
            }

            public override string ToString()
            {
                if (this._attrSpaceValue != 0)
                {
                    StringBuilder strb = new StringBuilder(32);
                    FormulaAttrSpace.ToString(this._attrSpaceValue, strb);
                    strb.Append(PalFormatter.IntToStr(this._iv));
                    return strb.ToString();
                }
                return PalFormatter.IntToStr(this._iv);
            }
        }
    }
}
