/*
 * Criteria for a blank key. A blank candidate yields IsEQ and any non-blank candidate yields IsNE,
 * for both raw cell values and calc nodes. Because all blanks are alike, CompareByValue and
 * CompareValues return 0 whatever they are given.
 */
using Aspose.Cells.CellsSs; 

namespace Aspose.Cells.FormulaModel
{
    class CriteriaNull: Criteria
    {
        internal CriteriaNull(byte oprToken)
            : base(oprToken, 0)
        {}

        /// <summary>
        /// Passes options straight to the base, whereas the single-argument constructor uses 0.
        /// </summary>
        internal CriteriaNull(byte oprToken, int options)
            : base(oprToken, options)
        {}

        protected CriteriaNull(byte oprToken, CriteriaNull src)
            : base(oprToken, src)
        { }

        internal override Criteria DeriveInstance(byte oprToken)
        {
            return new CriteriaNull(oprToken, this);
        }

        public override FormulaNodeType KeyType
        {
            get { return FormulaNodeType.Null; }
        }

        public override IFormulaCalcNode Key
        {
            // The key is the shared null node, so nothing key-specific is stored per instance.
            get { return FormulaCalcNodeNull.Instance; }
        }

        public override bool Match(RawCellValueType plainType, object plainValue)
        {
            if (plainType == RawCellValueType.Null)
            {
                return IsEQ;
            }
            else
                return IsNE;
        }

        public override bool Match(IFormulaCalcNode simpleValue)
        {
            if (simpleValue.IsNullNode)
            {
                return IsEQ;
            }
            else
                return IsNE;
        }

		/// <summary>
		/// All blanks are equal, so a same-type value matches as a blank does in Match and compares as 0.
		/// </summary>
		public override bool  MatchValue(IFormulaCalcNode sameTypeValue)
		{
			return Match(sameTypeValue);
		}

		public override int  CompareByValue(IFormulaCalcNode sameTypeValue)
		{
			return 0;
		}

		public override int CompareValues(IFormulaCalcNode sameTypeValue1, IFormulaCalcNode sameTypeValue2)
		{
			return 0;
		}
    }
}
