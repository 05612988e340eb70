/*
 * Singleton node for an empty formula operand. It has no value, prints as an empty string and
 * builds a missing-argument tree node. It converts to empty text, to FALSE, or to zero when the
 * accepted type allows null.
 */
using System.Text;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaCalcNodeNull : FormulaCalcNodeAbstract
	{
		/// <summary>
		/// The private constructor makes this the only instance.
		/// </summary>
		internal static readonly FormulaCalcNodeNull Instance = new FormulaCalcNodeNull();

		public override byte TokenId
		{
			get
			{
				return 22;
			}
		}

		public override FormulaNodeType NodeType
		{
			get
			{
				return FormulaNodeType.Null;
			}
		}

		public override object NodeValue
		{
			get
			{
				return null;
			}
		}

		public override bool IsNullNode
		{
			get
			{
				return true;
			}
		}

		private FormulaCalcNodeNull()
		{
		}

		public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
		{
			return null;
		}

		public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
		{
		}

		/// <summary>
		/// Returns null instead of zero when AcceptNull rejects the requested type, so callers must
		/// handle a missing number.
		/// </summary>
		public override FormulaCalcNodeDouble ToDoubleValue(FormulaCalcRelInfo relInfo, FormulaValueAcceptedType type)
		{
			if (FormulaNodeValueUtil.AcceptNull(type))
			{
				return FormulaCalcNodeDouble.VALUENODE_ZERO;
			}
			return null;
		}

		public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo)
		{
			return FormulaCalcNodeString.VALUENODE_EMPTY;
		}

		public override FormulaNodeBoolean ToBooleanValue(FormulaCalcRelInfo relInfo)
		{
			return FormulaNodeBoolean.FalseInstance;
		}

		public override string ToString(FormulaBuildRelInfo relInfo)
		{
			return "";
		}

		public override string ToString()
		{
			return "";
		}

		public override bool EqualsValue(IFormulaCalcNode another)
		{
			return another.IsNullNode;
		}

		public override IFormulaCalcNode FindEqualsValue(IFormulaCalcNode toFind)
		{
			return toFind.IsNullNode ? this : null;
		}

		public override IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo)
		{
			return FormulaTreeNodeMiss.Instance;
		}

		/// <summary>
		/// Only this same instance compares as 0; anything else returns 1, even when EqualsValue
		/// would report a match.
		/// </summary>
		public override int CompareTo(object another)
		{
			return (object)this == another ? 0 : 1;
		}
	}
}
