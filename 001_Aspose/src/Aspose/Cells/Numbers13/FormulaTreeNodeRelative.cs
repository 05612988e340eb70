/*
 * Represents a cell or range reference stored as row and column offsets with a relative flag per
 * axis, and resolves it into a regular reference node only when needed. Parse adds the base row
 * and column from FormulaParseRelInfo to relative axes and builds a start address (whole column,
 * whole row or single cell). When endNode is set, it also builds an end address for a range.
 * ToSize, ToBinary and ToFormulaCalcNode all delegate to the node that Parse returns, and
 * whitespace attributes collected through CombineAttrSpace are carried over to it.
 */
using System.Text;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Numbers13
{
	internal class FormulaTreeNodeRelative : AbstractFormulaTreeNode
	{
		internal FormulaTreeNodeRelative(ExternRefPart externRefPart, int rowOffset, bool isRelativeRow, int colOffset, bool isRelativeColumn)
		{
			this.externRefPart = externRefPart;
			this.mStartRowOffset = rowOffset;
			this.mStartColOffset = colOffset;
			this.isRelativeStartRow = isRelativeRow;
			this.isRelativeStartColumn = isRelativeColumn;
		}

		/// <summary>
		/// Returns 37 when an endNode makes this node a range, and 36 for a single reference.
		/// </summary>
		public override byte TokenId
		{
			get
			{
				if (this.endNode != null)
				{
					return 37;
				}
				return 36;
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
		/// Zero leaves the stored value untouched. The node changes itself and returns this rather
		/// than a copy.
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

		public override RefMode RetMode
		{
			get
			{
				return RefMode.Reference;
			}
		}

		public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
		{
			int startRow = this.mStartRowOffset;
			// A row offset of 1048576 marks a whole-column reference and is never shifted;
			// likewise, a column offset of 16384 marks a whole row. For example, relative row
			// offset 2 with base row 10 gives row 12.
			if (this.isRelativeStartRow && startRow != 1048576)
			{
				startRow += relInfo.BaseRow;
			}
			int startColumn = this.mStartColOffset;
			if (this.isRelativeStartColumn && startColumn != 16384)
			{
				startColumn += relInfo.BaseColumn;
			}
			long startAddress = 0L;
			// The row marker is checked first, so a reference carrying both markers becomes a
			// single column.
			if (startRow == 1048576)
			{
				startAddress = ReferenceParser.BuildSingleColumn(startColumn, this.isRelativeStartColumn);
			}
			else if (startColumn == 16384)
			{
				startAddress = ReferenceParser.BuildSingleRow(startRow, this.isRelativeStartRow);
			}
			else
			{
				startAddress = ReferenceParser.BuildAddress(startRow, this.isRelativeStartRow, startColumn, this.isRelativeStartColumn);
			}
			if (this.endNode == null)
			{
				IFormulaTreeNode formulaTreeNode = ((this.externRefPart == null) ? ReferenceParser.CreateInstance(startAddress) : ReferenceParser.CreateInstance(this.externRefPart, startAddress));
				if (this._attrSpaceValue != 0)
				{
					formulaTreeNode = formulaTreeNode.CombineAttrSpace(this._attrSpaceValue);
				}
				return formulaTreeNode;
			}
			// The end address is always built as a cell address, shifting each relative axis of
			// endNode by the same base.
			int endRow = this.endNode.mStartRowOffset;
			if (this.endNode.isRelativeStartRow)
			{
				endRow += relInfo.BaseRow;
			}
			int endColumn = this.endNode.mStartColOffset;
			if (this.endNode.isRelativeStartColumn)
			{
				endColumn += relInfo.BaseColumn;
			}
			long endAddress = ReferenceParser.BuildAddress(endRow, this.endNode.isRelativeStartRow, endColumn, this.endNode.isRelativeStartColumn);
			IFormulaTreeNode rangeNode = ((this.externRefPart == null) ? ReferenceParser.CreateInstance(startAddress, endAddress) : ReferenceParser.CreateInstance(this.externRefPart, startAddress, endAddress));
			if (this._attrSpaceValue != 0)
			{
				rangeNode = rangeNode.CombineAttrSpace(this._attrSpaceValue);
			}
			return rangeNode;
		}

		/// <summary>
		/// Parse runs again on every call, so each call resolves against the relInfo it is given;
		/// this node is returned, not the resolved one.
		/// </summary>
		public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			this.Parse(cs, relInfo).ToSize(cs, relInfo, buffer);
			return this;
		}

		public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			this.Parse(cs, relInfo).ToBinary(cs, relInfo, buffer);
			return this;
		}

		public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
		{
			return this.Parse(cs, relInfo).ToFormulaCalcNode(cs, relInfo);
		}

		/// <summary>
		/// The char array and relInfo are ignored, so the text shows raw offsets rather than
		/// resolved addresses.
		/// </summary>
		public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
		{
			this.ToString(res);
		}

		/// <summary>
		/// Output has the form R|row,col| and uses the start offsets only; offsets 3 and 2 give
		/// "R|3,2|", and endNode is not printed.
		/// </summary>
		public override void ToString(StringBuilder res)
		{
			if (this._attrSpaceValue != 0)
			{
				FormulaAttrSpace.ToString(this._attrSpaceValue, res);
			}
			res.Append("R|");
			string rowText = PalFormatter.IntToStr(this.mStartRowOffset);
			res.Append(rowText);
			res.Append(',');
			string columnText = PalFormatter.IntToStr(this.mStartColOffset);
			res.Append(columnText);
			res.Append('|');
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			this.ToString(stringBuilder);
			return stringBuilder.ToString();
		}

		private int _attrSpaceValue;

		internal int mStartRowOffset;

		internal bool isRelativeStartRow;

		internal bool isRelativeStartColumn;

		internal int mStartColOffset;

		/// <summary>
		/// When set, this node is the start of a range. endNode supplies only its offsets and
		/// relative flags; its own attributes and extern part are not used.
		/// </summary>
		internal FormulaTreeNodeRelative endNode;

		/// <summary>
		/// Null selects the CreateInstance overloads that take no extern part.
		/// </summary>
		internal ExternRefPart externRefPart = null;
	}
}
