/*
 * Base for formula parse-tree nodes that act as leaf operands unless overridden. By default a node
 * reports itself closed, not binary and not a two-operand operator, and Parse returns it
 * unchanged. AttachChild refuses any child by reporting a formula error. Process is the visitor
 * entry point that every node shares.
 */
using System.Text;

namespace Aspose.Cells.FormulaModel
{
	internal abstract class AbstractFormulaTreeNode : IFormulaTreeNode, IFormulaToken
	{
		public abstract byte TokenId { get; }

		public abstract RefMode RetMode { get; }

		public abstract IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer);

		public abstract IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer);

		public abstract IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo);

		public abstract int AttrSpaceValue { get; }

		public abstract IFormulaTreeNode CombineAttrSpace(int attrSpaceValue);

		public abstract IFormulaTreeNode RemoveAttrSpace();

		public abstract void ToString(System.Text.StringBuilder res);

		public abstract void ToString(char[] cs, FormulaParseRelInfo relInfo, System.Text.StringBuilder res);

		public virtual bool IsOperatorTwo
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsClosed
		{
			get
			{
				return true;
			}
		}

		public virtual bool IsBinary
		{
			get
			{
				return false;
			}
		}

		public virtual IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
		{
			return this;
		}

		public virtual bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
		{
			relInfo.OnFormulaError("Simple operand should not have child.");
			return false;
		}

		/// <summary>
		/// A handler with HandlerType 0 rewrites nodes, and its return value replaces this node.
		/// Any other handler only walks the children, which does nothing for a leaf, so the node
		/// stays in place.
		/// </summary>
		public virtual IFormulaTreeNode Process(FormulaTreeNodeHandler visitor)
		{
			if (visitor.HandlerType == 0)
			{
				return visitor.Process(this);
			}
			ProcessChildren(visitor);
			return this;
		}

		public virtual void ProcessChildren(FormulaTreeNodeHandler visitor)
		{
		}
	}
}
