/*
 * Matches error values against an error criteria key. The key's Sequence is stored in bits 3 to 5
 * of the Criteria options word, and the FormulaNodeError is rebuilt from it on demand. Matching
 * subtracts the key's ErrorValue from the candidate's and passes the difference to Check;
 * non-error inputs yield IsNE.
 */
using Aspose.Cells.CellsSs; 

namespace Aspose.Cells.FormulaModel
{
    class CriteriaError: Criteria
    {
        /// <summary>
        /// The mask is three bits wide, so only sequences 0 to 7 survive the round trip. For
        /// example, sequence 5 is stored as 5 &lt;&lt; 3 = 0x28 and read back as (0x28 &amp; 0x38)
        /// &gt;&gt; 3 = 5.
        /// </summary>
        protected const int KEY_MASK=0x38;

        internal CriteriaError(byte oprToken, FormulaNodeError key)
            : base(oprToken, key.Sequence << 3)
        {
        }

        protected CriteriaError(byte oprToken, CriteriaError src)
            :base(oprToken, src)
        {}

        internal override Criteria DeriveInstance(byte oprToken)
        {
            return new CriteriaError(oprToken, this);
        }

        internal FormulaNodeError KeyValue
        {
            get 
            {
                return FormulaNodeError.GetBySequence((_optValue & KEY_MASK) >> 3);
            }
        }

        public override FormulaNodeType KeyType
        {
            get { return FormulaNodeType.Error; }
        }

        public override IFormulaCalcNode Key
        {
            get { return FormulaNodeError.GetBySequence((_optValue & KEY_MASK) >> 3); }
        }

        /// <summary>
        /// Under a not-equal operator, the key itself is a value that fails the criteria; otherwise
        /// the null node is returned.
        /// </summary>
        public override IFormulaCalcNode DeniedSample
        {
            get 
            {
                return IsNE ? this.Key : FormulaCalcNodeNull.Instance;
            }
        }

        public override bool Match(RawCellValueType plainType, object plainValue)
        {
            if (plainType == RawCellValueType.Error)
            {
                // The raw error payload is unboxed as a byte before subtracting, so plainValue
                // must box a byte.
                return Check((byte)plainValue - this.KeyValue.ErrorValue);
            }
            else
                return IsNE;
        }

        public override bool Match(IFormulaCalcNode simpleValue)
        {
            if (simpleValue.IsErrorNode)
            {
                return Check(((FormulaNodeError)simpleValue).ErrorValue - this.KeyValue.ErrorValue);
            }
            else
                return IsNE;
        }

		public override bool MatchValue(IFormulaCalcNode sameTypeValue)
		{
            return Check(((FormulaNodeError)sameTypeValue).ErrorValue - this.KeyValue.ErrorValue);
		}

		public override int CompareByValue(IFormulaCalcNode sameTypeValue)
		{
            // Returns the raw difference of ErrorValues rather than a clamped -1/0/+1, so only its
            // sign carries meaning.
            return ((FormulaNodeError)sameTypeValue).ErrorValue - this.KeyValue.ErrorValue;
		}

		public override int CompareValues(IFormulaCalcNode sameTypeValue1, IFormulaCalcNode sameTypeValue2)
		{
			return ((FormulaNodeError)sameTypeValue1).ErrorValue - ((FormulaNodeError)sameTypeValue2).ErrorValue;
		}
    }
}
