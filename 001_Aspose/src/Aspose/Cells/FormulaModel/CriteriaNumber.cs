/*
 * Matches numeric values against a double key, using the tolerant CalcMath.IsEqual for equality
 * and -1/0/+1 for order. The constructors set near-zero keys to 0. Bits 3–4 of the options word
 * record whether the key is zero, an integer, an integer reached by stepping away from zero, or
 * not an integer; IntKeyValue and the zero-key paths read these bits. Raw Double and RK cell
 * values and numeric calc nodes are turned into a comparison that Check judges; other types yield
 * IsNE.
 */
using System;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
    class CriteriaNumber : Criteria
    {
        /// <summary>
        /// The four flags share the two bits masked by KEY_INTFLAG (0x18).
        /// </summary>
        internal const int KEY_FLAG_NOTINT = 0x00;
        internal const int KEY_FLAG_ZERO = 0x08;
        internal const int KEY_FLAG_INTDOWN = 0x10;
        internal const int KEY_FLAG_INTUP = 0x18;
        const int KEY_INTFLAG = 0x18;
        /// <summary>
        /// Each key-taking constructor stores any value that NumberHelper.IsZero accepts as exactly
        /// 0.
        /// </summary>
        protected readonly double _key;


        internal CriteriaNumber(byte oprToken, double key)
            : base(oprToken, GetIntFlag(key))
        {
            _key = NumberHelper.IsZero(key) ? 0 : key;
        }

        internal CriteriaNumber(byte oprToken)
            : base(oprToken, KEY_FLAG_ZERO)
        { _key = 0; }


        /// <summary>
        /// Extra options are ORed over the flag, so they must leave bits 3–4 clear, or IsZeroKey,
        /// IsIntKey and IntKeyValue would read the wrong flag.
        /// </summary>
        protected CriteriaNumber(byte oprToken, double key, int options)
            : base(oprToken, GetIntFlag(key) | options)
        {
            _key = NumberHelper.IsZero(key) ? 0 : key;
        }

        protected CriteriaNumber(byte oprToken, CriteriaNumber src)
            : base(oprToken, src)
        { _key = src._key; }

        /// <summary>
        /// InIntRange guards the (int) cast. Truncation goes toward zero, so a key just below 3
        /// that IsEqual counts as 3 truncates to 2, fails the first test and gets INTUP.
        /// IntKeyValue then returns 2 + 1 = 3; for a negative key the step is away from zero.
        /// </summary>
        internal static int GetIntFlag(double key)
        {
            if (NumberHelper.IsZero(key))
            {
                return KEY_FLAG_ZERO;
            }
            if (NumberHelper.InIntRange(key))
            {
                int val = (int)key;
                if (CalcMath.IsEqual(key, val))
                {
                    return KEY_FLAG_INTDOWN;
                }
                if (CalcMath.IsEqual(key, key < 0 ? --val : ++val))
                {
                    return KEY_FLAG_INTUP;
                }
            }
            return KEY_FLAG_NOTINT;
        }

        internal override Criteria DeriveInstance(byte oprToken)
        {
            return new CriteriaNumber(oprToken, this);
        }

        internal bool IsZeroKey
        {
            get { return (_optValue & KEY_INTFLAG) == KEY_FLAG_ZERO; }
        }

        internal bool IsIntKey
        {
            get { return (_optValue & KEY_INTFLAG) != KEY_FLAG_NOTINT; }
        }

        internal int IntKeyValue
        {
            get
            {
                // Example: key 7 has INTDOWN and gives 7. A key a hair below -3 truncates to -2,
                // has INTUP, and gives -2 - 1 = -3.
                return ((_optValue & KEY_INTFLAG) == KEY_FLAG_INTUP) ? (int)_key + (_key < 0 ? -1 : 1) : (int)_key;
            }
        }

        public override FormulaNodeType KeyType
        {
            get { return FormulaNodeType.Double; }
        }

        public override IFormulaCalcNode Key
        {
            get
            {
                if (this.IsZeroKey)
                {
                    return FormulaCalcNodeDouble.VALUENODE_ZERO;
                }
                return new FormulaCalcNodeDouble(_key);
            }
        }

        public double KeyValue
        {
            get
            {
                return _key;
            }
        }

       	public override bool MatchAllNumber
		{
			get { return false; }
		}
		public override bool DenyAllNumber
		{
			get { return false; }
		}
		public override double[] FiniteMatchedNumeric
		{
			// Under equal, only the key itself can match, so the array has one element; otherwise
			// null is returned.
			get { return IsEQ ? new double[1] { _key } : null; }
		}
		public override double[] FiniteDeniedNumeric
		{
			get { return IsNE ? new double[1] { _key } : null; }
		}

        public override bool Match(RawCellValueType plainType, object plainValue)
        {
            if (plainType == RawCellValueType.Double)
            {
                return Match((double)plainValue);
            }
            else if (plainType == RawCellValueType.RK)
            {
                // RK values arrive boxed as int and are widened to double before comparing.
                int k = (int)plainValue;
                return Match((double)k);
            }
            else
                return IsNE;
        }

        public override bool Match(IFormulaCalcNode simpleValue)
        {
            if (simpleValue.IsNumericNode)
            {
                return MatchValue(simpleValue);
            }
            else
                return IsNE;
        }

		/// <summary>
		/// The node must be a FormulaCalcNodeDouble, since CompareByValue casts it.
		/// </summary>
		public override bool MatchValue(IFormulaCalcNode sameTypeValue)
		{
            return Check(CompareByValue(sameTypeValue));
		}
        public bool Match(double dv)
        {
            return Check(this.Compare(dv));
        }

        /// <summary>
        /// With a zero key, the Epsilon bounds admit only an exact 0, since Double.Epsilon is the
        /// smallest positive double; for example, 1e-320 compares as +1. Other keys use
        /// CalcMath.IsEqual, so values within its tolerance of the key compare as 0.
        /// </summary>
        public int Compare(double dv)
        {
            if (this.IsZeroKey)
            {
                if (dv < Double.Epsilon && dv > -Double.Epsilon)
                {
                    return 0;
                }
                else
                    return dv > 0 ? +1 : -1;
            }
            if (CalcMath.IsEqual(dv, _key))
            {
                return 0;
            }
            else
                return dv > _key ? +1 : -1;
        }

		/// <summary>
		/// Same as Compare(double), except that a zero key also accepts anything
		/// NumberHelper.IsZero treats as zero.
		/// </summary>
		public override int CompareByValue(IFormulaCalcNode sameTypeValue)
		{
            double dv = ((FormulaCalcNodeDouble)sameTypeValue).DoubleValue;
            if (this.IsZeroKey)
            {
                if (NumberHelper.IsZero(dv))
                {
                    return 0;
                }
                else
                    return dv > 0 ? +1 : -1;
            }
            if (CalcMath.IsEqual(dv, _key))
            {
                return 0;
            }
            else
                return dv > _key ? +1 : -1;
		}

		/// <summary>
		/// Compares the two values with each other and ignores the key. A zero second value is
		/// tested with NumberHelper.IsZero on both sides before falling back to CalcMath.IsEqual.
		/// </summary>
		public override int CompareValues(IFormulaCalcNode sameTypeValue1, IFormulaCalcNode sameTypeValue2)
		{
            double dv1 = ((FormulaCalcNodeDouble)sameTypeValue1).DoubleValue,
                dv2 = ((FormulaCalcNodeDouble)sameTypeValue2).DoubleValue;

            if (NumberHelper.IsZero(dv2))
            {
                if (NumberHelper.IsZero(dv1))
                {
                    return 0;
                }
                return dv1 > 0 ? +1 : -1;
            }
            if (CalcMath.IsEqual(dv1, dv2))
            {
                return 0;
            }
            return dv1 > dv2 ? +1 : -1;
		}

		/// <summary>
		/// Key-free helper that returns 1, 0 or -1 within CalcMath.IsEqual's tolerance.
		/// </summary>
		internal static int Compare(double dv1, double dv2)
		{
			if (CalcMath.IsEqual(dv1, dv2))
			{
				return 0;
			}
			else if (dv1 > dv2)
			{
				return 1;
			}
			return -1;
		}
    }

}
