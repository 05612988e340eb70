/*
 * Accumulates the dot product Σ value1·value2 of paired numbers, one call per pair or per pair
 * repeated count times, and Result converts the total with ToFormulaNode. Non-numeric input and
 * empty input give #VALUE!.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class ParallelAlgorithmMMULT : AbstractParallel1DNumberAlgorithm
    {
        private double _val = 0;

        public override IFormulaCalcNode ValueOnNonNumeric
        {
            get { return (FormulaNodeError.ValueInstance); }
        }

        public override void Reset()
        {
            _val = (0);
        }

        /// <summary>
        /// A pair with a zero factor adds nothing, so it may be skipped.
        /// </summary>
        public override bool IsNegligibleAlways(double value1, double value2)
        {
            return value1 == 0 || value2 == 0;
        }

        public override bool IsNegligible(double value1, double value2)
        {
            return value1 == 0 || value2 == 0;
        }

        public override IFormulaCalcNode Process(double value1, double value2)
        {
            _val += value1 * value2;
            return null;
        }

        /// <summary>
        /// count copies of the same pair add count times the product; 2, 3 and count 4 add 24.
        /// </summary>
        public override IFormulaCalcNode Process(double value1, double value2, int count)
        {
            _val += value1 * value2 * count;
            return null;
        }


        public override IFormulaCalcNode Result
        {
            get { return FormulaNodeValueUtil.ToFormulaNode(_val); }
        }

        public override IFormulaCalcNode ResultOfEmpty
        {
            get { return FormulaNodeError.ValueInstance; }
        }
    }
}
