/*
 * Tracks the largest number seen, for maximum-style functions built on the non-strict numeric
 * base. _hasValue separates "nothing seen" from a real maximum, and Result returns zero when no
 * number was processed.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmMax : StatisticsAlgorithmMath
    {
        private double _value;
        /// <summary>
        /// Stays false until the first value or zero arrives, so the first input sets _value
        /// whatever its sign.
        /// </summary>
        private bool _hasValue = false;

        public StatisticsAlgorithmMax(bool isA, bool ignoreError)
            : base(isA, false, ignoreError)
        {
        }

        public override void Reset(int totalRowCount, int totalColCount)
        {
            _hasValue = false;
        }

        public override IFormulaCalcNode Result
        {
            get
            {
                if (_hasValue)
                {
                    return new FormulaCalcNodeDouble(_value);
                }
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            }
        }

        protected override bool IsNegligibleZeroAlways()
        {
            return false;
        }

        protected override bool IsNegligibleZero()
        {
            // A zero cannot raise a maximum that is already 0 or more. After 5 a zero is
            // skippable; after -3 a zero lifts the result to 0.
            return _hasValue && _value >= 0;
        }

        /// <summary>
        /// Unlike ProcessValue, a zero can only raise a negative maximum to 0, or start the maximum
        /// at 0.
        /// </summary>
        protected override IFormulaCalcNode ProcessZero()
        {
            if (_hasValue)
            {
                if (_value < 0)
                {
                    _value = 0;
                }
            }
            else
            {
                _hasValue = true;
                _value = 0;
            }
            return FormulaNodeBoolean.FalseInstance;
        }

        protected override IFormulaCalcNode ProcessZero(int count)
        {
            return ProcessZero();
        }

        protected override IFormulaCalcNode ProcessValue(double d, bool isRef)
        {
            if (_hasValue)
            {
                if (d > _value)
                {
                    _value = d;
                }
            }
            else
            {
                _hasValue = true;
                _value = d;
            }
            return FormulaNodeBoolean.FalseInstance;
        }

        /// <summary>
        /// Repeats of the same value cannot change a maximum, so count is ignored.
        /// </summary>
        protected override IFormulaCalcNode ProcessValue(double d, int count)
        {
            return ProcessValue(d, false);
        }
    }
}
