/*
 * Sums value1² − value2² over paired numbers. Pairs with equal values add nothing and are reported
 * skippable; Result wraps the total in a number node, and empty input gives #DIV/0!.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class ParallelAlgorithmSUMX2MY2 : AbstractParallel1DNumberAlgorithm
    {
        private double _val = 0;

        public override void Reset()
        {
            _val = 0;
        }

        /// <summary>
        /// Equal values give x² − y² = 0.
        /// </summary>
        public override bool IsNegligibleAlways(double value1, double value2)
        {
            return value1 == value2;
        }

        public override bool IsNegligible(double value1, double value2)
        {
            return value1 == value2;
        }

        public override IFormulaCalcNode Process(double value1, double value2)
        {
            _val += value1 * value1 - value2 * value2;
            return null;
        }

        /// <summary>
        /// An equal pair adds nothing and returns the boolean false node instead of null; otherwise
        /// the difference of squares counts count times, so 3, 1 and count 2 add 16.
        /// </summary>
        public override IFormulaCalcNode Process(double value1, double value2, int count)
        {
            if (value1 == value2)
            {
                return FormulaNodeBoolean.FalseInstance;
            }
            _val += (value1 * value1 - value2 * value2) * count;
            return null;
        }

        public override IFormulaCalcNode Result
        {
            get { return new FormulaCalcNodeDouble(_val); }
        }

        public override IFormulaCalcNode ResultOfEmpty
        {
            get { return FormulaNodeError.DivInstance; }
        }
    }
}
