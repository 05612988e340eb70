/*
 * Represents a missing function argument: it serializes to a single token byte, prints as nothing
 * and evaluates to FormulaCalcNodeNull.Instance. The bare node is a shared singleton, so adding
 * spacing creates a FormulaTreeNodeMissWithSpaces that carries the value in a readonly field;
 * Instance itself is never changed, and RemoveAttrSpace returns it again.
 */
using System;
using System.Text;

namespace Aspose.Cells.FormulaModel {
	///<summary>
	/// tMissArg
	///</summary>
	internal class FormulaTreeNodeMiss: AbstractFormulaTreeNode {

		/// <summary>
		/// Variant that writes spacing before the token; it is immutable, so combining more spacing
		/// builds a new node.
		/// </summary>
		private class FormulaTreeNodeMissWithSpaces: FormulaTreeNodeMiss {

			private readonly int _attrSpaceValue;

			internal FormulaTreeNodeMissWithSpaces(int attrSpaceValue): base() {
				_attrSpaceValue = attrSpaceValue;
			}

			public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer) {
				// The size pass counts the spacing first and then one byte for the token, in the
				// same order ToBinary writes them.
				FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				buffer.DataSize++;
				return this;
			}

			public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer) {
				FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
				buffer.Buffer[buffer.DataSize++] = TokenId;
				return this;
			}

			public override int AttrSpaceValue {
				get {
					return _attrSpaceValue;
				}
			}

			public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue) {
				if(attrSpaceValue == 0) {
					return this;
				}
				// Merges with the existing spacing instead of replacing it.
				return new FormulaTreeNodeMissWithSpaces(FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue));
			}

			/// <summary>
			/// Only the spacing is printed; a missing argument has no text of its own.
			/// </summary>
			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res) {
				FormulaAttrSpace.ToString(_attrSpaceValue, res);
			}

			public override void ToString(StringBuilder res) {
				FormulaAttrSpace.ToString(_attrSpaceValue, res);
			}

			public override String ToString() {
				StringBuilder res = new StringBuilder();
				FormulaAttrSpace.ToString(_attrSpaceValue, res);
				return res.ToString();
			}
		}



		/// <summary>
		/// Shared instance; the private constructor limits creation to this one and the spacing
		/// variant.
		/// </summary>
		internal static readonly FormulaTreeNodeMiss Instance = new FormulaTreeNodeMiss();

		private FormulaTreeNodeMiss()
		: base() {
		}

		public override byte TokenId {
			get {
				return 0x16;
			}
		}

		public override RefMode RetMode {
			get {
				return RefMode.Value;
			}
		}

		public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer) {
			// One byte for the token and nothing else.
			buffer.DataSize++;
			return this;
		}

		public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer) {
			buffer.Buffer[buffer.DataSize++] = TokenId;
			return this;
		}

		public override int AttrSpaceValue {
			get {
				return 0;
			}
		}

		public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue) {
			if(attrSpaceValue == 0) {
				return this;
			}
			// Zero spacing keeps the singleton; any other value moves to the spacing variant.
			return new FormulaTreeNodeMissWithSpaces(attrSpaceValue);
		}

		public override IFormulaTreeNode RemoveAttrSpace() {
			return Instance;
		}

		public override IFormulaCalcNode ToFormulaCalcNode(char[] cs,FormulaParseRelInfo relInfo) {
			return FormulaCalcNodeNull.Instance;
		}

		public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res) {
			// nothing.
		}

		public override void ToString(StringBuilder res) {
			// nothing.
		}

		public override String ToString() {
			return "";
		}
	}
}
