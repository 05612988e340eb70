/*
 * Declares a node of a parsed formula tree that carries token data and attaches children. It
 * converts between formula text in a char array, a binary buffer and a calc node, with ToSize and
 * ToBinary both taking a FormulaBinaryBuffer. Attribute spacing can be combined into a node or
 * removed, and visitors reach the node through Process or its children through ProcessChildren.
 */
using System.Text;
using Aspose.Cells.Utility;
namespace Aspose.Cells.FormulaModel
{
	internal interface IFormulaTreeNode : IFormulaToken {
		bool IsOperatorTwo { get; }

		bool IsClosed { get; }

		bool IsBinary { get; }

		bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo);

		void ToString(StringBuilder res);

		void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res);

		IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo);

		IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer);

		IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer);

		IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo);

		int AttrSpaceValue { get; }

		IFormulaTreeNode CombineAttrSpace(int attrSpaceValue);

		IFormulaTreeNode RemoveAttrSpace();

		IFormulaTreeNode Process(FormulaTreeNodeHandler visitor);

		void ProcessChildren(FormulaTreeNodeHandler visitor);
	}
}
