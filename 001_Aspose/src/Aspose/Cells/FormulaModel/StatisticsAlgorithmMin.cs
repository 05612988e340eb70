/*
 * Tracks the smallest number seen, for minimum-style functions built on the non-strict numeric
 * base. _hasValue separates "nothing seen" from a real minimum, and Result returns zero when no
 * number was processed.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmMin : StatisticsAlgorithmMath
    {
        private bool _hasValue;
        private double _value = 0;

        public StatisticsAlgorithmMin(bool isA, bool ignoreError)
            : base(isA, false, ignoreError)
        {
            // Clears _hasValue. Reset ignores its arguments, so the -1 values only fill the
            // signature.
            Reset(-1, -1);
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
            // A zero cannot lower a minimum that is already 0 or less. After -2 a zero is
            // skippable; after 4 a zero drops the result to 0.
            return _hasValue && _value <= 0;
        }

        protected override IFormulaCalcNode ProcessZero()
        {
            if (_hasValue)
            {
                if (_value > 0)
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
                if (d < _value)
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
        /// A repeated value cannot change the minimum beyond its first occurrence, so count is
        /// ignored.
        /// </summary>
        protected override IFormulaCalcNode ProcessValue(double d, int count)
        {
            return ProcessValue(d, false);
        }
    }
}
