/*
 * Sums squares. Each value passed to ProcessValue adds d², and the count overload adds d²·count,
 * so 3 with count 2 adds 18. Zeros are reported negligible and ProcessZero adds nothing, as their
 * square is zero. Reset clears the total, and Result wraps it.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmSUMSQ : StatisticsAlgorithmMath
    {
        private double _value = 0;
        public StatisticsAlgorithmSUMSQ() : base(false, false, false)
        {
        }
        public override void Reset(int totalRowCount, int totalColCount)
        {
            this._value = 0.0;
        }
        public override IFormulaCalcNode Result
        {
            get
            {
                return new FormulaCalcNodeDouble(this._value);
            }
        }
        protected override bool IsNegligibleZeroAlways()
        {
            return true;
        }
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
            this._value += d * d;
            return null;
        }
        protected override IFormulaCalcNode ProcessValue(double d, int count)
        {
            this._value += d * d * (double)count;
            return null;
        }
    }
}
