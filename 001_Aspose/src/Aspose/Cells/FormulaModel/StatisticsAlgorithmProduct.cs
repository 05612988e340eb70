/*
 * Multiplies all accepted numbers together. _isZero latches once a zero arrives, after which
 * further values are ignored and zeros are reported negligible, since nothing can move the product
 * away from 0. _hasValue lets Result return zero, not the initial 1, when nothing was processed.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmProduct : StatisticsAlgorithmMath
    {
        /// <summary>
        /// Starts at 1, the multiplicative identity, so the first value becomes the product.
        /// </summary>
        private double _value = 1;
        private bool _isZero = false;
        private bool _hasValue = false;

        public StatisticsAlgorithmProduct(bool ignoreError)
            : base(false, false, ignoreError)
        {
        }

        public override void Reset(int totalRowCount, int totalColCount)
        {
            _value = 1;
            _isZero = false;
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
            return _isZero;
        }

        protected override IFormulaCalcNode ProcessZero()
        {
            _hasValue = true;
            _isZero = true;
            _value = 0;
            return FormulaNodeBoolean.FalseInstance;
        }

        protected override IFormulaCalcNode ProcessZero(int count)
        {
            _hasValue = true;
            _isZero = true;
            _value = 0;
            return FormulaNodeBoolean.FalseInstance;
        }

        protected override IFormulaCalcNode ProcessValue(double d, bool isRef)
        {
            _hasValue = true;
            // A latched zero short-circuits the call instead of multiplying.
            if (_isZero)
            {
                return FormulaNodeBoolean.FalseInstance;
            }
            if (d == 0)
            {
                _isZero = true;
                _value = 0;
                return FormulaNodeBoolean.FalseInstance;
            }
            _value *= d;
            return null;
        }

        protected override IFormulaCalcNode ProcessValue(double d, int count)
        {
            _hasValue = true;
            if (_isZero)
            {
                return FormulaNodeBoolean.FalseInstance;
            }
            if (d == 0)
            {
                _isZero = true;
                _value = 0;
                return FormulaNodeBoolean.FalseInstance;
            }
            // A value repeated count times is multiplied in as one power: 3 with count 4
            // multiplies the product by 81.
            _value *= Math.Pow(d, count);
            return null;
        }
    }
}
