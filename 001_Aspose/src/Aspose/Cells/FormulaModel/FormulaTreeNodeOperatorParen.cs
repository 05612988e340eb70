/*
 * Models parentheses around one child in the token stream: the child is serialized first, then any
 * spacing for the opening and closing parentheses, then the paren token, giving postfix order.
 * Both spacing values share the inherited _attrSpaceValue, the opening one in the low 16 bits and
 * the closing one in the high 16 bits. SetInternalAttrSpace overwrites the whole field, so it must
 * come before SetCloseAttrSpace.
 */
using System;
using System.Text;

namespace Aspose.Cells.FormulaModel {
	///<summary>
	/// tParen
	///</summary>
	internal class FormulaTreeNodeOperatorParen: FormulaTreeNodeOperatorUnary {
		public FormulaTreeNodeOperatorParen(): base() {

		}

		public override byte TokenId {
			get {
				return 0x15;
			}
		}

		public override RefMode RetMode {
			get {
				// Returns whatever the child returns, so parentheses do not change reference or
				// value mode.
				return (_child).RetMode;
			}
		}

		protected override FormulaCalcNodeOperatorUnary CreateCalcNodeInstance() {
			return FormulaCalcNodeOperatorUnary.CreateInstanceParen();
		}

		internal void SetInternalAttrSpace(int innerValue) {
			_attrSpaceValue = innerValue;
		}

		internal void SetCloseAttrSpace(int attrSpaceValue) {
			// Shifts the closing spacing into the high half; OR-ing keeps the opening value in the
			// low half.
			_attrSpaceValue |= (attrSpaceValue << 16);
		}

		private int OpenAttrSpaceValue {
			get {
				return _attrSpaceValue & 0xffff;
			}
		}

		private int CloseAttrSpaceValue {
			get {
				// A closing value with bit 15 set makes the int negative; masking with 0x7fff0000
				// drops the sign bit before shifting, and 0x8000 puts it back. Example: 0x8001 is
				// stored as 0x80010000 and reads back as 0x8001.
				if(_attrSpaceValue < 0) {
					return 0x8000 | ((_attrSpaceValue & 0x7fff0000) >> 16);
				}
				return (_attrSpaceValue & 0x7fff0000) >> 16;
			}
		}

		public override String Sign {
			get {
				return "()";
			}
		}

		public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer) {
			// The child is replaced by the node it returns, such as a parsed literal; null aborts
			// the pass.
			_child = _child.ToSize(cs, relInfo, buffer);
			if(_child == null)
				return null;
			int value = OpenAttrSpaceValue;
			if(value != 0) {
				FormulaAttrSpace.ToSize(value, buffer);
			}
			value = CloseAttrSpaceValue;
			if(value != 0) {
				FormulaAttrSpace.ToSize(value, buffer);
			}
			// One byte for the paren token itself.
			buffer.DataSize++;
			return this;
		}

		public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer) {
			_child = _child.ToBinary(cs,relInfo,buffer);
			if(_child == null) {
				return null;
			}
			int value = OpenAttrSpaceValue;
			if(value != 0) {
				FormulaAttrSpace.ToBinary(value, buffer, 2);
			}
			value = CloseAttrSpaceValue;
			if(value != 0) {
				FormulaAttrSpace.ToBinary(value, buffer, 4);
			}
			buffer.Buffer[buffer.DataSize++] = TokenId;
			return this;
		}

		public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res) {
			int value = OpenAttrSpaceValue;
			if(value != 0) {
				FormulaAttrSpace.ToString(value, res);
			}
			// Text order differs from binary order: opening spacing, '(', child, closing spacing,
			// ')'.
			res.Append('(');
			if(_child != null) {
				_child.ToString(cs,relInfo,res);
			}
			value = CloseAttrSpaceValue;
			if(value != 0) {
				FormulaAttrSpace.ToString(value, res);
			}
			res.Append(')');
		}

		public override void ToString(StringBuilder res) {
			int value = OpenAttrSpaceValue;
			if(value != 0) {
				FormulaAttrSpace.ToString(value, res);
			}
			res.Append('(');
			if(_child != null) {
				_child.ToString(res);
			}
			value = CloseAttrSpaceValue;
			if(value != 0) {
				FormulaAttrSpace.ToString(value, res);
			}
			res.Append(')');
		}


	}
}
