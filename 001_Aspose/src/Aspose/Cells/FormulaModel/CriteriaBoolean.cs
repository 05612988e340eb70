/*
 * Matches cell values against a TRUE/FALSE criteria key. The key is stored as bit 8 of the options
 * word that Criteria keeps. Raw cell values and calc nodes both go through MatchValue(bool), which
 * turns the value/key pair into a -1/0/+1 comparison with FALSE ordered below TRUE and hands it to
 * Check. Non-Boolean inputs fall back to IsNE.
 */
using System;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
    class CriteriaBoolean: Criteria
    {
        /// <summary>
        /// Set when the key is TRUE; a clear bit means the key is FALSE.
        /// </summary>
        protected const int KEY_OPTION=8;

        internal CriteriaBoolean(byte oprToken, bool key)
            : base(oprToken, key ? KEY_OPTION : 0)
        {
        }

        /// <summary>
        /// Extra options are merged with the key bit, so they should leave bit 8 clear, or a FALSE
        /// key would read back as TRUE.
        /// </summary>
        internal CriteriaBoolean(byte oprToken, bool key, int options)
            : base(oprToken, key ? options | KEY_OPTION : options)
        {
        }

        /// <summary>
        /// Copies src's state through the base so DeriveInstance can swap the operator token while
        /// keeping the same key.
        /// </summary>
        protected CriteriaBoolean(byte oprToken, CriteriaBoolean src):base(oprToken, src)
        {}

        internal override Criteria DeriveInstance(byte oprToken)
        {
            return new CriteriaBoolean(oprToken, this);
        }

        public override FormulaNodeType KeyType
        {
            get { return FormulaNodeType.Boolean; }
        }

        public override IFormulaCalcNode Key
        {
            get { return FormulaNodeBoolean.GetInstance(this.KeyValue); }
        }

        public bool KeyValue
        {
            get
            {
                return (_optValue & KEY_OPTION) != 0;
            }
        }

        public override bool Match(RawCellValueType plainType, object plainValue)
        {
            if (plainType == RawCellValueType.Bool)
            {
                return MatchValue((bool)plainValue);
            }
            else
                return IsNE;
        }

        public override bool Match(IFormulaCalcNode simpleValue)
        {
            if (simpleValue.IsBooleanNode)
            {
                return MatchValue(((FormulaNodeBoolean)simpleValue).BooleanValue);
            }
            else
                return IsNE;
        }

		public override bool MatchValue(IFormulaCalcNode sameTypeValue)
		{
			return this.MatchValue(((FormulaNodeBoolean)sameTypeValue).BooleanValue);
		}

		/// <summary>
		/// Orders the given value against the key. For example, value TRUE with key FALSE gives +1,
		/// and value FALSE with key TRUE gives -1.
		/// </summary>
		public override int CompareByValue(IFormulaCalcNode sameTypeValue)
		{
			if (((FormulaNodeBoolean)sameTypeValue).BooleanValue)
			{
				return this.KeyValue ? 0 : +1;
			}
			else
				return this.KeyValue ? -1 : 0;
		}

		public override int CompareValues(IFormulaCalcNode sameTypeValue1, IFormulaCalcNode sameTypeValue2)
		{
			if (((FormulaNodeBoolean)sameTypeValue1).BooleanValue)
			{
				return ((FormulaNodeBoolean)sameTypeValue2).BooleanValue ? 0 : +1;
			}
			else
				return ((FormulaNodeBoolean)sameTypeValue2).BooleanValue ? -1:0;
		}

        /// <summary>
        /// Example: key TRUE and val FALSE gives Check(-1), because FALSE sits below TRUE; equal
        /// values always pass 0.
        /// </summary>
        public bool MatchValue(bool val)
        {
            if (this.KeyValue)
            {
                if (val)
                {
                    return Check(0);
                }
                else
                    return Check(-1);
            }
            else
            {
                if (val)
                {
                    return Check(1);
                }
                else
                    return Check(0);
            }
        }
    }
}
