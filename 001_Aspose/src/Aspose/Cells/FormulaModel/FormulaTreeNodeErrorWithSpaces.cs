/*
 * Represents an error constant in a formula tree that also carries spacing, packing the error's
 * sequence number and the spacing into one int that is never changed. The error text, code and
 * type come from the shared plain error instance for that sequence, so this node only adds the
 * spacing around it. Adding spacing creates a new node, and removing it returns the shared plain
 * instance.
 */
using System;
using System.Linq;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaTreeNodeErrorWithSpaces : FormulaNodeError
    {
        /// <summary>
        /// The sequence occupies bits 24 and up, and the spacing occupies the low 24 bits.
        /// </summary>
        readonly int _value;

        internal FormulaTreeNodeErrorWithSpaces(int errSequence, int attrSpaceValue)
        {
            // attrSpaceValue must fit in the low 24 bits, or it overlaps the sequence. For example
            // sequence 2 with spacing 0x105 gives 0x02000105.
            this._value = (((errSequence) << 24) | (attrSpaceValue));
        }

        FormulaTreeNodeErrorWithSpaces(int innerValue)
        {
            this._value = innerValue;
        }

        public override int Sequence
        {
            get
            {
                return this._value >> 24;
            }
        }

        public override string ErrorString
        {
            get
            {
                return FormulaNodeError.GetBySequence(Sequence).ErrorString;
            }
        }

        public override byte ErrorValue
        {
            get
            {
                return FormulaNodeError.GetBySequence(Sequence).ErrorValue;
            }
        }

        public override FormulaCalcNodeDouble ErrorType
        {
            get
            {
                return FormulaNodeError.GetBySequence(Sequence).ErrorType;
            }
        }

        public override RefMode RetMode
        {
            get
            {
                // Only the reference error reports the 3-D reference mode; every other error
                // reports array mode.
                return (RefMode)(Sequence == FormulaNodeError.RefInstance.Sequence ? RefMode._3d : RefMode.Array);
            }
        }

        public override bool EqualsValue(IFormulaCalcNode another)
        {
            // Compares by sequence only, so spacing is ignored, and any node that is not an error
            // is unequal.
            return another.IsErrorNode ? ((FormulaNodeError)another).Sequence == Sequence : false;
        }

        public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            // The packed value is passed as it stands. Then two bytes are added for the error
            // token and its code, matching what ToBinary writes.
            FormulaAttrSpace.ToSize(this._value, buffer);
            buffer.DataSize += 2;
            return this;
        }

        public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            FormulaAttrSpace.ToBinary(this._value, buffer, 0);
            buffer.Buffer[buffer.DataSize++] = FormulaConst.TknErr;
            buffer.Buffer[buffer.DataSize++] = this.ErrorValue;
            return this;
        }

        public override int AttrSpaceValue
        {
            get
            {
                // Returns the spacing bits only; the sequence bits are masked off.
                return this._value & 0xFFFFFF;
            }
        }

        public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
        {
            if (attrSpaceValue == 0)
            {
                return this;
            }
            // A new node is built from the combined packed value, so this node is left unchanged.
            return new FormulaTreeNodeErrorWithSpaces(FormulaAttrSpace.Combine(this._value, attrSpaceValue));
        }

        public override IFormulaTreeNode RemoveAttrSpace()
        {
            // Dropping the spacing returns the shared plain error for this sequence rather than a
            // modified copy.
            return FormulaNodeError.GetBySequence(Sequence);
        }

        public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
        {
            // The spacing is written before the error text, the same order used by the other
            // ToString overload.
            FormulaAttrSpace.ToString(this._value, res);
            res.Append(this.ErrorString);
        }

        public override void ToString(StringBuilder res)
        {
            FormulaAttrSpace.ToString(this._value, res);
            res.Append(this.ErrorString);
        }

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder(16);
            ToString(strb);
            return strb.ToString();
        }
    }
}
