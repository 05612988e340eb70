/*
 * Computes the multinomial coefficient of the integer parts of the inputs: the factorial of their
 * sum divided by the product of their factorials. _iv sums the integers and _dv multiplies their
 * factorials as each one arrives, and Result combines the two. Example: inputs 2, 3, 4 give 9! /
 * (2! * 3! * 4!) = 362880 / 288 = 1260.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmMULTINOMIAL : StatisticsAlgorithmMath
    {
        /// <summary>
        /// Running sum of the truncated inputs.
        /// </summary>
        private int _iv = 0;
        /// <summary>
        /// Running product of their factorials, starting at 1.
        /// </summary>
        private double _dv = 1;

        public StatisticsAlgorithmMULTINOMIAL()
            : base(false, true, false)
        {
        }

        public override void Reset(int totalRowCount, int totalColCount)
        {
            _iv = 0;
            _dv = 1;
        }

        protected override bool IsNegligibleZeroAlways()
        {
            return true;
        }

        /// <summary>
        /// A zero adds 0 to the sum and multiplies the product by 0! = 1, so zeros never change the
        /// result.
        /// </summary>
        protected override bool IsNegligibleZero()
        {
            return true;
        }

        protected override IFormulaCalcNode ProcessZero()
        {
            return FormulaNodeBoolean.FalseInstance;
        }

        protected override IFormulaCalcNode ProcessZero(int count)
        {
            return FormulaNodeBoolean.FalseInstance;
        }

        protected override IFormulaCalcNode ProcessValue(double d, bool isRef)
        {
            // The cast truncates, so 2.9 is taken as 2.
            int v = (int)d;
            if (v == 0)
            {
                return FormulaNodeBoolean.FalseInstance;
            }
            _iv += v;
            _dv *= SimpleStatisticsCalculator.Fact(v);

            return null;
        }

        protected override IFormulaCalcNode ProcessValue(double d, int count)
        {
            int v = (int)d;
            if (v == 0)
            {
                return FormulaNodeBoolean.FalseInstance;
            }
            // Each repeat adds v again and multiplies by another v!, just as count separate inputs
            // would.
            if (count > 1)
            {
                int i = count;
                while (true)
                {
                    _iv += v;
                    _dv *= SimpleStatisticsCalculator.Fact(v);
                    i--;
                    if (i == 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                _iv += v;
                _dv *= SimpleStatisticsCalculator.Fact(v);
            }
            return null;
        }

        public override IFormulaCalcNode Result
        {
            get { return new FormulaCalcNodeDouble(SimpleStatisticsCalculator.Fact(_iv) / _dv); }
        }
    }
}
