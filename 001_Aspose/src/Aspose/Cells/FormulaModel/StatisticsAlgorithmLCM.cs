/*
 * Computes a least common multiple over the integer parts of numeric inputs, which arrive one at a
 * time through the base class's Process dispatch. _value holds the running multiple, starting at
 * 1, and each new integer is folded into it with the shared Gcd helper. A zero input sets it to 0,
 * where it stays until Reset. Result wraps the current _value as a double node.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmLCM : StatisticsAlgorithmMath
    {
        /// <summary>
        /// Running multiple. It starts at 1 so that the first integer seen replaces it, and 0 means
        /// a zero has been seen.
        /// </summary>
        private int _value = 1;

        public StatisticsAlgorithmLCM()
            : base(false, true, false)
        {
        }

        public override void Reset(int totalRowCount, int totalColCount)
        {
            _value = 1;
        }

        /// <summary>
        /// Blank values passed directly, not through a reference, are skipped rather than treated
        /// as zero.
        /// </summary>
        protected override bool IgnoreNullParam
        {
            get { return true; }
        }

        protected override bool IsNegligibleZeroAlways()
        {
            return false;
        }

        /// <summary>
        /// Once _value is 0 no later input can change it, so further zeros need no processing.
        /// </summary>
        protected override bool IsNegligibleZero()
        {
            return _value == 0;
        }

        protected override IFormulaCalcNode ProcessZero()
        {
            _value = 0;
            return FormulaNodeBoolean.FalseInstance;
        }

        protected override IFormulaCalcNode ProcessZero(int count)
        {
            _value = 0;
            return FormulaNodeBoolean.FalseInstance;
        }

        protected override IFormulaCalcNode ProcessValue(double d, bool isRef)
        {
            // A zero already seen fixes the result at 0, so later values return without touching
            // state.
            if (_value == 0)
            {
                return FormulaNodeBoolean.FalseInstance;
            }

            // The cast truncates the fraction, so 6.7 is folded in as 6.
            int v = (int)d;
            if (v == 0)
            {
                _value = 0;
                return FormulaNodeBoolean.FalseInstance;
            }
            // 1 divides every integer and leaves the multiple unchanged.
            if (v == 1)
            {
                return FormulaNodeBoolean.FalseInstance;
            }
            // Worked case: with _value 4 and v 6, g is 2, so _value becomes 4 * (6 / 2) = 12. If g
            // equals _value, then v is already a multiple of it, so 1 and 5 give 5. If g equals v,
            // then _value is already a multiple of v and stays as it is.
            int g = SimpleStatisticsCalculator.Gcd(_value, v);
            if (g == _value)
            {
                _value = v;
            }
            else if (g != v)
            {
                _value *= (v / g);
            }
            return null;
        }

        protected override IFormulaCalcNode ProcessValue(double d, int count)
        {
            if (_value == 0)
            {
                return FormulaNodeBoolean.FalseInstance;
            }

            int v = (int)d;
            if (v == 0)
            {
                _value = 0;
                return FormulaNodeBoolean.FalseInstance;
            }
            if (v == 1)
            {
                return FormulaNodeBoolean.FalseInstance;
            }
            // Repeats the fold count times. After the first pass v divides _value, so g equals v
            // and the later passes leave _value unchanged.
            if (count > 1)
            {
                int i = count;
                while (true)
                {
                    int g = SimpleStatisticsCalculator.Gcd(_value, v);
                    if (g == _value)
                    {
                        _value = v;
                    }
                    else if (g != v)
                    {
                        _value *= (v / g);
                    }
                    i--;
                    if (i == 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                int g = SimpleStatisticsCalculator.Gcd(_value, v);
                if (g == _value)
                {
                    _value = v;
                }
                else if (g != v)
                {
                    _value *= (v / g);
                }
            }
            return null;
        }

        public override IFormulaCalcNode Result
        {
            get { return new FormulaCalcNodeDouble(_value); }
        }
    }
}
