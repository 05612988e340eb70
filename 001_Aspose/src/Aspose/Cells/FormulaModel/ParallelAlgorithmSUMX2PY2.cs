/*
 * Sums value1² + value2² over paired numbers; only a pair of two zeros is skippable, Result wraps
 * the total in a number node, and empty input gives #DIV/0!.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class ParallelAlgorithmSUMX2PY2 : AbstractParallel1DNumberAlgorithm
    {
        private double _val = 0;

        public override void Reset()
        {
            _val = 0;
        }

        /// <summary>
        /// Only two zeros add nothing.
        /// </summary>
        public override bool IsNegligibleAlways(double value1, double value2)
        {
            return value1 == 0 && value2 == 0;
        }

        public override bool IsNegligible(double value1, double value2)
        {
            return value1 == 0 && value2 == 0;
        }

        public override IFormulaCalcNode Process(double value1, double value2)
        {
            _val += value1 * value1 + value2 * value2;
            return null;
        }

        /// <summary>
        /// A zero term's square is left out; two zeros return the false node and add nothing.
        /// Example: 0, 3 and count 2 add 18.
        /// </summary>
        public override IFormulaCalcNode Process(double value1, double value2, int count)
        {
            if (value1 == 0d)
            {
                if (value2 == 0d)
                {
                    return FormulaNodeBoolean.FalseInstance;
                }
                _val += value2 * value2 * count;
            }
            else if (value2 == 0d)
            {
                _val += value1 * value1 * count;

            }
            else
                _val += (value1 * value1 + value2 * value2) * count;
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
