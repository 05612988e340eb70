/*
 * Matches any error value and nothing else, and its key is the shared NA error node. Every
 * instance is an EQ criterion with no options, because DeriveInstance ignores the requested token.
 * As a result, DeniedSample, which reads IsNE, always yields the null node.
 */
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
	internal class CriteriaAnyError : Aspose.Cells.FormulaModel.Criteria
	{
		internal CriteriaAnyError():base(TOK_2007_OPERATOR_CRITERIA_EQ, 0x00)
		{}

		#region overriden
		internal override Criteria DeriveInstance(byte oprToken)
		{
			return new CriteriaAnyError();
		}
		public override FormulaNodeType KeyType
		{
			get
			{
				return FormulaNodeType.Error;
			}
		}
		public override IFormulaCalcNode Key
		{
			get
			{
				return FormulaNodeError.NAInstance;
			}
		}
		public override IFormulaCalcNode DeniedSample
		{
			get
			{
				IFormulaCalcNode retVal = IsNE ? Key : FormulaCalcNodeNull.Instance;
				return retVal;
			}
		}

		public override bool Match(RawCellValueType plainType, object plainValue)
		{
			return (plainType == RawCellValueType.Error);
		}

		public override bool Match(IFormulaCalcNode simpleValue)
		{
			return simpleValue.IsErrorNode;
		}

		/// <summary>
		/// All errors count as the same value, so every comparison reports equality.
		/// </summary>
		public override bool MatchValue(IFormulaCalcNode sameTypeValue)
		{
			return true;
		}

		public override int CompareByValue(IFormulaCalcNode sameTypeValue)
		{
			return 0;
		}

		public override int CompareValues(IFormulaCalcNode sameTypeValue1, IFormulaCalcNode sameTypeValue2)
		{
			return 0;
		}

		#endregion

	}
}
